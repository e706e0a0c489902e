/*
 * Adapts an underlying properties-model viewpoint group, held in WrapperViewpointGroup, to the
 * public IViewpointGroup API. Collection properties build a collection member through the factory
 * on first read and cache it in a field, while single references are wrapped again through the
 * factory on every read. State changes such as class id, icon, creation, copying, moving, concept
 * appointing and deletion go through event loggers: each logger receives a delegate that does the
 * change on the wrapped object, plus the values to record. Scope algebra and enumeration are
 * handed to the registry. The constructor sets the logger, wrapped object, factory, subscription
 * and identifier before any member is used.
 */
using System;
using System.Collections.Generic;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Api.Service.Internal.PropertyOwnerScope;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ViewpointGroup : BaseGroup, IViewpointGroup
    {
        /// <summary>
        /// Cached collection members, one per collection property. Each stays null until its
        /// property is first read, and the ??= in that property then creates it once for this
        /// instance.
        /// </summary>
        private ICollectionWrappingMember<IAppointedFormula> _appointedFormulasMember;
        private ICollectionWrappingMember<IAppointedFormula> _allAppointedFormulasMember;
        private ICollectionWrappingMember<IAppointedConcept> _appointedConceptsMember;
        private ICollectionWrappingMember<IAppointedConcept> _allAppointedConceptsMember;
        private ICollectionWrappingMember<IAppointedConcept> _effectiveAppointedConceptsMember;
        private ICollectionWrappingMember<IConcept> _conceptsMember;
        private ICollectionWrappingMember<IConceptAppointer> _subAppointersMember;
        private ICollectionWrappingMember<IViewpointGroup> _viewpointGroupsMember;
        private ICollectionWrappingMember<IViewpoint> _viewpointsMember;
        private ICollectionWrappingMember<IUser> _usersWithOwnTableSettingsMember;

        /// <summary>
        /// Factory passed to the constructor; used to build the cached collection members and to
        /// wrap single model objects returned by the wrapped group.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Example: the first read of AppointedFormulas builds a member over
        /// WrapperViewpointGroup.AppointedFormulas with this as owner and the name
        /// "AppointedFormulas". Later reads skip creation and return that same member's Collection.
        /// </summary>
        public IModelCollection<IAppointedFormula> AppointedFormulas => (_appointedFormulasMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Formulas.IAppointedFormula, IAppointedFormula>(WrapperViewpointGroup.AppointedFormulas, this, nameof(AppointedFormulas))).Collection;
        public IModelCollection<IAppointedFormula> AllAppointedFormulas => (_allAppointedFormulasMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Formulas.IAppointedFormula, IAppointedFormula>(WrapperViewpointGroup.AllAppointedFormulas, this, nameof(AllAppointedFormulas))).Collection;
        public IModelCollection<IAppointedConcept> AppointedConcepts => (_appointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(WrapperViewpointGroup.AppointedConcepts, this, nameof(AppointedConcepts))).Collection;
        public IModelCollection<IAppointedConcept> AllAppointedConcepts => (_allAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(WrapperViewpointGroup.AllAppointedConcepts, this, nameof(AllAppointedConcepts))).Collection;
        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts => (_effectiveAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(WrapperViewpointGroup.EffectiveAppointedConcepts, this, nameof(EffectiveAppointedConcepts))).Collection;
        public IModelCollection<IConcept> Concepts => (_conceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.IConcept, IConcept>(WrapperViewpointGroup.Concepts, this, nameof(Concepts))).Collection;
        /// <summary>
        /// Not cached: each read wraps the current super appointer again. The as cast yields null
        /// when the factory result is not an IConceptAppointer.
        /// </summary>
        public IConceptAppointer SuperAppointer => _factory.Create(WrapperViewpointGroup.SuperAppointer) as IConceptAppointer;
        public IModelCollection<IConceptAppointer> SubAppointers => (_subAppointersMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer, IConceptAppointer>(WrapperViewpointGroup.SubAppointers, this, nameof(SubAppointers))).Collection;
        /// <summary>
        /// Plain pass-through to the wrapped group with no event logging, unlike ClassId and
        /// IconCode.
        /// </summary>
        public bool IsReverseOrder { get => WrapperViewpointGroup.IsReverseOrder; set => WrapperViewpointGroup.IsReverseOrder = value; }
        public IModelCollection<IViewpointGroup> ViewpointGroups => (_viewpointGroupsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Viewpoints.IViewpointGroup, IViewpointGroup>(WrapperViewpointGroup.ViewpointGroups, this, nameof(ViewpointGroups))).Collection;
        public IModelCollection<IViewpoint> Viewpoints => (_viewpointsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Viewpoints.IViewpoint, IViewpoint>(WrapperViewpointGroup.Viewpoints, this, nameof(Viewpoints))).Collection;

        /// <summary>
        /// Parent references are wrapped again on each read, and the as casts give null when the
        /// wrapped result is not of the requested type.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IViewpointCatalog ParentCatalog => _factory.Create(WrapperViewpointGroup.ParentCatalog) as IViewpointCatalog;
        [MetaMemberType(MemberTypes.Role)]
        public IViewpointGroup ParentGroup => _factory.Create(WrapperViewpointGroup.ParentGroup) as IViewpointGroup;
        public IHierarchicalTableSettings TableSettings => _factory.Create(WrapperViewpointGroup.TableSettings) as IHierarchicalTableSettings;
        public bool TableSettingsAreOverriddenForCurrentUser { get => WrapperViewpointGroup.TableSettingsAreOverriddenForCurrentUser; set => WrapperViewpointGroup.TableSettingsAreOverriddenForCurrentUser = value; }
        public IUserTableSettings TableSettingsForCurrentUser => _factory.Create(WrapperViewpointGroup.TableSettingsForCurrentUser) as IUserTableSettings;
        public IModelCollection<IUser> UsersWithOwnTableSettings => (_usersWithOwnTableSettingsMember ??= _factory.CreateCollectionMember<Security.Extensions.Model.IUser, IUser>(WrapperViewpointGroup.UsersWithOwnTableSettings, this, nameof(UsersWithOwnTableSettings))).Collection;

        /// <summary>
        /// Hides the base member with the more specific viewpoint-group type and is assigned only
        /// in the constructor.
        /// </summary>
        public new Properties.Extensions.Model.Viewpoints.IViewpointGroup WrapperViewpointGroup { get; }
        /// <summary>
        /// Each Wrapper* property returns the same wrapped object typed as one of the interfaces it
        /// implements, so callers can reach the view they need without a cast.
        /// </summary>
        public Common.Extensions.Model.Catalogization.IBaseGroup WrapperBaseGroup => WrapperViewpointGroup;
        public Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject => WrapperViewpointGroup;
        public Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperViewpointGroup;
        public Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName => WrapperViewpointGroup;
        public Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName => WrapperViewpointGroup;
        public Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription => WrapperViewpointGroup;
        public Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer => WrapperViewpointGroup;
        public Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject => WrapperViewpointGroup;
        public Properties.Extensions.Model.Viewpoints.IViewpointGroupOwner WrapperViewpointGroupOwner => WrapperViewpointGroup;
        public Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner => WrapperViewpointGroup;
        public Properties.Extensions.Model.Catalogization.Security.IGroupWithSecurity WrapperGroupWithSecurity => WrapperViewpointGroup;
        public Properties.Extensions.Model.Catalogization.Security.IStructureItemWithSecurity WrapperStructureItemWithSecurity => WrapperViewpointGroup;
        public Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope => WrapperViewpointGroup;
        public Properties.Extensions.Model.Formulas.IFormulaAppointer WrapperFormulaAppointer => WrapperViewpointGroup;
        public Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings WrapperStructureItemWithTableSettings => WrapperViewpointGroup;
        public Properties.Extensions.Model.ClassIds.IAbleToHaveClassId WrapperAbleToHaveClassId => WrapperViewpointGroup;
        public Common.Extensions.Model.Presentation.IAbleToHaveIcon WrapperAbleToHaveIcon => WrapperViewpointGroup;
        public Properties.Extensions.Model.StandardReferences.IStructureItem WrapperStructureItem => WrapperViewpointGroup;
        /// <summary>
        /// The model's storage type is mapped to the public ObjectStorageType by the
        /// ToObjectStorageType extension.
        /// </summary>
        public override ObjectStorageType WrapperStorageType => WrapperViewpointGroup.StorageType.ToObjectStorageType();
        public override bool WrapperWriteAccess => WrapperViewpointGroup.WriteAccess;
        /// <summary>
        /// Explicit interface implementation that forwards to the public Security property declared
        /// below.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        IStructureSecurity IStructureItemWithSecurity.Security => Security;


        public ViewpointGroup(
            Properties.Extensions.Model.Viewpoints.IViewpointGroup wrapperViewpointGroup,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(wrapperViewpointGroup, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Runs after the base constructor, so Registry is already available; the setters of
            // ClassId, IconCode and the other logged operations depend on Logger.
            Logger = Registry.EventLoggersSource.ViewpointGroupLogger;
            WrapperViewpointGroup = wrapperViewpointGroup;
            _factory = factory;

            // Subscribes the main property subscriber to the wrapped group at AfterHighest
            // priority.
            MainPropertySubscriber.SubscribeTo(WrapperViewpointGroup, new SubscriptionInfo(SubscriptionPriority.AfterHighest));

            // The identifier is built only when "ViewpointGroup" parses as an ObjectType member;
            // otherwise Identifier is left unchanged here.
            if (Enum.TryParse("ViewpointGroup", out ObjectType type))
                Identifier = new ApiObjectIdentifier(type, WrapperViewpointGroup.ObjectId);
        }


        /// <summary>
        /// A new security wrapper is built through Registry.Factory on every read.
        /// </summary>
        public IGroupSecurity Security => Registry.Factory.CreateGroupSecurity(WrapperViewpointGroup.Security);
        /// <summary>
        /// Looked up from the registry each time it is used rather than stored in a field.
        /// </summary>
        private ConceptAppointerLogger ConceptAppointerLogger => Registry.EventLoggersSource.ConceptAppointerLogger;

        public string ClassId
        {
            get => WrapperViewpointGroup.ClassId;
            set
            {
                // The current value is read first so that an assignment of the same value records
                // no edit. Example: setting "A" while the class id is already "A" does nothing.
                var oldClassId = ClassId;
                // The assignment itself happens inside LogPropertyEditing, through the lambda that
                // writes newValue to the group, so the change and its log entry stay together.
                if (oldClassId != value)
                    Logger.LogPropertyEditing((Properties.Extensions.Model.Viewpoints.IViewpointGroup group, string oldValue, string newValue) => group.ClassId = newValue, WrapperViewpointGroup, StringResources.ClassIdentifier, oldClassId, value);
            }
        }

        public int IconCode
        {
            get => WrapperViewpointGroup.IconCode;
            set
            {
                var oldIconCode = IconCode;
                // Equal values return early, so neither a log entry nor a write happens.
                if (oldIconCode == value)
                    return;

                if (Logger != null)
                {
                    // The lambda ignores the old value parameter; the logger receives old and new
                    // values separately to record the edit.
                    Logger.LogPropertyEditing((Properties.Extensions.Model.Viewpoints.IViewpointGroup viewpointGroup, int _, int newValue) => viewpointGroup.IconCode = newValue, WrapperViewpointGroup, StringResources.IconCode, oldIconCode, value);
                    return;
                }

                // Reached only when no logger is set, so the icon code is written directly without
                // a log entry.
                WrapperViewpointGroup.IconCode = value;
            }
        }


        public IUserTableSettings GetTableSettingsForUser(IUser user)
        {
            // user must not be null, since its WrapperUser is read directly. The lookup uses
            // GetRoleUser, while CreateTableSettingsForUser below uses EnsureRoleUser.
            var userSettings = WrapperStructureItemWithTableSettings.GetRoleUser(user.WrapperUser);

            return Registry.Factory.CreateUserTableSettings(userSettings);
        }

        public IUserTableSettings CreateTableSettingsForUser(IUser user)
        {
            // EnsureRoleUser is called in place of GetRoleUser; the result is wrapped through
            // Registry.Factory in the same way.
            var userSettings = WrapperStructureItemWithTableSettings.EnsureRoleUser(user.WrapperUser);

            return Registry.Factory.CreateUserTableSettings(userSettings);
        }

        public IViewpoint CreateViewpoint(string name, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent, Protection protection = Protection.None)
        {
            // When id.HasId() is true, the overload taking id.Value is used; otherwise the wrapped
            // group chooses the id. Protection is passed as a byte, and the creation is logged
            // against the group's StructureItemReference.
            var viewpoint = Registry.EventLoggersSource.ViewpointLogger.LogCreating(() => id.HasId() ? WrapperViewpointGroup.CreateViewpoint(id.Value, name, (byte)protection) : WrapperViewpointGroup.CreateViewpoint(name, (byte)protection), WrapperViewpointGroup.StructureItemReference);

            return Registry.Factory.CreateViewpoint(viewpoint);
        }

        public IViewpointGroup CopyTo(IViewpointGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions options = ClassificationCopyingOptions.None)
        {
            // Copy options are converted to the core model's option type before the call.
            var coreOptions = options.FromClassificationCopyingOptions();
            // The switch picks the CopyTo overload that matches the owner's type, passing the
            // owner's own wrapped object as the target.
            var wrapperGroup = Logger.LogCopying(_ => groupOwner switch
            {
                IViewpointCatalog c => WrapperViewpointGroup.CopyTo(c.WrapperViewpointCatalog, nameOfTheCopy, coreOptions),
                IViewpointGroup g => WrapperViewpointGroup.CopyTo(g.WrapperViewpointGroup, nameOfTheCopy, coreOptions),
                _ => null
            }, WrapperViewpointGroup);

            // The copy is wrapped through the general factory and cast to IViewpointGroup.
            return (IViewpointGroup)Registry.Factory.Create(wrapperGroup);
        }

        public IViewpointGroup CreateViewpointGroup(string name, int? iconCode = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // The creation is logged against the reference of the group's base catalog, which must
            // be an IViewpointCatalog or this cast throws.
            var reference = ((Properties.Extensions.Model.Viewpoints.IViewpointCatalog)WrapperViewpointGroup.BaseCatalog).Reference;
            var viewpointGroup = Logger.LogCreating(() => id.HasId() ? WrapperViewpointGroup.CreateViewpointCatalogNode(id.Value, name) : WrapperViewpointGroup.CreateViewpointCatalogNode(name), reference);

            // The icon code is applied after creation and outside the logged delegate, and only
            // when a value was given.
            if (iconCode.HasValue)
                viewpointGroup.IconCode = iconCode.Value;

            return Registry.Factory.CreateViewpointGroup(viewpointGroup);
        }

        public bool CanMoveTo(IViewpointGroupOwner groupOwner)
        {
            // A catalog target maps to CanMoveTo(null), which matches MoveTo calling MoveTo(null)
            // for catalogs. Owners of any other type return false.
            return groupOwner switch
            {
                IViewpointCatalog _ => WrapperViewpointGroup.CanMoveTo(null),
                IViewpointGroup g => WrapperViewpointGroup.CanMoveTo(g.WrapperViewpointGroup),
                _ => false
            };
        }

        public void MoveTo(IViewpointGroupOwner groupOwner)
        {
            // The log records the old location as the parent group's name, or the parent catalog's
            // name when BaseParentGroup is null, and the target owner's name as the new location.
            if (groupOwner is IViewpointGroup viewpointGroup)
                Logger.LogMoving(catalogNode => catalogNode.MoveTo(viewpointGroup.WrapperViewpointGroup), WrapperViewpointGroup, WrapperViewpointGroup.BaseParentGroup?.Name ?? WrapperViewpointGroup.ParentCatalog.Name, viewpointGroup.WrapperViewpointGroup.Name);

            // Moving to a catalog passes null to MoveTo, matching CanMoveTo. Owners that are
            // neither a group nor a catalog leave the group where it is.
            if (groupOwner is IViewpointCatalog catalog)
                Logger.LogMoving(catalogNode => catalogNode.MoveTo(null), WrapperViewpointGroup, WrapperViewpointGroup.BaseParentGroup?.Name ?? WrapperViewpointGroup.ParentCatalog.Name, catalog.WrapperViewpointCatalog.Name);
        }


        public IAppointedFormula AddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
        {
            // Null arguments are passed on as null wrappers through the ?. operators. Unlike
            // AddAppointedConcept, this addition is not routed through a logger.
            var appointedFormula = WrapperViewpointGroup.AddAppointedFormula(formulaTargetQualifier?.WrapperFormulaTargetQualifier, formula?.WrapperFormula);

            return _factory.Create(appointedFormula) as IAppointedFormula;
        }

        public bool CanAddAppointedFormula(IFormulaTargetQualifier formulaTargetQualifier, IFormula formula)
        {
            // Uses the same argument mapping as AddAppointedFormula, so the check and the addition
            // see identical inputs.
            return WrapperViewpointGroup.CanAddAppointedFormula(formulaTargetQualifier?.WrapperFormulaTargetQualifier, formula?.WrapperFormula);
        }

        public IAppointedConcept GetAppointedConcept(IConcept concept)
        {
            // A null concept is forwarded as null, and the as cast yields null when the result is
            // not an IAppointedConcept.
            var appointedConcept = WrapperViewpointGroup.GetAppointedConcept(concept?.WrapperConcept);

            return _factory.Create(appointedConcept) as IAppointedConcept;
        }

        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
        {
            // Same pattern: a null argument is passed on as null, and a non-matching result
            // becomes null.
            var overlappedAppointedConcept = WrapperViewpointGroup.GetOverlappedAppointedConcept(appointedConcept?.WrapperAppointedConcept);

            return _factory.Create(overlappedAppointedConcept) as IOverlappedAppointedConcept;
        }

        public bool Contains(IPropertyOwner propertyOwner)
        {
            // A null property owner is forwarded to the wrapped group as null.
            return WrapperViewpointGroup.Contains(propertyOwner?.WrapperPropertyOwner);
        }

        /// <summary>
        /// Reports false when the wrapped group is null as well as when it is no longer alive.
        /// </summary>
        public override bool WrapperIsAlive() => WrapperViewpointGroup?.IsAlive ?? false;

        public override void WrapperSignAllDerived()
        {
            // The base class signs its own derived data first, then the wrapped group signs its
            // own.
            base.WrapperSignAllDerived();

            WrapperViewpointGroup?.SignAllDerived();
        }

        /// <summary>
        /// Returns a delegate, so Viewpoints is read each time the delegate runs rather than when
        /// this property is read. Only viewpoints are listed, not subgroups.
        /// </summary>
        public override Func<IModelCollection<Common.Extensions.Model.IModelObject>> WrapperItems => () => WrapperViewpointGroup.Viewpoints;

        public void RecalculateUniqueIdForInheritors()
        {
            // Pass-through to the wrapped group.
            WrapperViewpointGroup.RecalculateUniqueIdForInheritors();
        }

        public string GetEffectiveClassId()
        {
            // Pass-through to the wrapped group.
            return WrapperViewpointGroup.GetEffectiveClassId();
        }

        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner
        {
            // The registry enumerates owners of type T, using the wrapped group as the scope.
            return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperViewpointGroup);
        }

        public IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner
        {
            // Same as GetEnumerable, but the registry returns an IModelCollection.
            return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperViewpointGroup);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner
        {
            // Passes this wrapper rather than the wrapped group, so the registry works with the
            // public object.
            return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }

        /// <summary>
        /// Set operations run on the wrapped scopes, and the result is wrapped by Registry.Factory
        /// and cast. The scope argument must not be null, because its WrapperPropertyOwnerScope is
        /// read directly.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));

        /// <summary>
        /// The public LinkedWithOptions are converted to the model's options through EnumConverter
        /// before the call.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));

        public IAsyncOperation EvaluateFormulasAsync()
        {
            // The registry creates the formula evaluation operation for this group as the
            // appointer.
            return Registry.AsyncOperationRegistry.CreateEvaluateAppointerFormulaAsyncOperation(this);
        }

        public IAppointedConcept AddAppointedConcept(IConcept concept)
        {
            // A local holds the result because the logger only receives a delegate.
            // CreateAppointedConcept gets whatever that delegate assigned, or null if the delegate
            // did not run.
            Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept = null;
            ConceptAppointerLogger.LogAddAppointedConcept(() => appointedConcept = WrapperViewpointGroup.AddConcept(concept.WrapperConcept), WrapperViewpointGroup, concept.WrapperConcept);
            return Registry.Factory.CreateAppointedConcept(appointedConcept);
        }

        public bool RemoveAppointedConcept(IConcept concept)
        {
            // The result of RemoveConcept is returned through the logger. concept must not be
            // null, because its WrapperConcept is read directly.
            return ConceptAppointerLogger.LogRemoveAppointedConcept(() => WrapperViewpointGroup.RemoveConcept(concept.WrapperConcept), WrapperViewpointGroup, concept.WrapperConcept);
        }

        public void Delete()
        {
            // Deletion of the wrapped group is done inside the logger so it is recorded together
            // with the change.
            Logger.LogDeleting(() => WrapperViewpointGroup.Delete(), WrapperViewpointGroup);
        }
    }
}
