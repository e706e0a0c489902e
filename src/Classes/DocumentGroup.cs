/*
 * Wraps one properties-model document group and exposes it through the FullMdm document group and
 * property-owner-scope interfaces. The wrapped group is held in WrapperDocumentGroup, and most
 * Wrapper* properties hand back that same object under another interface. The changing operations
 * are create, copy, move, add and remove. Each runs the wrapped group's own call inside a Logger
 * method, and the core result is turned back into a FullMdm object through the factory. The
 * constructor sets up the logger, the wrapped object, the factory, a property subscription and
 * Identifier, and the other members read these. Child collections are built on first access and
 * cached, while statistics and set operations are worked out again on every call.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    using Welletec.Polynom.Api.Service.Internal.EventLog;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions;
    using EnumConverter = Extensions.Manual.EnumConverter;

    /// <summary>
    /// Extends MultiGroup, whose constructor receives the same wrapped group as this class, so the
    /// base and this class both work on one core object.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class DocumentGroup : MultiGroup, IDocumentGroup, IPropertyOwnerScope
    {
        /// <summary>
        /// The `as` cast turns any created object that is not an IDocumentGroup into null, so
        /// callers must allow for a missing parent.
        /// </summary>
        public IDocumentGroup? ParentGroup
        {
            get
            {
                return this._factory.Create(this.WrapperDocumentGroup.ParentGroup) as IDocumentGroup;
            }
        }


        /// <summary>
        /// Same pattern as ParentGroup: the result is null whenever the factory output is not an
        /// IDocumentCatalog.
        /// </summary>
        public IDocumentCatalog? ParentCatalog
        {
            get
            {
                return this._factory.Create(this.WrapperDocumentGroup.ParentCatalog) as IDocumentCatalog;
            }
        }


        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDocumentGroup> DocumentGroups
        {
            // The ??= builds the wrapping member only on the first read and stores it in
            // _documentGroupsMember, so every later read returns the Collection of that same
            // cached member; nameof passes "DocumentGroups" as the member name.
            get { return (_documentGroupsMember ??= this._factory.CreateCollectionMember<global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroup, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDocumentGroup>(this.WrapperDocumentGroup.DocumentGroups, this, nameof(DocumentGroups))).Collection; }
        }


        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDocument> Documents
        {
            // Lazily created and cached in _documentsMember in the same way as DocumentGroups,
            // wrapping the core Documents collection.
            get { return (_documentsMember ??= this._factory.CreateCollectionMember<global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocument, global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDocument>(this.WrapperDocumentGroup.Documents, this, nameof(Documents))).Collection; }
        }


        /// <summary>
        /// This and each following Wrapper* view returns the one WrapperDocumentGroup instance
        /// typed as a different interface, so a change made through any view is seen through all of
        /// them.
        /// </summary>
        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.IMultiGroup WrapperMultiGroup
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup WrapperBaseGroup
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.BOSimpleProvider.ILocateableApiObject WrapperLocateableApiObject
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveChangeableName WrapperAbleToHaveChangeableName
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveName WrapperAbleToHaveName
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveDescription WrapperAbleToHaveDescription
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IReferenceEntry WrapperReferenceEntry
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer WrapperConceptAppointer
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IDeleteable WrapperDeleteableApiObject
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IGroupWithSecurity WrapperGroupWithSecurity
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization.Security.IStructureItemWithSecurity WrapperStructureItemWithSecurity
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Formulas.IFormulaAppointer WrapperFormulaAppointer
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Ownership.Table.IStructureItemWithTableSettings WrapperStructureItemWithTableSettings
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.ClassIds.IAbleToHaveClassId WrapperAbleToHaveClassId
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Presentation.IAbleToHaveIcon WrapperAbleToHaveIcon
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroupOwner WrapperDocumentGroupOwner
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroupOwner WrapperBaseGroupOwner
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Scopes.IPropertyOwnerScope WrapperPropertyOwnerScope
        {
            get { return this.WrapperDocumentGroup; }
        }


        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IStructureItem WrapperStructureItem
        {
            get { return this.WrapperDocumentGroup; }
        }


        public override ObjectStorageType WrapperStorageType
        {
            // The core storage type is mapped through EnumConverter on every read rather than
            // stored.
            get { return EnumConverter.ToObjectStorageType(this.WrapperDocumentGroup.StorageType); }
        }


        public override bool WrapperWriteAccess
        {
            // Read straight from the wrapped group each time, so it follows any change in the core
            // object's access.
            get { return this.WrapperDocumentGroup.WriteAccess; }
        }


        public bool Contains(IPropertyOwner? propertyOwner)
        {
            // A null propertyOwner reaches the wrapped Contains as null through the
            // null-conditional access.
            return this.WrapperDocumentGroup.Contains(propertyOwner?.WrapperPropertyOwner);
        }


        public override bool WrapperIsAlive()
        {
            // Yields false while WrapperDocumentGroup is still null, which holds during the base
            // constructor because this class assigns the property only after base construction.
            return this.WrapperDocumentGroup?.IsAlive ?? false;
        }


        public override void WrapperSignAllDerived()
        {
            // Base marking runs first, then the wrapped group is marked; the null-conditional
            // skips the second step if the wrapped group is not yet assigned.
            base.WrapperSignAllDerived();
            this.WrapperDocumentGroup?.SignAllDerived();
        }


        /// <summary>
        /// Get-only and set only in the constructor, so it never changes after construction.
        /// </summary>
        public global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroup WrapperDocumentGroup { get; }

        public DocumentGroup(global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.IDocumentGroup wrapperDocumentGroup, IFullMdmFactory factory, IFullMdmRegistry registry, global::Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperDocumentGroup, factory, registry, subscriptionsManager, objectIdMapper)
        {
            // Logger must be set here, because RemoveDocument, CopyTo, MoveTo, CreateDocumentGroup
            // and AddDocument all call it.
            Logger = Registry.EventLoggersSource.DocumentGroupLogger;
            // Assigned after the base constructor returns, which is why WrapperIsAlive and
            // WrapperSignAllDerived guard against null.
            this.WrapperDocumentGroup = wrapperDocumentGroup;
            this._factory = factory;
            // Subscribes the main property subscriber to the wrapped group with High priority and
            // Auto mode for this object's lifetime.
            this.MainPropertySubscriber.SubscribeTo(this.WrapperDocumentGroup, new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.High), Welletec.Polynom.Common.Subscriptions.SubscriptionMode.Auto);
            // The parsed text comes from nameof on an existing ObjectType member, so parsing
            // succeeds and Identifier is built from that type and the wrapped group's ObjectId.
            if (Enum.TryParse<ObjectType>(nameof(ObjectType.DocumentGroup), out var objectType))
                Identifier = new ApiObjectIdentifier(objectType, WrapperDocumentGroup.ObjectId);
        }

        public bool RemoveDocument(IDocument document)
        {
            var wrapperDocument = document.WrapperDocument;
            // Stays false unless the lambda below runs and the wrapped exclusion returns true; the
            // lambda writes the captured variable.
            var result = false;
            Logger.LogMultiClassificationElementRemoving(() => { result = WrapperDocumentGroup.ExcludeMultiCatalogedElement(wrapperDocument, true); }, WrapperDocumentGroup, wrapperDocument);
            return result;
        }


        public IDocumentGroup CopyTo(IDocumentGroupOwner groupOwner, string nameOfTheCopy, ClassificationCopyingOptions  options = ClassificationCopyingOptions.None)
        {
            // Options are converted once, outside the logged action.
            var coreOptions = EnumConverter.FromClassificationCopyingOptions(options);
            var copy = Logger.LogCopying(_ =>
            {
                var groupOwnerDocumentCatalog = groupOwner as IDocumentCatalog;
                var groupOwnerDocumentGroup = groupOwner as IDocumentGroup;

                // The target is chosen by runtime type, and a catalog is checked first. For
                // example, an IDocumentCatalog owner copies into its WrapperDocumentCatalog. An
                // owner that is neither a catalog nor a group makes the lambda return null.
                return groupOwnerDocumentCatalog != null
                    ? WrapperDocumentGroup.CopyTo(groupOwnerDocumentCatalog.WrapperDocumentCatalog, nameOfTheCopy, coreOptions)
                    : groupOwnerDocumentGroup != null
                        ? WrapperDocumentGroup.CopyTo(groupOwnerDocumentGroup.WrapperDocumentGroup, nameOfTheCopy, coreOptions)
                        : null;
            }, this.WrapperDocumentGroup);

            // A direct cast, unlike the `as` casts above, so a created object that is not an
            // IDocumentGroup throws InvalidCastException.
            return (IDocumentGroup)Registry.Factory.Create(copy);
        }


        public bool CanMoveTo(IDocumentGroupOwner? groupOwner)
        {
            // Only an owner whose base group owner is an IBaseGroup passes through; a catalog
            // owner or a null owner reaches the wrapped check as null.
            return WrapperDocumentGroup.CanMoveTo(groupOwner?.WrapperBaseGroupOwner as global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup);
        }


        public void MoveTo(IDocumentGroupOwner? groupOwner)
        {
            // Taken once, so both type checks below test the same object; an owner matching
            // neither leaves the group where it is without an error.
            var groupOwnerBase = groupOwner?.WrapperBaseGroupOwner;
            if (groupOwnerBase is global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseGroup p)
            {
                // Arguments are evaluated before LogMoving runs, so the old parent name is read
                // before the move: the parent group's name if there is one, otherwise the parent
                // catalog's name.
                Logger.LogMoving(catalogNode =>
                {
                    catalogNode.MoveTo(p);
                }, this.WrapperDocumentGroup, this.WrapperDocumentGroup.BaseParentGroup != null ? this.WrapperDocumentGroup.BaseParentGroup.Name : this.WrapperDocumentGroup.ParentCatalog.Name, p.Name);
            }

            if (groupOwnerBase is global::Welletec.Polynom.Wrapper.Common.Extensions.Model.Catalogization.IBaseCatalog o)
            {
                // Moving to a catalog is expressed as MoveTo(null), so no parent group is given
                // and the catalog's own name is logged as the destination.
                Logger.LogMoving(catalogNode =>
                {
                    catalogNode.MoveTo(null);
                }, this.WrapperDocumentGroup, this.WrapperDocumentGroup.BaseParentGroup != null ? this.WrapperDocumentGroup.BaseParentGroup.Name : this.WrapperDocumentGroup.ParentCatalog.Name, o.Name);
            }
        }


        public IReadOnlyList<IStatisticItem> Statistic
        {
            get
            {
                // Asks the wrapped group for item-level statistics with the default
                // delete-statistic options and the common registry's id generator. It casts the
                // result to CustomStatistic and wraps each item, so every read builds a new list.
                return (from item in (WrapperDocumentGroup.GetStatistic(global::Welletec.Polynom.Wrapper.Common.Extensions.Statistic.StatisticOptions.Items, global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.Documents.DocumentGroupDeleteStatisticOptions.Default, this.Registry.PropertiesModelRegistry.CommonModelRegistry.ObjectIdGenerator, this.Registry.PropertiesModelRegistry.CommonModelRegistry) as global::Welletec.Polynom.Wrapper.Common.Extensions.Statistic.CustomStatistic).Items
                 select this.Registry.Factory.CreateStatisticItem(item)).ToList();
            }
        }


        public IDocument CreateDocument(string name, string? description = null, string? designation = null, DateTime? creationDate = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent, Protection protection = Protection.None)
        {
            // The protection enum is narrowed to a byte for the core call. The Guid overload is
            // chosen only when id.HasId() is true, and otherwise the core object picks the id.
            // Logging uses the registry's DocumentLogger, not this group's Logger.
            var document = Registry.EventLoggersSource.DocumentLogger.LogCreating(() => id.HasId() ? WrapperDocumentGroup.CreateDocument(id.Value, name, (byte)protection) : WrapperDocumentGroup.CreateDocument(name, (byte)protection), WrapperDocumentGroup);

            var result = Registry.Factory.CreateDocument(document);

            // Optional values are applied through the new wrapper after creation and only when
            // non-null, so an empty string is still written while null leaves the core default.
            if (description != null)
            {
                result.Description = description;
            }

            if (designation != null)
            {
                result.Designation = designation;
            }

            if (creationDate != null)
            {
                result.CreationDate = creationDate.Value;
            }
            return result;
        }
        public IDocumentGroup CreateDocumentGroup(string name, bool? isEntry = null, int? iconCode = null, Guid? id = null, ObjectStorageType storageType = ObjectStorageType.Persistent)
        {
            // The logged owner is the DerivedReference of this group seen as an IReferenceEntry,
            // and the id rule is the same as in CreateDocument.
            var result = Logger.LogCreating(() => id.HasId() ? WrapperDocumentGroup.CreateDocumentCatalogNode(id.Value, name) : WrapperDocumentGroup.CreateDocumentCatalogNode(name), ((global::Welletec.Polynom.Wrapper.Properties.Extensions.Model.StandardReferences.IReferenceEntry)WrapperDocumentGroup).DerivedReference);

            // isEntry and iconCode are set on the core node before it is wrapped, so the returned
            // IDocumentGroup already reflects them.
            if (isEntry != null)
            {
                result.IsEntry = isEntry.Value;
            }

            if (iconCode != null)
            {
                result.IconCode = iconCode.Value;
            }
            return Registry.Factory.CreateDocumentGroup(result);
        }
        public IEnumerable<T> GetEnumerable<T>() where T : class, IPropertyOwner
        {
            // The scope queries here and in ToCollection are answered by the registry, using the
            // wrapped group as the scope.
            return this.Registry.PropertyOwnerScopeRegistry.GetEnumerable<T>(this.WrapperDocumentGroup);
        }
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<T> ToCollection<T>() where T : class, IPropertyOwner
        {
            return this.Registry.PropertyOwnerScopeRegistry.ToCollection<T>(this.WrapperDocumentGroup);
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IEnumerable<IPropertyOwnerScopeItem> GetPropertyOwnerScopeItems<T>(bool simplify = false)
            where T : class, IPropertyOwner
        {
            // Passes this FullMdm object rather than the wrapped group, so the registry receives
            // the full scope interface.
            return this.Registry.GetPropertyOwnerScopeItems<T>(this, simplify);
        }

        public override Func<Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<global::Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject>> WrapperItems
        {
            // Returns a delegate, so ApplicableChildItemsOrdered is read each time the delegate is
            // invoked, not when this property is read.
            get { return () => this.WrapperDocumentGroup.ApplicableChildItemsOrdered; }
        }

        /// <summary>
        /// Null until the first read of Documents or DocumentGroups, then kept for the object's
        /// lifetime.
        /// </summary>
        private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDocument>? _documentsMember;
        private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<global::Welletec.Polynom.Wrapper.FullMdm.Interfaces.IDocumentGroup>? _documentGroupsMember;
        /// <summary>
        /// Used for ParentGroup, ParentCatalog, the collections and AddDocument, while the other
        /// wrapping paths go through Registry.Factory.
        /// </summary>
        private readonly IFullMdmFactory _factory;
        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Except(IPropertyOwnerScope scope)
        {
            // This and the following set operations pass the other scope's core view to the
            // matching core operation, then wrap the resulting core scope with a direct cast.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Except(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Intersect(IPropertyOwnerScope scope)
        {
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Intersect(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope Union(IPropertyOwnerScope scope)
        {
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.Union(scope.WrapperPropertyOwnerScope));
        }

        [GenerationOptions(GenerationOptions.UseServerRealization)]
        public IPropertyOwnerScope LinkedWith(IPropertyOwnerScope scope, LinkedWithOptions options)
        {
            // LinkedWithOptions are mapped to the core enum before the call.
            return (IPropertyOwnerScope)Registry.Factory.Create(WrapperPropertyOwnerScope.LinkedWith(scope.WrapperPropertyOwnerScope, EnumConverter.FromLinkedWithOptions(options)));
        }

        [MetaOperationOptions(OperationOptions.Unsafe)]
        public IMultiCatalogedItem? AddDocument(IDocument document)
        {
            // Parameters
            var wrapperDocument = document?.WrapperDocument;
            var result = this.Logger.LogMultiClassificationElementAdding(() => this.WrapperDocumentGroup.AddDocument(wrapperDocument), this.WrapperDocumentGroup, wrapperDocument);
            // The `as` cast returns null when the created object is not an IMultiCatalogedItem.
            return this._factory.Create(result) as IMultiCatalogedItem;
        }

        [MetaOperationOptions(OperationOptions.Unsafe)]
        public IMultiCatalogedItem? AddDocument(IDocument document, Guid multiCatalogedItemId)
        {
            // Parameters
            var wrapperDocument = document?.WrapperDocument;
            // Same as the overload above, except that the caller supplies the id of the new
            // multi-cataloged item.
            var result = this.Logger.LogMultiClassificationElementAdding(() => this.WrapperDocumentGroup.AddDocument(wrapperDocument, multiCatalogedItemId), this.WrapperDocumentGroup, wrapperDocument);
            return this._factory.Create(result) as IMultiCatalogedItem;
        }


    }
}
