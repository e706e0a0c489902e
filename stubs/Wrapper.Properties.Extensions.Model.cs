// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.

using System.Runtime.CompilerServices;
using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Engine.Core.Interfaces;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.FullText;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Transactions;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model;
using IObjectSpace = Welletec.Polynom.Engine.Core.Entity.ObjectSpace.IObjectSpace;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model
{
    public interface IPropertiesModelRegistry : IModelRegistry
    {
        ICommonModelRegistry CommonModelRegistry { get; }
        IStorageModelRegistry StorageModelRegistry { get; }
        ISecurityModelRegistry SecurityModelRegistry { get; }
        IMeasurementsModelRegistry MeasurementsModelRegistry { get; }
        IConceptsPackageRegistry ConceptsPackageRegistry { get; }
        IContractsPackageRegistry ContractsPackageRegistry { get; }
        IPropertyDefinitionsPackageRegistry PropertyDefinitionsPackageRegistry { get; }
        ILinksPackageRegistry LinksPackageRegistry { get; }
        IStandardReferencesPackageRegistry StandardReferencesPackageRegistry { get; }
        IOwnershipPackageRegistry OwnershipPackageRegistry { get; }
        IFormulasPackageRegistry FormulasPackageRegistry { get; }
        ISearchPackageRegistry SearchPackageRegistry { get; }
        IScopesPackageRegistry ScopesPackageRegistry { get; }
        IRestrictedListPackageRegistry RestrictedListPackageRegistry { get; }
        IMdmPackageRegistry MdmPackageRegistry { get; }
        IDefinitionsSecurity DefinitionsSecurity { get; }
        INotificationSystem NotificationSystem { get; }
        IModelObject GetAbleToHaveIdObject(Guid id, IEnumerable<IRunTimeClass> classes);
        void FetchRoleObjects(IEnumerable<IIdentificable> objects, IRunTimeRole role, CoreObjectLoadType loadType);
        IPropertyValue GetPropValue(IPropertyDefinition propertyDefinition, int hash, Guid signature);
        bool CheckPropValueExists(IPropertyDefinition propertyDefinition, int hash, Guid bigHash);
        bool IsPropertyDefinitionWithNameExists(string name);
        void RegisterManualModifiedObject(IModelObject modifiedObject, IModelObject propertyDefinition);
        void CleanUnusedPropValues();
        void UpdateObjectSpace();
    }

    public interface ILinksPackageRegistry
    {
        ILinkDefCatalog LinkDefCatalog { get; }
        IModelCollection<ILinkDefinition> AllLinkDefinitions { get; }
        ILinkDefinition CreateLinkDefinition(ILinkDefGroup group);
        ILinkDefinition CreateLinkDefinition(Guid id, ILinkDefGroup group);
        ILinkDefinitionEnd CreateLinkDefinitionEnd(ILinkDefinition linkDefinition, string name, string nameKey, LinkDefinitionEndMultiplicity? multiplicity);
        ILinkDefinitionEnd CreateLinkDefinitionEnd(Guid id, ILinkDefinition linkDefinition, string name, LinkDefinitionEndMultiplicity? multiplicity, string nameKey);
        ILinkDefinition GetLinkDefinitionByCode(string code);
        ILinkDefinition GetLinkDefinitionByAbsoluteCode(string absoluteCode);
        ILinkDefinitionEnd GetLinkDefinitionEndByCode(string code);
        ILinkDefinitionEnd GetLinkDefinitionEndByAbsoluteCode(string absoluteCode);
        ILinkDefinition PartLibMaterialLink { get; }
        ILinkDefinition ProductManufacturerLink { get; }
        ILinkDefinition SpecificationObjectSettingsTemplate { get; }
        ILinkDefinition ConsistOfLink { get; }
    }

    public interface IStandardReferencesPackageRegistry
    {
        IAllStandardReferences AllStandardReferences { get; }
        IModelCollection<IReference> AllStandardReferencesCollection { get; }
        IReference CreateReference(Guid id, string name);
        IGroup CreateGroup(Guid id, IGroup parentGroup, string name);
        IGroup CreateGroup(Guid id, ICatalog catalog, string name);
        IElement GetClassificationItemByUniqueId(string uniqueId);
        IElement GetClassificationItemByExtraLocation(string location);
    }

    public interface IOwnershipPackageRegistry
    {
        IOwnershipModelObjectsFactory ModelObjectsFactory { get; }
        IPropertyQualifier DetectNotLinkedPropertyQualifier(IContract contract, IPropertyDefinition propertyDefinition);
        IEnumerable<IPropertyQualifier> DetectPropertyQualifiers(IContract contract, IPropertyDefinition propertyDefinition);
        IProperty CreateProperty(IPropertyValueOwner owner, IPropertyQualifier propertyQualifier, OwnerPropertyOptions options);
        Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>> GetAssignedPropValues(
            IEnumerable<IPropertyOwner> owners, IEnumerable<IPropertyQualifier> propertyQualifiers, ScopeTemporaryCacheInformation cacheInformation,
            ICheckProtectionCallback checkProtectionCallback);
        // Like GetAssignedPropValues, but leaves out the owners and values the callback does not grant.
        Dictionary<IPropertyValueOwnerData, Tuple<IPropertyOwner, Dictionary<IPropertyQualifier, IAssignedPropValue>>> SafeGetAssignedPropValues(
            IEnumerable<IPropertyOwner> owners, IEnumerable<IPropertyQualifier> propertyQualifiers, ScopeTemporaryCacheInformation cacheInformation,
            ICheckProtectionCallback checkProtectionCallback);
    }

    public interface IOwnershipModelObjectsFactory
    {
        IConceptualProperty CreateConceptualProperty(IPropertyOwner owner, IContractPropertySource contractPropertySource, OwnerPropertyOptions options);
        IContractProperty CreateContractProperty(IPropertyOwner owner, IContractPropertySource contractPropertySource, OwnerPropertyOptions options);
        IDirectProperty CreateDirectProperty(IPropertyValueOwner owner, IPropertyDefinition propertyDefinition, OwnerPropertyOptions options);
    }

    public interface IFormulasPackageRegistry
    {
        IFormulaCatalog FormulaCatalog { get; }
        IFormula CreateFormula(Guid id, CoreObjectStorageType storageType, IFormulaGroup group, string name);
        IFormulaParameter CreateFormulaParameter(CoreObjectStorageType storageType, IFormula formula, string name);
        IFormulaParameter CreateFormulaParameter(Guid id, CoreObjectStorageType storageType, IFormula formula, string name);
        IFormula GetFormulaByCode(string code);
    }

    public interface ISearchPackageRegistry
    {
        IComplexCondition CreateComplexCondition(CoreObjectStorageType storageType);
        IComplexCondition CreateComplexCondition(Guid id, CoreObjectStorageType storageType);
        ISimpleCondition CreateSimpleCondition(IContract contract, IPropertyDefinition definition, CoreObjectStorageType storageType);
        ISimpleCondition CreateSimpleCondition(Guid id, IContract contract, IPropertyDefinition definition, CoreObjectStorageType storageType);
        ISimpleCondition CreateSimpleCondition(IPropertyDefinition definition, CoreObjectStorageType storageType);
        ISimpleCondition CreateSimpleCondition(Guid id, IPropertyDefinition definition, CoreObjectStorageType storageType);
        ISimpleCondition CreateSimpleCondition(ISearchConditionTargetQualifier targetQualifier, CoreObjectStorageType storageType);
        ISimpleCondition CreateSimpleCondition(Guid id, ISearchConditionTargetQualifier targetQualifier, CoreObjectStorageType storageType);
        IStoredCondition CreateStoredCondition(IUserOptions userOptions, string name, IComplexCondition complexCondition, IPropertyOwnerScope ownerScope);
        ICompatibilityConditionForElement CreateCompatibilityConditionForElement(ILinkDefinitionEnd linkDefinitionEnd, IElement element, CoreObjectStorageType storageType);
        ICompatibilityConditionForPropValue CreateCompatibilityConditionForPropValue(ILinkDefinitionEnd linkDefinitionEnd, CoreObjectStorageType storageType);
        // The owners of the contract whose value of the definition (through the link end, when given) matches the value.
        IObjectsSearch SearchObjects(IContract contract, IPropertyDefinition definition, ILinkDefinitionEnd linkDefinitionEnd, ConditionOperation operation,
            StringComparisonMode comparisonMode, PropertyValueProxy value, bool includeLinked);
    }

    // The result of one search; it is released when disposed.
    public interface IObjectsSearch : IDisposable
    {
        IEnumerable<IPropertyOwnerScopeItem> Search<T>() where T : class;
    }

    public interface IScopesPackageRegistry
    {
        IEnumerable<ScopesTreeViewType> TreeViewTypes { get; }
        IPropertyOwnerScope CreateFixedPropertyOwnerScope(IEnumerable<IPropertyOwner> owners, bool simplify);
        INamedPropertyOwnerScope CreateNamedPropertyOwnerScope(IPropertyOwnerScope scope, string name);
    }

    public interface IRestrictedListPackageRegistry
    {
        IModelCollection<IRestrictedList> AllRestrictedLists { get; }
        IRestrictedList CreateRestrictedList(string name, string code);
        IRestrictedList GetRestrictedListByCode(string code);
    }

    public interface IMdmPackageRegistry
    {
        IMdmManager MdmManager { get; }
    }

    public interface IMdmManager
    {
        bool CanChangeType(IPropertyDefinition propertyDefinition, PropertyDefinitionType newType);
        IPropertyDefinition ChangeType(IPropertyDefinition propertyDefinition, PropertyDefinitionType newType);
    }

    public interface IDefinitionsSecurity
    {
        void RecalculateAllRights();
    }

    // The rights on the definitions (concepts, measure entities, ...) follow those of the users at once in memory;
    // recalculating tells each definition's subscribers that its rights may have changed.
    public class DefinitionsSecurity : IDefinitionsSecurity
    {
        private readonly CommonModelRegistry _common;

        public DefinitionsSecurity(CommonModelRegistry common)
        {
            _common = common;
        }

        public void RecalculateAllRights()
        {
            foreach (var definition in _common.GetObjects<IConcept>().Cast<IModelObject>().Concat(_common.GetObjects<IMeasureEntity>()).ToList())
            {
                _common.SubscriptionsManager.EmitEvent(definition, new Welletec.Polynom.Engine.Core.Entity.Subscriptions.RightChangedEvent());
            }
        }
    }

    // What the wrappers keep for one object space: its transaction manager and its full-text manager.
    public class WrappersData : IKeptOnRollback
    {
        public WrappersData(TransactionManager transactionManager)
        {
            TransactionManager = transactionManager;
        }

        public TransactionManager TransactionManager { get; }
        public FullTextManager FullTextManager { get; set; }
    }

    // Gives the one WrappersData of an object space (of its core object manager), creating it the first time.
    public static class WrappersDataEx
    {
        private static readonly ConditionalWeakTable<ICoreObjectManager, WrappersData> Slots = new ConditionalWeakTable<ICoreObjectManager, WrappersData>();

        public static WrappersData EnsureWrappersData(this IObjectSpace objectSpace, IPropertiesModelRegistry registry) =>
            objectSpace.CoreObjectManager.EnsureWrappersData(registry);

        public static WrappersData EnsureWrappersData(this ICoreObjectManager coreObjectManager, IPropertiesModelRegistry registry)
        {
            if (Slots.TryGetValue(coreObjectManager, out var data))
            {
                return data;
            }
            data = Slots.GetValue(coreObjectManager, _ => NewWrappersData(coreObjectManager, registry));
            (registry as PropertiesModelRegistry)?.MakePackages();
            return data;
        }

        // Its transaction manager takes back the registry's store on a rollback and tells the core object manager
        // whether there are changes to save.
        private static WrappersData NewWrappersData(ICoreObjectManager coreObjectManager, IPropertiesModelRegistry registry)
        {
            var manager = new TransactionManager(registry.CommonModelRegistry.ObjectIdGenerator.EnsureTypeId("Transaction")) { Store = registry.CommonModelRegistry as CommonModelRegistry };
            if (coreObjectManager is CoreObjectManager core)
            {
                core.NeedSave = () => manager.HasChanges;
            }
            return new WrappersData(manager);
        }
    }

    // The in-memory properties registry: the hub that creates each package registry once, over the store.
    public class PropertiesModelRegistry : IPropertiesModelRegistry
    {
        private readonly CommonModelRegistry _common;

        public PropertiesModelRegistry(CommonModelRegistry common, IObjectSpace objectSpace)
        {
            _common = common;
            ObjectSpace = objectSpace;
            FullTextDatabase.Register(this);
            OwnerPropertyValues.RegisterRegistry(common, this);
        }

        public IObjectSpace ObjectSpace { get; }
        public ICommonModelRegistry CommonModelRegistry => _common;
        public IStorageModelRegistry StorageModelRegistry => _storage ??= new StorageModelRegistry(_common);
        private StorageModelRegistry _storage;

        public ISecurityModelRegistry SecurityModelRegistry => _security ??= new SecurityModelRegistry(_common, ObjectSpace);
        private SecurityModelRegistry _security;

        public IMeasurementsModelRegistry MeasurementsModelRegistry => _measurements ??= new MeasurementsModelRegistry(_common);
        private MeasurementsModelRegistry _measurements;

        public IConceptsPackageRegistry ConceptsPackageRegistry => _concepts ??= new ConceptsPackageRegistry(_common, PropertyDefinitions);
        private ConceptsPackageRegistry _concepts;

        public IContractsPackageRegistry ContractsPackageRegistry => _contracts ??= new ContractsPackageRegistry(_common);
        private ContractsPackageRegistry _contracts;

        public IPropertyDefinitionsPackageRegistry PropertyDefinitionsPackageRegistry => PropertyDefinitions;
        private PropertyDefinitionsPackageRegistry PropertyDefinitions => _propertyDefinitions ??= new PropertyDefinitionsPackageRegistry(_common, RegisterUndo);
        private PropertyDefinitionsPackageRegistry _propertyDefinitions;

        public ILinksPackageRegistry LinksPackageRegistry => _links ??= new LinksPackageRegistry(_common);
        private LinksPackageRegistry _links;

        public IStandardReferencesPackageRegistry StandardReferencesPackageRegistry => _standardReferences ??= new StandardReferencesPackageRegistry(_common);
        private StandardReferencesPackageRegistry _standardReferences;

        public IOwnershipPackageRegistry OwnershipPackageRegistry => _ownership ??= new OwnershipPackageRegistry();
        private OwnershipPackageRegistry _ownership;

        public IFormulasPackageRegistry FormulasPackageRegistry => _formulas ??= new FormulasPackageRegistry(_common);
        private FormulasPackageRegistry _formulas;

        public ISearchPackageRegistry SearchPackageRegistry => _search ??= new SearchPackageRegistry(_common, this);
        private SearchPackageRegistry _search;
        public IScopesPackageRegistry ScopesPackageRegistry => _scopes ??= new ScopesPackageRegistry();
        private ScopesPackageRegistry _scopes;
        public IRestrictedListPackageRegistry RestrictedListPackageRegistry => Model.RestrictedLists.RestrictedListPackageRegistry.Of(_common);

        public IMdmPackageRegistry MdmPackageRegistry => _mdm ??= new MdmPackageRegistry(PropertyDefinitions);
        private MdmPackageRegistry _mdm;

        public IDefinitionsSecurity DefinitionsSecurity => _definitionsSecurity ??= new DefinitionsSecurity(_common);
        private DefinitionsSecurity _definitionsSecurity;

        public INotificationSystem NotificationSystem => _notificationSystem ??= new NotificationSystem(_common);
        private NotificationSystem _notificationSystem;


        public IModelObject GetObject(CoreObjectIdentifier identifier) => _common.GetObject(identifier);

        public IModelObject GetAbleToHaveIdObject(Guid id, IEnumerable<IRunTimeClass> classes)
        {
            var typeIds = classes.Select(c => c.ShortClassId).ToHashSet();
            return _common.GetObjects<IModelObject>().FirstOrDefault(o => typeIds.Contains(o.TypeId) && o is IAbleToHaveId withId && withId.Id == id);
        }

        // Every object of the in-memory engine is loaded already, so there is nothing to fetch.
        public void FetchRoleObjects(IEnumerable<IIdentificable> objects, IRunTimeRole role, CoreObjectLoadType loadType) { }

        public IPropertyValue GetPropValue(IPropertyDefinition propertyDefinition, int hash, Guid signature) => PropertyDefinitions.GetValue(propertyDefinition, signature);
        public bool CheckPropValueExists(IPropertyDefinition propertyDefinition, int hash, Guid bigHash) => PropertyDefinitions.GetValue(propertyDefinition, bigHash) != null;
        public bool IsPropertyDefinitionWithNameExists(string name) => PropertyDefinitions.IsNameTaken(name);

        public void RegisterManualModifiedObject(IModelObject modifiedObject, IModelObject propertyDefinition) =>
            ObjectSpace.EnsureWrappersData(this).TransactionManager.RegisterManualModifiedObject(modifiedObject, propertyDefinition);

        internal void RegisterUndo(Action undo) => ObjectSpace.EnsureWrappersData(this).TransactionManager.RegisterUndo(undo);

        // Makes every package with what it keeps for the whole store (catalogs, known definitions, the security manager)
        // before a transaction can begin, so that a rollback does not take them back as made in it.
        internal void MakePackages() => _ = new object[]
        {
            StorageModelRegistry, SecurityModelRegistry, MeasurementsModelRegistry, ConceptsPackageRegistry, ContractsPackageRegistry,
            PropertyDefinitionsPackageRegistry, LinksPackageRegistry, StandardReferencesPackageRegistry, OwnershipPackageRegistry,
            FormulasPackageRegistry.FormulaCatalog, SearchPackageRegistry, ScopesPackageRegistry, RestrictedListPackageRegistry, MdmPackageRegistry,
            DefinitionsSecurity, NotificationSystem
        };

        public void CleanUnusedPropValues() => PropertyDefinitions.CleanUnusedValues();

        // Every change of the in-memory engine is in the store at once, so there is nothing to bring up to date.
        public void UpdateObjectSpace() { }
    }

    public class MdmPackageRegistry : IMdmPackageRegistry
    {
        public MdmPackageRegistry(PropertyDefinitionsPackageRegistry propertyDefinitions)
        {
            MdmManager = new MdmManager(propertyDefinitions);
        }

        public IMdmManager MdmManager { get; }
    }

    // Changes the type of a definition that no value and no contract uses yet: a definition of the new type takes its
    // place, with the same id, name, code, description and group. The well-known definitions keep their types.
    public class MdmManager : IMdmManager
    {
        private static readonly PropertyDefinitionType[] NotCreatable = { PropertyDefinitionType.Table, PropertyDefinitionType.Null, PropertyDefinitionType.Unknown };
        private readonly PropertyDefinitionsPackageRegistry _propertyDefinitions;

        public MdmManager(PropertyDefinitionsPackageRegistry propertyDefinitions)
        {
            _propertyDefinitions = propertyDefinitions;
        }

        public bool CanChangeType(IPropertyDefinition propertyDefinition, PropertyDefinitionType newType) =>
            propertyDefinition.IsAlive && propertyDefinition.Type != newType && !NotCreatable.Contains(newType) && !NotCreatable.Contains(propertyDefinition.Type)
            && !_propertyDefinitions.IsKnown(propertyDefinition) && !propertyDefinition.HasValues && propertyDefinition.ContractsWhereThisPropertyDefinitionIsUsed.Count == 0;

        public IPropertyDefinition ChangeType(IPropertyDefinition propertyDefinition, PropertyDefinitionType newType)
        {
            if (!CanChangeType(propertyDefinition, newType))
            {
                throw new WrappersException($"The type of '{propertyDefinition.Name}' cannot be changed to {newType}.");
            }
            var (id, group, name, code, description) = (propertyDefinition.Id, propertyDefinition.OwnerGroup, propertyDefinition.Name, propertyDefinition.Code, propertyDefinition.Description);
            propertyDefinition.Delete();
            var changed = _propertyDefinitions.CreatePropertyDefinition(id, group, newType, name, code);
            changed.Description = description;
            return changed;
        }
    }
}
