// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties
{
    public interface IProperty : IModelObject
    {
        IPropertyOwner Owner { get; }
        string DisplayName { get; }
        IContract Contract { get; }
        IPropertyDefinition Definition { get; }
        ILinkedPropertyInfo LinkedPropertyInfo { get; }
        IPropertyValue Value { get; }
        IMeasureUnit MeasureUnit { get; }
        bool IsOwn { get; }
        bool IsLinked { get; }
        bool IgnoreEvents { get; }
        IContractPropertySource ContractPropertySource { get; }
        IPropertyQualifier Qualifier { get; }
        IEvaluationPropertyInfo EvaluationPropertyInfo { get; }
        void Assign(IPropertyValueProxy propertyValueProxy, IMeasureUnit measureUnit = null);
        void Assign(IPropertyValue propertyValue, IMeasureUnit measureUnit);
        IMeasureUnit DetectMeasureUnit(IMeasureUnit measureUnit);
        void DeleteValue();
        void Evaluate();
    }

    public interface IContractProperty : IProperty
    {
        IPropertyOwner PropertyOwner { get; }
    }

    public interface IConceptualProperty : IContractProperty { }

    public interface IDirectProperty : IProperty { }

    public interface IOwnerProperties
    {
        IProperty GetProperty(IPropertyQualifier propertyQualifier, bool create, bool ignoreEvents);
        IEnumerable<IProperty> GetFormulaProperties(IFormula formula);
    }

    [Flags]
    public enum OwnerPropertiesOptions
    {
        None = 0, ConceptProperties = 1, Default = 2, DefaultIfEmpty = 4, DisplayedForSelection = 8, DynamicProperties = 16, DynamicWithValue = 32,
        DynamicWithoutValue = 64, Hidden = 128, IgnoreEvents = 256, IgnorePropertyValues = 512, Indexable = 1024, LinkedProperties = 2048,
        Mandatory = 4096, NonLinkedProperties = 8192, OnlyPropertySources = 16384, OwnProperties = 32768, SetBeforeApplying = 65536,
        Special = 131072, Unique = 262144, UseExpandingOfLinks = 524288, UseFlattening = 1048576, WithValue = 2097152, WithoutValue = 4194304
    }

    [Flags]
    public enum OwnerPropertyOptions { None = 0, RaiseEvents = 1, ForceUseNative = 2, FromContractOnly = 4, Undeleting = 8, IsAuto = 16, IsIntrinsic = 32 }

    [Flags]
    public enum PropertyValueDifference { None = 0, Definition = 1, DisplayName = 2, Owner = 4, Value = 8, WriteAccess = 16 }

    // Sent by a property owner to the subscribers of one of its properties; Difference says what changed.
    public class OwnerPropertyEvent : Event
    {
        public OwnerPropertyEvent(PropertyValueDifference difference) { Difference = difference; }
        public PropertyValueDifference Difference { get; }
    }

    // One property of an owner: the value that the owner holds for the qualifier (a definition or a contract's property source).
    public class Property : ModelObject, IDirectProperty, IConceptualProperty, IMadeOnRead
    {
        private readonly OwnerPropertyValues _values;

        public Property(CommonModelRegistry registry, IPropertyValueOwner owner, IPropertyQualifier qualifier, OwnerPropertyValues values) : base(registry, "Property")
        {
            ValueOwner = owner;
            Qualifier = qualifier;
            _values = values;
        }

        public IPropertyValueOwner ValueOwner { get; }
        public IPropertyOwner Owner => ValueOwner as IPropertyOwner;
        public IPropertyOwner PropertyOwner => Owner;
        public IPropertyQualifier Qualifier { get; }
        public string DisplayName => Qualifier.DisplayName;
        public IContract Contract => Qualifier.Contract;
        public IPropertyDefinition Definition => Qualifier.GetPropDef();
        public IContractPropertySource ContractPropertySource => Qualifier as IContractPropertySource;
        public IPropertyValue Value => _values.GetValue(Qualifier);
        public IMeasureUnit MeasureUnit => _values.GetMeasureUnit(Qualifier);
        public bool IsOwn => Qualifier is IPropertyDefinition;
        public bool IsLinked => ContractPropertySource?.IsLinked ?? false;
        public bool IgnoreEvents => false;
        public ILinkedPropertyInfo LinkedPropertyInfo => IsLinked ? Registry.MadeOnRead(this, ref _linked, () => new LinkedPropertyInfo(Registry, this)) : null;
        private LinkedPropertyInfo _linked;
        public IEvaluationPropertyInfo EvaluationPropertyInfo => Registry.MadeOnRead(this, ref _evaluation, () => new EvaluationPropertyInfo(Registry, this));
        private EvaluationPropertyInfo _evaluation;

        public void Assign(IPropertyValueProxy propertyValueProxy, IMeasureUnit measureUnit = null) =>
            _values.Assign(Qualifier, (PropertyValueProxy)propertyValueProxy, DetectMeasureUnit(measureUnit));

        public void Assign(IPropertyValue propertyValue, IMeasureUnit measureUnit) => _values.Assign(Qualifier, propertyValue, DetectMeasureUnit(measureUnit));

        // The given unit, else the one held, else the basic unit of the double definition's measure entity.
        public IMeasureUnit DetectMeasureUnit(IMeasureUnit measureUnit) =>
            measureUnit ?? MeasureUnit ?? (Definition as IDoublePropertyDefinition)?.MeasureEntity?.BasicUnit;

        public void DeleteValue() => _values.Assign(Qualifier, (IPropertyValue)null, null);

        public void Evaluate() => EvaluationPropertyInfo.Evaluate(null);

        internal void ValueChanged()
        {
            Changed(nameof(Value));
            SubscriptionsManager?.EmitEvent(this, new OwnerPropertyEvent(PropertyValueDifference.Value));
        }
    }
}
