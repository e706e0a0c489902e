// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation;
using Welletec.Polynom.Common.Values.Double;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BinaryProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.BooleanProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ColorProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.DateTimeProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.GuidProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.ImageProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.IntegerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Enum;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.SimpleRow.Set;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.EnumWithDescription;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Int;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Double;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.Bool;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.RowProperties.WithDescription.String;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership
{
    public interface IPropertyValueOwnerData
    {
        CoreObjectIdentifier Identifier { get; }
    }

    public interface IPropertyValueOwner : IModelObject
    {
        IPropertyValueOwnerData Data { get; }
    }

    public interface ISinglePropertyValueOwner : IPropertyValueOwner
    {
        IPropertyDefinition GetPropertyDefinition();
    }

    public interface IPropertyOwner : IPropertyValueOwner
    {
        ObjectState ObjectState { get; }
        IModelCollection<IContract> RealizedContracts { get; }
        IModelCollection<IContract> AllContracts { get; }
        IModelCollection<IConcept> InheritedConcepts { get; }
        IModelCollection<IConcept> AutoAppointedConcepts { get; }
        IModelCollection<IProperty> Properties { get; }
        IProperty TileImage { get; }
        IModelCollection<IOwnerScope> Scopes { get; }
        IModelCollection<IOwnerFormula> OwnerFormulaData { get; }
        bool CanRealizeContract(IContract contract);
        bool CanDerealizeContract(IContract contract);
        bool Realizes(IContract contract);
        IContractRealization RealizeContract(IContract contract);
        bool DerealizeContract(IContract contract);
        IContractRealization GetContractRealization(IContract contract);
        IOwnerProperties GetOwnerProperties(bool ignoreEvents);
        IOwnerProperties GetOwnerProperties(OwnerPropertiesOptions options, bool ignoreEvents);
        List<IProperty> GetProperties(OwnerPropertiesOptions options);
        IProperty GetProperty(string propDefCode, IContract contract, bool ignoreEvents);
        IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents);
        IPropertyValue GetPropertyValue(string propDefCode);
        void AddDynamicProperty(IContractPropertySource contractPropertySource);
        byte GetProtection();
    }

    public interface IPropertyQualifier : IAbleToHaveId
    {
        IContract Contract { get; }
        string DisplayName { get; }
        IPropertyDefinition GetPropDef();
    }

    public interface IPropertyValue : IModelObject, IAbleToHaveId
    {
        IPropertyDefinition Definition { get; }
        int Hash { get; }
        Guid GetSignature();
        PropertyValueProxy ToProxy();
    }

    public interface IAssignedPropValue
    {
        IPropertyValue PropertyValue { get; }
    }

    public record AssignedPropValue(IPropertyValue PropertyValue) : IAssignedPropValue;

    // An owner's data as the owners tables key it: equal for the same owner.
    public record PropertyValueOwnerData(CoreObjectIdentifier Identifier) : IPropertyValueOwnerData;

    // Base of the stored values: a value is its proxy, shared by every owner that holds the same value of the definition.
    public abstract class PropertyValue<TProxy> : ModelObject, IPropertyValue, IDeleteable where TProxy : PropertyValueProxy
    {
        protected PropertyValue(CommonModelRegistry registry, string kind, IPropertyDefinition definition, TProxy proxy) : base(registry, kind)
        {
            Definition = definition;
            Proxy = proxy;
        }

        public IPropertyDefinition Definition { get; }
        protected TProxy Proxy { get; }
        public int Hash => Proxy.Hash;
        public Guid GetSignature() => Proxy.GetSignature();
        public PropertyValueProxy ToProxy() => Proxy;
        public byte[] ToBytes() => Proxy.ToBytes();
    }

    public static class PropertyValueFactory
    {
        // The value of the proxy's kind, for the definition.
        public static IPropertyValue Create(CommonModelRegistry registry, IPropertyDefinition definition, PropertyValueProxy proxy) => proxy switch
        {
            StringPropertyValueProxy p => new StringPropertyValue(registry, definition, p),
            RtfPropertyValueProxy p => new RtfPropertyValue(registry, definition, p),
            IntegerPropertyValueProxy p => new IntegerPropertyValue(registry, definition, p),
            DoublePropertyValueProxy p => new DoublePropertyValue(registry, definition, p),
            BooleanPropertyValueProxy p => new BooleanPropertyValue(registry, definition, p),
            DateTimePropertyValueProxy p => new DateTimePropertyValue(registry, definition, p),
            GuidPropertyValueProxy p => new GuidPropertyValue(registry, definition, p),
            BinaryPropertyValueProxy p => new BinaryPropertyValue(registry, definition, p),
            ImagePropertyValueProxy p => new ImagePropertyValue(registry, definition, p),
            ColorPropertyValueProxy p => new ColorPropertyValue(registry, definition, p),
            OpticalPropertyValueProxy p => new OpticPropertyValue(registry, definition, p),
            EnumPropertyValueProxy p => new EnumPropertyValue(registry, definition, p),
            SetPropertyValueProxy p => new SetPropertyValue(registry, definition, p),
            EnumPropertyValueIntProxy p => new EnumIntPropertyValue(registry, definition, p),
            EnumPropertyValueDoubleProxy p => new EnumDoublePropertyValue(registry, definition, p),
            EnumPropertyValueBoolProxy p => new EnumBoolPropertyValue(registry, definition, p),
            EnumPropertyValueStringProxy p => new EnumStringPropertyValue(registry, definition, p),
            _ => throw new NotSupportedException(proxy.GetType().Name)
        };
    }

    // An owner whose values are kept by an OwnerPropertyValues (the owners' classes hold one each).
    public interface IHoldsPropertyValues : IPropertyValueOwner
    {
        OwnerPropertyValues PropertyValues { get; }
    }

    // The values of one owner by qualifier, with their measure units and the owner's properties. A change
    // marks the owner as modified in the open transaction, and the store counts who holds each value.
    public class OwnerPropertyValues
    {
        private readonly PropertiesModelRegistry _registry;
        private readonly IPropertyValueOwner _owner;
        private readonly Dictionary<IPropertyQualifier, (IPropertyValue Value, IMeasureUnit Unit)> _values = new Dictionary<IPropertyQualifier, (IPropertyValue, IMeasureUnit)>();
        private readonly Dictionary<IPropertyQualifier, Property> _properties = new Dictionary<IPropertyQualifier, Property>();

        // Which properties registry each store belongs to, so that an owner made over the store reaches it.
        private static readonly ConditionalWeakTable<CommonModelRegistry, PropertiesModelRegistry> Registries = new ConditionalWeakTable<CommonModelRegistry, PropertiesModelRegistry>();

        public OwnerPropertyValues(PropertiesModelRegistry registry, IPropertyValueOwner owner)
        {
            _registry = registry;
            _owner = owner;
        }

        public OwnerPropertyValues(CommonModelRegistry common, IPropertyValueOwner owner)
            : this(Registries.TryGetValue(common, out var registry) ? registry : throw new InvalidOperationException("No properties registry is over this store."), owner) { }

        internal static void RegisterRegistry(CommonModelRegistry common, PropertiesModelRegistry registry) => Registries.AddOrUpdate(common, registry);

        private PropertyDefinitionsPackageRegistry Store => (PropertyDefinitionsPackageRegistry)_registry.PropertyDefinitionsPackageRegistry;

        public IEnumerable<IPropertyQualifier> Qualifiers => _values.Keys.ToList();
        public IPropertyValue GetValue(IPropertyQualifier qualifier) => _values.TryGetValue(qualifier, out var held) ? held.Value : null;
        public IMeasureUnit GetMeasureUnit(IPropertyQualifier qualifier) => _values.TryGetValue(qualifier, out var held) ? held.Unit : null;

        // The properties that hold a value.
        public IEnumerable<IProperty> PropertiesWithValues => Qualifiers.Select(GetProperty).ToList();

        public IPropertyValue GetPropertyValue(string propDefCode) => Qualifiers.Where(q => q.GetPropDef()?.Code == propDefCode).Select(GetValue).FirstOrDefault();

        // The property of the definition with the code: through the contract's property source when a contract is given, else the own one.
        public IProperty GetProperty(string propDefCode, IContract contract)
        {
            IPropertyQualifier qualifier = contract == null
                ? Store.GetPropertyDefinitionByCode(propDefCode)
                : contract.ContractPropertySources.FirstOrDefault(s => s.GetPropDef()?.Code == propDefCode);
            return qualifier == null ? null : GetProperty(qualifier);
        }

        // Marks the owner as changed in the open transaction (e.g. when it is created).
        public void RegisterModified() => _registry.ObjectSpace.EnsureWrappersData(_registry).TransactionManager.RegisterAutoModifiedObject(_owner);

        public Property GetProperty(IPropertyQualifier qualifier)
        {
            if (!_properties.TryGetValue(qualifier, out var property))
            {
                property = new Property((CommonModelRegistry)_registry.CommonModelRegistry, _owner, qualifier, this);
                _properties.Add(qualifier, property);
            }
            return property;
        }

        // The stored value equal to the proxy (made the first time), or none for a null proxy.
        public void Assign(IPropertyQualifier qualifier, PropertyValueProxy proxy, IMeasureUnit measureUnit) =>
            Assign(qualifier, proxy == null ? null : Store.EnsureValue(qualifier.GetPropDef(), proxy), measureUnit);

        public void Assign(IPropertyQualifier qualifier, IPropertyValue value, IMeasureUnit measureUnit)
        {
            if (_values.TryGetValue(qualifier, out var old))
            {
                Store.Release(old.Value);
            }
            _registry.RegisterUndo(() => Assign(qualifier, old.Value, old.Unit));
            if (value == null)
            {
                _values.Remove(qualifier);
            }
            else
            {
                _values[qualifier] = (value, measureUnit);
                Store.Use(value);
            }
            RegisterModified();
            if (_properties.TryGetValue(qualifier, out var property))
            {
                property.ValueChanged();
            }
        }

        // The contracts that the owner realizes itself, each with its realization.
        private readonly Dictionary<IContract, ContractRealization> _realizations = new Dictionary<IContract, ContractRealization>();

        public ModelCollection<IContract> RealizedContracts => _realizedContracts ??= new ModelCollection<IContract>(((CommonModelRegistry)_registry.CommonModelRegistry).SubscriptionsManager);
        private ModelCollection<IContract> _realizedContracts;

        public bool Realizes(IContract contract) => contract != null && _realizations.ContainsKey(contract);
        public bool CanRealize(IContract contract) => contract != null && contract.IsAlive && !Realizes(contract);
        public bool CanDerealize(IContract contract) => Realizes(contract);
        public IContractRealization GetRealization(IContract contract) => contract != null && _realizations.TryGetValue(contract, out var found) ? found : null;

        public IContractRealization Realize(IContract contract)
        {
            if (!CanRealize(contract))
            {
                throw new WrappersException("The contract cannot be realized here.");
            }
            var realization = new ContractRealization((CommonModelRegistry)_registry.CommonModelRegistry, _owner, contract);
            _realizations.Add(contract, realization);
            RealizedContracts.Assign(_realizations.Keys);
            RegisterModified();
            _registry.RegisterUndo(() => Derealize(contract));
            return realization;
        }

        // Ends the realization and drops the values that the owner held for the contract's properties.
        public bool Derealize(IContract contract)
        {
            if (!_realizations.Remove(contract, out var realization))
            {
                return false;
            }
            foreach (var qualifier in Qualifiers.Where(q => q.Contract == contract))
            {
                Assign(qualifier, (IPropertyValue)null, null);
            }
            realization.Delete();
            RealizedContracts.Assign(_realizations.Keys);
            _registry.RegisterUndo(() => Realize(contract));
            RegisterModified();
            return true;
        }

        // Lets go of every value, when the owner dies.
        public void Clear()
        {
            foreach (var qualifier in Qualifiers)
            {
                Assign(qualifier, (IPropertyValue)null, null);
            }
        }
    }

    // The in-memory ownership package: the properties of the owners that hold their values in an OwnerPropertyValues.
    public class OwnershipPackageRegistry : IOwnershipPackageRegistry, IOwnershipModelObjectsFactory
    {
        public IOwnershipModelObjectsFactory ModelObjectsFactory => this;

        // The contract's property sources of the definition; the first one not linked through a link end.
        public IEnumerable<IPropertyQualifier> DetectPropertyQualifiers(IContract contract, IPropertyDefinition propertyDefinition) =>
            contract.ContractPropertySources.Where(s => s.GetPropDef() == propertyDefinition).ToList();

        public IPropertyQualifier DetectNotLinkedPropertyQualifier(IContract contract, IPropertyDefinition propertyDefinition) =>
            contract.ContractPropertySources.FirstOrDefault(s => s.GetPropDef() == propertyDefinition && !s.IsLinked);

        public IProperty CreateProperty(IPropertyValueOwner owner, IPropertyQualifier propertyQualifier, OwnerPropertyOptions options) => Values(owner).GetProperty(propertyQualifier);

        public IConceptualProperty CreateConceptualProperty(IPropertyOwner owner, IContractPropertySource contractPropertySource, OwnerPropertyOptions options) => Values(owner).GetProperty(contractPropertySource);
        public IContractProperty CreateContractProperty(IPropertyOwner owner, IContractPropertySource contractPropertySource, OwnerPropertyOptions options) => Values(owner).GetProperty(contractPropertySource);
        public IDirectProperty CreateDirectProperty(IPropertyValueOwner owner, IPropertyDefinition propertyDefinition, OwnerPropertyOptions options) => Values(owner).GetProperty(propertyDefinition);

        private static OwnerPropertyValues Values(IPropertyValueOwner owner) =>
            (owner as IHoldsPropertyValues)?.PropertyValues ?? throw new WrappersException("The object holds no property values.");

        // The values the owners that hold values have for the qualifiers; an owner without any is left out.
        public Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>> GetAssignedPropValues(
            IEnumerable<IPropertyOwner> owners, IEnumerable<IPropertyQualifier> propertyQualifiers, ScopeTemporaryCacheInformation cacheInformation,
            ICheckProtectionCallback checkProtectionCallback)
        {
            var qualifiers = propertyQualifiers.ToList();
            var result = new Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>>();
            foreach (var owner in owners)
            {
                var values = (owner as IHoldsPropertyValues)?.PropertyValues;
                var assigned = qualifiers.Where(q => values?.GetValue(q) != null)
                    .ToDictionary(q => q, q => (IAssignedPropValue)new AssignedPropValue(values.GetValue(q)));
                if (assigned.Count > 0)
                {
                    result[owner.Data] = Tuple.Create(owner, assigned);
                }
            }
            return result;
        }

        public Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>> SafeGetAssignedPropValues(
            IEnumerable<IPropertyOwner> owners, IEnumerable<IPropertyQualifier> propertyQualifiers, ScopeTemporaryCacheInformation cacheInformation,
            ICheckProtectionCallback checkProtectionCallback) => throw new NotSupportedException(nameof(SafeGetAssignedPropValues));
    }
}
