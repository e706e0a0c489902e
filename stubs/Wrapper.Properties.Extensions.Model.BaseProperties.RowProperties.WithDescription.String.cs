// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String
{
    public interface IEnumStringPropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        new IModelCollection<IEnumStringItem> Items { get; }
        IEnumStringItem AddItem(string value, string description);
        bool Contains(string value);
        bool Contains(string value, string description);
    }

    public interface IEnumStringItem : IEnumWithDescriptionItem
    {
        string Value { get; set; }
        IEnumStringPropertyDefinition PropertyDefinition { get; }
    }

    public interface IEnumStringPropertyValue : IEnumWithDescriptionPropertyValue
    {
        IEnumStringItem Value { get; }
    }
}
