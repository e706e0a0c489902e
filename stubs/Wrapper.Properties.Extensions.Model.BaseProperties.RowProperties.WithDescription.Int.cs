// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int
{
    public interface IEnumIntPropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        new IModelCollection<IEnumIntItem> Items { get; }
        IEnumIntItem AddItem(int value, string description);
        bool Contains(int value);
        bool Contains(int value, string description);
    }

    public interface IEnumIntItem : IEnumWithDescriptionItem
    {
        int Value { get; set; }
        IEnumIntPropertyDefinition PropertyDefinition { get; }
    }

    public interface IEnumIntPropertyValue : IEnumWithDescriptionPropertyValue
    {
        IEnumIntItem Value { get; }
    }

    public class EnumIntPropertyDefinition : EnumWithDescriptionPropertyDefinition<EnumIntItem, int>, IEnumIntPropertyDefinition
    {
        public EnumIntPropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "EnumIntPropertyDefinition", id, PropertyDefinitionType.EnumInt, name, code) { }

        IModelCollection<IEnumIntItem> IEnumIntPropertyDefinition.Items => Items;
        IEnumIntItem IEnumIntPropertyDefinition.AddItem(int value, string description) => AddItem(value, description);
        protected override EnumIntItem NewItem(int value, string description) => new EnumIntItem(this, value, description);
    }

    public class EnumIntItem : EnumWithDescriptionItem<int>, IEnumIntItem
    {
        public EnumIntItem(EnumIntPropertyDefinition definition, int value, string description) : base(definition.Registry, "EnumIntItem", value, description)
        {
            PropertyDefinition = definition;
        }

        public IEnumIntPropertyDefinition PropertyDefinition { get; }
        protected override IEnumerable<RowPropertyDefinitionItem> Siblings => ((EnumIntPropertyDefinition)PropertyDefinition).Items;
        protected override void MoveTo(int position) => ((EnumIntPropertyDefinition)PropertyDefinition).Reorder(this, position);
    }

    public class EnumIntPropertyValue : PropertyValue<EnumPropertyValueIntProxy>, IEnumIntPropertyValue, Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionValue
    {
        public EnumIntPropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, EnumPropertyValueIntProxy proxy) : base(registry, "EnumIntPropertyValue", definition, proxy) { }

        // The definition's item of the proxy's value.
        public IEnumIntItem Value => Proxy.Item == null ? null : ((EnumIntPropertyDefinition)Definition).Items.FirstOrDefault(i => Equals(i.Value, Proxy.Item.Value));

        // The item the value was assigned with, as the common values give it.
        public Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem Item => Proxy.Item;
    }
}
