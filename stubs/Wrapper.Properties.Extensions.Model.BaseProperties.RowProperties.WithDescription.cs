// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription
{
    public interface IEnumWithDescriptionPropertyDefinition : IRowPropertyDefinition
    {
        new IModelCollection<IEnumWithDescriptionItem> Items { get; }
        bool Contains(object value);
        bool Contains(object value, string description);
    }

    public interface IEnumWithDescriptionItem : IRowPropertyDefinitionItem
    {
        string Description { get; set; }
    }

    public interface IEnumWithDescriptionPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable { }
}
