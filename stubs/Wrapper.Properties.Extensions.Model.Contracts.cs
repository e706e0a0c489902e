// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.

using System.Collections;
using System.Runtime.CompilerServices;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Customizing;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.NumericProperties.DoubleProperties;
using Codification = Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts
{
    public interface IContract : IModelObject, IIdentificable, IAbleToDie, IStoreable, IAbleToHaveName
    {
        IModelCollection<IPropertySource> AllPropertySources { get; }
        IModelCollection<IPropertySource> PropertySources { get; }
        IModelCollection<IContractPropertySource> ContractPropertySources { get; }
        bool CanCreatePropertySource(IPropertyDefinition definition);
        bool CanCreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource);
        bool CanCreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IPropertyDefinition definition);
        IPropertySource CreatePropertySource(IPropertyDefinition definition, CoreObjectStorageType storageType);
        IPropertySource CreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IPropertyDefinition definition, CoreObjectStorageType storageType);
        IPropertySource CreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource, CoreObjectStorageType storageType);
        bool DeletePropertySource(IPropertySource propertySource);
        void UpdatePropertySource(IPropertySource propertySource, IPropertyDefinition definition);
        void UpdatePropertySource(IPropertySource propertySource, ILinkDefinitionEnd linkDefinitionEnd, IPropertyDefinition definition);
        void UpdatePropertySource(IPropertySource propertySource, ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource);
        IPropertySource GetPropertySource(string propDefCode);
        IContractPropertySource GetContractPropertySource(IPropertySource propertySource);
        IContractRealization GetContractRealization(IPropertyOwner propertyOwner);
    }

    public interface IContractPropertySource : IModelObject, IIdentificable, IAbleToDie, IStoreable, IAbleToHaveId, IAbsoluteCodeableApiObject,
        ISinglePropertyValueOwner, IPropertyValueOwner, IPropertyQualifier, IFormulaTargetQualifier, ISearchConditionTargetQualifier
    {
        IContract Contract { get; }
        IPropertySource PropertySource { get; }
        string DisplayName { get; }
        int Position { get; set; }
        bool IsLinked { get; }
        IModelCollection<IFormula> AllFormulas { get; }
        IModelCollection<INestedContractPropertySourceWrapper> NestedContractPropertySourceWrappers { get; }
        IPropertyValue DefaultPropertyValue { get; }
        IPublisher DefaultPropertyValueProperty { get; }
        IMeasureUnit DefaultMeasureUnit { get; set; }
        bool IsMandatory { get; set; }
        bool IsHidden { get; set; }
        bool IsSpecial { get; set; }
        bool IsUnique { get; set; }
        bool IsIndexable { get; set; }
        bool IsDefaultIfEmpty { get; set; }
        bool IsDynamic { get; set; }
        bool IsPublic { get; set; }
        bool IsDisplayedForSelection { get; set; }
        bool IsSetBeforeApplying { get; set; }
        bool IsUsedInModelFamiliesDefault { get; set; }
        bool IsReadOnly { get; set; }
        bool IsNameManuallySet { get; set; }
        bool IsDefaultEnabled { get; }
        bool IsMandatoryEnabled { get; }
        bool IsHiddenEnabled { get; }
        bool IsSpecialEnabled { get; }
        bool IsUniqueEnabled { get; }
        bool IsIndexableEnabled { get; }
        bool IsDefaultIfEmptyEnabled { get; }
        bool IsDynamicEnabled { get; }
        bool IsPublicEnabled { get; }
        bool IsDisplayedForSelectionEnabled { get; }
        bool IsSetBeforeApplyingEnabled { get; }
        bool IsUsedInModelFamiliesDefaultEnabled { get; }
        bool IsReadOnlyEnabled { get; }
        string GetAutoGeneratedNamePreview();
        IPropertyDefinition GetPropertyDefinition();
        IAppointedFormula GetAppointedFormula(IFormulaAppointer formulaAppointer);
        void SetDisplayName(string newDisplayName);
        void SetDefaultMeasureUnitForAllValues();
        IList<IPublisher> GetChangingMeasureUnitProgressPublishers();
        ISetIsUniquePropertyAsyncOperation CreateSetIsUniqueAsyncOperation();
        IResetIsUniquePropertyAsyncOperation CreateResetIsUniqueAsyncOperation();
    }

    public interface IContractRealization : IModelObject, IIdentificable, IAbleToDie, IStoreable
    {
        bool OwnPropertyValues { get; set; }
        bool OwnPropertyValuesEnabled { get; }
    }

    public interface INestedContractPropertySourceWrapper : IModelObject, IIdentificable, IAbleToDie, IStoreable, IFormulaTargetQualifier, ISearchConditionTargetQualifier
    {
        IContract Contract { get; }
        IContractPropertySource ContainingItem { get; }
        IContractPropertySource NestedItem { get; }
        string DisplayName { get; }
        bool IsLinked { get; }
        IAppointedFormula GetAppointedFormula(IFormulaAppointer formulaAppointer);
    }

    public interface IContractsPackageRegistry
    {
        IModelCollection<IContractPropertySource> AllIndexableContractPropertySources { get; }
        IModelCollection<IContractPropertySource> AllPublicContractPropertySources { get; }
    }

    // A long operation that reports its progress (Current of Max) to its subscribers.
    public interface IResetIsUniquePropertyAsyncOperation : IPublisher
    {
        int Current { get; }
        int Max { get; }
        void Execute(CancellationToken cancellationToken);
    }

    public interface ISetIsUniquePropertyAsyncOperation : IPublisher
    {
        int Current { get; }
        int Max { get; }
        void Execute(CancellationToken cancellationToken);
    }

    // A contract holds its own property sources; it sees those of its super-contracts too, each through one
    // contract property source of its own, and hands changes on to its sub-contracts.
    public abstract class Contract : ModelObject, IContract
    {
        private readonly ModelCollection<IPropertySource> _propertySources;
        private readonly ModelCollection<IPropertySource> _allPropertySources;
        private readonly ModelCollection<IContractPropertySource> _contractPropertySources;

        protected Contract(CommonModelRegistry registry, string kind, Guid? id) : base(registry, kind, id)
        {
            _propertySources = new ModelCollection<IPropertySource>(SubscriptionsManager);
            _allPropertySources = new ModelCollection<IPropertySource>(SubscriptionsManager);
            _contractPropertySources = new ModelCollection<IContractPropertySource>(SubscriptionsManager);
        }

        public abstract string Name { get; set; }
        public abstract string AbsoluteCode { get; }
        public IModelCollection<IPropertySource> AllPropertySources => _allPropertySources;
        public IModelCollection<IPropertySource> PropertySources => _propertySources;
        public IModelCollection<IContractPropertySource> ContractPropertySources => _contractPropertySources;

        // The super-contracts from the farthest one down, and the direct sub-contracts.
        protected abstract IEnumerable<Contract> SuperContracts { get; }
        protected abstract IEnumerable<Contract> SubContracts { get; }

        protected abstract ContractPropertySource CreateContractPropertySource(IPropertySource propertySource);

        protected virtual void ContractPropertySourcesChanged() { }

        // A definition is given once per contract line: not when this contract, a super- or a sub-contract has it already.
        public bool CanCreatePropertySource(IPropertyDefinition definition) =>
            definition != null && definition.IsAlive && !Related().Any(contract => contract._propertySources.Any(source => !source.IsLinked && source.Definition == definition));

        public bool CanCreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource) =>
            linkedConceptPropertySource != null && CanCreatePropertySource(linkDefinitionEnd, linkedConceptPropertySource.GetPropertyDefinition());

        public bool CanCreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IPropertyDefinition definition) =>
            linkDefinitionEnd != null && definition != null && !Related().Any(contract =>
                contract._propertySources.Any(source => source.LinkDefinitionEnd == linkDefinitionEnd && source.Definition == definition));

        public IPropertySource CreatePropertySource(IPropertyDefinition definition, CoreObjectStorageType storageType) =>
            CanCreatePropertySource(definition) ? AddPropertySource(new PropertySource(this, definition, null, null, StorageOf(storageType)))
                : throw new InvalidOperationException("The property source cannot be created in this contract.");

        public IPropertySource CreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IPropertyDefinition definition, CoreObjectStorageType storageType) =>
            CanCreatePropertySource(linkDefinitionEnd, definition) ? AddPropertySource(new PropertySource(this, definition, linkDefinitionEnd, null, StorageOf(storageType)))
                : throw new InvalidOperationException("The linked property source cannot be created in this contract.");

        public IPropertySource CreatePropertySource(ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource, CoreObjectStorageType storageType) =>
            CanCreatePropertySource(linkDefinitionEnd, linkedConceptPropertySource)
                ? AddPropertySource(new PropertySource(this, linkedConceptPropertySource.GetPropertyDefinition(), linkDefinitionEnd, linkedConceptPropertySource, StorageOf(storageType)))
                : throw new InvalidOperationException("The linked property source cannot be created in this contract.");

        public bool DeletePropertySource(IPropertySource propertySource)
        {
            if (propertySource == null || !_propertySources.Contains(propertySource))
            {
                return false;
            }
            _propertySources.Assign(_propertySources.Where(source => source != propertySource));
            ((ModelObject)propertySource).Delete();
            RefreshSources();
            RefreshUsage(propertySource.Definition);
            return true;
        }

        public void UpdatePropertySource(IPropertySource propertySource, IPropertyDefinition definition) =>
            Update(propertySource, definition, null, null);

        public void UpdatePropertySource(IPropertySource propertySource, ILinkDefinitionEnd linkDefinitionEnd, IPropertyDefinition definition) =>
            Update(propertySource, definition, linkDefinitionEnd, null);

        public void UpdatePropertySource(IPropertySource propertySource, ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource) =>
            Update(propertySource, linkedConceptPropertySource?.GetPropertyDefinition(), linkDefinitionEnd, linkedConceptPropertySource);

        public IPropertySource GetPropertySource(string propDefCode) =>
            _allPropertySources.FirstOrDefault(source => !source.IsLinked && source.Definition?.Code == propDefCode);

        public IContractPropertySource GetContractPropertySource(IPropertySource propertySource) =>
            _contractPropertySources.FirstOrDefault(source => source.PropertySource == propertySource);

        public IContractRealization GetContractRealization(IPropertyOwner propertyOwner) => propertyOwner?.GetContractRealization(this);

        // Sets the sources this contract sees from its line, keeps one contract property source per source, then does the same below.
        protected void RefreshSources()
        {
            _allPropertySources.Assign(SuperContracts.Append(this).SelectMany(contract => contract._propertySources).ToList());
            foreach (var stale in _contractPropertySources.Where(source => !_allPropertySources.Contains(source.PropertySource)).ToList())
            {
                ((ModelObject)stale).Delete();
            }
            var kept = _contractPropertySources.Where(source => source.IsAlive).ToList();
            kept.AddRange(_allPropertySources.Where(source => kept.All(item => item.PropertySource != source)).Select(CreateContractPropertySource));
            _contractPropertySources.Assign(kept.OrderBy(source => source.Position).ThenBy(source => _allPropertySources.ToList().IndexOf(source.PropertySource)));
            ContractPropertySourcesChanged();
            ContractsPackageRegistry.Of(Registry)?.Refresh();
            foreach (var subContract in SubContracts)
            {
                subContract.RefreshSources();
            }
        }

        protected override void OnDeleted()
        {
            foreach (var source in _contractPropertySources.ToList())
            {
                ((ModelObject)source).Delete();
            }
            var definitions = _propertySources.Select(source => source.Definition).ToArray();
            foreach (var source in _propertySources.ToList())
            {
                ((ModelObject)source).Delete();
            }
            _propertySources.Assign(null);
            _contractPropertySources.Assign(null);
            ContractsPackageRegistry.Of(Registry)?.Refresh();
            RefreshUsage(definitions);
        }

        private IPropertySource AddPropertySource(PropertySource propertySource)
        {
            _propertySources.Assign(_propertySources.Append(propertySource));
            RefreshSources();
            RefreshUsage(propertySource.Definition);
            return propertySource;
        }

        // The definitions list the live contracts whose own property sources use them.
        private void RefreshUsage(params IPropertyDefinition[] definitions)
        {
            var contracts = Registry.GetObjects<Contract>().Where(contract => contract.IsAlive).OrderBy(contract => contract.ObjectId).ToList();
            foreach (var definition in definitions.Distinct())
            {
                if (definition?.ContractsWhereThisPropertyDefinitionIsUsed is ModelCollection<IContract> used)
                {
                    used.Assign(contracts.Where(contract => contract._propertySources.Any(source => source.Definition == definition)));
                }
            }
        }

        private void Update(IPropertySource propertySource, IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd, IConceptPropertySource linkedConceptPropertySource)
        {
            if (propertySource is not PropertySource source || !_propertySources.Contains(source))
            {
                throw new InvalidOperationException("The property source is not one of this contract's own.");
            }
            var old = source.Definition;
            source.Set(definition, linkDefinitionEnd, linkedConceptPropertySource);
            RefreshUsage(old, definition);
        }

        private CoreObjectStorageType StorageOf(CoreObjectStorageType storageType) => storageType == CoreObjectStorageType.Default ? StorageType : storageType;

        private IEnumerable<Contract> Related()
        {
            var related = new List<Contract>();
            void Down(Contract contract)
            {
                related.Add(contract);
                foreach (var sub in contract.SubContracts)
                {
                    Down(sub);
                }
            }
            Down(this);
            return related.Concat(SuperContracts);
        }
    }

    // One property source as a contract sees it: its own display name, position and flags.
    public class ContractPropertySource : ModelObject, IContractPropertySource, IHoldsPropertyValues
    {
        private string _displayName;
        private int _position;
        private IMeasureUnit _defaultMeasureUnit;
        private readonly Dictionary<string, bool> _flags = new Dictionary<string, bool>();

        public ContractPropertySource(Contract contract, IPropertySource propertySource, string kind = "ContractPropertySource")
            : base(contract.Registry, kind)
        {
            Contract = contract;
            PropertySource = propertySource;
            StorageType = propertySource.StorageType;
            _position = contract.ContractPropertySources.Count;
        }

        public IContract Contract { get; }
        public IPropertySource PropertySource { get; }
        public string DisplayName => IsNameManuallySet ? _displayName : GetAutoGeneratedNamePreview();
        // A tree node shows the source by its display name.
        public override string ToString() => DisplayName;
        public bool IsLinked => PropertySource.IsLinked;
        public string AbsoluteCode => Contract is Codification.IAbsoluteCodeableApiObject codeable ? codeable.AbsoluteCode + "." + PropertySource.Definition?.Code : null;
        // The live formulas appointed to this source or set on an owner's property through it.
        public IModelCollection<IFormula> AllFormulas => _allFormulas ??= new ComputedModelCollection<IFormula>(SubscriptionsManager, () =>
            Registry.GetObjects<Formula>().Where(f => f.IsAlive && (f.Appointments.Any(a => a.FormulaTargetQualifier == this)
                || f.InOwnerFormulas.OfType<OwnerFormula>().Any(o => o.Info.ContractPropertySource == this))).OrderBy(f => f.ObjectId));
        private IModelCollection<IFormula> _allFormulas;
        // The sources nested in this one: those of its definition when that is a contract itself (the columns of a table), one wrapper each.
        public IModelCollection<INestedContractPropertySourceWrapper> NestedContractPropertySourceWrappers => _nested ??= new ComputedModelCollection<INestedContractPropertySourceWrapper>(SubscriptionsManager, () =>
        {
            var items = (GetPropDef() as IContract)?.ContractPropertySources.Where(item => item.IsAlive).ToList() ?? new List<IContractPropertySource>();
            foreach (var stale in _nestedWrappers.Keys.Except(items).ToList())
            {
                _nestedWrappers.Remove(stale, out var wrapper);
                wrapper.Delete();
            }
            return items.Select(item => _nestedWrappers.TryGetValue(item, out var wrapper) ? wrapper : _nestedWrappers[item] = new NestedContractPropertySourceWrapper(this, item)).ToList();
        });
        private IModelCollection<INestedContractPropertySourceWrapper> _nested;
        private readonly Dictionary<IContractPropertySource, NestedContractPropertySourceWrapper> _nestedWrappers = new Dictionary<IContractPropertySource, NestedContractPropertySourceWrapper>();
        // The default value is the value that the source holds itself for its definition.
        public OwnerPropertyValues PropertyValues => _values ??= new OwnerPropertyValues(Registry, this);
        private OwnerPropertyValues _values;
        public IPropertyValue DefaultPropertyValue => PropertyValues.GetValue(GetPropDef());
        public IPublisher DefaultPropertyValueProperty => null;
        public IPropertyValueOwnerData Data => new PropertyValueOwnerData(CoreObjectIdentifier.Create(this));

        public int Position
        {
            get => _position;
            set { _position = value; Changed(nameof(Position)); }
        }

        public IMeasureUnit DefaultMeasureUnit
        {
            get => _defaultMeasureUnit;
            set { _defaultMeasureUnit = value; Changed(nameof(DefaultMeasureUnit)); }
        }

        public bool IsMandatory { get => Flag(); set => SetFlag(value); }
        public bool IsHidden { get => Flag(); set => SetFlag(value); }
        public bool IsSpecial { get => Flag(); set => SetFlag(value); }
        public bool IsUnique { get => Flag(); set => SetFlag(value); }
        public bool IsIndexable { get => Flag(); set => SetFlag(value); }
        public bool IsDefaultIfEmpty { get => Flag(); set => SetFlag(value); }
        public bool IsDynamic { get => Flag(); set => SetFlag(value); }
        public bool IsPublic { get => Flag(); set => SetFlag(value); }
        public bool IsDisplayedForSelection { get => Flag(); set => SetFlag(value); }
        public bool IsSetBeforeApplying { get => Flag(); set => SetFlag(value); }
        public bool IsUsedInModelFamiliesDefault { get => Flag(); set => SetFlag(value); }
        public bool IsReadOnly { get => Flag(); set => SetFlag(value); }
        public bool IsNameManuallySet { get => Flag(); set => SetFlag(value); }

        // A flag can be changed where the contract is not permanent; a linked source takes no default,
        // is never unique and is not indexed.
        private bool Changeable => Contract.StorageType != CoreObjectStorageType.Permanent;
        public bool IsDefaultEnabled => Changeable && !IsLinked;
        public bool IsMandatoryEnabled => Changeable;
        public bool IsHiddenEnabled => Changeable;
        public bool IsSpecialEnabled => Changeable;
        public bool IsUniqueEnabled => Changeable && !IsLinked;
        public bool IsIndexableEnabled => Changeable && !IsLinked;
        public bool IsDefaultIfEmptyEnabled => IsDefaultEnabled;
        public bool IsDynamicEnabled => Changeable;
        public bool IsPublicEnabled => Changeable;
        public bool IsDisplayedForSelectionEnabled => Changeable;
        public bool IsSetBeforeApplyingEnabled => Changeable;
        public bool IsUsedInModelFamiliesDefaultEnabled => Changeable;
        public bool IsReadOnlyEnabled => Changeable;

        public string GetAutoGeneratedNamePreview()
        {
            var name = PropertySource.Definition?.Name;
            return PropertySource.LinkDefinitionEnd == null ? name : PropertySource.LinkDefinitionEnd.Name + "." + name;
        }

        public IPropertyDefinition GetPropertyDefinition() => PropertySource.Definition;
        public IPropertyDefinition GetPropDef() => PropertySource.Definition;
        public IAppointedFormula GetAppointedFormula(IFormulaAppointer formulaAppointer) => formulaAppointer?.AppointedFormulas.FirstOrDefault(a => a.FormulaTargetQualifier == this);

        public void SetDisplayName(string newDisplayName)
        {
            _displayName = newDisplayName;
            IsNameManuallySet = !string.IsNullOrEmpty(newDisplayName);
            Changed(nameof(DisplayName));
        }

        // The owners that hold a value through this source.
        internal List<OwnerPropertyValues> Holders() => OwnerPropertyValues.Holders(Registry).Where(h => h.GetValue(this) != null).ToList();

        // Every number held through this source is given in the default unit; each owner is reported done.
        public void SetDefaultMeasureUnitForAllValues()
        {
            foreach (var holder in Holders())
            {
                if (DefaultMeasureUnit != null && holder.GetValue(this) is DoublePropertyValue value)
                {
                    holder.Assign(this, value.InUnit(DefaultMeasureUnit, true), DefaultMeasureUnit);
                }
                SubscriptionsManager.EmitEvent(holder.Owner, new AsyncOperationItemProcessedEvent());
            }
        }

        public IList<IPublisher> GetChangingMeasureUnitProgressPublishers() => Holders().Select(h => (IPublisher)h.Owner).ToList();
        public ISetIsUniquePropertyAsyncOperation CreateSetIsUniqueAsyncOperation() => new IsUniqueOperation(this, true);
        public IResetIsUniquePropertyAsyncOperation CreateResetIsUniqueAsyncOperation() => new IsUniqueOperation(this, false);

        private bool Flag([CallerMemberName] string name = null) => _flags.TryGetValue(name, out var value) && value;

        private void SetFlag(bool value, [CallerMemberName] string name = null)
        {
            _flags[name] = value;
            Changed(name);
            ContractsPackageRegistry.Of(Registry)?.Refresh();
        }
    }

    // A source nested in another (a column of the table that the other holds): the pair is one qualifier for formulas and searches.
    public class NestedContractPropertySourceWrapper : ModelObject, INestedContractPropertySourceWrapper
    {
        public NestedContractPropertySourceWrapper(ContractPropertySource containingItem, IContractPropertySource nestedItem)
            : base(containingItem.Registry, "NestedContractPropertySourceWrapper")
        {
            ContainingItem = containingItem;
            NestedItem = nestedItem;
            StorageType = containingItem.StorageType;
        }

        public IContract Contract => ContainingItem.Contract;
        public IContractPropertySource ContainingItem { get; }
        public IContractPropertySource NestedItem { get; }
        public string DisplayName => ContainingItem.DisplayName + "." + NestedItem.DisplayName;
        public override string ToString() => DisplayName;
        public bool IsLinked => ContainingItem.IsLinked || NestedItem.IsLinked;
        public IAppointedFormula GetAppointedFormula(IFormulaAppointer formulaAppointer) => formulaAppointer?.AppointedFormulas.FirstOrDefault(a => a.FormulaTargetQualifier == this);
    }

    // A collection worked out anew from what it shows each time it is read, so a reader always sees the current items.
    public class ComputedModelCollection<T> : IDerivedModelCollection<T>
    {
        private readonly Func<IEnumerable<T>> _items;

        public ComputedModelCollection(ISubscriptionsManager subscriptionsManager, Func<IEnumerable<T>> items)
        {
            SubscriptionsManager = subscriptionsManager;
            _items = items;
        }

        public ISubscriptionsManager SubscriptionsManager { get; }
        public int Count => _items().Count();
        public T this[int index] => _items().ElementAt(index);

        // Nothing to work out beforehand: every read works the items out.
        public void Calculate() { }

        public IEnumerator<T> GetEnumerator() => _items().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // Makes a source unique once the values held through it are found to differ (one stored value per value), or
    // takes the uniqueness back; Current of Max counts the values checked.
    public class IsUniqueOperation : ISetIsUniquePropertyAsyncOperation, IResetIsUniquePropertyAsyncOperation
    {
        private readonly ContractPropertySource _source;
        private readonly bool _set;

        public IsUniqueOperation(ContractPropertySource source, bool set)
        {
            _source = source;
            _set = set;
        }

        public ISubscriptionsManager SubscriptionsManager => _source.SubscriptionsManager;
        public int Current { get; private set; }
        public int Max { get; private set; }

        public void Execute(CancellationToken cancellationToken)
        {
            var values = _set ? _source.Holders().Select(h => h.GetValue(_source)).ToList() : new List<IPropertyValue>();
            Max = values.Count;
            SubscriptionsManager.EmitEvent(this, new PropertyChangedEvent(nameof(Max)));
            var seen = new HashSet<IPropertyValue>();
            foreach (var value in values)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                if (!seen.Add(value))
                {
                    throw new WrappersException($"The values of '{_source.DisplayName}' are not unique.");
                }
                Current++;
                SubscriptionsManager.EmitEvent(this, new PropertyChangedEvent(nameof(Current)));
            }
            // A run cancelled before it got here leaves the source as it was.
            if (!cancellationToken.IsCancellationRequested)
            {
                _source.IsUnique = _set;
            }
        }
    }

    // The contract property sources that are indexed and those that are public, over the whole store.
    public class ContractsPackageRegistry : IContractsPackageRegistry
    {
        private static readonly ConditionalWeakTable<CommonModelRegistry, ContractsPackageRegistry> Registries = new ConditionalWeakTable<CommonModelRegistry, ContractsPackageRegistry>();
        private readonly CommonModelRegistry _common;
        private readonly ModelCollection<IContractPropertySource> _indexable;
        private readonly ModelCollection<IContractPropertySource> _public;

        public ContractsPackageRegistry(CommonModelRegistry common)
        {
            _common = common;
            _indexable = new ModelCollection<IContractPropertySource>(common.SubscriptionsManager);
            _public = new ModelCollection<IContractPropertySource>(common.SubscriptionsManager);
            Registries.AddOrUpdate(common, this);
            Refresh();
        }

        public IModelCollection<IContractPropertySource> AllIndexableContractPropertySources => _indexable;
        public IModelCollection<IContractPropertySource> AllPublicContractPropertySources => _public;

        internal static ContractsPackageRegistry Of(CommonModelRegistry common) => Registries.TryGetValue(common, out var registry) ? registry : null;

        internal void Refresh()
        {
            var sources = _common.GetObjects<IContractPropertySource>().Where(source => source.IsAlive).OrderBy(source => source.ObjectId).ToList();
            _indexable.Assign(sources.Where(source => source.IsIndexable));
            _public.Assign(sources.Where(source => source.IsPublic));
        }
    }

    // That an owner realizes a contract; whether it keeps its own values for the contract's properties.
    public class ContractRealization : ModelObject, IContractRealization
    {
        private bool _ownPropertyValues = true;

        public ContractRealization(CommonModelRegistry registry, IPropertyValueOwner owner, IContract contract) : base(registry, "ContractRealization")
        {
            Owner = owner;
            Contract = contract;
        }

        public IPropertyValueOwner Owner { get; }
        public IContract Contract { get; }
        public bool OwnPropertyValuesEnabled => true;

        public bool OwnPropertyValues
        {
            get => _ownPropertyValues;
            set { _ownPropertyValues = value; Changed(nameof(OwnPropertyValues)); }
        }
    }
}
