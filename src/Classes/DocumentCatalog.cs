/*
 * Wraps a document catalog from the wrapper model and exposes it through the FullMdm catalog,
 * scope and group-owner interfaces, passing nearly every member through to that wrapped object.
 * The constructor hands its arguments to MultiCatalog, stores the wrapped catalog and factory,
 * subscribes to the wrapped catalog and sets an identifier. The many Wrapper* properties all
 * return that same wrapped object, seen through its different interfaces. New document groups are
 * created through the group logger and then wrapped by the registry factory. Scope queries and set
 * operations go to the registry or the wrapped scope, and any scope that comes back is wrapped
 * again by the factory.
 */
using System;
using System.Collections.Generic;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Engine.Common.Sources.Agreements;
using Welletec.Polynom.Engine.Common.Sources.Agreements.Interfaces;
using Welletec.Polynom.Engine.Core.ServerServices.EventLogs.Agreements;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using static Welletec.Polynom.Wrapper.FullMdm.Helpers.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class DocumentCatalog : MultiCatalog, IDocumentCatalog, IPropertyOwnerScope, IDocumentGroupOwner
    {
        private readonly IFullMdmFactory _factory;

        public DocumentCatalog(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentCatalog wrapperDocumentCatalog, IFullMdmFactory factory,
            IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperDocumentCatalog, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Catalog events are logged through the registry's document catalog logger rather than
            // a logger passed in.
            Logger = Registry.EventLoggersSource.DocumentCatalogLogger;

            WrapperDocumentCatalog = wrapperDocumentCatalog;
            _factory = factory;

            // Subscribes to the wrapped catalog with identifier-holder priority, using the
            // subscriber provided by the base class.
            MainPropertySubscriber.SubscribeTo(WrapperDocumentCatalog, new(SubscriptionPriority.IdentifierHolder));

            // The object type is found by parsing its name; if ObjectType has no member of that
            // name, this constructor leaves Identifier unset.
            if (Enum.TryParse("DocumentCatalog", out ObjectType mainType))
                Identifier = new ApiObjectIdentifier(mainType, WrapperDocumentCatalog.ObjectId);
        }

        /// <summary>
        /// Created on the first read of DocumentGroups and reused after that, so every read returns
        /// the same collection.
        /// </summary>
        private ICollectionWrappingMember<IDocumentGroup> _documentGroupsMember;
        /// <summary>
        /// Builds a member over the wrapped catalog's group list, viewed as a group owner, with
        /// this catalog as owner and the property name as its key.
        /// </summary>
        public IModelCollection<IDocumentGroup> DocumentGroups => (_documentGroupsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroup, IDocumentGroup>((WrapperDocumentCatalog as Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroupOwner).DocumentGroups, this, nameof(DocumentGroups))).Collection;

        /// <summary>
        /// Set once in the constructor; each Wrapper* property below returns this same instance
        /// under another interface.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentCatalog WrapperDocumentCatalog { get; }
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalog WrapperMultiCatalog => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog WrapperBaseCatalog => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogWithSecurity WrapperCatalogWithSecurity => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureItemWithSecurity WrapperStructureItemWithSecurity => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings WrapperStructureItemWithTableSettings => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaAppointer WrapperFormulaAppointer => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveClassId WrapperAbleToHaveClassId => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IReferenceEntry WrapperReferenceEntry => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroupOwner WrapperDocumentGroupOwner => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperDocumentCatalog;
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IStructureItem WrapperStructureItem => WrapperDocumentCatalog;

        /// <summary>
        /// Reads the storage type from the wrapped catalog's storable view and turns it into this
        /// layer's ObjectStorageType.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => EnumConverter.ToObjectStorageType((WrapperDocumentCatalog as Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable).StorageType);

        public override bool WrapperWriteAccess => (WrapperDocumentCatalog as Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable).WriteAccess;

        public bool Contains(IPropertyOwner propertyOwner)
        {
            // Checks against the owner's wrapped object; a null owner passes null through to the
            // wrapped scope's Contains.
            return (WrapperDocumentCatalog as Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope).Contains(propertyOwner?.WrapperPropertyOwner);
        }

        public override bool WrapperIsAlive()
        {
            // Returns false when the wrapped catalog does not implement IAbleToDie.
            return (WrapperDocumentCatalog as Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base step runs first, then the wrapped catalog's own step; that step is skipped
            // if the catalog is not an IModelObject.
            base.WrapperSignAllDerived();
            (WrapperDocumentCatalog as Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)?.SignAllDerived();
        }

        /// <summary>
        /// Read from the registry on each use instead of being cached in a field.
        /// </summary>
        private Welletec.Polynom.Api.Service.Internal.EventLog.DocumentGroupLogger DocumentGroupLogger => Registry.EventLoggersSource.DocumentGroupLogger;

        /// <summary>
        /// Creates a node in the wrapped catalog and returns it wrapped as an IDocumentGroup; the
        /// optional settings are applied only when they are given.
        /// </summary>
        public IDocumentGroup CreateDocumentGroup(string name, bool? isEntry = null, int? iconCode = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // The creation runs inside LogCreating along with the catalog reference; when
            // id.HasId() is true the node gets that Guid, otherwise the overload without an id is
            // called.
            var wrapperProperty = DocumentGroupLogger.LogCreating(
                () => id.HasId() ? WrapperDocumentCatalog.CreateDocumentCatalogNode((Guid)id, name) : WrapperDocumentCatalog.CreateDocumentCatalogNode(name),
                WrapperMultiCatalog.Reference);
            // Null arguments leave IsEntry and IconCode at the values the new node already has;
            // for example, iconCode 5 sets IconCode to 5, while null leaves it alone.
            if (isEntry is not null) wrapperProperty.IsEntry = (bool)isEntry;
            if (iconCode is not null) wrapperProperty.IconCode = (int)iconCode;

            return Registry.Factory.CreateDocumentGroup(wrapperProperty);
        }

        /// <summary>
        /// Lazily enumerates the owners of type T in this scope, using the wrapped catalog as the
        /// registry key.
        /// </summary>
        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner
        {
            return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperDocumentCatalog);
        }

        /// <summary>
        /// Same lookup as GetEnumerable, but returns a model collection.
        /// </summary>
        public IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner
        {
            return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperDocumentCatalog);
        }


        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner
        {
            // Hands this wrapper, not the wrapped catalog, to the registry together with the
            // simplify flag.
            return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope)
        {
            // Works on both wrapped scopes and wraps the result again; the cast assumes the
            // factory returns an IPropertyOwnerScope.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope)
        {
            // Same pattern as Except, but for the intersection of the two wrapped scopes.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope)
        {
            // Same pattern again, for the union.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));
        }

         [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options)
        {
            // The options are converted to the wrapper enum first; the result is wrapped and cast
            // the same way as the other set operations.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, EnumConverter.FromLinkedWithOptions(options)));
        }
    }
}
