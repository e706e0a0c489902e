/*
 * Wraps four kinds of lower-level model objects (optic property values, overlapped appointed
 * concepts, owned documents and permissions) as API objects that forward to the wrapped instance.
 * Each constructor stores the wrapped object and the factory, subscribes to the wrapped object at
 * medium priority, and then builds an identifier from the class name parsed as an ObjectType plus
 * the wrapped object's id. Plain getters read live from the wrapped object, and role getters pass
 * related wrapped objects through the factory. Every setter compares the old and new values and
 * hands the actual write to an event logger as a delegate, so edits pass through logging.
 */
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using System;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Read-only view of optical values; the base PropertyValue also receives the wrapped value
    /// through the constructor chain.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class OpticPropertyValue : PropertyValue, IOpticPropertyValue, IEquatable<OpticPropertyValue>
    {
        private readonly IFullMdmFactory _factory;

        public OpticPropertyValue(Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyValue wrapperOpticPropertyValue, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperOpticPropertyValue, factory, registry, subscriptionsManager, objectIdMapper)
        {
            WrapperOpticPropertyValue = wrapperOpticPropertyValue;
            _factory = factory;

            // This runs after the property assignment above because it passes
            // WrapperOpticPropertyValue, which would still be null if the two lines were swapped.
            MainPropertySubscriber.SubscribeTo(WrapperOpticPropertyValue, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Medium));

            // The literal type name must match an ObjectType member exactly, since this TryParse
            // overload is case-sensitive; if there is no match, Identifier is not set here.
            if (Enum.TryParse("OpticPropertyValue", out ObjectType ch))
            {
                // The identifier pairs the parsed type with the wrapped object's own ObjectId, so
                // two wrappers of the same underlying object get equal type and id parts.
                Identifier = new ApiObjectIdentifier(ch, WrapperOpticPropertyValue.ObjectId);
            }
        }

        /// <summary>
        /// This and the five values below are read from the wrapped object on every access and are
        /// never cached, so they always reflect its current state.
        /// </summary>
        public double Ambient
        {
            get
            {
                return WrapperOpticPropertyValue.Ambient;
            }
        }

        public double Diffuse
        {
            get
            {
                return WrapperOpticPropertyValue.Diffuse;
            }
        }

        public double Emission
        {
            get
            {
                return WrapperOpticPropertyValue.Emission;
            }
        }

        public double Shininess
        {
            get
            {
                return WrapperOpticPropertyValue.Shininess;
            }
        }

        public double Specularity
        {
            get
            {
                return WrapperOpticPropertyValue.Specularity;
            }
        }

        public double Transparency
        {
            get
            {
                return WrapperOpticPropertyValue.Transparency;
            }
        }

        public override ObjectStorageType WrapperStorageType
        {
            // The wrapped storage type is converted with the ToObjectStorageType extension rather
            // than being exposed directly.
            get => WrapperOpticPropertyValue.StorageType.ToObjectStorageType();
        }

        public override bool WrapperWriteAccess
        {
            get => WrapperOpticPropertyValue.WriteAccess;
        }

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.BaseProperties.OpticalProperties.IOpticPropertyValue WrapperOpticPropertyValue { get; }

        /// <summary>
        /// Exposes the same instance as WrapperOpticPropertyValue, typed as the more general
        /// property value interface.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.IPropertyValue WrapperPropertyValue
        {
            get
            {
                return WrapperOpticPropertyValue;
            }
        }

        /// <summary>
        /// Equality is delegated to the wrapped object's Equals; a null other passes null through
        /// the null-conditional operator instead of throwing here.
        /// </summary>
        public bool Equals(OpticPropertyValue other)
        {
            return WrapperOpticPropertyValue.Equals(other?.WrapperOpticPropertyValue);
        }

        /// <summary>
        /// Serialization is delegated entirely to the wrapped value.
        /// </summary>
        public override byte[] ToBytes()
        {
            return WrapperOpticPropertyValue.ToBytes();
        }

        /// <summary>
        /// A null wrapped object reports not alive instead of throwing, through the
        /// null-conditional read and the false fallback.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperOpticPropertyValue?.IsAlive ?? false;
        }

        /// <summary>
        /// The base signs first, then the wrapped object; a null wrapped object is skipped.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperOpticPropertyValue?.SignAllDerived();
        }

        /// <summary>
        /// Registry.Factory builds the data object from the wrapped value; because of the `as`
        /// cast, the result is null when the factory returns something other than an
        /// OpticPropertyValue.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public override IPropertyValueData ToValueData() => Registry.Factory.Create(WrapperOpticPropertyValue) as OpticPropertyValue;
    }
    /// <summary>
    /// Links a concept appointer to an appointed concept and carries a disabled flag whose changes
    /// are logged.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class OverlappedAppointedConcept : ApiObject, IOverlappedAppointedConcept
    {
        private readonly IFullMdmFactory _factory;

        public OverlappedAppointedConcept(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IOverlappedAppointedConcept wrapperOverlappedAppointedConcept, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperOverlappedAppointedConcept = wrapperOverlappedAppointedConcept;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperOverlappedAppointedConcept, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Medium));

            if (Enum.TryParse("OverlappedAppointedConcept", out ObjectType ch))
            {
                Identifier = new ApiObjectIdentifier(ch, WrapperOverlappedAppointedConcept.ObjectId);
            }
        }

        /// <summary>
        /// Each read asks the factory to wrap the current related object rather than storing it;
        /// the `as` cast yields null if the created object does not implement IConceptAppointer.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IConceptAppointer ConceptAppointer
        {
            get
            {
                return _factory.Create(WrapperOverlappedAppointedConcept.ConceptAppointer) as IConceptAppointer;
            }
        }

        /// <summary>
        /// Works like ConceptAppointer, applied to the wrapped AppointedConcept.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IAppointedConcept AppointedConcept
        {
            get
            {
                return _factory.Create(WrapperOverlappedAppointedConcept.AppointedConcept) as IAppointedConcept;
            }
        }

        public override ObjectStorageType WrapperStorageType
        {
            get => WrapperOverlappedAppointedConcept.StorageType.ToObjectStorageType();
        }

        public override bool WrapperWriteAccess
        {
            get => WrapperOverlappedAppointedConcept.WriteAccess;
        }

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IOverlappedAppointedConcept WrapperOverlappedAppointedConcept { get; }

        /// <summary>
        /// Null-safe in the same way as the other WrapperIsAlive overrides: a missing wrapped
        /// object counts as not alive.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperOverlappedAppointedConcept?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperOverlappedAppointedConcept?.SignAllDerived();
        }

        /// <summary>
        /// The getter reads the wrapped flag, and the setter routes changes through the concept
        /// appointer logger.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsDisabled
        {
            get
            {
                return WrapperOverlappedAppointedConcept.IsDisabled;
            }

            set
            {
                // The old value is read back through the getter, so the comparison is against the
                // wrapped object's current state; setting the same value does nothing and logs
                // nothing.
                var oldValue = IsDisabled;
                var newValue = value;
                if (oldValue != newValue)
                {
                    // The write exists only inside the lambda handed to the logger, together with
                    // the appointer, the appointed concept's Concept, a resource label and both
                    // values; this line dereferences AppointedConcept, so a null there throws
                    // before logging.
                    Registry.EventLoggersSource.ConceptAppointerLogger.LogAppointedConceptPropertyChanging(() => WrapperOverlappedAppointedConcept.IsDisabled = newValue, WrapperOverlappedAppointedConcept.ConceptAppointer, WrapperOverlappedAppointedConcept.AppointedConcept.Concept, Resources.StringResources.InheritanceCancelled, oldValue, newValue);
                }
            }
        }
    }
    /// <summary>
    /// Read-only association between a document and its owner, with no settable members.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class OwnedDocument : ApiObject, IOwnedDocument
    {
        private readonly IFullMdmFactory _factory;

        public OwnedDocument(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IOwnedDocument wrapperOwnedDocument, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperOwnedDocument = wrapperOwnedDocument;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperOwnedDocument, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Medium));

            if (Enum.TryParse("OwnedDocument", out ObjectType ch))
            {
                Identifier = new ApiObjectIdentifier(ch, WrapperOwnedDocument.ObjectId);
            }
        }

        /// <summary>
        /// A new wrapper is requested from the factory on each read; the `as` cast gives null if
        /// the factory result is not an IDocument.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IDocument Document
        {
            get
            {
                return _factory.Create(WrapperOwnedDocument.Document) as IDocument;
            }
        }

        /// <summary>
        /// Same pattern as Document, applied to the wrapped owner.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IDocumentOwner DocumentOwner
        {
            get
            {
                return _factory.Create(WrapperOwnedDocument.DocumentOwner) as IDocumentOwner;
            }
        }

        public override ObjectStorageType WrapperStorageType
        {
            get => WrapperOwnedDocument.StorageType.ToObjectStorageType();
        }

        public override bool WrapperWriteAccess
        {
            get => WrapperOwnedDocument.WriteAccess;
        }

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IOwnedDocument WrapperOwnedDocument { get; }

        /// <summary>
        /// Returns false when the wrapped document link is null.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperOwnedDocument?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperOwnedDocument?.SignAllDerived();
        }
    }
    /// <summary>
    /// Permission object with editable name, description and code, an item collection, and logged
    /// deletion.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class Permission : ApiObject, IPermission
    {
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Created lazily on the first read of PermissionItems and then reused for the life of this
        /// object.
        /// </summary>
        private ICollectionWrappingMember<IPermissionItem> _permissionItemsMember;

        public Permission(Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.IPermission wrapperPermission, IFullMdmFactory factory, IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperPermission = wrapperPermission;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperPermission, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Medium));

            if (Enum.TryParse("Permission", out ObjectType ch))
            {
                Identifier = new ApiObjectIdentifier(ch, WrapperPermission.ObjectId);
            }
        }

        public IModelCollection<IPermissionItem> PermissionItems
        {
            get
            {
                // The `??` assignment builds the collection member once from the wrapped items,
                // this owner and the member name; later reads return the same member's Collection.
                return (_permissionItemsMember ?? (_permissionItemsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.IPermissionItem, IPermissionItem>(WrapperPermission.PermissionItems, this, nameof(PermissionItems)))).Collection;
            }
        }

        /// <summary>
        /// Derived and read-only: the wrapped permission supplies the value, and this class has no
        /// setter for it.
        /// </summary>
        [MetaMemberType(MemberTypes.DerivedAttribute)]
        public bool CurrentUserHasPermission => WrapperPermission.CurrentUserHasPermission;

        public System.Guid Id => WrapperPermission.Id;

        public Welletec.Polynom.Wrapper.Security.Extensions.Model.Permissions.IPermission WrapperPermission { get; }

        public override ObjectStorageType WrapperStorageType
        {
            get => WrapperPermission.StorageType.ToObjectStorageType();
        }

        public override bool WrapperWriteAccess
        {
            get => WrapperPermission.WriteAccess;
        }

        /// <summary>
        /// This and the following wrapper properties expose the same wrapped permission under
        /// different interfaces, through implicit conversions.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperPermission;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperPermission;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Codification.ICodeableApiObject WrapperCodeableApiObject => WrapperPermission;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperPermission;

        /// <summary>
        /// Unlike its neighbours, this uses an explicit cast, which throws InvalidCastException if
        /// the wrapped permission does not implement IDeleteable.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => (Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable)WrapperPermission;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperPermission;

        public override bool WrapperIsAlive()
        {
            return WrapperPermission?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperPermission?.SignAllDerived();
        }

        /// <summary>
        /// Looked up from the registry on each access rather than held in a field.
        /// </summary>
        private PermissionLogger PermissionLogger
        {
            get => Registry.EventLoggersSource.PermissionLogger;
        }

        public string Name
        {
            get
            {
                return WrapperPermission.Name;
            }

            set
            {
                // String inequality here is ordinal and case-sensitive, so a change in letter case
                // counts as an edit; equal values skip logging.
                var oldValue = Name;
                var newValue = value;
                if (oldValue != newValue)
                {
                    // The lambda receives the target permission, an unused middle argument and the
                    // new value, and the logger is given the wrapped permission so it can apply
                    // the write.
                    PermissionLogger.LogPropertyEditing((permission, _, _newValue) => permission.Name = _newValue, WrapperPermission, Resources.StringResources.Name, oldValue, newValue);
                }
            }
        }

        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get
            {
                return WrapperPermission.Description;
            }

            set
            {
                // Follows the Name pattern, including the skip when the values are equal.
                var oldValue = Description;
                var newValue = value;
                if (oldValue != newValue)
                {
                    // Unlike Name and Code, this uses the logger's without-values variant,
                    // although both values are still passed in.
                    PermissionLogger.LogPropertyEditingWithoutValues((permission, _, _newValue) => permission.Description = _newValue, WrapperPermission, Resources.StringResources.Description, oldValue, newValue);
                }
            }
        }

        public string Code
        {
            get
            {
                return WrapperPermission.Code;
            }

            set
            {
                var oldValue = Code;
                var newValue = value;
                if (oldValue != newValue)
                {
                    PermissionLogger.LogPropertyEditing((permission, _, _newValue) => permission.Code = _newValue, WrapperPermission, Resources.StringResources.Code, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Deletion is passed to the logger as a delegate together with the wrapped permission, so
        /// this class never calls Delete directly.
        /// </summary>
        public void Delete()
        {
            PermissionLogger.LogDeleting(() => WrapperPermission.Delete(), WrapperPermission);
        }
    }
}
