/*
 * Wraps one lower-level document object and presents it through the IDocument API, mostly by
 * casting that object to the interface a member needs and forwarding the call. Results coming back
 * are turned into API objects through the factory or registry. Most collection properties build
 * their wrapping member on first read and keep it in a field for later reads. Property setters and
 * structural operations such as copy, move, delete and owner linking pass the actual change to an
 * event logger as a delegate. The constructor stores the wrapped document, subscribes to it and
 * sets the identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Interfaces.Events.ModelObjectEvents;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Enums;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Tools.Cars.MemberDecorations;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Security;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Storage.Handle;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Applicability = Welletec.Polynom.Wrapper.FullMdm.Enums.Applicability;
using ClassificationItemCopyingOptions = Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationItemCopyingOptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class Document
        : ApiObject
        , IDocument
    {
        /// <summary>
        /// Turns wrapped model objects into API objects and builds the collection members that back
        /// the collection properties below.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// The collection-member fields start null and are each filled by the first read of the
        /// matching property; later reads reuse the same member, so its Collection stays the same
        /// instance.
        /// </summary>
        private ICollectionWrappingMember<IContract> _realizedContractsMember;
        private ICollectionWrappingMember<IContract> _allContractsMember;
        private ICollectionWrappingMember<IConcept> _inheritedConceptsMember;
        private ICollectionWrappingMember<IConcept> _autoAppointedConceptsMember;
        private ICollectionWrappingMember<IProperty> _propertiesMember;
        private ICollectionWrappingMember<IPropertyOwnerScope> _scopesMember;
        private ICollectionWrappingMember<IElement> _elementsMember;
        private ICollectionWrappingMember<IDocumentOwner> _documentOwnersMember;
        private ICollectionWrappingMember<IBaseGroup> _parentGroupsMember;
        private ICollectionWrappingMember<IRestrictedListGroupPropertyOwnerItem> _restrictedListItemsMember;
        private ICollectionWrappingMember<IFile> _filesMember;

        /// <summary>
        /// The subscription manager, id mapper and registry go to the base class; the wrapped
        /// document and factory are kept here for every member below.
        /// </summary>
        public Document(Wrapper.Properties.Extensions.Model.Documents.IDocument wrapperDocument, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperDocument = wrapperDocument;
            _factory = factory;

            // Subscribes at medium priority to the wrapped document through the base class's main
            // subscriber.
            MainPropertySubscriber.SubscribeTo(WrapperDocument, new SubscriptionInfo(SubscriptionPriority.Medium));

            // Maps the name of ModelObjectKind.Document onto ObjectType by name; if ObjectType has
            // no member of that name, TryParse fails and Identifier is left unset by this
            // constructor.
            if (Enum.TryParse(nameof(Engine.Core.ModelObjectKind.Document), out ObjectType objType))
            {
                Identifier = new ApiObjectIdentifier(objType, WrapperDocument.ObjectId);
            }
        }

        /// <summary>
        /// Converts between the wrapped applicability value and the API enum in both directions
        /// through the ToApplicability and FromApplicability extensions.
        /// </summary>
        public Applicability Applicability
        {
            get => ((Wrapper.Properties.Extensions.Model.Applicability.IApplicableApiObject)WrapperDocument).Applicability.ToApplicability();
            set => ((Wrapper.Properties.Extensions.Model.Applicability.IApplicableApiObject)WrapperDocument).Applicability = value.FromApplicability();
        }

        /// <summary>
        /// Built lazily: the first read creates a member over the owner's realized contracts, with
        /// this document as owner and the property name as key; later reads return the cached
        /// member's collection.
        /// </summary>
        public IModelCollection<IContract> RealizedContracts => (_realizedContractsMember ?? (_realizedContractsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).RealizedContracts, this, nameof(RealizedContracts)))).Collection;
        
        public IModelCollection<IContract> AllContracts => (_allContractsMember ?? (_allContractsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).AllContracts, this, nameof(AllContracts)))).Collection;

        public IModelCollection<IConcept> InheritedConcepts => (_inheritedConceptsMember ?? (_inheritedConceptsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).InheritedConcepts, this, nameof(InheritedConcepts)))).Collection;

        public IModelCollection<IConcept> AutoAppointedConcepts => (_autoAppointedConceptsMember ?? (_autoAppointedConceptsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).AutoAppointedConcepts, this, nameof(AutoAppointedConcepts)))).Collection;

        /// <summary>
        /// Unlike the cached collections, no field holds this member, so each read asks the
        /// registry for a collection wrapping member over the owner's properties and casts it to
        /// the base member interface.
        /// </summary>
        public IModelCollection<IProperty> Properties => ((IBaseCollectionWrappingMember<IProperty>)Registry.CreateCollectionWrappingMember<Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, IProperty>(((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).Properties, this, nameof(Properties))).Collection;

        public IModelCollection<IPropertyOwnerScope> Scopes => (_scopesMember ?? (_scopesMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope, IPropertyOwnerScope>(((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).Scopes, this, nameof(Scopes)))).Collection;

        public IModelCollection<IElement> Elements => (_elementsMember ?? (_elementsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.StandardReferences.IElement, IElement>(WrapperDocument.Elements, this, nameof(Elements)))).Collection;

        public IModelCollection<IDocumentOwner> DocumentOwners => (_documentOwnersMember ?? (_documentOwnersMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Documents.IDocumentOwner, IDocumentOwner>(WrapperDocument.DocumentOwners, this, nameof(DocumentOwners)))).Collection;

        public IModelCollection<IBaseGroup> ParentGroups => (_parentGroupsMember ?? (_parentGroupsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Catalogization.IMultiGroup, IBaseGroup>(((Wrapper.Properties.Extensions.Model.Catalogization.IGroupPropertyOwner)WrapperDocument).ParentGroups, this, nameof(ParentGroups)))).Collection;

        public IModelCollection<IRestrictedListGroupPropertyOwnerItem> RestrictedListItems => (_restrictedListItemsMember ?? (_restrictedListItemsMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListGroupPropertyOwnerItem, IRestrictedListGroupPropertyOwnerItem>(((Wrapper.Properties.Extensions.Model.Catalogization.IGroupPropertyOwner)WrapperDocument).RestrictedListItems, this, nameof(RestrictedListItems)))).Collection;

        public IModelCollection<IFile> Files => (_filesMember ?? (_filesMember = _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Documents.IFile, IFile>(((Wrapper.Properties.Extensions.Model.Documents.IFilesOwner)WrapperDocument).Files, this, nameof(Files)))).Collection;

        /// <summary>
        /// Created through the factory on every read; the as cast yields null if the factory
        /// returns something other than ISerialNumbers.
        /// </summary>
        public ISerialNumbers SerialNumbers => _factory.Create(((Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumberOwner)WrapperDocument).SerialNumbers) as ISerialNumbers;

        public Guid Id => ((Wrapper.Common.Extensions.Model.IAbleToHaveId)WrapperDocument).Id;

        public bool IsInFavorites => ((Wrapper.Properties.Extensions.Model.Favorites.IAbleToBeFavorite)WrapperDocument).IsInFavorites;

        /// <summary>
        /// Storage type and write access come from the wrapped object's IStoreable view, with the
        /// storage type converted to the API enum.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => ((IStoreable)WrapperDocument).StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => ((IStoreable)WrapperDocument).WriteAccess;

        /// <summary>
        /// Set once in the constructor. Each Wrapper-prefixed property below returns this same
        /// object typed as a different interface, which compiles only because the wrapped document
        /// type implements each of them.
        /// </summary>
        public Wrapper.Properties.Extensions.Model.Documents.IDocument WrapperDocument { get; }
        public Wrapper.Properties.Extensions.Model.Catalogization.IGroupPropertyOwner WrapperGroupPropertyOwner => WrapperDocument;

        public Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner => WrapperDocument;

        public Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperDocument;

        public Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperDocument;

        public Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperDocument;

        public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperDocument;

        public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperDocument;

        public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperDocument;

        public IDeleteable WrapperDeleteableApiObject => WrapperDocument;

        public Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperDocument;

        public Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumberOwner WrapperSerialNumberOwner => WrapperDocument;

        public Wrapper.Properties.Extensions.Model.Applicability.IApplicableApiObject WrapperApplicableApiObject => WrapperDocument;

        public Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveUniqueId WrapperAbleToHaveUniqueId => WrapperDocument;

        public Wrapper.Properties.Extensions.Model.Favorites.IAbleToBeFavorite WrapperAbleToBeFavorite => WrapperDocument;

        public Wrapper.Properties.Extensions.Model.Documents.IFilesOwner WrapperFilesOwner => WrapperDocument;

        /// <summary>
        /// Forwarded straight to the wrapped serial-number owner with no logger call, unlike the
        /// property setters below.
        /// </summary>
        public void DirectSetSerialNumbers(int vaultNumber, int referenceNumber, int catalogNumber, int groupNumber)
        {
            ((Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumberOwner)WrapperDocument).DirectSetSerialNumbers(vaultNumber, referenceNumber, catalogNumber, groupNumber);
        }

        public string GetDefaultLocation()
        {
            return ((Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject)WrapperDocument).GetDefaultLocation();
        }

        /// <summary>
        /// Each call makes a new ModelCollection, fills it from the owner's GetProperties result
        /// after converting the options, and turns every item into an API property through the
        /// registry factory.
        /// </summary>
        public IModelCollection<IProperty> GetProperties(PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            var properties = ((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).GetProperties(options.FromPropertyCollectionOptions());
            var collection = new ModelCollection<IProperty>(SubscriptionsManager);
            collection.Assign(properties.Select(item => (IProperty)Registry.Factory.Create(item)));
            return collection;
        }

        /// <summary>
        /// A null contract is passed on as null through the conditional access instead of being
        /// rejected here; the next two checks do the same.
        /// </summary>
        public bool CanRealizeContract(IContract contract)
        {
            return ((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).CanRealizeContract(contract?.WrapperContract);
        }

        public bool CanDerealizeContract(IContract contract)
        {
            return ((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).CanDerealizeContract(contract?.WrapperContract);
        }

        public bool Realizes(IContract contract)
        {
            return ((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).Realizes(contract?.WrapperContract);
        }

        /// <summary>
        /// The wrapped value is converted by the factory; the as cast yields null when the result
        /// is not an IPropertyValue.
        /// </summary>
        public IPropertyValue GetPropertyValue(string propDefCode)
        {
            var propertyValue = ((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).GetPropertyValue(propDefCode);
            return _factory.Create(propertyValue) as IPropertyValue;
        }

        /// <summary>
        /// The contract is optional; when it is null, a null wrapped contract is handed to the
        /// owner together with the ignoreEvents flag.
        /// </summary>
        public IProperty GetProperty(string propDefCode, IContract contract = null, bool ignoreEvents = false)
        {
            var property = ((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
            return _factory.Create(property) as IProperty;
        }

        public IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
        {
            var property = ((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).GetProperty(propertyQualifier?.WrapperPropertyQualifier, ignoreEvents);
            return _factory.Create(property) as IProperty;
        }

        public IContractRealization GetContractRealization(IContract contract)
        {
            var contractRealization = ((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).GetContractRealization(contract?.WrapperContract);
            return _factory.Create(contractRealization) as IContractRealization;
        }

        /// <summary>
        /// A null target is passed through as null to the wrapped favorite's MoveTo.
        /// </summary>
        public void MoveTo(IFavoritesStructureItem targetStructureItem)
        {
            ((Wrapper.Properties.Extensions.Model.Favorites.IAbleToBeFavorite)WrapperDocument).MoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
        }

        public bool CanMoveTo(IFavoritesStructureItem targetStructureItem)
        {
            return ((Wrapper.Properties.Extensions.Model.Favorites.IAbleToBeFavorite)WrapperDocument).CanMoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
        }

        /// <summary>
        /// Returns false when WrapperDocument is null, because the conditional access yields null
        /// and the coalescing operator replaces it.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return ((IAbleToDie)WrapperDocument)?.IsAlive ?? false;
        }

        /// <summary>
        /// The base class signs first, then the wrapped model object; the wrapped step is skipped
        /// when the document is null.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            ((IModelObject)WrapperDocument)?.SignAllDerived();
        }

        /// <summary>
        /// Both loggers are fetched from the registry's logger source on each access rather than
        /// stored.
        /// </summary>
        private DocumentLogger DocumentLogger => Registry.EventLoggersSource.DocumentLogger;

        private DocumentOwnerLogger DocumentOwnerLogger => Registry.EventLoggersSource.DocumentOwnerLogger;

        #region [Properties]

        [MetaMemberType(MemberTypes.Attribute)]
        public DateTime CreationDate
        {
            get => WrapperDocument.CreationDate;
            // Nothing is logged, written or registered when the new date equals the current one.
            // Otherwise the logger gets a delegate that applies the assignment, with the old value
            // ignored as the discard parameter, plus the wrapped document, a label and both
            // values.
            set
            {
                var oldValue = CreationDate;
                var newValue = value;
                if (oldValue != newValue)
                {
                    DocumentLogger.LogPropertyEditing(
                        (document, _, newValue) => { document.CreationDate = newValue; },
                        WrapperDocument,
                        StringResources.CreationDate,
                        oldValue,
                        newValue);
                    // Only this setter also registers the document as manually modified, naming
                    // the date-of-creation property definition from the registry.
                    Registry.PropertiesModelRegistry.RegisterManualModifiedObject((IModelObject)WrapperDocument,
                        Registry.PropertiesModelRegistry.PropertyDefinitionsPackageRegistry.DateOfCreationPropDef);
                }
            }
        }

        public string UniqueId
        {
            get => ((Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveUniqueId)WrapperDocument).UniqueId;
            // The string comparison is by value, so null and an empty string count as different:
            // assigning "" over a null id is logged as a change.
            set
            {
                var oldValue = UniqueId;
                var newValue = value;
                if (oldValue != newValue)
                {
                    DocumentLogger.LogPropertyEditing(
                        (document, _, newValue) => { ((Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveUniqueId)document).UniqueId = newValue; },
                        WrapperDocument,
                        StringResources.UniqueId,
                        oldValue,
                        newValue);
                }
            }
        }

        public string Name
        {
            get => ((Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName)WrapperDocument).Name;
            // Same pattern as UniqueId: an equal name is ignored, and a different one is applied
            // by the logger through the changeable-name interface.
            set
            {
                var oldValue = Name;
                var newValue = value;
                if (oldValue != newValue)
                {
                    DocumentLogger.LogPropertyEditing(
                        (document, _, newValue) => { ((Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName)document).Name = newValue; },
                        WrapperDocument,
                        StringResources.Name,
                        oldValue,
                        newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get => ((Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription)WrapperDocument).Description;
            // This setter calls the logger's WithoutValues variant, while the other setters call
            // LogPropertyEditing; the old and new values are still passed in.
            set
            {
                var oldValue = Description;
                var newValue = value;
                if (oldValue != newValue)
                {
                    DocumentLogger.LogPropertyEditingWithoutValues(
                        (document, _, newValue) => { ((Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription)document).Description = newValue; },
                        WrapperDocument,
                        StringResources.Description,
                        oldValue,
                        newValue);
                }
            }
        }

        [MetaMemberType(MemberTypes.Role)]
        public string Designation
        {
            get => WrapperDocument.Designation;
            // Designation is set directly on the wrapped document type inside the logger delegate,
            // with no interface cast.
            set
            {
                var oldValue = Designation;
                var newValue = value;
                if (oldValue != newValue)
                {
                    DocumentLogger.LogPropertyEditing(
                        (document, _, newValue) => { document.Designation = newValue; },
                        WrapperDocument,
                        StringResources.Designation,
                        oldValue,
                        newValue);
                }
            }
        }

        #endregion

        #region [Implementations]

        /// <summary>
        /// The wrapped protection value is converted to the API Protection enum by an explicit enum
        /// cast, which carries over its underlying numeric value.
        /// </summary>
        public Protection GetProtection()
        {
            return (Protection)((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).GetProtection();
        }

        public IImagePropertyValue TileImage
        {
            // When the owner has no tile image, the conditional access passes null to the factory;
            // the as cast yields null for any result that is not an image value.
            get
            {
                var propertyValue = ((Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner)WrapperDocument).TileImage;
                return _factory.Create(propertyValue?.Value) as IImagePropertyValue;
            }
        }

        /// <summary>
        /// The context group is not used; the result is the same as GetProperties called with the
        /// same options.
        /// </summary>
        public IModelCollection<IProperty> GetProperties(IBaseGroup contextGroup, PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            return GetProperties(options);
        }

        /// <summary>
        /// The definition must be the concrete PropertyDefinition, or the casts throw. A default
        /// value proxy and the definition's default measure unit, null when there is none, are
        /// assigned to this document with the wrapped definition as qualifier; the out result is
        /// discarded.
        /// </summary>
        public void CreateOwnProperty(IPropertyDefinition propertyDefinition)
        {
            var propertyValueProxy = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
            var measureUnit = ((PropertyDefinition)propertyDefinition).DefaultMeasureUnit?.WrapperMeasureUnit;
            ((PropertyDefinition)propertyDefinition).AssignPropertyValue(WrapperDocument, (Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier)propertyDefinition.WrapperPropertyDefinition, propertyValueProxy, measureUnit, out _);
        }

        /// <summary>
        /// Definitions are handled one at a time, so if one throws, the properties created before
        /// it remain.
        /// </summary>
        public void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions)
        {
            foreach (var propertyDefinition in propertyDefinitions)
            {
                CreateOwnProperty(propertyDefinition);
            }
        }

        /// <summary>
        /// The concrete definition does the deletion against the wrapped document and reports
        /// whether it happened.
        /// </summary>
        public bool DeleteOwnProperty(IPropertyDefinition propertyDefinition)
        {
            return ((PropertyDefinition)propertyDefinition).DeleteOwnProperty(WrapperDocument);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyValue AssignPropertyValue(IPropertyDefinition definition, IContract contract, IPropertyValueData data)
        {
            // Dispatches back to the definition, passing this document as the owner, so the
            // assignment logic lives with the definition.
            return definition.AssignPropertyValue(this, contract, data);
        }

        public void Evaluate()
        {
            // Formula evaluation is run by the registry's owner behavior on WrapperPropertyOwner,
            // which is the wrapped document itself.
            Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner);
        }

        /// <summary>
        /// The file is added inside the file logger's LogCreating call, which also receives the
        /// catalog reference found through the document's owner group and that group's parent
        /// catalog.
        /// </summary>
        public IFile CreateFile(string name, byte[] body, Guid? id = null)
        {
            var logger = Registry.EventLoggersSource.FileLogger;
            // WrapperFilesOwner is the wrapped document, so this cast yields it unless the
            // document is null, in which case the reference is null.
            var document = WrapperFilesOwner as Wrapper.Properties.Extensions.Model.Documents.IDocument;
            var reference = document != null ? ((Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalog)document.OwnerGroup.ParentCatalog).Reference : null;
            // An id passes only when HasId accepts it; otherwise, including when it is null, a new
            // id comes from CombGuidHelper.
            var wrapperFile = logger.LogCreating(
                () => WrapperFilesOwner.AddFile(body, name, id.HasId() ? id.Value : Polynom.Common.Helpers.CombGuidHelper.NewGuid()), reference);
            return Registry.Factory.CreateFile(wrapperFile);
        }
        /// <summary>
        /// The copying options are converted to the core enum and the link-scope flag is read from
        /// the factory before the copy runs inside the logger.
        /// </summary>
        public IDocument CopyTo(IDocumentGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options = ClassificationItemCopyingOptions.None)
        {
            var coreOptions = options.FromClassificationItemCopyingOptions();
            bool checkLinkScopes = Registry.Factory.GetCheckLinkScopesFunc();
            // The wrapped CopyTo receives null as its fourth argument; its result is cast to the
            // wrapped document type and then wrapped by the registry factory. A null destination
            // group throws inside the delegate.
            var wrapperDocument = DocumentLogger.LogCopying(_ =>
                (Wrapper.Properties.Extensions.Model.Documents.IDocument)((Wrapper.Properties.Extensions.Model.Catalogization.IGroupPropertyOwner)WrapperDocument).CopyTo(destinationGroup.WrapperDocumentGroup, nameOfTheCopy, coreOptions, null, checkLinkScopes), WrapperDocument);
            return (IDocument)Registry.Factory.Create(wrapperDocument);
        }

        [MetaMemberType(MemberTypes.Role)]
        public IDocumentGroup OwnerGroup
        {
            // Reading converts the wrapped owner group through the factory; assigning moves the
            // document to the new group through the private MoveTo below.
            get => _factory.Create(WrapperDocument.OwnerGroup) as IDocumentGroup;
            set => MoveTo(value);
        }

        public IBaseGroup OwnerBaseGroup
        {
            get => _factory.Create(((Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember)WrapperDocument).OwnerBaseGroup) as IBaseGroup;
            // The assigned group must be an IDocumentGroup: any other group becomes null through
            // the as cast, and MoveTo then dereferences it.
            set => MoveTo(value as IDocumentGroup);
        }

        private void MoveTo(IDocumentGroup destinationGroup)
        {
            // The old owner is read before the move so the logged entry can carry both the old and
            // the new group names; reading it afterwards would return the new group.
            var oldOwner = WrapperDocument.OwnerGroup;
            var newOwner = destinationGroup.WrapperDocumentGroup;
            DocumentLogger.LogMoving(() => { ((Wrapper.Properties.Extensions.Model.Catalogization.IGroupPropertyOwner)WrapperDocument).MoveTo(newOwner); }, WrapperDocument, oldOwner.Name, newOwner.Name);
        }

        public void Delete()
        {
            // Deletion of the wrapped object runs inside the document logger's LogDeleting call.
            DocumentLogger.LogDeleting(() => { ((IDeleteable)WrapperDocument).Delete(); }, WrapperDocument);
        }

        public IContractRealization RealizeContract(IContract contract)
        {
            // Realizing and derealizing are delegated to the registry's owner behavior, which gets
            // the API contract, with no document logger call here.
            var contractRealization = Registry.PropertyOwnerBehavior.RealizeContract(WrapperDocument, contract);
            return _factory.Create(contractRealization) as IContractRealization;
        }

        public bool DerealizeContract(IContract contract)
        {
            return Registry.PropertyOwnerBehavior.DerealizeContract(WrapperDocument, contract);
        }

        public void AddDynamicProperty(IContractPropertySource contractPropertySource)
        {
            Registry.PropertyOwnerBehavior.AddDynamicProperty(WrapperDocument, contractPropertySource);
        }

        public void LinkDocumentOwner(IDocumentOwner documentOwner)
        {
            // Linking runs inside the owner logger, which receives the wrapped owner and the
            // wrapped document.
            DocumentOwnerLogger.LogDocumentLinking(() =>
                WrapperDocument.LinkDocumentToOwner(documentOwner.WrapperDocumentOwner),
                documentOwner.WrapperDocumentOwner, WrapperDocument);
        }

        public bool UnlinkDocumentOwner(IDocumentOwner documentOwner)
        {
            var result = false;
            // The unlink result is captured by the delegate; if the logger does not run the
            // delegate, the method returns false.
            DocumentOwnerLogger.LogDocumentUnlinking(() =>
                result = WrapperDocument.UnlinkDocumentFromOwner(documentOwner.WrapperDocumentOwner),
                documentOwner.WrapperDocumentOwner, WrapperDocument);
            return result;
        }

        #endregion
    }
}
