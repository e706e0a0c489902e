/*
 * Adapts a wrapper-level standard-reference element to the public IElement API. The constructor
 * stores the wrapper element, subscribes to it and builds an identifier. Most members then
 * delegate to that one wrapper object. The many Wrapper* properties expose it under different
 * interface types, and methods pick the view they need. Arguments are unwrapped with
 * null-conditional access, and results are wrapped back through the factory. Collection properties
 * create their wrapping members on first read and cache them in fields. Edits such as renaming,
 * copying, moving, deleting and linking viewpoints or documents go through event loggers taken
 * from the registry.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.StringAttributes;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Types;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Favorites;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.TreeView;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.RestrictedLists;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.SerialNumbersPackage;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.ValueProxies;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent;
using Welletec.Polynom.Common.Subscriptions;
using System;
using System.ComponentModel;
using System.Linq;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints;
using System.Collections.Generic;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Storage;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.FullMdm.Resources;

    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class Element : ApiObject, IElement
    {
        /// <summary>
        /// Factory used to turn wrapper objects returned by WrapperElement into API objects, and to
        /// build the cached collection members below.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Each field caches one collection member. It starts null and is filled by the `??=` in
        /// the matching property on first read. A later read reuses it unless the factory returned
        /// null, in which case the next read tries again.
        /// </summary>
        private ICollectionWrappingMember<IContract> _realizedContractsMember;
        private ICollectionWrappingMember<IContract> _allContractsMember;
        private ICollectionWrappingMember<IConcept> _inheritedConceptsMember;
        private ICollectionWrappingMember<IConcept> _autoAppointedConceptsMember;
        private ICollectionWrappingMember<IProperty> _propertiesMember;
        private ICollectionWrappingMember<IPropertyOwnerScope> _scopesMember;
        private ICollectionWrappingMember<IBaseGroup> _parentGroupsMember;
        private ICollectionWrappingMember<IRestrictedListGroupPropertyOwnerItem> _restrictedListItemsMember;
        private ICollectionWrappingMember<ILink> _linksMember;
        private ICollectionWrappingMember<IViewpoint> _viewpointsMember;
        private ICollectionWrappingMember<ILinkDefinitionEnd> _availableLinkDefinitionEndsForCompatibilitySearchMember;
        private ICollectionWrappingMember<IOwnedDocument> _allDocumentsMember;
        private ICollectionWrappingMember<IDocument> _documentsMember;
        private ICollectionWrappingMember<IStringAttribute> _extraLocationsMember;

        public Element(Wrapper.Properties.Extensions.Model.StandardReferences.IElement wrapperElement, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperElement = wrapperElement;
            _factory = factory;
            // Subscribes with forced mode and the ExternalObject priority before anything else
            // reads the element.
            MainPropertySubscriber.SubscribeTo(WrapperElement, new SubscriptionInfo(SubscriptionPriority.ExternalObject), SubscriptionMode.Forced);
            // The enum member is looked up by the class name text. If ObjectType has no member
            // with that name, this constructor leaves Identifier unassigned.
            if (Enum.TryParse<ObjectType>(nameof(Element), out ObjectType objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperElement.ObjectId);
        }

        /// <summary>
        /// Converts in both directions through extension methods, so a read after a write returns
        /// the converted-back value, not necessarily the same instance.
        /// </summary>
        public Applicability Applicability { get => WrapperElement.Applicability.ToApplicability(); set => WrapperElement.Applicability = value.FromApplicability(); }

        /// <summary>
        /// `as` yields null when the factory's result is not an IElement.
        /// </summary>
        public IElement LinkedElement => _factory.Create(WrapperElement.LinkedElement) as IElement;

        /// <summary>
        /// The first read creates a member that maps wrapper IContract items to API IContract
        /// items, named after this property. Later reads return the cached member's Collection.
        /// </summary>
        public IModelCollection<IContract> RealizedContracts => (_realizedContractsMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperPropertyOwner.RealizedContracts, this, nameof(RealizedContracts))).Collection;

        public IModelCollection<IContract> AllContracts => (_allContractsMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Contracts.IContract, IContract>(WrapperPropertyOwner.AllContracts, this, nameof(AllContracts))).Collection;

        public IModelCollection<IConcept> InheritedConcepts => (_inheritedConceptsMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperPropertyOwner.InheritedConcepts, this, nameof(InheritedConcepts))).Collection;

        public IModelCollection<IConcept> AutoAppointedConcepts => (_autoAppointedConceptsMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperPropertyOwner.AutoAppointedConcepts, this, nameof(AutoAppointedConcepts))).Collection;

        /// <summary>
        /// Unlike its neighbours, this property keeps no field. Every read asks the registry for a
        /// new wrapping member, so whether two reads share one collection is decided by the
        /// registry.
        /// </summary>
        public IModelCollection<IProperty> Properties => (Registry.CreateCollectionWrappingMember<Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty, IProperty>(WrapperPropertyOwner.Properties, this, nameof(Properties))).Collection;

        public IModelCollection<IPropertyOwnerScope> Scopes => (_scopesMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Scopes.IOwnerScope, IPropertyOwnerScope>(WrapperPropertyOwner.Scopes, this, nameof(Scopes))).Collection;

        /// <summary>
        /// Reads the wrapper collection through the group-property-owner view and maps its
        /// IMultiGroup items to IBaseGroup.
        /// </summary>
        public IModelCollection<IBaseGroup> ParentGroups => (_parentGroupsMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Catalogization.IMultiGroup, IBaseGroup>(WrapperGroupPropertyOwner.ParentGroups, this, nameof(ParentGroups))).Collection;

        public IModelCollection<IRestrictedListGroupPropertyOwnerItem> RestrictedListItems => (_restrictedListItemsMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.RestrictedLists.IRestrictedListGroupPropertyOwnerItem, IRestrictedListGroupPropertyOwnerItem>(WrapperGroupPropertyOwner.RestrictedListItems, this, nameof(RestrictedListItems))).Collection;

        public IModelCollection<ILink> Links => (_linksMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Links.ILink, ILink>(WrapperLinkable.Links, this, nameof(Links))).Collection;

        /// <summary>
        /// This member and the next two read collections straight from WrapperElement rather than
        /// from one of the interface views.
        /// </summary>
        public IModelCollection<IViewpoint> Viewpoints => (_viewpointsMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Viewpoints.IViewpoint, IViewpoint>(WrapperElement.Viewpoints, this, nameof(Viewpoints))).Collection;

        public IModelCollection<ILinkDefinitionEnd> AvailableLinkDefinitionEndsForCompatibilitySearch => (_availableLinkDefinitionEndsForCompatibilitySearchMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Links.ILinkDefinitionEnd, ILinkDefinitionEnd>(WrapperElement.AvailableLinkDefinitionEndsForCompatibilitySearch, this, nameof(AvailableLinkDefinitionEndsForCompatibilitySearch))).Collection;

        public IModelCollection<IOwnedDocument> AllDocuments => (_allDocumentsMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Documents.IOwnedDocument, IOwnedDocument>(WrapperDocumentOwner.AllDocuments, this, nameof(AllDocuments))).Collection;

        public IModelCollection<IDocument> Documents => (_documentsMember ??= _factory.CreateCollectionMember<Wrapper.Properties.Extensions.Model.Documents.IDocument, IDocument>(WrapperDocumentOwner.Documents, this, nameof(Documents))).Collection;

        public IModelCollection<IStringAttribute> ExtraLocations => (_extraLocationsMember ??= _factory.CreateCollectionMember<Wrapper.Common.Extensions.Model.StringAttributes.IStringAttribute, IStringAttribute>(WrapperElement.ExtraLocations, this, nameof(ExtraLocations))).Collection;

        /// <summary>
        /// Not cached. Each read wraps the wrapper's current SerialNumbers object again, and gives
        /// null if the result is not ISerialNumbers.
        /// </summary>
        public ISerialNumbers SerialNumbers => _factory.Create(WrapperSerialNumberOwner.SerialNumbers) as ISerialNumbers;

        public bool IsInFavorites => WrapperAbleToBeFavorite.IsInFavorites;

        public Guid Id => WrapperAbleToHaveId.Id;

        /// <summary>
        /// The single wrapped object that every member of this class ultimately reads or changes.
        /// It is set once in the constructor.
        /// </summary>
        public Wrapper.Properties.Extensions.Model.StandardReferences.IElement WrapperElement { get; }

        /// <summary>
        /// This and the following Wrapper* properties return the same WrapperElement typed as
        /// different interfaces. They are implicit conversions, so no new object is made.
        /// </summary>
        public Wrapper.Properties.Extensions.Model.Catalogization.IGroupPropertyOwner WrapperGroupPropertyOwner => WrapperElement;

        public Wrapper.Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner => WrapperElement;

        public Wrapper.Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner => WrapperElement;

        public Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperElement;

        public Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperElement;

        public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperElement;

        public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperElement;

        public Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperElement;

        public Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperElement;

        public Wrapper.Properties.Extensions.Model.Documents.IDocumentOwner WrapperDocumentOwner => WrapperElement;

        public Wrapper.Properties.Extensions.Model.SerialNumbersPackage.ISerialNumberOwner WrapperSerialNumberOwner => WrapperElement;

        public Wrapper.Properties.Extensions.Model.Applicability.IApplicableApiObject WrapperApplicableApiObject => WrapperElement;

        public Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveUniqueId WrapperAbleToHaveUniqueId => WrapperElement;

        public Wrapper.Security.Extensions.Model.Recent.IAbleToBeRecent WrapperAbleToBeRecent => WrapperElement;

        public Wrapper.Properties.Extensions.Model.Favorites.IAbleToBeFavorite WrapperAbleToBeFavorite => WrapperElement;

        public Wrapper.Properties.Extensions.Model.Links.ILinkable WrapperLinkable => WrapperElement;

        public Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperElement;

        /// <summary>
        /// Explicit cast to IStoreable. It throws InvalidCastException if the wrapper element does
        /// not implement it.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => ((Wrapper.Common.Extensions.Model.IStoreable)WrapperElement).StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => ((Wrapper.Common.Extensions.Model.IStoreable)WrapperElement).WriteAccess;

        public string GetDefaultLocation()
        {
            return WrapperLocateableApiObject.GetDefaultLocation();
        }

        public void DirectSetSerialNumbers(int vaultNumber, int referenceNumber, int catalogNumber, int groupNumber)
        {
            WrapperSerialNumberOwner.DirectSetSerialNumbers(vaultNumber, referenceNumber, catalogNumber, groupNumber);
        }

        /// <summary>
        /// Builds a fresh ModelCollection on every call, so the caller gets a snapshot tied to the
        /// subscriptions manager. The options are translated to the wrapper's enum first.
        /// </summary>
        public IModelCollection<IProperty> GetProperties(PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            List<Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty> properties = WrapperPropertyOwner.GetProperties(options.FromPropertyCollectionOptions());
            ModelCollection<IProperty> publishedProperties = new(SubscriptionsManager);

            // Uses a hard cast, unlike the `as` casts elsewhere. An item the factory does not turn
            // into an IProperty throws InvalidCastException instead of becoming null.
            publishedProperties.Assign(properties.Select(item => (IProperty)Registry.Factory.Create(item)));

            return publishedProperties;
        }

        public ILinkInstance GetLinkInstance(ILink link)
        {
            // A null link is passed on as a null wrapper link. The wrapper's answer is then
            // wrapped, or yields null if it is not an ILinkInstance.
            Wrapper.Properties.Extensions.Model.Links.ILinkInstance result = WrapperLinkable.GetLinkInstance(link?.WrapperLink);
            return _factory.Create(result) as ILinkInstance;
        }

        public bool CanRealizeContract(IContract contract)
        {
            // The three contract checks share one pattern: a null contract becomes a null wrapper
            // contract, and the wrapper's boolean is returned unchanged.
            return WrapperPropertyOwner.CanRealizeContract(contract?.WrapperContract);
        }

        public bool CanDerealizeContract(IContract contract)
        {
            return WrapperPropertyOwner.CanDerealizeContract(contract?.WrapperContract);
        }

        public bool Realizes(IContract contract)
        {
            return WrapperPropertyOwner.Realizes(contract?.WrapperContract);
        }

        public IPropertyValue GetPropertyValue(string propDefCode)
        {
            var result = WrapperPropertyOwner.GetPropertyValue(propDefCode);
            return _factory.Create(result) as IPropertyValue;
        }

        /// <summary>
        /// The optional contract narrows which property is meant. ignoreEvents is forwarded
        /// untouched to the wrapper lookup.
        /// </summary>
        public IProperty GetProperty(string propDefCode, IContract contract = null, bool ignoreEvents = false)
        {
            var result = WrapperPropertyOwner.GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
            return _factory.Create(result) as IProperty;
        }

        public IProperty GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
        {
            var result = WrapperPropertyOwner.GetProperty(propertyQualifier?.WrapperPropertyQualifier, ignoreEvents);
            return _factory.Create(result) as IProperty;
        }

        public IContractRealization GetContractRealization(IContract contract)
        {
            Wrapper.Properties.Extensions.Model.Contracts.IContractRealization result = WrapperPropertyOwner.GetContractRealization(contract?.WrapperContract);
            return _factory.Create(result) as IContractRealization;
        }

        public void MoveTo(IFavoritesStructureItem targetStructureItem)
        {
            // Moves the element within the favorites structure, not between catalog groups. That
            // move is the private MoveTo overload further down.
            WrapperAbleToBeFavorite.MoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
        }

        public bool CanMoveTo(IFavoritesStructureItem targetStructureItem)
        {
            return WrapperAbleToBeFavorite.CanMoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
        }

        public ILink GetLink(ILinkDefinitionEnd linkDefinitionEnd)
        {
            Wrapper.Properties.Extensions.Model.Links.ILink link = WrapperLinkable.GetLink(linkDefinitionEnd?.WrapperLinkDefinitionEnd);
            return _factory.Create(link) as ILink;
        }

        /// <summary>
        /// `?.` turns a missing wrapper element into null, and `== true` maps that null to false.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperElement?.IsAlive == true;
        }

        public override void WrapperSignAllDerived()
        {
            // The base class is signed first, then the wrapped element.
            base.WrapperSignAllDerived();
            WrapperElement?.SignAllDerived();
        }

        /// <summary>
        /// Looked up from the registry on every access, not stored, so a logger replaced in the
        /// registry is picked up.
        /// </summary>
        private ElementLogger ElementLogger => Registry.EventLoggersSource.ElementLogger;

        private DocumentOwnerLogger DocumentOwnerLogger => Registry.EventLoggersSource.DocumentOwnerLogger;

        /// <summary>
        /// Redefined
        /// </summary>
        public string Name
        {
            get => WrapperAbleToHaveChangeableName.Name;
            set
            {
                // The old value is read through the getter so it can be compared and logged.
                var oldValue = Name;
                var newValue = value;
                // Plain string inequality is ordinal, so null and "" count as different. When the
                // strings are equal, nothing is logged or written.
                if (oldValue != newValue)
                {
                    // This setter never assigns Name itself. It hands the logger a static lambda
                    // that sets the name on the element passed to it. Being static, the lambda
                    // cannot capture this and relies on its parameters.
                    ElementLogger.LogPropertyEditing(static (element, _, newValue) => element.Name = newValue,
                        WrapperElement, StringResources.Name, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Redefined
        /// </summary>
        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get => WrapperAbleToHaveDescription.Description;
            set
            {
                var oldValue = Description;
                var newValue = value;
                if (oldValue != newValue)
                {
                    // Logs the edit without recording the old and new text, unlike Name and
                    // UniqueId.
                    ElementLogger.LogPropertyEditingWithoutValues(static (element, _, newValue) => element.Description = newValue,
                        WrapperElement, StringResources.Description, oldValue, newValue);
                }
                // Unlike Name and UniqueId, this setter also writes the value itself. The write
                // happens whether or not the value changed.
                WrapperAbleToHaveDescription.Description = value;
            }
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public string UniqueId
        {
            get => WrapperAbleToHaveUniqueId.UniqueId;
            set
            {
                var oldValue = UniqueId;
                var newValue = value;
                if (oldValue != newValue)
                {
                    // Same flow as Name: the change is applied only through the lambda given to
                    // the logger, and only when the value differs.
                    ElementLogger.LogPropertyEditing(static (element, _, newValue) => element.UniqueId = newValue,
                        WrapperElement, StringResources.UniqueId, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public Protection GetProtection()
        {
            // Converts between the two enums by their underlying numeric value, not by member
            // name.
            return (Protection)WrapperPropertyOwner.GetProtection();
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public IElement CopyTo(IGroup destinationGroup, string nameOfTheCopy, ClassificationItemCopyingOptions options = ClassificationItemCopyingOptions.None)
        {
            // The copying options are mapped to the wrapper's enum before the copy runs.
            var coreOptions = options.FromClassificationItemCopyingOptions();
            // The copy runs inside the logger with a fixed null and false for the last two wrapper
            // arguments. The result is cast to the element type, so a copy of another type throws.
            var copy = ElementLogger.LogCopying(item => (Wrapper.Properties.Extensions.Model.StandardReferences.IElement)item.CopyTo(destinationGroup.WrapperGroup, nameOfTheCopy, coreOptions, null, false), WrapperElement);
            // Wraps the copied wrapper element as a new API element for the caller.
            return Registry.Factory.CreateElement(copy);
        }

        /// <summary>
        /// Adds Element to Viewpoint
        /// </summary>
        public void LinkViewpoint(IViewpoint viewpoint)
        {
            // viewpoint.WrapperViewpoint is also evaluated as a plain argument, so a null
            // viewpoint throws NullReferenceException before the logger is called.
            ElementLogger.LogViewpointLinking(() => viewpoint.WrapperViewpoint.LinkViewpointToClassificationItem(WrapperElement),
                WrapperElement, viewpoint.WrapperViewpoint);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public void LinkViewpoints(IEnumerable<IViewpoint> viewpoints)
        {
            // Each viewpoint is linked and logged on its own. If one throws, the earlier ones stay
            // linked and the rest are skipped. A null sequence throws at once.
            foreach (var viewpoint in viewpoints)
            {
                LinkViewpoint(viewpoint);
            }
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public void UnlinkViewpoint(IViewpoint viewpoint)
        {
            ElementLogger.LogViewpointUnlinking(() => viewpoint.WrapperViewpoint.UnlinkViewpointFromClassificationItem(WrapperElement),
                WrapperElement, viewpoint.WrapperViewpoint);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public void UnlinkViewpoints(IEnumerable<IViewpoint> viewpoints)
        {
            // Same per-item flow as LinkViewpoints, with the same behaviour when an item throws
            // partway through.
            foreach (var viewpoint in viewpoints)
            {
                UnlinkViewpoint(viewpoint);
            }
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public string GetBOSimpleLocation()
        {
            // The location is read only from elements that realize this registry-supplied concept.
            var contract = Registry.PropertiesModelRegistry.ConceptsPackageRegistry.PartLibComponentLibConcept;
            // Starts empty, so the short form below is returned unless a location is found.
            string location = string.Empty;

            if (WrapperPropertyOwner.Realizes(contract))
            {
                // Resolves the qualifier of the part-library location property for that concept.
                // It is a wrapper qualifier, so the wrapper overload of GetProperty below is the
                // one called.
                var partLibLocPropQualifier = Registry.PropertiesModelRegistry.OwnershipPackageRegistry.DetectNotLinkedPropertyQualifier(contract, Registry.PropertiesModelRegistry.PropertyDefinitionsPackageRegistry.PartLibLocationPropDef);
                // Becomes null if the property is missing, or if its value is not a wrapper string
                // property value.
                location = (GetProperty(partLibLocPropQualifier)?.Value as Wrapper.Properties.Extensions.Model.BaseProperties.TextBasedProperties.IStringPropertyValue)?.Value;
            }
            // Null and empty are both treated as no location. For UniqueId "E1" and location "L",
            // the result is BoSimple, the delimiter, "E1", the delimiter, then "L".
            if (!string.IsNullOrEmpty(location))
            {
                return $"{GlobalConsts.BoSimple}{GlobalConsts.BoSimpleLocationDelimiter}{WrapperAbleToHaveUniqueId.UniqueId}{GlobalConsts.BoSimpleLocationDelimiter}{location}";
            }
            else
            {
                // Without a location, the string ends after the unique id, with no trailing
                // delimiter.
                return GlobalConsts.BoSimple + GlobalConsts.BoSimpleLocationDelimiter + WrapperAbleToHaveUniqueId.UniqueId;
            }
        }

        /// <summary>
        /// A wrapper-typed overload, used by GetBOSimpleLocation. It searches the owner-property
        /// set the wrapper returns and gives back the wrapper property itself, not an API wrapper.
        /// </summary>
        public Wrapper.Properties.Extensions.Model.Ownership.OwnerProperties.IProperty GetProperty(Wrapper.Properties.Extensions.Model.Ownership.IPropertyQualifier propertyQualifier)
        {
            return WrapperPropertyOwner.GetOwnerProperties(true).GetProperty(propertyQualifier, true, true);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public IStringAttribute CreateExtraLocation(string extraLocation)
        {
            // The wrapper's AddExtraLocation runs inside the logger. Its result is hard-cast to
            // IStringAttribute, so a different type throws InvalidCastException.
            var result = ElementLogger.LogAddingExtraLocation(() => WrapperElement.AddExtraLocation(extraLocation), WrapperElement, extraLocation);
            return (IStringAttribute)Registry.Factory.Create(result);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public IModelCollection<IProperty> GetProperties(IBaseGroup contextGroup, PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            // contextGroup is not used. The result is the same as calling GetProperties(options).
            return GetProperties(options);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public void CreateOwnProperty(IPropertyDefinition propertyDefinition)
        {
            // Starts from the definition's default value proxy and its default measure unit. The
            // unit is null when the definition has none.
            var propertyValueProxy = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
            // Casts to the concrete PropertyDefinition class, so any other IPropertyDefinition
            // implementation throws InvalidCastException. The measure unit returned through the
            // out parameter is discarded.
            Wrapper.Measurements.Extensions.Model.IMeasureUnit defaultMeasureUnit = ((PropertyDefinition)propertyDefinition).DefaultMeasureUnit?.WrapperMeasureUnit;
            ((PropertyDefinition)propertyDefinition).AssignPropertyValue(WrapperPropertyValueOwner, propertyDefinition.WrapperPropertyDefinition, propertyValueProxy, defaultMeasureUnit, out Wrapper.Measurements.Extensions.Model.IMeasureUnit _);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions)
        {
            // Creates the properties one at a time. A failure partway leaves the earlier ones
            // created.
            foreach (var propDef in propertyDefinitions)
            {
                CreateOwnProperty(propDef);
            }
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public bool DeleteOwnProperty(IPropertyDefinition propertyDefinition)
        {
            // Needs the concrete PropertyDefinition, like CreateOwnProperty. It returns whatever
            // that class reports for the deletion.
            return ((PropertyDefinition)propertyDefinition).DeleteOwnProperty(WrapperElement);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyValue AssignPropertyValue(IPropertyDefinition definition, IContract contract, IPropertyValueData data)
        {
            // Hands the work to the definition and passes this element as the owner.
            return definition.AssignPropertyValue(this, contract, data);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public void Evaluate()
        {
            // Passes null and false as the second and third arguments to the registry's formula
            // evaluation for this owner.
            Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner, null, false);
        }

        /// <summary>
        /// Adds Element to Document
        /// </summary>
        public void LinkDocument(IDocument document)
        {
            // document.WrapperDocument is also passed as a plain argument, so a null document
            // throws before any logging.
            DocumentOwnerLogger.LogDocumentLinking(() =>
            {
                document.WrapperDocument.LinkDocumentToOwner(WrapperDocumentOwner);
            }, WrapperDocumentOwner, document.WrapperDocument);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public bool UnlinkDocument(IDocument document)
        {
            // Starts false and is set only inside the lambda. If the logger does not run the
            // lambda, false is returned.
            bool result = false;
            DocumentOwnerLogger.LogDocumentUnlinking(() => result = document.WrapperDocument.UnlinkDocumentFromOwner(WrapperDocumentOwner),
                WrapperDocumentOwner, document.WrapperDocument);
            return result;
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public ILinkableEndsTree CreateLinkableEndsTree(LinkDefClassificationTreeOptions options = LinkDefClassificationTreeOptions.None, ISet<LinkEndMultiplicity> showMultiplicities = null)
        {
            // showMultiplicities is forwarded as given, including null. The registry builds the
            // wrapper tree, and the factory then wraps it.
            var tree = Registry.TreeRegistry.CreateLinkableEndsTree(WrapperLinkable, options, showMultiplicities);
            return Registry.Factory.CreateLinkableEndsTree(tree);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public IElementLinksTree CreateLinksTree(ElementLinksTreeOptions options = ElementLinksTreeOptions.None)
        {
            // Same two steps as CreateLinkableEndsTree: build the wrapper tree through the
            // registry, then wrap it for the caller.
            var tree = Registry.TreeRegistry.CreateElementLinksTree(WrapperLinkable, options);
            return Registry.Factory.CreateElementLinksTree(tree);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IGroup OwnerGroup
        {
            // Reads the owner group straight from the wrapper element, not through the base-group
            // view that OwnerBaseGroup uses.
            get => Registry.Factory.CreateGroup(WrapperElement.OwnerGroup);
            // Explicit cast, so a group whose wrapper is not an IMultiGroup throws
            // InvalidCastException. A null value moves to a null target.
            set => MoveTo((Wrapper.Properties.Extensions.Model.Catalogization.IMultiGroup)value?.WrapperGroup);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public IBaseGroup OwnerBaseGroup
        {
            get => _factory.Create(WrapperBaseGroupMember.OwnerBaseGroup) as IBaseGroup;
            // Uses `as` instead, so a base group that is not an IMultiGroup is passed on as a null
            // target rather than throwing.
            set => MoveTo((value?.WrapperBaseGroup as Wrapper.Properties.Extensions.Model.Catalogization.IMultiGroup));
        }

        /// <summary>
        /// The shared path for both owner setters, so every group move is logged.
        /// </summary>
        private void MoveTo(Wrapper.Properties.Extensions.Model.Catalogization.IMultiGroup targetGroup)
        {
            // The current owner group's name is read before the move, for the log. A null
            // OwnerGroup throws here. The target name is null when there is no target.
            ElementLogger.LogMoving(() => WrapperElement.MoveTo(targetGroup),
                WrapperElement, WrapperElement.OwnerGroup.Name, targetGroup?.Name);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public IImagePropertyValue TileImage
        {
            get
            {
                // A missing tile-image property gives null to the factory instead of throwing.
                var prop = WrapperPropertyOwner.TileImage;
                return _factory.Create(prop?.Value) as IImagePropertyValue;
            }
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public void Delete()
        {
            // The deletion runs through the deleteable view inside the logger, so it is recorded
            // with the element.
            ElementLogger.LogDeleting(() => WrapperDeleteableApiObject.Delete(), WrapperElement);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public IContractRealization RealizeContract(IContract contract)
        {
            // Passes the API contract itself, not its wrapper contract, to the registry behaviour,
            // and wraps the realization that comes back.
            Wrapper.Properties.Extensions.Model.Contracts.IContractRealization result = Registry.PropertyOwnerBehavior.RealizeContract(WrapperElement, contract);
            return _factory.Create(result) as IContractRealization;
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public bool DerealizeContract(IContract contract)
        {
            // Returns the registry behaviour's result unchanged, and uses the API contract like
            // RealizeContract.
            return Registry.PropertyOwnerBehavior.DerealizeContract(WrapperElement, contract);
        }

        /// <summary>
        /// Redefined
        /// </summary>
        public void AddDynamicProperty(IContractPropertySource contractPropertySource)
        {
            // Forwards to the registry behaviour with the wrapper element as the owner.
            Registry.PropertyOwnerBehavior.AddDynamicProperty(WrapperElement, contractPropertySource);
        }
    }
}
