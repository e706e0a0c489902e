// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set
{
    public interface ISetPropertyDefinition : ISimpleRowPropertyDefinition
    {
        new IModelCollection<ISetPropertyDefinitionItem> Items { get; }
        new ISetPropertyDefinitionItem AddItem(string value);
    }

    public interface ISetPropertyDefinitionItem : ISimpleRowPropertyDefinitionItem { }

    public interface ISetPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        IList<EnumItem> SetItems { get; }
        byte[] ToBytes();
    }
}
