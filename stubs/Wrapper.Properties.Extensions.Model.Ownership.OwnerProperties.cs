// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;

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

    // A property that a realized contract gives its owner.
    public interface IContractProperty : IProperty { }

    public interface IConceptualProperty : IContractProperty
    {
        IPropertyOwner PropertyOwner { get; }
    }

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
}
