/*
 * Adapts one core viewpoint object, passed to the constructor and held in WrapperViewpoint, to the
 * public IViewpoint model. Most members forward to that core object and hand any core result to
 * the factory, which returns the matching public object. Collection properties build a wrapping
 * member once and keep it in a field. Renames, unique-id edits, moves, deletions and copies go
 * through ViewpointLogger, which receives the core action as a lambda. Contract realization,
 * dynamic properties and formula evaluation go through Registry.PropertyOwnerBehavior. Owner-group
 * change events from the core object become change notifications for both owner properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Api.WrapperExtensions;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.Properties.Extensions;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Distribution;

#nullable enable
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class Viewpoint : ApiObject, IViewpoint
    {
        /// <summary>
        /// Stores the core viewpoint and factory, then subscribes to the core object so its events
        /// reach OnEventProcessingOverride. WrapperViewpoint must be set before the subscription
        /// and the identifier are built, because both read it.
        /// </summary>
        public Viewpoint(Properties.Extensions.Model.Viewpoints.IViewpoint wrapperViewpoint, IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperViewpoint = wrapperViewpoint;
            _factory = factory;

            // Highest priority gives this object's subscription to the core viewpoint precedence
            // over lower-priority subscribers. Without it, core events would not raise the
            // OwnerGroup notifications handled below.
            MainPropertySubscriber.SubscribeTo(WrapperViewpoint, new SubscriptionInfo(SubscriptionPriority.Highest));

            // The ObjectType member is found by parsing the class name "Viewpoint". If the enum
            // has no member of that name, TryParse fails and Identifier keeps whatever value the
            // base class gave it.
            if (Enum.TryParse<ObjectType>(nameof(Viewpoint), out var type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperViewpoint.ObjectId);
            }
        }

        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get => WrapperViewpoint.Description;
            set => WrapperViewpoint.Description = value;
        }

        /// <summary>
        /// The ??= builds the collection member on the first read and reuses it afterwards. So
        /// every read returns the Collection of the same member, bound to the core Elements list
        /// with this object as owner and "Elements" as name. The other lazy collections below
        /// follow the same pattern with their own fields.
        /// </summary>
        public IModelCollection<IElement> Elements
        {
            get => (_elementsMember ??= _factory.CreateCollectionMember<
                Properties.Extensions.Model.StandardReferences.IElement, IElement>(WrapperViewpoint.Elements,
                this,
                nameof(Elements))).Collection;
        }

        public IModelCollection<IContract> RealizedContracts
        {
            get => (_realizedContractsMember ??= _factory.CreateCollectionMember<
                Properties.Extensions.Model.Contracts.IContract, IContract>(
                WrapperViewpoint.RealizedContracts, this,
                nameof(RealizedContracts))).Collection;
        }

        public IModelCollection<IContract> AllContracts
        {
            get => (_allContractsMember ??= _factory.CreateCollectionMember<
                Properties.Extensions.Model.Contracts.IContract, IContract>(
                WrapperViewpoint.AllContracts, this,
                nameof(AllContracts))).Collection;
        }

        public IModelCollection<IConcept> InheritedConcepts
        {
            get => (_inheritedConceptsMember ??= _factory.CreateCollectionMember<
                Properties.Extensions.Model.Concepts.IConcept, IConcept>(
                WrapperViewpoint.InheritedConcepts, this,
                nameof(InheritedConcepts))).Collection;
        }

        public IModelCollection<IConcept> AutoAppointedConcepts
        {
            get => (_autoAppointedConceptsMember ??= _factory.CreateCollectionMember<
                Properties.Extensions.Model.Concepts.IConcept, IConcept>(
                WrapperViewpoint.AutoAppointedConcepts,
                this, nameof(AutoAppointedConcepts))).Collection;
        }

        /// <summary>
        /// Unlike the cached collections, this asks the registry for a new wrapping member on every
        /// read. Two reads can therefore return different collection objects over the same core
        /// Properties list.
        /// </summary>
        public IModelCollection<IProperty> Properties => Registry
            .CreateCollectionWrappingMember<Properties.Extensions.Model.Ownership.OwnerProperties.IProperty,
                IProperty>(
                WrapperViewpoint.Properties, owner: this, name: nameof(Properties)).Collection;
        

        public IModelCollection<IPropertyOwnerScope> Scopes
        {
            get => (_scopesMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Scopes.IOwnerScope,
                IPropertyOwnerScope>(WrapperViewpoint.Scopes,
                this, nameof(Scopes))).Collection;
        }

        /// <summary>
        /// The core viewpoint is viewed as a serial-number owner to reach its SerialNumbers. The
        /// factory result is cast with as, so the property is null whenever the factory returns
        /// anything other than ISerialNumbers.
        /// </summary>
        public ISerialNumbers? SerialNumbers => _factory.Create(
            (WrapperViewpoint as Properties.Extensions.Model.SerialNumbersPackage.ISerialNumberOwner).SerialNumbers) as
            ISerialNumbers;
        
        public bool IsInFavorites => WrapperViewpoint.IsInFavorites;
        
        public Guid Id => WrapperViewpoint.Id;

        /// <summary>
        /// Each Wrapper… property from here to WrapperAbleToBeFavorite returns the same core
        /// viewpoint, typed as one of the core interfaces it implements. This lets shared code work
        /// with it without knowing it is a viewpoint.
        /// </summary>
        public Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperViewpoint;

        public Properties.Extensions.Model.Ownership.IPropertyOwner WrapperPropertyOwner => WrapperViewpoint;

        public Properties.Extensions.Model.Ownership.IPropertyValueOwner WrapperPropertyValueOwner =>
            WrapperViewpoint;

        public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperViewpoint;

        public Common.Extensions.Model.Catalogization.IBaseGroupMember WrapperBaseGroupMember => WrapperViewpoint;

        public Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject =>
            WrapperViewpoint;

        public Properties.Extensions.Model.SerialNumbersPackage.ISerialNumberOwner WrapperSerialNumberOwner =>
            WrapperViewpoint;


        public Properties.Extensions.Model.ClassIds.IAbleToHaveUniqueId WrapperAbleToHaveUniqueId =>
            WrapperViewpoint;


        public Common.Extensions.Model.Presentation.IAbleToHaveChangeableName
            WrapperAbleToHaveChangeableName => WrapperViewpoint;
        public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperViewpoint;

        public Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription =>
            WrapperViewpoint;

        public Properties.Extensions.Model.Favorites.IAbleToBeFavorite WrapperAbleToBeFavorite => WrapperViewpoint;

        /// <summary>
        /// The core storage type is converted to the public ObjectStorageType on every read, so it
        /// always reflects the core object's current state.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperViewpoint.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperViewpoint.WriteAccess;

        public void DirectSetSerialNumbers(int vaultNumber, int referenceNumber, int catalogNumber, int groupNumber)
        {
            WrapperViewpoint.DirectSetSerialNumbers(vaultNumber, referenceNumber, catalogNumber, groupNumber);
        }


        public string GetDefaultLocation()
        {
            return WrapperViewpoint.GetDefaultLocation();
        }

        /// <summary>
        /// Reads through the property-owner view of the core object. The factory result is cast
        /// with as, so a missing value or a non-matching result gives null.
        /// </summary>
        public IPropertyValue? GetPropertyValue(string propDefCode)
        {
            var val = WrapperPropertyOwner.GetPropertyValue(propDefCode);
            return _factory.Create(val) as IPropertyValue;
        }

        /// <summary>
        /// A null contract is passed on as null through ?.; otherwise its core contract is used.
        /// ignoreEvents is handed to the core call unchanged.
        /// </summary>
        public IProperty? GetProperty(string propDefCode, IContract? contract = null, bool ignoreEvents = false)
        {
            var prop =
                WrapperPropertyOwner.GetProperty(propDefCode, contract?.WrapperContract, ignoreEvents);
            return _factory.Create(prop) as IProperty;
        }

        /// <summary>
        /// A null qualifier reaches the core call as a null core qualifier rather than throwing
        /// here.
        /// </summary>
        public IProperty? GetProperty(IPropertyQualifier propertyQualifier, bool ignoreEvents = false)
        {
            var prop = WrapperPropertyOwner.GetProperty(propertyQualifier?.WrapperPropertyQualifier,
                ignoreEvents);
            return _factory.Create(prop) as IProperty;
        }

        /// <summary>
        /// The contract checks below (CanRealizeContract, CanDerealizeContract, Realizes) all pass
        /// null through ?. when the contract is null. The answer then comes entirely from the core
        /// owner.
        /// </summary>
        public IContractRealization? GetContractRealization(IContract contract)
        {
            var contractRealization =
                WrapperPropertyOwner.GetContractRealization(contract?.WrapperContract);
            return _factory.Create(contractRealization) as IContractRealization;
        }

        public bool CanRealizeContract(IContract contract)
        {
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

        /// <summary>
        /// Builds a new ModelCollection on each call, so later core changes are not reflected in a
        /// collection already returned. Each core property is converted with a direct cast, which
        /// throws InvalidCastException if the factory yields something other than IProperty.
        /// </summary>
        public IModelCollection<IProperty> GetProperties(
            PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            // The public options are translated to the core options before the query.
            var props = WrapperPropertyOwner.GetProperties(options.FromPropertyCollectionOptions());
            ModelCollection<IProperty> collection = new(SubscriptionsManager);
            collection.Assign(props.Select(item => (IProperty)Registry.Factory.Create(item)));
            return collection;
        }

        /// <summary>
        /// This public overload takes any favorites-structure item and passes its core item, or
        /// null, straight to the core object. It is not logged, unlike the private group move
        /// below.
        /// </summary>
        public void MoveTo(IFavoritesStructureItem targetStructureItem)
        {
            WrapperViewpoint.MoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
        }

        public bool CanMoveTo(IFavoritesStructureItem targetStructureItem)
        {
            return WrapperViewpoint.CanMoveTo(targetStructureItem?.WrapperFavoritesStructureItem);
        }
        
        /// <summary>
        /// A null core viewpoint counts as not alive instead of throwing.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperViewpoint?.IsAlive ?? false;
        }

        /// <summary>
        /// The base class is signed first, then the core viewpoint. ?. skips the second step when
        /// there is no core object.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperViewpoint?.SignAllDerived();
        }


        /// <summary>
        /// The base class processes the event first. Only then, a core PropertyEvent naming
        /// OwnerGroup raises notifications for both OwnerBaseGroup and OwnerGroup, because both
        /// getters read the same core owner and would otherwise look stale to listeners.
        /// </summary>
        protected override void OnEventProcessingOverride(IPublisher publisher, Event @event)
        {
            base.OnEventProcessingOverride(publisher, @event);
            if (@event is Common.Extensions.Model.Events.PropertyEvent e &&
                Equals(e.PropertyName, nameof(IViewpoint.OwnerGroup)))
            {
                OnPropertyChanged(nameof(IViewpoint.OwnerBaseGroup));
                OnPropertyChanged(nameof(IViewpoint.OwnerGroup));
            }
        }

        /// <summary>
        /// The getter wraps the core owner group through the factory and yields null if the result
        /// is not an IViewpointGroup. The setter picks the private MoveTo(IViewpointGroup?)
        /// overload, since that parameter type matches the value exactly, so the move is logged.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IViewpointGroup OwnerGroup
        {
            get => _factory.Create(WrapperViewpoint.OwnerGroup) as IViewpointGroup;
            set => MoveTo(value);
        }

        /// <summary>
        /// The setter turns the value into IViewpointGroup with as. A base group of any other kind
        /// becomes null, and the private MoveTo then throws a NullReferenceException when it reads
        /// the destination's core group.
        /// </summary>
        public IBaseGroup OwnerBaseGroup
        {
            get => _factory.Create(WrapperBaseGroupMember.OwnerBaseGroup) as IBaseGroup;
            set => MoveTo(value as IViewpointGroup);
        }


        /// <summary>
        /// The old owner is read before the move so that the logger can record both the old and the
        /// new group names. destinationGroup and the current owner must be non-null, since both are
        /// dereferenced before the logger runs.
        /// </summary>
        private void MoveTo(IViewpointGroup? destinationGroup)
        {
            var oldOwner = WrapperViewpoint.OwnerGroup;
            var newOwner = destinationGroup.WrapperViewpointGroup;
            ViewpointLogger.LogMoving(() => { WrapperViewpoint.MoveTo(newOwner); }, WrapperViewpoint,
                oldOwner.Name, newOwner.Name);
        }

        /// <summary>
        /// The core Delete runs inside the logger, which receives the action and the core
        /// viewpoint.
        /// </summary>
        public void Delete()
        {
            ViewpointLogger.LogDeleting(() => { WrapperViewpoint.Delete(); }, WrapperViewpoint);
        }

        /// <summary>
        /// The setter compares the old and new values first. Setting an equal value writes nothing
        /// and records no log entry. A different value is applied by the lambda passed to
        /// LogPropertyEditing, labelled with the UniqueId resource string.
        /// </summary>
        public string UniqueId
        {
            get => WrapperViewpoint.UniqueId;
            set
            {
                var oldValue = UniqueId;
                var newValue = value;

                if (!Equals(oldValue, newValue))
                {
                    ViewpointLogger.LogPropertyEditing(
                        (viewpoint, _, newValue) => viewpoint.UniqueId = newValue,
                        WrapperViewpoint, StringResources.UniqueId, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Name follows the same compare-then-log pattern as UniqueId. For example, setting "A"
        /// when the name is already "A" does nothing, while "B" is written through the logger
        /// together with the old value "A".
        /// </summary>
        public string Name
        {
            get => WrapperViewpoint.Name;
            set
            {
                var oldValue = Name;
                var newValue = value;

                if (!Equals(oldValue, newValue))
                {
                    ViewpointLogger.LogPropertyEditing(
                        (viewpoint, _, newValue) => viewpoint.Name = newValue,
                        WrapperViewpoint, StringResources.Name, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// The link is created from the element's side, which receives this viewpoint.
        /// UnlinkElement mirrors this with element.UnlinkViewpoint.
        /// </summary>
        public void LinkElement(IElement element)
        {
            element.LinkViewpoint(this);
        }

        /// <summary>
        /// Elements are linked one at a time in order. If one link throws, the loop stops, and
        /// elements linked before it stay linked.
        /// </summary>
        public void LinkElements(IEnumerable<IElement> elements)
        {
            foreach (var element in elements)
            {
                LinkElement(element);
            }
        }

        /// <summary>
        /// The core protection value is cast numerically to the public Protection enum. The result
        /// is only meaningful while both enums share the same underlying values.
        /// </summary>
        public Protection GetProtection()
        {
            return (Protection)WrapperViewpoint.GetProtection();
        }

        public void UnlinkElement(IElement element)
        {
            element.UnlinkViewpoint(this);
        }

        public void UnlinkElements(IEnumerable<IElement> elements)
        {
            foreach (var element in elements)
            {
                UnlinkElement(element);
            }
        }

        /// <summary>
        /// The public parameter dictionary is converted before the call. A null dictionary reaches
        /// the core as null, and a null value becomes a null proxy. Two keys that map to the same
        /// core source make ToDictionary throw ArgumentException.
        /// </summary>
        public string GetPreviewPath(IDictionary<IContractPropertySource, IPropertyValueData>? customParameterValues = null) =>
            WrapperViewpoint.GetPreviewPath(ToWrapperParameterValues(customParameterValues));

        /// <summary>
        /// The format is cast straight to the core enum, like the protection in GetProtection.
        /// </summary>
        public string GetSpecificFormatPath(ViewpointFileFormat fileFormat, IDictionary<IContractPropertySource, IPropertyValueData>? customParameterValues = null) =>
            WrapperViewpoint.GetSpecificFormatPath((global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.ViewpointFileFormat)fileFormat, ToWrapperParameterValues(customParameterValues));

        /// <summary>
        /// The core object takes its own sources with the values' proxies; no dictionary stays null.
        /// </summary>
        private static IDictionary<global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Contracts.IContractPropertySource, global::Welletec.Polynom.Wrapper.Common.Extensions.Model.MetaInformation.Common.PropertyValueProxy?>? ToWrapperParameterValues(IDictionary<IContractPropertySource, IPropertyValueData>? customParameterValues) =>
            customParameterValues?.ToDictionary(pair => pair.Key.WrapperContractPropertySource, pair => pair.Value?.Proxy);

        /// <summary>
        /// The public options are translated first, then the core copy runs inside LogCopying,
        /// which ignores its lambda argument and passes null as the last core parameter. The core
        /// copy is then wrapped as a new public viewpoint by Registry.Factory.
        /// </summary>
        public IViewpoint CopyTo(IViewpointGroup destinationGroup, string nameOfTheCopy,
            ClassificationItemCopyingOptions options = ClassificationItemCopyingOptions.None)
        {
            global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.ClassificationItemCopyingOptions
                coreOptions = FromFullMdm(options);

            var copiedViewpoint = ViewpointLogger.LogCopying(_ => WrapperViewpoint.CopyTo(
                    destinationGroup.WrapperViewpointGroup, nameOfTheCopy, coreOptions, null),
                WrapperViewpoint);

            return Registry.Factory.CreateViewpoint(copiedViewpoint);
        }

        /// <summary>
        /// Worked cases: None maps to the core None. RealizedContracts | Documents matches no
        /// single arm, so it falls through to the default arm and its
        /// FromClassificationItemCopyingOptions conversion.
        /// </summary>
        private static global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.
            ClassificationItemCopyingOptions FromFullMdm(ClassificationItemCopyingOptions options)
        {
            // Each public copying option is translated member by member into the core enum. A
            // combination of flags is translated flag by flag by EnumConverter, as for documents and
            // elements. Adding an option to one enum means adding a case here.
            return options switch
            {
                ClassificationItemCopyingOptions.None => global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.
                    StandardReferences.ClassificationItemCopyingOptions.None,
                ClassificationItemCopyingOptions.RealizedContracts => global::Welletec.Polynom.Wrapper.Properties.
                    Extensions.Model.StandardReferences.
                    ClassificationItemCopyingOptions.RealizedContracts,
                ClassificationItemCopyingOptions.PropertyValues => global::Welletec.Polynom.Wrapper.Properties.
                    Extensions.Model.StandardReferences.
                    ClassificationItemCopyingOptions.PropertyValues,
                ClassificationItemCopyingOptions.Documents =>
                global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.
                    ClassificationItemCopyingOptions.Documents,
                ClassificationItemCopyingOptions.Links =>
                global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.
                    ClassificationItemCopyingOptions.Links,
                ClassificationItemCopyingOptions.Files => global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.
                    StandardReferences.ClassificationItemCopyingOptions.Files,
                ClassificationItemCopyingOptions.ViewpointElements => global::Welletec.Polynom.Wrapper.Properties.
                    Extensions.Model.StandardReferences.
                    ClassificationItemCopyingOptions.ViewpointElements,
                ClassificationItemCopyingOptions.ElementViewpoints => global::Welletec.Polynom.Wrapper.Properties.
                    Extensions.Model.StandardReferences.
                    ClassificationItemCopyingOptions.ElementViewpoints,
                ClassificationItemCopyingOptions.UniqueName => global::Welletec.Polynom.Wrapper.Properties.Extensions.
                    Model.StandardReferences.ClassificationItemCopyingOptions.UniqueName,
                ClassificationItemCopyingOptions.RestrictedLists => global::Welletec.Polynom.Wrapper.Properties.
                    Extensions.Model.StandardReferences.ClassificationItemCopyingOptions.RestrictedLists,
                ClassificationItemCopyingOptions.ElementViewpointsAsCopies => global::Welletec.Polynom.Wrapper.
                    Properties.Extensions.Model.StandardReferences.
                    ClassificationItemCopyingOptions.ElementViewpointsAsCopies,
                _ => options.FromClassificationItemCopyingOptions()
            };
        }

        /// <summary>
        /// Delegates to the options-only overload with the same options, so the results match that
        /// overload.
        /// </summary>
        public IModelCollection<IProperty> GetProperties(IBaseGroup? contextGroup,
            PropertyCollectionOptions options = PropertyCollectionOptions.Default)
        {
            return GetProperties(options);
        }

        /// <summary>
        /// Builds the definition's default value proxy and passes it, with the default measure unit
        /// or null, to the definition's AssignPropertyValue for this core viewpoint. The out result
        /// is discarded. The definition must be the concrete PropertyDefinition, otherwise the
        /// casts throw InvalidCastException.
        /// </summary>
        public void CreateOwnProperty(IPropertyDefinition propertyDefinition)
        {
            var propertyValue = propertyDefinition.WrapperPropertyDefinition.CreateDefaultPropertyValueProxy();
            var defaultMeasureUnit = ((PropertyDefinition)propertyDefinition).DefaultMeasureUnit?.WrapperMeasureUnit;
            ((PropertyDefinition)propertyDefinition).AssignPropertyValue(WrapperViewpoint,
                propertyDefinition.WrapperPropertyDefinition,
                propertyValue, defaultMeasureUnit, out var _);
        }

        /// <summary>
        /// Creates each property in order. A failure stops the loop, and the properties already
        /// created stay in place.
        /// </summary>
        public void CreateOwnProperties(IEnumerable<IPropertyDefinition> propertyDefinitions)
        {
            foreach (var propertyDefinition in propertyDefinitions)
            {
                CreateOwnProperty(propertyDefinition);
            }
        }

        /// <summary>
        /// Like CreateOwnProperty, this needs the concrete PropertyDefinition type. The result
        /// comes from that definition's DeleteOwnProperty for the core viewpoint.
        /// </summary>
        public bool DeleteOwnProperty(IPropertyDefinition propertyDefinition)
        {
            return ((PropertyDefinition)propertyDefinition).DeleteOwnProperty(WrapperViewpoint);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyValue? AssignPropertyValue(IPropertyDefinition definition, IContract? contract,
            IPropertyValueData data)
        {
            // The work is done by the definition, which receives this public viewpoint as the
            // owner.
            return definition.AssignPropertyValue(this, contract, data);
        }

        public void Evaluate()
        {
            // Formulas are evaluated on the core property-owner view through the registry's shared
            // behavior, with a null second argument and false as the third.
            Registry.PropertyOwnerBehavior.EvaluateFormulas(WrapperPropertyOwner, null, false);
        }

        /// <summary>
        /// DisplayName always matches Name, since both read the core Name.
        /// </summary>
        public string DisplayName => WrapperViewpoint.Name;
        /// <summary>
        /// The logger is fetched from the registry on each use rather than being stored in a field.
        /// </summary>
        private ViewpointLogger ViewpointLogger => Registry.EventLoggersSource.ViewpointLogger;

        /// <summary>
        /// A core viewpoint without a tile image gives a null value to the factory, because of the
        /// ?. on TileImage.
        /// </summary>
        public IImagePropertyValue? TileImage =>
            _factory.Create(WrapperViewpoint.TileImage?.Value) as IImagePropertyValue;

        /// <summary>
        /// Realization is done by the registry's behavior, which receives the core viewpoint and
        /// the public contract. The result is wrapped through the factory, and a non-matching
        /// result becomes null through the as cast.
        /// </summary>
        public IContractRealization RealizeContract(IContract contract)
        {
            var createdRealization =
                Registry.PropertyOwnerBehavior.RealizeContract(WrapperViewpoint, contract);
            return _factory.Create(createdRealization) as IContractRealization;
        }

        public bool DerealizeContract(IContract contract)
        {
            return Registry.PropertyOwnerBehavior.DerealizeContract(WrapperViewpoint, contract);
        }

        /// <summary>
        /// Adding a dynamic property uses the same registry behavior with the core viewpoint and
        /// the public property source.
        /// </summary>
        public void AddDynamicProperty(IContractPropertySource contractPropertySource)
        {
            Registry.PropertyOwnerBehavior.AddDynamicProperty(WrapperViewpoint, contractPropertySource);
        }

        /// <summary>
        /// The wrapped core object. It is set once in the constructor and read by almost every
        /// member.
        /// </summary>
        public Properties.Extensions.Model.Viewpoints.IViewpoint WrapperViewpoint { get; }
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Each cache field stays null until its collection property is first read. After that it
        /// keeps the same wrapping member for the life of this object.
        /// </summary>
        private ICollectionWrappingMember<IElement>? _elementsMember;
        private ICollectionWrappingMember<IContract>? _realizedContractsMember;
        private ICollectionWrappingMember<IContract>? _allContractsMember;
        private ICollectionWrappingMember<IConcept>? _inheritedConceptsMember;
        private ICollectionWrappingMember<IConcept>? _autoAppointedConceptsMember;
        private ICollectionWrappingMember<IProperty>? _propertiesMember;
        private ICollectionWrappingMember<IPropertyOwnerScope>? _scopesMember;
    }
}
