/*
 * Holds the hand-written half of the viewpoint catalog wrapper. The constructor stores the wrapped
 * catalog and the factory that the generated half forwards through, subscribes to the wrapped
 * object and sets its identifier. Changes that must be recorded go through event loggers taken
 * from the registry, which are handed the action or the values for the wrapped catalog. Table
 * settings, formula evaluation and scope operations are passed to registry services, and their
 * results are re-wrapped by the registry's factory.
 */
using System;
using System.Collections.Generic;
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Helpers;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Resources;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    internal partial class ViewpointCatalog : IViewpointCatalog
    {
        /// <summary>
        /// Set once in the constructor; all forwarding in both halves of the class reads it.
        /// </summary>
        public Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointCatalog WrapperViewpointCatalog { get; }

        /// <summary>
        /// A new security wrapper is requested from the registry factory on each read.
        /// </summary>
        public ICatalogSecurity Security => Registry.Factory.CreateCatalogSecurity(WrapperViewpointCatalog.Security);

        public string ClassId
        {
            get => WrapperViewpointCatalog.ClassId;
            set
            {
                // A log entry is written only when the value actually changes, while the
                // assignment below runs every time. For example, setting "A" over "A" logs nothing
                // but still writes to the wrapped catalog.
                var oldValue = ClassId;
                var newValue = value;
                if (oldValue != newValue)
                {
                    // The delegate given to the logger assigns a value to ClassId on the catalog
                    // it is handed. It is passed together with StringResources.ClassIdentifier as
                    // the label and the old and new values.
                    Logger.LogPropertyEditing<string, Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointCatalog>(
                        (catalog, _, changedValue) => catalog.ClassId = changedValue,
                        WrapperViewpointCatalog, StringResources.ClassIdentifier, oldValue, newValue);
                }
                WrapperViewpointCatalog.ClassId = value;
            }
        }

        public ViewpointCatalog(Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointCatalog wrapperViewpointCatalog, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperViewpointCatalog, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // The wrapped catalog is stored before the subscription and identifier steps below,
            // which both read it. _factory is the field that the generated half's lazy members
            // use.
            Logger = Registry.EventLoggersSource.ViewpointCatalogLogger;
            WrapperViewpointCatalog = wrapperViewpointCatalog;
            _factory = factory;

            MainPropertySubscriber.SubscribeTo(WrapperViewpointCatalog, new SubscriptionInfo(SubscriptionPriority.Highest));

            // The identifier is set only if ObjectType has a member named ViewpointCatalog;
            // otherwise Identifier keeps whatever the base constructor left.
            if (Enum.TryParse("ViewpointCatalog", out ObjectType objectType))
            {
                Identifier = new ApiObjectIdentifier(objectType, WrapperViewpointCatalog.ObjectId);
            }
        }
        
        public IUserTableSettings GetTableSettingsForUser(IUser user)
        {
            // Reads an existing per-user entry through the table-settings view of the wrapped
            // object, whereas CreateTableSettingsForUser calls EnsureRoleUser. A null user throws
            // when WrapperUser is read.
            var wrapperUserTableSettings = WrapperStructureItemWithTableSettings.GetRoleUser(user.WrapperUser);
            return Registry.Factory.CreateUserTableSettings(wrapperUserTableSettings);
        }

        public IUserTableSettings CreateTableSettingsForUser(IUser user)
        {
            var wrapperUserTableSettings = WrapperStructureItemWithTableSettings.EnsureRoleUser(user.WrapperUser);
            return Registry.Factory.CreateUserTableSettings(wrapperUserTableSettings);
        }

        public IAsyncOperation EvaluateFormulasAsync()
        {
            return Registry.AsyncOperationRegistry.CreateEvaluateAppointerFormulaAsyncOperation(this);
        }

        public IAppointedConcept AddAppointedConcept(IConcept concept)
        {
            // Declared outside the lambda so the logger call can fill it. If the logger does not
            // run the action, it stays null and null is passed to the factory.
            Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept = null;

            ConceptAppointerLogger.LogAddAppointedConcept(() =>
                appointedConcept = WrapperViewpointCatalog.AddConcept(concept.WrapperConcept), WrapperViewpointCatalog, concept.WrapperConcept);
            return Registry.Factory.CreateAppointedConcept(appointedConcept);
        }

        public bool RemoveAppointedConcept(IConcept concept)
        {
            // The logger's return value becomes this method's result.
            return ConceptAppointerLogger.LogRemoveAppointedConcept(() => 
                WrapperViewpointCatalog.RemoveConcept(concept.WrapperConcept), WrapperViewpointCatalog, concept.WrapperConcept);
        }

        private ViewpointGroupLogger ViewpointGroupLogger => Registry.EventLoggersSource.ViewpointGroupLogger;

        private ConceptAppointerLogger ConceptAppointerLogger => Registry.EventLoggersSource.ConceptAppointerLogger;

        public IViewpointGroup CreateViewpointGroup(string name, int? iconCode = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // With an id that passes HasId, the node is created under that id; otherwise it is
            // created with the name alone. The logger records it against the catalog's Reference.
            var groupWrapper = ViewpointGroupLogger.LogCreating<Welletec.Polynom.Wrapper.Properties.Extensions.Model.Viewpoints.IViewpointGroup>(() => id.HasId() ? WrapperViewpointCatalog.CreateViewpointCatalogNode(id.Value, name) : WrapperViewpointCatalog.CreateViewpointCatalogNode(name), WrapperViewpointCatalog.Reference);
            // IconCode is written only when a code is supplied.
            if (iconCode.HasValue)
                groupWrapper.IconCode = iconCode.Value;
            return Registry.Factory.CreateViewpointGroup(groupWrapper);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false) where T : class, IPropertyOwner
        {
            return Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }

        /// <summary>
        /// Each set operation works on the WrapperPropertyOwnerScope view and casts the factory
        /// result to IPropertyOwnerScope, which throws if the result is of another type. A null
        /// scope throws when its wrapper is read.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));

        /// <summary>
        /// The API LinkedWithOptions value is converted to the wrapped library's enum before the
        /// call.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, Enums.LinkedWithOptions options) => (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, Extensions.Manual.EnumConverter.FromLinkedWithOptions(options)));

        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner
        {
            return Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(WrapperViewpointCatalog);
        }

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner
        {
            return Registry.PropertyOwnerScopeRegistry.ToCollection<T>(WrapperViewpointCatalog);
        }

        #region Explicit implementation

        /// <summary>
        /// Satisfies IStructureItemWithSecurity by reading the public Security property.
        /// </summary>
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        IStructureSecurity IStructureItemWithSecurity.Security => Security;

        #endregion
    }
}
