// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double
{
    public interface IEnumDoublePropertyDefinition : IEnumWithDescriptionPropertyDefinition
    {
        new IModelCollection<IEnumDoubleItem> Items { get; }
        IEnumDoubleItem AddItem(double value, string description);
        bool Contains(double value);
        bool Contains(double value, string description);
    }

    public interface IEnumDoubleItem : IEnumWithDescriptionItem
    {
        double Value { get; set; }
        IEnumDoublePropertyDefinition PropertyDefinition { get; }
    }

    public interface IEnumDoublePropertyValue : IEnumWithDescriptionPropertyValue
    {
        IEnumDoubleItem Value { get; }
    }

    public class EnumDoublePropertyDefinition : EnumWithDescriptionPropertyDefinition<EnumDoubleItem, double>, IEnumDoublePropertyDefinition
    {
        public EnumDoublePropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "EnumDoublePropertyDefinition", id, PropertyDefinitionType.EnumDouble, name, code) { }

        IModelCollection<IEnumDoubleItem> IEnumDoublePropertyDefinition.Items => Items;
        IEnumDoubleItem IEnumDoublePropertyDefinition.AddItem(double value, string description) => AddItem(value, description);
        protected override EnumDoubleItem NewItem(double value, string description) => new EnumDoubleItem(this, value, description);
    }

    public class EnumDoubleItem : EnumWithDescriptionItem<double>, IEnumDoubleItem
    {
        public EnumDoubleItem(EnumDoublePropertyDefinition definition, double value, string description) : base(definition.Registry, "EnumDoubleItem", value, description)
        {
            PropertyDefinition = definition;
        }

        public IEnumDoublePropertyDefinition PropertyDefinition { get; }
        protected override IEnumerable<RowPropertyDefinitionItem> Siblings => ((EnumDoublePropertyDefinition)PropertyDefinition).Items;
        protected override void MoveTo(int position) => ((EnumDoublePropertyDefinition)PropertyDefinition).Reorder(this, position);
    }

    public class EnumDoublePropertyValue : PropertyValue<EnumPropertyValueDoubleProxy>, IEnumDoublePropertyValue, Welletec.Polynom.Common.Values.EnumWithDescription.Double.IEnumDoubleValue
    {
        public EnumDoublePropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, EnumPropertyValueDoubleProxy proxy) : base(registry, "EnumDoublePropertyValue", definition, proxy) { }

        // The definition's item of the proxy's value.
        public IEnumDoubleItem Value => Proxy.Item == null ? null : ((EnumDoublePropertyDefinition)Definition).Items.FirstOrDefault(i => Equals(i.Value, Proxy.Item.Value));

        // The item the value was assigned with, as the common values give it.
        public Welletec.Polynom.Common.Values.EnumWithDescription.Double.IEnumDoubleItem Item => Proxy.Item;
        Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionItem Welletec.Polynom.Common.Values.EnumWithDescription.IEnumWithDescriptionValue.Item => Item;
    }
}
