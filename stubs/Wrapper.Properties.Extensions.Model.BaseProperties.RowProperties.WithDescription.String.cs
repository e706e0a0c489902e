// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;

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

    public class EnumStringPropertyDefinition : EnumWithDescriptionPropertyDefinition<EnumStringItem, string>, IEnumStringPropertyDefinition
    {
        public EnumStringPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "EnumStringPropertyDefinition", id, PropertyDefinitionType.EnumString, name, code) { }

        IModelCollection<IEnumStringItem> IEnumStringPropertyDefinition.Items => Items;
        IEnumStringItem IEnumStringPropertyDefinition.AddItem(string value, string description) => AddItem(value, description);
        protected override EnumStringItem NewItem(string value, string description) => new EnumStringItem(this, value, description);
    }

    public class EnumStringItem : EnumWithDescriptionItem<string>, IEnumStringItem
    {
        public EnumStringItem(EnumStringPropertyDefinition definition, string value, string description) : base(definition.Registry, "EnumStringItem", value, description)
        {
            PropertyDefinition = definition;
        }

        public IEnumStringPropertyDefinition PropertyDefinition { get; }
        protected override IEnumerable<RowPropertyDefinitionItem> Siblings => ((EnumStringPropertyDefinition)PropertyDefinition).Items;
        protected override void MoveTo(int position) => ((EnumStringPropertyDefinition)PropertyDefinition).Reorder(this, position);
    }

    public class EnumStringPropertyValue : PropertyValue<EnumPropertyValueStringProxy>, IEnumStringPropertyValue, Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionValue
    {
        public EnumStringPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, EnumPropertyValueStringProxy proxy) : base(registry, "EnumStringPropertyValue", definition, proxy) { }

        // The definition's item of the proxy's value.
        public IEnumStringItem Value => Proxy.Item == null ? null : ((EnumStringPropertyDefinition)Definition).Items.FirstOrDefault(i => Equals(i.Value, Proxy.Item.Value));

        // The item the value was assigned with, as the common values give it.
        public Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem Item => Proxy.Item;
    }
}
