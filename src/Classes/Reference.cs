/*
 * Wraps a wrapper-layer reference object behind IReference. Reads are forwarded to
 * WrapperReference, and changes are routed through event loggers that perform the write
 * themselves. The constructor stores the wrapped reference, subscribes the main property
 * subscriber to it and sets the identifier. The Entries and Catalogs collection members are built
 * on first access and cached, while role properties ask the factory for a fresh API object on
 * every read. Scope operations run on the wrapped reference and wrap their results through
 * Registry.Factory.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using System;
using System.Collections.Generic;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using System.ComponentModel;
using System.Collections.Generic;
using WrapperCommonModel = Welletec.Polynom.Wrapper.Common;
using WrapperPropertiesModel = Welletec.Polynom.Wrapper.Properties;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class Reference : ApiObject, IReference
    {
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Filled on the first read of Entries and reused afterwards, so every later read returns
        /// the same collection member.
        /// </summary>
        private ICollectionWrappingMember<IReferenceEntry> _entriesMember;
        private ICollectionWrappingMember<ICatalog> _catalogsMember;

        public Reference
        (
            WrapperPropertiesModel.Extensions.Model.StandardReferences.IReference wrapperReference,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper
        ) : base(subscriptionsManager, objectIdMapper, registry)
        {
            // WrapperReference must be assigned first, because the subscription and the identifier
            // lines both read it.
            WrapperReference = wrapperReference;
            _factory = factory;
            MainPropertySubscriber.SubscribeTo(WrapperReference, new SubscriptionInfo(SubscriptionPriority.Normal));
            // The identifier is set only when ObjectType has a member spelled "Reference";
            // otherwise this constructor leaves Identifier untouched.
            if (Enum.TryParse<ObjectType>(nameof(Reference), out var type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperReference.ObjectId);
            }
        }

        /// <summary>
        /// The ??= builds the member once, from WrapperReference.Entries, with this object as owner
        /// and "Entries" as the member name; Catalogs below follows the same pattern.
        /// </summary>
        public IModelCollection<IReferenceEntry> Entries => (_entriesMember ??= _factory.CreateCollectionMember<WrapperPropertiesModel.Extensions.Model.StandardReferences.IReferenceEntry, IReferenceEntry>(WrapperReference.Entries, this, nameof(Entries))).Collection;

        public IModelCollection<ICatalog> Catalogs => (_catalogsMember ??= _factory.CreateCollectionMember<WrapperPropertiesModel.Extensions.Model.StandardReferences.ICatalog, ICatalog>(WrapperReference.Catalogs, this, nameof(Catalogs))).Collection;

        /// <summary>
        /// The factory is called on every read, and the as cast yields null when the created object
        /// is not an IDocumentCatalog; Security and ViewpointCatalog below behave the same way.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IDocumentCatalog DocumentCatalog => _factory.Create(WrapperReference.DocumentCatalog) as IDocumentCatalog;

        [MetaMemberType(MemberTypes.Role)]
        public IReferenceSecurity Security => _factory.Create(WrapperReference.Security) as IReferenceSecurity;

        [MetaMemberType(MemberTypes.Role)]
        public IViewpointCatalog ViewpointCatalog => _factory.Create(WrapperReference.ViewpointCatalog) as IViewpointCatalog;

        public Guid Id => WrapperReference.Id;

        #region IDeleteableApiObject

        /// <summary>
        /// This and the following interface-view properties all return the same WrapperReference
        /// instance, typed for each base interface.
        /// </summary>
        public WrapperCommonModel.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperReference;

        #endregion IDeleteableApiObject

        #region IPropertyOwnerScope

        public WrapperPropertiesModel.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperReference;

        #endregion IPropertyOwnerScope

        #region ILocateableApiObject

        public WrapperCommonModel.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperReference;

        public bool Contains(IPropertyOwner propertyOwner)
        {
            // A null propertyOwner is not rejected here; null is passed straight to the wrapped
            // Contains.
            return WrapperReference.Contains(propertyOwner?.WrapperPropertyOwner);
        }

        public string GetDefaultLocation()
        {
            return WrapperReference.GetDefaultLocation();
        }

        #endregion ILocateableApiObject

        #region IAbleToHaveId

        public WrapperCommonModel.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperReference;

        #endregion IAbleToHaveId

        #region IAbleToHaveChangeableName

        public WrapperCommonModel.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperReference;

        #endregion IAbleToHaveChangeableName

        #region IAbleToHaveName

        public WrapperCommonModel.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperReference;

        #endregion IAbleToHaveName

        #region IAbleToHaveIcon

        public WrapperCommonModel.Extensions.Model.Presentation.IAbleToHaveIcon WrapperAbleToHaveIcon => WrapperReference;

        #endregion IAbleToHaveIcon

        #region IAbleToHaveDescription

        public WrapperCommonModel.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperReference;

        #endregion IAbleToHaveDescription

        #region IStructureItem

        public WrapperPropertiesModel.Extensions.Model.StandardReferences.IStructureItem WrapperStructureItem => WrapperReference;

        #endregion IStructureItem

        public WrapperPropertiesModel.Extensions.Model.StandardReferences.IReference WrapperReference { get; }

        /// <summary>
        /// Looked up from the registry on every access rather than cached.
        /// </summary>
        private ReferenceLogger ReferenceLogger => Registry.EventLoggersSource.ReferenceLogger;

        public override ObjectStorageType WrapperStorageType => WrapperReference.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperReference.WriteAccess;

        public override bool WrapperIsAlive()
        {
            // Yields false when no wrapped reference is held, instead of throwing.
            return WrapperReference?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base class is signed first, then the wrapped reference.
            base.WrapperSignAllDerived();
            WrapperReference?.SignAllDerived();
        }

        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner
        {
            return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperReference);
        }

        public IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner
        {
            return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperReference);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner
        {
            return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }

        /// <summary>
        /// WrapperPropertyOwnerScope is WrapperReference, so the set operation runs on the wrapped
        /// reference. The raw result is wrapped by the factory and hard-cast, so a null scope
        /// argument throws before the call.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));

        /// <summary>
        /// The API-level options are converted to the wrapper enum before the call; the result is
        /// wrapped and cast like the other set operations.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));


        public void AddEntry(IReferenceEntry entry)
        {
            // Goes straight to EnsureRoleEntry without an event logger, unlike catalog creation,
            // copying and deletion.
            WrapperReference.EnsureRoleEntry(entry.WrapperReferenceEntry);
        }

        public void RemoveEntry(IReferenceEntry entry)
        {
            WrapperReference.DeleteReferenceEntry(entry.WrapperReferenceEntry);
        }

        public ICatalog CreateCatalog
            (
                string name,
                int? iconCode = null,
                bool? isEntry = null,
                Guid? id = null,
                ObjectStorageType storageType = ObjectStorageType.Persistent
            )
        {
            // A supplied id is used only when Helpers.Extensions.HasId accepts it; otherwise a new
            // Guid is generated. LogCreating runs the lambda with WrapperReference as context and
            // returns the created wrapper catalog.
            var catalog = Registry.EventLoggersSource.CatalogLogger.LogCreating(() => WrapperReference.CreateCatalog(Helpers.Extensions.HasId(id) ? id.Value : Guid.NewGuid(), name), WrapperReference);
            // Icon and entry flag are applied after creation and only when given, so passing null
            // keeps whatever the new catalog already has.
            if (iconCode.HasValue)
            {
                 catalog.IconCode = iconCode.Value;
            }
            if (isEntry.HasValue)
            {
                 catalog.IsEntry = isEntry.Value;
            }
            return Registry.Factory.CreateCatalog(catalog);
        }

        public IReference Copy(string nameOfTheCopy, ClassificationCopyingOptions options)
        {
            // The lambda ignores its reference parameter and copies WrapperReference directly,
            // with the options converted to the wrapper form. The copy is then wrapped as an API
            // reference.
            var copy = ReferenceLogger.LogCopying(reference => WrapperReference.Copy(nameOfTheCopy, options.FromClassificationCopyingOptions()), WrapperReference);
            return Registry.Factory.CreateReference(copy);
        }

        public void Delete()
        {
            // The deletion itself runs inside LogDeleting, with the wrapped reference passed as
            // context.
            ReferenceLogger.LogDeleting(() => WrapperReference.Delete(), WrapperReference);
        }

        #region StandardReferences

        public string Name
        {
            get => WrapperReference.Name;
            set
            {
                // Equal values skip both the logger and the write; for example, setting "A" when
                // the name is already "A" does nothing. Otherwise the lambda assigns the new name
                // to the reference the logger hands back.
                var oldValue = this.Name;
                var newValue = value;
                if (oldValue != newValue)
                {
                    ReferenceLogger.LogPropertyEditing(
                        (reference, oldValue, newValue) => { reference.Name = newValue; },
                        WrapperReference, StringResources.Name, oldValue, newValue);
                }
            }
        }

        public int IconCode
        {
            get => WrapperReference.IconCode;
            set
            {
                // Same pattern as Name: an unchanged icon code is ignored, and a different one is
                // written inside LogPropertyEditing under the IconCode resource label.
                var oldValue = this.IconCode;
                var newValue = value;
                if (oldValue != newValue)
                {
                    ReferenceLogger.LogPropertyEditing(
                        (reference, oldValue, newValue) => { reference.IconCode = newValue; },
                        WrapperReference, StringResources.IconCode, oldValue, newValue);
                }
            }
        }
        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get => WrapperReference.Description;
            set
            {
                // The same equality check skips unchanged text, but this rich-text property goes
                // through LogPropertyEditingWithoutValues instead of LogPropertyEditing. Both
                // values are still passed to that logger.
                var oldValue = this.Description;
                var newValue = value;
                if (oldValue != newValue)
                {
                    ReferenceLogger.LogPropertyEditingWithoutValues(
                        (reference, oldValue, newValue) => { reference.Description = newValue; },
                        WrapperReference, StringResources.Description, oldValue, newValue);
                }
            }
        }

        #endregion
    }
}
