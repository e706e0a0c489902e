// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Common;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum
{
    public interface IEnumPropertyDefinition : ISimpleRowPropertyDefinition
    {
        new IModelCollection<IEnumPropertyDefinitionItem> Items { get; }
        new IEnumPropertyDefinitionItem AddItem(string value);
    }

    public interface IEnumPropertyDefinitionItem : ISimpleRowPropertyDefinitionItem { }

    public interface IEnumPropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        EnumItem Item { get; }
        string Value { get; }
        byte[] ToBytes();
    }
}
