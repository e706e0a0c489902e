// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool
{
    public interface IEnumBoolPropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        new IModelCollection<IEnumBoolItem> Items { get; }
        IEnumBoolItem AddItem(bool value, string description);
        bool Contains(bool value);
        bool Contains(bool value, string description);
    }

    public interface IEnumBoolItem : IEnumWithDescriptionItem
    {
        bool Value { get; set; }
        IEnumBoolPropertyDefinition PropertyDefinition { get; }
    }

    public interface IEnumBoolPropertyValue : IEnumWithDescriptionPropertyValue
    {
        IEnumBoolItem Value { get; }
    }

    public class EnumBoolPropertyDefinition : EnumWithDescriptionPropertyDefinition<EnumBoolItem, bool>, IEnumBoolPropertyDefinition
    {
        public EnumBoolPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "EnumBoolPropertyDefinition", id, PropertyDefinitionType.EnumBool, name, code) { }

        IModelCollection<IEnumBoolItem> IEnumBoolPropertyDefinition.Items => Items;
        IEnumBoolItem IEnumBoolPropertyDefinition.AddItem(bool value, string description) => AddItem(value, description);
        protected override EnumBoolItem NewItem(bool value, string description) => new EnumBoolItem(this, value, description);
    }

    public class EnumBoolItem : EnumWithDescriptionItem<bool>, IEnumBoolItem
    {
        public EnumBoolItem(EnumBoolPropertyDefinition definition, bool value, string description) : base(definition.Registry, "EnumBoolItem", value, description)
        {
            PropertyDefinition = definition;
        }

        public IEnumBoolPropertyDefinition PropertyDefinition { get; }
        protected override IEnumerable<RowPropertyDefinitionItem> Siblings => ((EnumBoolPropertyDefinition)PropertyDefinition).Items;
        protected override void MoveTo(int position) => ((EnumBoolPropertyDefinition)PropertyDefinition).Reorder(this, position);
    }

    public class EnumBoolPropertyValue : PropertyValue<EnumPropertyValueBoolProxy>, IEnumBoolPropertyValue, Welletec.Polynom.Common.Values.EnumWithDescription.Bool.IEnumBoolValue
    {
        public EnumBoolPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, EnumPropertyValueBoolProxy proxy) : base(registry, "EnumBoolPropertyValue", definition, proxy) { }

        // The definition's item of the proxy's value.
        public IEnumBoolItem Value => Proxy.Item == null ? null : ((EnumBoolPropertyDefinition)Definition).Items.FirstOrDefault(i => Equals(i.Value, Proxy.Item.Value));

        // The item the value was assigned with, as the common values give it.
        public Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem Item => Proxy.Item;
    }
}
