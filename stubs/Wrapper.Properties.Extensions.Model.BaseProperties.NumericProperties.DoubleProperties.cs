// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties.

using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Common.Values.Double;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Engine.Common.Identificable;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties
{
    public interface IDoublePropertyDefinition : IPropertyDefinition
    {
        IMeasureEntity MeasureEntity { get; set; }
        void ChangeMeasureEntity(IMeasureEntity measureEntity, IMeasureUnit measureUnit);
        IList<IPublisher> GetChangingMeasureEntityProgressPublishers();
    }

    public interface IDoublePropertyValue : IPropertyValue, IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        double Value { get; }
        double MinValue { get; }
        double MaxValue { get; }
        double LowerTolerance { get; }
        double UpperTolerance { get; }
        DoubleValueKind Kind { get; }
        DoubleValueKind FormatType { get; }
        IMeasureUnit MeasureUnit { get; }
        int MeasureUnitObjectId { get; }
        byte[] ToBytes();
    }

    // A number of the measure entity; changing the entity converts nothing here, as no values are kept on the definition.
    public class DoublePropertyDefinition : PropertyDefinition, IDoublePropertyDefinition
    {
        private IMeasureEntity _measureEntity;

        public DoublePropertyDefinition(PropertyDefinitionsPackageRegistry package, Guid id, string name, string code) : base(package, "DoublePropertyDefinition", id, PropertyDefinitionType.Double, name, code) { }

        public IMeasureEntity MeasureEntity
        {
            get => _measureEntity;
            set { _measureEntity = value; Changed(nameof(MeasureEntity)); }
        }

        // Takes the new entity: every value of the definition keeps its numbers, now in the given unit of that entity,
        // and each owner is reported done.
        public void ChangeMeasureEntity(IMeasureEntity measureEntity, IMeasureUnit measureUnit)
        {
            foreach (var holder in Holders())
            {
                foreach (var qualifier in holder.Qualifiers.Where(q => q.GetPropDef() == this).ToList())
                {
                    holder.Assign(qualifier, ((DoublePropertyValue)holder.GetValue(qualifier)).InUnit(measureUnit, false), measureUnit);
                }
                SubscriptionsManager.EmitEvent(holder.Owner, new AsyncOperationItemProcessedEvent());
            }
            MeasureEntity = measureEntity;
        }

        public IList<IPublisher> GetChangingMeasureEntityProgressPublishers() => Holders().Select(h => (IPublisher)h.Owner).ToList();

        private List<OwnerPropertyValues> Holders() => OwnerPropertyValues.Holders(Package.Common).Where(h => h.Qualifiers.Any(q => q.GetPropDef() == this)).ToList();

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() =>
            new DoublePropertyValueProxy(0, 0, 0, 0, 0, DoubleValueKind.Simple, null, Registry);
    }

    public class DoublePropertyValue : PropertyValue<DoublePropertyValueProxy>, IDoublePropertyValue
    {
        public DoublePropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, DoublePropertyValueProxy proxy) : base(registry, "DoublePropertyValue", definition, proxy) { }

        // The numbers are given in the value's unit and read in the basic unit of its measure entity.
        public double Value => ToBasic(Proxy.Value);
        public double MinValue => ToBasic(Proxy.MinValue);
        public double MaxValue => ToBasic(Proxy.MaxValue);
        // Tolerances are widths around the value and stay in the value's unit.
        public double LowerTolerance => Proxy.LowerTolerance;
        public double UpperTolerance => Proxy.UpperTolerance;
        // The same value given in the unit: converted from the basic unit, or with its numbers kept.
        public DoublePropertyValueProxy InUnit(IMeasureUnit unit, bool convert)
        {
            double In(double basic) => convert ? basic * unit.FromBasicFactor + unit.FromBasicOffset : basic;
            var factor = convert ? unit.FromBasicFactor / (MeasureUnit?.FromBasicFactor ?? 1) : 1;
            var id = unit == null ? null : CoreObjectIdentifier.Create(unit);
            return convert
                ? new DoublePropertyValueProxy(In(Value), In(MinValue), In(MaxValue), LowerTolerance * factor, UpperTolerance * factor, Kind, id, Registry)
                : new DoublePropertyValueProxy(Proxy.Value, Proxy.MinValue, Proxy.MaxValue, Proxy.LowerTolerance, Proxy.UpperTolerance, Kind, id, Registry);
        }

        private double ToBasic(double value) => MeasureUnit is { } unit ? (value - unit.FromBasicOffset) / unit.FromBasicFactor : value;
        public DoubleValueKind Kind => Proxy.Kind;
        public DoubleValueKind FormatType => Proxy.Kind;
        public IMeasureUnit MeasureUnit => Proxy.MeasureUnitId == null ? null : Registry.GetObject(Proxy.MeasureUnitId) as IMeasureUnit;
        public int MeasureUnitObjectId => Proxy.MeasureUnitId?.ObjectId ?? 0;
    }
}
