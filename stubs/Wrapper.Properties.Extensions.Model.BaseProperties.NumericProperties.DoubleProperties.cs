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

        public void ChangeMeasureEntity(IMeasureEntity measureEntity, IMeasureUnit measureUnit) => MeasureEntity = measureEntity;

        public IList<IPublisher> GetChangingMeasureEntityProgressPublishers() => new List<IPublisher>();

        public override IPropertyValueProxy CreateDefaultPropertyValueProxy() =>
            new DoublePropertyValueProxy(0, 0, 0, 0, 0, DoubleValueKind.Simple, null, Registry);
    }

    public class DoublePropertyValue : PropertyValue<DoublePropertyValueProxy>, IDoublePropertyValue
    {
        public DoublePropertyValue(CommonModelRegistry registry, IPropertyDefinition definition, DoublePropertyValueProxy proxy) : base(registry, "DoublePropertyValue", definition, proxy) { }

        public double Value => Proxy.Value;
        public double MinValue => Proxy.MinValue;
        public double MaxValue => Proxy.MaxValue;
        public double LowerTolerance => Proxy.LowerTolerance;
        public double UpperTolerance => Proxy.UpperTolerance;
        public DoubleValueKind Kind => Proxy.Kind;
        public DoubleValueKind FormatType => Proxy.Kind;
        public IMeasureUnit MeasureUnit => Proxy.MeasureUnitId == null ? null : Registry.GetObject(Proxy.MeasureUnitId) as IMeasureUnit;
        public int MeasureUnitObjectId => Proxy.MeasureUnitId?.ObjectId ?? 0;
    }
}
