// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties
{
    public interface IRowPropertyDefinition : IPropertyDefinition
    {
        IModelCollection<IRowPropertyDefinitionItem> Items { get; }
    }

    public interface IRowPropertyDefinitionItem : IModelObject, IIdentificable, IAbleToDie, IStoreable, IAbleToHaveId, IDeleteable
    {
        int Position { get; set; }
    }
}
