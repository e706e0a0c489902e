// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;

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

    public class EnumPropertyDefinition : SimpleRowPropertyDefinition<EnumPropertyDefinitionItem>, IEnumPropertyDefinition
    {
        public EnumPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "EnumPropertyDefinition", id, PropertyDefinitionType.Enum, name, code) { }

        IModelCollection<IEnumPropertyDefinitionItem> IEnumPropertyDefinition.Items => Items;
        IEnumPropertyDefinitionItem IEnumPropertyDefinition.AddItem(string value) => AddItem(value);
        protected override EnumPropertyDefinitionItem NewItem(string value) => new EnumPropertyDefinitionItem(this, value);
        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() => Items.Count > 0 ? new EnumPropertyValueProxy(new EnumItem(Items[0].Value), Registry) : null;
    }

    public class EnumPropertyDefinitionItem : SimpleRowPropertyDefinitionItem, IEnumPropertyDefinitionItem
    {
        public EnumPropertyDefinitionItem(EnumPropertyDefinition definition, string value) : base(definition.Registry, "EnumPropertyDefinitionItem", definition, value) { }

        protected override IEnumerable<RowPropertyDefinitionItem> Siblings => ((EnumPropertyDefinition)PropertyDefinition).Items;
        protected override void MoveTo(int position) => ((EnumPropertyDefinition)PropertyDefinition).Reorder(this, position);
    }

    public class EnumPropertyValue : PropertyValue<EnumPropertyValueProxy>, IEnumPropertyValue
    {
        public EnumPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, EnumPropertyValueProxy proxy) : base(registry, "EnumPropertyValue", definition, proxy) { }

        public EnumItem Item => Proxy.Item;
        public string Value => Proxy.Item?.Value;
    }
}
