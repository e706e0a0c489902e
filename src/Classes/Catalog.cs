/*
 * Wraps a catalog object from the properties model and exposes it through the FullMdm ICatalog
 * interface. The constructor stores the wrapped catalog, takes the catalog event logger from the
 * registry, subscribes the main property subscriber to the catalog and sets Identifier. Reads go
 * straight to WrapperCatalog. Writes, copying and deletion go through Logger, which receives a
 * lambda that does the actual change. Objects coming back from the wrapped layer, such as copies,
 * new groups and scope results, are wrapped again through Registry.Factory before they are
 * returned. The Groups and LinkDefinitionEnds collection members are built on first access and
 * then cached.
 */
#nullable enable

using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using Welletec.Polynom.Api;
using Welletec.Polynom.Api.Service;
using Welletec.Polynom.Api.Service.Internal;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using ISystemComponentModelINotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
using IIFullMdmObjectIdMapper = Welletec.Polynom.Wrapper.FullMdm.IObjectIdMapper;
using IIBaseCatalog = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IBaseCatalog;
using IIAbleToHaveId = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IAbleToHaveId;
using IIApiObject = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject;
using IIStructureItem = Welletec.Polynom.Wrapper.FullMdm.Interfaces.IStructureItem;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    class Catalog : MultiCatalog, ICatalog
    {
        /// <summary>
        /// Kept for building the lazy collection members and for supplying the protection-check
        /// callback in CopyTo.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Null until Groups is first read; the ??= in Groups then creates it once, and every later
        /// read reuses it.
        /// </summary>
        private ICollectionWrappingMember<IGroup>? _groupsMember;

        /// <summary>
        /// Same lazy caching as _groupsMember, filled on the first read of LinkDefinitionEnds.
        /// </summary>
        private ICollectionWrappingMember<ILinkDefinitionEnd>? _linkDefinitionEndsMember;

        /// <summary>
        /// Reads the Groups collection of WrapperCatalog through its IGroupOwner view and passes
        /// this wrapper as owner with the member name "Groups". The returned Collection comes from
        /// the cached member, so repeated reads share one collection instance.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IGroup> Groups => (_groupsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IGroup, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IGroup>(((Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IGroupOwner)WrapperCatalog).Groups, this, "Groups")).Collection;

        /// <summary>
        /// Built like Groups, but from the ILinkScope view of WrapperCatalog and under the member
        /// name "LinkDefinitionEnds".
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<ILinkDefinitionEnd> LinkDefinitionEnds => (_linkDefinitionEndsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Links.ILinkDefinitionEnd, Welletec.Polynom.Wrapper.FullMdm.Interfaces.ILinkDefinitionEnd>(((Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.ILinkScope)WrapperCatalog).LinkDefinitionEnds, this, "LinkDefinitionEnds")).Collection;

        /// <summary>
        /// Assigned once in the constructor. Every Wrapper* view below returns this same instance,
        /// typed as one of its interfaces.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.ICatalog WrapperCatalog { get; }

        /// <summary>
        /// These views, down to WrapperStructureItem, are the one WrapperCatalog object seen
        /// through different interfaces, so they all share its state.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiCatalog WrapperMultiCatalog => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog WrapperBaseCatalog => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.ICatalogWithSecurity WrapperCatalogWithSecurity => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureItemWithSecurity WrapperStructureItemWithSecurity => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings WrapperStructureItemWithTableSettings => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaAppointer WrapperFormulaAppointer => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveClassId WrapperAbleToHaveClassId => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IReferenceEntry WrapperReferenceEntry => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.ILinkScope WrapperLinkScope => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IGroupOwner WrapperGroupOwner => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveIcon WrapperAbleToHaveIcon => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperCatalog;

        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IStructureItem WrapperStructureItem => WrapperCatalog;

        /// <summary>
        /// Converts the wrapped catalog's own StorageType with ToObjectStorageType instead of
        /// storing a value here.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperCatalog.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperCatalog.WriteAccess;

        /// <summary>
        /// A null propertyOwner reaches WrapperCatalog.Contains as null because of the ?. operator,
        /// so the wrapped catalog decides the result for that case.
        /// </summary>
        public bool Contains(IPropertyOwner propertyOwner) => WrapperCatalog.Contains(propertyOwner?.WrapperPropertyOwner);

        /// <summary>
        /// Returns false when WrapperCatalog is null as well as when the wrapped catalog reports
        /// that it is not alive.
        /// </summary>
        public override bool WrapperIsAlive()
        {
            return WrapperCatalog?.IsAlive ?? false;
        }

        /// <summary>
        /// Runs the base signing first, then signs the wrapped catalog. The ?. skips the second
        /// step when WrapperCatalog is null.
        /// </summary>
        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();
            WrapperCatalog?.SignAllDerived();
        }

        /// <summary>
        /// The setter compares the new value with the current one. For example, setting 5 when
        /// IconCode is already 5 makes no call. A different value is written by the lambda passed
        /// to Logger.LogPropertyEditing, together with the old and new values.
        /// </summary>
        public int IconCode
        {
            get => WrapperCatalog.IconCode;
            set
            {
                var originValue = IconCode;
                if (originValue != value)
                    Logger.LogPropertyEditing((catalog, _, newValue) => catalog.IconCode = newValue, WrapperCatalog, StringResources.IconCode, originValue, value);
            }
        }

        /// <summary>
        /// Compared by string value, so assigning identical text writes nothing and logs nothing.
        /// Changes go through LogPropertyEditingWithoutValues rather than LogPropertyEditing.
        /// </summary>
        [GenerationOptions(GenerationOptions.IsRtf)]
        public string Description
        {
            get => WrapperCatalog.Description;
            set
            {
                var originValue = Description;
                if (originValue != value)
                    Logger.LogPropertyEditingWithoutValues((catalog, _, newValue) => catalog.Description = newValue, WrapperCatalog, StringResources.Description, originValue, value);
            }
        }

        /// <summary>
        /// WrapperCatalog is assigned before the subscription and the Identifier step because both
        /// of them read it.
        /// </summary>
        public Catalog(Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.ICatalog wrapperCatalog, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IIFullMdmObjectIdMapper objectIdMapper) :
            base(wrapperCatalog, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // CopyTo and Delete cast Logger to CatalogLogger, so the logger set here has to be of
            // that type or those casts throw.
            Logger = Registry.EventLoggersSource.CatalogLogger;

            WrapperCatalog = wrapperCatalog;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperCatalog, new SubscriptionInfo(SubscriptionPriority.Normal), SubscriptionMode.Default);
            // Identifier is set only if "Catalog" parses as an ObjectType member. Otherwise it
            // keeps whatever value the base constructor left.
            if (Enum.TryParse<Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType>("Catalog", out var type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperCatalog.ObjectId);
            }
        }

        /// <summary>
        /// Runs the copy inside LogCopying. The lambda passes the destination's WrapperReference,
        /// the name, the options converted by FromClassificationCopyingOptions and the result of
        /// invoking the factory's protection callback, which is evaluated when the lambda runs. The
        /// wrapped copy returned is then turned into an ICatalog by Registry.Factory.CreateCatalog.
        /// </summary>
        public ICatalog CopyTo(IReference destinationReference, string nameOfTheCopy, Welletec.Polynom.Wrapper.FullMdm.Enums.ClassificationCopyingOptions options)
        {
            var copy = ((CatalogLogger)Logger).LogCopying(catalog => catalog.CopyTo(destinationReference.WrapperReference, nameOfTheCopy, options.FromClassificationCopyingOptions(), _factory.CheckProtectionCallbackFunc.Invoke()), WrapperCatalog);
            return Registry.Factory.CreateCatalog(copy);
        }

        public IGroup CreateGroup(string name, bool? isEntry = null, int? iconCode = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // Uses the caller's id when id.HasId() is true, otherwise a new comb GUID.
            var createdObject = WrapperCatalog.CreateGroup(id.HasId() ? id.Value : Welletec.Polynom.Common.Helpers.CombGuidHelper.NewGuid(), name);
            // IsEntry and IconCode are set only when the caller supplies them; otherwise the
            // created group keeps its own defaults.
            if (isEntry.HasValue) createdObject.IsEntry = isEntry.Value;
            if (iconCode.HasValue) createdObject.IconCode = iconCode.Value;
            return Registry.Factory.CreateGroup(createdObject);
        }

        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner
        {
            // Uses the wrapped catalog as the scope and leaves enumeration to
            // PropertyOwnerScopeRegistry.
            return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperCatalog);
        }

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner
        {
            // Same delegation as GetEnumerable, but returns a model collection over the wrapped
            // catalog.
            return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperCatalog);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner
        {
            // Passes this wrapper, not WrapperCatalog, to the registry.
            return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }

        /// <summary>
        /// Each set operation unwraps the argument's WrapperPropertyOwnerScope, combines it with
        /// this catalog's scope and wraps the result through Registry.Factory.Create. The explicit
        /// cast throws InvalidCastException if the factory returns an object that is not an
        /// IPropertyOwnerScope.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));

        /// <summary>
        /// The FullMdm options are converted to the wrapped enum by
        /// EnumConverter.FromLinkedWithOptions before the call.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));

        /// <summary>
        /// Deletion goes through LogDeleting, which receives the deleting lambda and the wrapped
        /// catalog.
        /// </summary>
        public void Delete()
        {
            ((CatalogLogger)Logger).LogDeleting(() => WrapperCatalog.Delete(), WrapperCatalog);
        }
    }
}
