// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.

using Welletec.Polynom.Engine.Common.Identificable;
using Welletec.Polynom.Engine.Core.Entity;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.PropertyDefinitions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Search;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Security.Extensions.Model;
using Welletec.Polynom.Wrapper.Storage.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model
{
    public interface IPropertiesModelRegistry
    {
        ICommonModelRegistry CommonModelRegistry { get; }
        IStorageModelRegistry StorageModelRegistry { get; }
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
        IModelObject GetObject(CoreObjectIdentifier identifier);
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
    }

    public interface IOwnershipModelObjectsFactory { }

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
    }

    public interface IScopesPackageRegistry
    {
        IPropertyOwnerScope CreateFixedPropertyOwnerScope(IEnumerable<IPropertyOwner> owners, bool simplify);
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
    }

    public interface IDefinitionsSecurity
    {
        void RecalculateAllRights();
    }
}
