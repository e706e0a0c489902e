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
    /// <summary>
    /// Keeps each owner's property values in memory in an OwnerPropertyValues, which the owner
    /// classes expose and to which IPropertyOwnerWithValues forwards the IPropertyOwner members.
    /// PropertyValueFactory makes a value of the proxy's kind, and the definitions store supplies
    /// equal values through EnsureValue; Assign tells the store when a value is used or released,
    /// registers an undo step and marks the owner as modified in the transaction manager.
    /// Derealizing a contract drops the values held for that contract's property sources.
    /// OwnershipPackageRegistry builds properties and assigned-value tables from these stores, and
    /// OwnerScopes finds an owner's scopes anew on each read. In this stub the ignoreEvents flags,
    /// the options of GetOwnerProperties and CreateProperty, and the cache information are not
    /// used.
    /// </summary>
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

    // A property owner whose value members are those of its OwnerPropertyValues.
    public interface IPropertyOwnerWithValues : IPropertyOwner, IHoldsPropertyValues
    {
        ObjectState IPropertyOwner.ObjectState => PropertyValues.ObjectState;
        IModelCollection<IContract> IPropertyOwner.RealizedContracts => PropertyValues.RealizedContracts;
        IModelCollection<IContract> IPropertyOwner.AllContracts => PropertyValues.AllContracts;
        IModelCollection<IConcept> IPropertyOwner.InheritedConcepts => PropertyValues.InheritedConcepts;
        IModelCollection<IConcept> IPropertyOwner.AutoAppointedConcepts => PropertyValues.AutoAppointedConcepts;
        IModelCollection<IProperty> IPropertyOwner.Properties => PropertyValues.Properties;
        IProperty IPropertyOwner.TileImage => PropertyValues.TileImage;
        bool IPropertyOwner.CanRealizeContract(IContract contract) => PropertyValues.CanRealize(contract);
        bool IPropertyOwner.CanDerealizeContract(IContract contract) => PropertyValues.CanDerealize(contract);
        bool IPropertyOwner.Realizes(IContract contract) => PropertyValues.RealizesAny(contract);
        IContractRealization IPropertyOwner.RealizeContract(IContract contract) => PropertyValues.Realize(contract);
        bool IPropertyOwner.DerealizeContract(IContract contract) => PropertyValues.Derealize(contract);
        IContractRealization IPropertyOwner.GetContractRealization(IContract contract) => PropertyValues.GetRealization(contract);
        IOwnerProperties IPropertyOwner.GetOwnerProperties(bool ignoreEvents) => PropertyValues;
        IOwnerProperties IPropertyOwner.GetOwnerProperties(OwnerPropertiesOptions options, bool ignoreEvents) => PropertyValues;
        List<IProperty> IPropertyOwner.GetProperties(OwnerPropertiesOptions options) => PropertyValues.GetProperties(options);
        IProperty IPropertyOwner.GetProperty(string propDefCode, IContract contract, bool ignoreEvents) => PropertyValues.GetProperty(propDefCode, contract);
        IProperty IPropertyOwner.GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents) => propertyQualifier == null ? null : PropertyValues.GetProperty(propertyQualifier);
        IPropertyValue IPropertyOwner.GetPropertyValue(string propDefCode) => PropertyValues.GetPropertyValue(propDefCode);
        void IPropertyOwner.AddDynamicProperty(IContractPropertySource contractPropertySource) => PropertyValues.AddDynamic(contractPropertySource);
    }

    // The values of one owner by qualifier, with their measure units and the owner's properties. A change
    // marks the owner as modified in the open transaction, and the store counts who holds each value.
    // The owner has its own concept (e.g. the element concept) and may inherit concepts (from its groups):
    // with the contracts it realizes itself, these are all its contracts.
    public class OwnerPropertyValues : IOwnerProperties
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

        // The values of an owner that has its own concept and inherits concepts; it is registered as created.
        public OwnerPropertyValues(CommonModelRegistry common, IPropertyValueOwner owner, Func<IConceptsPackageRegistry, IConcept> ownConcept,
            Func<IEnumerable<IConcept>> inheritedConcepts = null) : this(common, owner)
        {
            _ownConcept = ownConcept;
            _inheritedConcepts = inheritedConcepts;
            TransactionManager.RegisterCreatedObject(_owner);
            RegisterModified();
        }

        private readonly Func<IConceptsPackageRegistry, IConcept> _ownConcept;
        private readonly Func<IEnumerable<IConcept>> _inheritedConcepts;
        private readonly HashSet<IContractPropertySource> _dynamic = new HashSet<IContractPropertySource>();
        private Transactions.TransactionManager TransactionManager => _registry.ObjectSpace.EnsureWrappersData(_registry).TransactionManager;
        private CommonModelRegistry Common => (CommonModelRegistry)_registry.CommonModelRegistry;

        // Created while the transaction it was made in is open.
        public ObjectState ObjectState => TransactionManager.IsCreated(_owner) ? ObjectState.Created : ObjectState.Active;

        public IConcept OwnConcept => _ownConcept?.Invoke(_registry.ConceptsPackageRegistry);
        public ModelCollection<IConcept> AutoAppointedConcepts => Kept(ref _autoAppointed, OwnConcept == null ? Enumerable.Empty<IConcept>() : new[] { OwnConcept });
        public ModelCollection<IConcept> InheritedConcepts => Kept(ref _inherited, (_inheritedConcepts?.Invoke() ?? Enumerable.Empty<IConcept>()).Distinct());
        public ModelCollection<IContract> AllContracts => Kept(ref _all, AutoAppointedConcepts.Cast<IContract>().Concat(InheritedConcepts).Concat(_realizations.Keys).Distinct());
        public ModelCollection<IProperty> Properties => Kept(ref _shown, GetProperties(OwnerPropertiesOptions.None));
        private ModelCollection<IConcept> _autoAppointed, _inherited;
        private ModelCollection<IContract> _all;
        private ModelCollection<IProperty> _shown;

        // A collection kept in step with what it shows each time it is read.
        private ModelCollection<T> Kept<T>(ref ModelCollection<T> collection, IEnumerable<T> items)
        {
            collection ??= new ModelCollection<T>(Common.SubscriptionsManager);
            var list = items.ToList();
            if (!collection.SequenceEqual(list))
            {
                collection.Assign(list);
            }
            return collection;
        }

        // Realized by the owner itself, through its own concept or through its groups.
        public bool RealizesAny(IContract contract) => contract != null && AllContracts.Contains(contract);

        // The own picture, when the owner holds one.
        public IProperty TileImage => Qualifiers.Where(q => q.GetPropDef() == Store.PicturePropDef).Select(GetProperty).FirstOrDefault();

        // The properties of every contract's property sources (a dynamic one only once added or with a value) and the
        // own properties that hold a value, as the options select them.
        public List<IProperty> GetProperties(OwnerPropertiesOptions options)
        {
            const OwnerPropertiesOptions kinds = OwnerPropertiesOptions.LinkedProperties | OwnerPropertiesOptions.NonLinkedProperties
                | OwnerPropertiesOptions.DynamicWithValue | OwnerPropertiesOptions.DynamicWithoutValue | OwnerPropertiesOptions.OwnProperties;
            if ((options & kinds) == 0)
            {
                options |= kinds;
            }
            var held = Qualifiers.ToHashSet();
            var sources = AllContracts.SelectMany(c => c.ContractPropertySources).Where(s => s.IsAlive)
                .Where(s => s.IsLinked ? options.HasFlag(OwnerPropertiesOptions.LinkedProperties) : options.HasFlag(OwnerPropertiesOptions.NonLinkedProperties))
                .Where(s => !s.IsDynamic || (held.Contains(s) || _dynamic.Contains(s)) && options.HasFlag(held.Contains(s) ? OwnerPropertiesOptions.DynamicWithValue : OwnerPropertiesOptions.DynamicWithoutValue))
                .Where(s => (!options.HasFlag(OwnerPropertiesOptions.Mandatory) || s.IsMandatory) && (!options.HasFlag(OwnerPropertiesOptions.Unique) || s.IsUnique)
                    && (!options.HasFlag(OwnerPropertiesOptions.Hidden) || s.IsHidden) && (!options.HasFlag(OwnerPropertiesOptions.Indexable) || s.IsIndexable))
                .Cast<IPropertyQualifier>();
            var own = options.HasFlag(OwnerPropertiesOptions.OwnProperties) ? held.OfType<IPropertyDefinition>() : Enumerable.Empty<IPropertyQualifier>();
            return sources.Concat(own)
                .Where(q => !options.HasFlag(OwnerPropertiesOptions.WithValue) || held.Contains(q))
                .Where(q => !options.HasFlag(OwnerPropertiesOptions.WithoutValue) || !held.Contains(q))
                .Select(q => (IProperty)GetProperty(q)).ToList();
        }

        public void AddDynamic(IContractPropertySource source)
        {
            if (source == null || !source.IsDynamic || !RealizesAny(source.Contract))
            {
                throw new WrappersException("Only a dynamic property source of one of the owner's contracts can be added.");
            }
            _dynamic.Add(source);
        }

        IProperty IOwnerProperties.GetProperty(IPropertyQualifier propertyQualifier, bool create, bool ignoreEvents) =>
            propertyQualifier == null || !create && GetValue(propertyQualifier) == null ? null : GetProperty(propertyQualifier);

        // The properties of the owner's contracts that have a formula (this one, if given).
        IEnumerable<IProperty> IOwnerProperties.GetFormulaProperties(IFormula formula) => EvaluationPropertyInfo.FormulaProperties(
            GetProperties(OwnerPropertiesOptions.LinkedProperties | OwnerPropertiesOptions.NonLinkedProperties | OwnerPropertiesOptions.DynamicWithValue | OwnerPropertiesOptions.DynamicWithoutValue), formula);

        // The text that the owner holds for the definition with the code through its own concept (e.g. its name).
        public string GetOwnText(string propDefCode) => (GetValue(OwnSource(propDefCode)) as IStringPropertyValue)?.Value;

        public void SetOwnText(string propDefCode, string text) =>
            Assign(OwnSource(propDefCode), text == null ? null : new StringPropertyValueProxy(text, Common), null);

        private IPropertyQualifier OwnSource(string propDefCode) =>
            OwnConcept?.ContractPropertySources.FirstOrDefault(s => s.GetPropDef()?.Code == propDefCode) ?? throw new WrappersException($"The own concept has no '{propDefCode}' property.");

        public IPropertyValueOwner Owner => _owner;

        // The values of every live owner of the store that keeps them here.
        public static IEnumerable<OwnerPropertyValues> Holders(CommonModelRegistry common) =>
            common.GetObjects<IHoldsPropertyValues>().Where(o => o.IsAlive).Select(o => o.PropertyValues).ToList();

        private PropertyDefinitionsPackageRegistry Store => (PropertyDefinitionsPackageRegistry)_registry.PropertyDefinitionsPackageRegistry;

        public IEnumerable<IPropertyQualifier> Qualifiers => _values.Keys.ToList();
        // The value held for the qualifier; for a contract whose realization keeps no own values, the source's default value.
        public IPropertyValue GetValue(IPropertyQualifier qualifier) =>
            qualifier is IContractPropertySource source && GetRealization(source.Contract) is { OwnPropertyValues: false } ? source.DefaultPropertyValue
            : _values.TryGetValue(qualifier, out var held) ? held.Value : null;
        public IMeasureUnit GetMeasureUnit(IPropertyQualifier qualifier) => _values.TryGetValue(qualifier, out var held) ? held.Unit : null;

        // The properties that hold a value.
        public IEnumerable<IProperty> PropertiesWithValues => Qualifiers.Select(GetProperty).ToList();

        public IPropertyValue GetPropertyValue(string propDefCode) => Qualifiers.Where(q => q.GetPropDef()?.Code == propDefCode).Select(GetValue).FirstOrDefault();

        // The property of the definition with the code: through the contract's property source when a contract is given,
        // else the one holding a value, else one of the owner's contracts, else the own one.
        public IProperty GetProperty(string propDefCode, IContract contract)
        {
            IPropertyQualifier qualifier = contract == null
                ? Qualifiers.FirstOrDefault(q => q.GetPropDef()?.Code == propDefCode)
                  ?? AllContracts.SelectMany(c => c.ContractPropertySources).FirstOrDefault(s => !s.IsLinked && s.GetPropDef()?.Code == propDefCode)
                  ?? (IPropertyQualifier)Store.GetPropertyDefinitionByCode(propDefCode)
                : contract.ContractPropertySources.FirstOrDefault(s => s.GetPropDef()?.Code == propDefCode);
            return qualifier == null ? null : GetProperty(qualifier);
        }

        // Marks the owner as changed in the open transaction (e.g. when it is created).
        public void RegisterModified() => _registry.ObjectSpace.EnsureWrappersData(_registry).TransactionManager.RegisterAutoModifiedObject(_owner);

        public Property GetProperty(IPropertyQualifier qualifier)
        {
            if (!_properties.TryGetValue(qualifier, out var property))
            {
                if (qualifier.Contract != null && _owner is IPropertyOwner && !RealizesAny(qualifier.Contract))
                {
                    throw new WrappersException($"The owner does not realize the contract '{qualifier.Contract.Name}'.");
                }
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
            // A double value without a unit of its own is kept in the unit it is assigned with.
            if (value is DoublePropertyValue { MeasureUnit: null } unitless && measureUnit != null)
            {
                value = Store.EnsureValue(value.Definition, unitless.InUnit(measureUnit, false));
            }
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
            if (Realizes(contract))
            {
                return GetRealization(contract);
            }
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

        // Gives a copy of the owner the contracts it realizes, and the values that the copy can hold and has none of yet.
        public void CopyTo(OwnerPropertyValues copy, bool realizedContracts, bool values)
        {
            foreach (var contract in realizedContracts ? _realizations.Keys.ToList() : new List<IContract>())
            {
                copy.Realize(contract);
            }
            foreach (var qualifier in values ? Qualifiers : Enumerable.Empty<IPropertyQualifier>())
            {
                if (copy.GetValue(qualifier) == null && (qualifier.Contract == null || copy.RealizesAny(qualifier.Contract)))
                {
                    copy.Assign(qualifier, GetValue(qualifier), GetMeasureUnit(qualifier));
                }
            }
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

        // A contract property source keeps its default value under its definition, whether the source or the definition qualifies it.
        public IProperty CreateProperty(IPropertyValueOwner owner, IPropertyQualifier propertyQualifier, OwnerPropertyOptions options) =>
            Values(owner).GetProperty(owner is ContractPropertySource source && propertyQualifier == source ? source.GetPropDef() : propertyQualifier);

        public IConceptualProperty CreateConceptualProperty(IPropertyOwner owner, IContractPropertySource contractPropertySource, OwnerPropertyOptions options) => Values(owner).GetProperty(contractPropertySource);
        public IContractProperty CreateContractProperty(IPropertyOwner owner, IContractPropertySource contractPropertySource, OwnerPropertyOptions options) => Values(owner).GetProperty(contractPropertySource);
        public IDirectProperty CreateDirectProperty(IPropertyValueOwner owner, IPropertyDefinition propertyDefinition, OwnerPropertyOptions options) => Values(owner).GetProperty(propertyDefinition);

        private static OwnerPropertyValues Values(IPropertyValueOwner owner) =>
            HeldValues(owner) ?? throw new WrappersException("The object holds no property values.");

        // The values the owner holds; an item that adds an element to one more group answers with the element's.
        private static OwnerPropertyValues HeldValues(IPropertyValueOwner owner) =>
            (owner as IHoldsPropertyValues ?? (owner as Catalogization.IMultiCatalogedItem)?.GroupPropertyOwner as IHoldsPropertyValues)?.PropertyValues;

        // The values the owners that hold values have for the qualifiers; an owner without any is left out.
        public Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>> GetAssignedPropValues(
            IEnumerable<IPropertyOwner> owners, IEnumerable<IPropertyQualifier> propertyQualifiers, ScopeTemporaryCacheInformation cacheInformation,
            ICheckProtectionCallback checkProtectionCallback)
        {
            var qualifiers = propertyQualifiers?.ToList();
            var result = new Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>>();
            foreach (var owner in owners)
            {
                var values = HeldValues(owner);
                // No qualifiers: every value the owner holds.
                var assigned = (qualifiers ?? values?.Qualifiers ?? Enumerable.Empty<IPropertyQualifier>()).Where(q => values?.GetValue(q) != null)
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
            ICheckProtectionCallback checkProtectionCallback) =>
            GetAssignedPropValues(owners.Where(o => checkProtectionCallback?.CheckAccess(o) != false), propertyQualifiers, cacheInformation, checkProtectionCallback);
    }

    // The owner scopes (references, catalogs, groups) that hold an owner, found anew each time they are read.
    public static class OwnerScopes
    {
        private static readonly ConditionalWeakTable<ModelObject, ModelCollection<IOwnerScope>> OfOwners = new ConditionalWeakTable<ModelObject, ModelCollection<IOwnerScope>>();

        public static IModelCollection<IOwnerScope> Of(ModelObject owner)
        {
            var scopes = OfOwners.GetValue(owner, o => new ModelCollection<IOwnerScope>(o.SubscriptionsManager));
            scopes.Assign(owner.Registry.GetObjects<IOwnerScope>().Where(s => (s as IModelObject)?.IsAlive != false && s.Contains(owner as IPropertyOwner)).ToList());
            return scopes;
        }
    }
}
