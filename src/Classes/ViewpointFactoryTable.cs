/*
 * Exposes a wrapper-model viewpoint factory table as an API object. Scalar properties read and
 * write straight through to the wrapped table. Related objects and collections are turned into API
 * types by the full-MDM factory, and each collection member is built on first access and then
 * cached. The concept-appointer members reach the same wrapped object through a cast to the
 * appointer interface. Changes such as adding or removing concepts, deleting the table or creating
 * rows run as callbacks handed to event loggers taken from the registry.
 */
using Welletec.Polynom.Api.Service.Internal.EventLog;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;
using WrapperConcept = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.IConcept;
using WrapperAppointer = Welletec.Polynom.Wrapper.Properties.Extensions.Model.Concepts.Appointing.IConceptAppointer;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Marks the class for generation; every member forwards to WrapperViewpointFactoryTable and
    /// keeps no model state of its own beyond cached collection members.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class ViewpointFactoryTable :
        ApiObject,
        IViewpointFactoryTable
    {
        /// <summary>
        /// Converts wrapper objects into their API counterparts; getters use it to convert role
        /// targets and build collection members.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Each collection member stays null until its property is first read, then is reused, so
        /// every later read returns the same wrapping collection.
        /// </summary>
        private ICollectionWrappingMember<IViewpointFactoryTableRow> _viewpointFactoryTableRowsMember;
        private ICollectionWrappingMember<IAppointedConcept> _appointedConceptsMember;
        private ICollectionWrappingMember<IAppointedConcept> _allAppointedConceptsMember;
        private ICollectionWrappingMember<IAppointedConcept> _effectiveAppointedConceptsMember;
        private ICollectionWrappingMember<IConcept> _conceptsMember;
        private ICollectionWrappingMember<IConceptAppointer> _subAppointersMember;

        public ViewpointFactoryTable(
            Properties.Extensions.Model.ElementFactories.IViewpointFactoryTable wrapperViewpointFactoryTable,
            IFullMdmFactory factory,
            IFullMdmRegistry registry,
            ISubscriptionsManager subscriptionsManager,
            IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            // Assigned before the subscription below, because SubscribeTo reads this property.
            WrapperViewpointFactoryTable = wrapperViewpointFactoryTable;
            _factory = factory;
            // Subscribes with built-in priority so property changes on the wrapped table reach
            // this API object.
            MainPropertySubscriber.SubscribeTo(WrapperViewpointFactoryTable, new SubscriptionInfo(SubscriptionPriority.BuiltIn));

            // Identifier is set only when ObjectType has a member whose name matches the class
            // name; otherwise it keeps whatever the base class gave it.
            if (Enum.TryParse(nameof(ViewpointFactoryTable), out ObjectType type))
            {
                Identifier = new ApiObjectIdentifier(type, WrapperViewpointFactoryTable.ObjectId);
            }
        }

        #region Model properties:

        #region ViewpointFactoryTable

        [MetaMemberType(MemberTypes.Attribute)]
        public string GroupName
        {
            get
            {
                return WrapperViewpointFactoryTable.GroupName;
            }
            set
            {
                WrapperViewpointFactoryTable.GroupName = value;
            }
        }

        [MetaMemberType(MemberTypes.Role)]
        public IElementFactoryTableRow ElementFactoryTableRow
        {
            get
            {
                // The as-cast yields null when the factory result is not an
                // IElementFactoryTableRow.
                return _factory.Create(WrapperViewpointFactoryTable.ElementFactoryTableRow) as IElementFactoryTableRow;
            }
        }

        public IModelCollection<IViewpointFactoryTableRow> ViewpointFactoryTableRows
        {
            get
            {
                // The ??= builds the member from the wrapped rows collection only on the first
                // read; later reads skip the factory call.
                return (_viewpointFactoryTableRowsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.ElementFactories.IViewpointFactoryTableRow, IViewpointFactoryTableRow>(WrapperViewpointFactoryTable.ViewpointFactoryTableRows, this, nameof(ViewpointFactoryTableRows))).Collection;
            }
        }

        public Guid Id => WrapperViewpointFactoryTable.Id;

        #endregion
        #region AppointedConcepts

        public IModelCollection<IAppointedConcept> AppointedConcepts
        {
            get
            {
                // Casting to the appointer interface throws InvalidCastException if the wrapped
                // table does not implement it; the same cast appears in all appointer members
                // below.
                return (_appointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(((WrapperAppointer)WrapperViewpointFactoryTable).AppointedConcepts, this, nameof(AppointedConcepts))).Collection;
            }
        }

        public IModelCollection<IAppointedConcept> AllAppointedConcepts
        {
            get
            {
                return (_allAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(((WrapperAppointer)WrapperViewpointFactoryTable).AllAppointedConcepts, this, nameof(AllAppointedConcepts))).Collection;
            }
        }

        public IModelCollection<IAppointedConcept> EffectiveAppointedConcepts
        {
            get
            {
                return (_effectiveAppointedConceptsMember ??= _factory.CreateCollectionMember<Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept, IAppointedConcept>(((WrapperAppointer)WrapperViewpointFactoryTable).EffectiveAppointedConcepts, this, nameof(EffectiveAppointedConcepts))).Collection;
            }
        }

        public IModelCollection<IConcept> Concepts
        {
            get
            {
                return (_conceptsMember ??= _factory.CreateCollectionMember<WrapperConcept, IConcept>(((WrapperAppointer)WrapperViewpointFactoryTable).Concepts, this, nameof(Concepts))).Collection;
            }
        }

        public IConceptAppointer SuperAppointer
        {
            get
            {
                // Converts the wrapped super-appointer; the as-cast gives null when the factory
                // result is not an IConceptAppointer.
                return _factory.Create(((WrapperAppointer)WrapperViewpointFactoryTable).SuperAppointer) as IConceptAppointer;
            }
        }

        public IModelCollection<IConceptAppointer> SubAppointers
        {
            get
            {
                return (_subAppointersMember ??= _factory.CreateCollectionMember<WrapperAppointer, IConceptAppointer>(((WrapperAppointer)WrapperViewpointFactoryTable).SubAppointers, this, nameof(SubAppointers))).Collection;
            }
        }

        public bool IsReverseOrder
        {
            // Both accessors pass straight through, so the flag lives only on the wrapped
            // appointer.
            get => ((WrapperAppointer)WrapperViewpointFactoryTable).IsReverseOrder;
            set => ((WrapperAppointer)WrapperViewpointFactoryTable).IsReverseOrder = value;
        }

        #endregion
        #endregion


        #region Wrapper Objects:

        public Properties.Extensions.Model.ElementFactories.IViewpointFactoryTable WrapperViewpointFactoryTable { get; }

        /// <summary>
        /// This property and the two below return the same wrapped table, typed as the interfaces
        /// the base class and callers expect.
        /// </summary>
        public WrapperAppointer WrapperConceptAppointer => WrapperViewpointFactoryTable;

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToHaveId WrapperAbleToHaveId => WrapperViewpointFactoryTable;

        public IDeleteable WrapperDeleteableApiObject => WrapperViewpointFactoryTable;

        #endregion

        #region Implementation of wrapping members:

        /// <summary>
        /// The wrapper storage type is mapped to the API ObjectStorageType enum through an
        /// extension method.
        /// </summary>
        public override ObjectStorageType WrapperStorageType =>
            WrapperViewpointFactoryTable.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperViewpointFactoryTable.WriteAccess;

        #endregion

        #region Methods:
        public IAppointedConcept GetAppointedConcept(IConcept concept)
        {
            // A null concept is passed on as null through the ?. operator rather than throwing
            // here.
            var appointedConcept = ((WrapperAppointer)WrapperViewpointFactoryTable).GetAppointedConcept(concept?.WrapperConcept);
            return _factory.Create(appointedConcept) as IAppointedConcept;
        }

        public IOverlappedAppointedConcept GetOverlappedAppointedConcept(IAppointedConcept appointedConcept)
        {
            // As in GetAppointedConcept, a null argument reaches the wrapper as null, and the
            // result is converted by the factory.
            var wrapperOverlappedAppointedConcept = ((WrapperAppointer)WrapperViewpointFactoryTable).GetOverlappedAppointedConcept(appointedConcept?.WrapperAppointedConcept);
            return _factory.Create(wrapperOverlappedAppointedConcept) as IOverlappedAppointedConcept;
        }

        public override bool WrapperIsAlive()
        {
            // Reports false when the wrapped table does not implement IAbleToDie.
            return (WrapperViewpointFactoryTable as IAbleToDie)?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base step runs first; the wrapped table is then signed only if it implements
            // IModelObject.
            base.WrapperSignAllDerived();
            (WrapperViewpointFactoryTable as IModelObject)?.SignAllDerived();
        }

        #endregion

        #region Methods overloading:

        /// <summary>
        /// Read from the registry on each access, not cached.
        /// </summary>
        private ConceptAppointerLogger ConceptAppointerLogger => Registry.EventLoggersSource.ConceptAppointerLogger;

        public IAppointedConcept AddAppointedConcept(IConcept concept)
        {
            // Declared outside the callback because the logger receives an action; the new
            // appointed concept reaches this method only through this captured local.
            Properties.Extensions.Model.Concepts.Appointing.IAppointedConcept appointedConcept = null;
            // concept.WrapperConcept is evaluated as a logger argument, so a null concept throws
            // NullReferenceException.
            ConceptAppointerLogger.LogAddAppointedConcept(() => appointedConcept = WrapperConceptAppointer.AddConcept(concept.WrapperConcept), WrapperConceptAppointer, concept.WrapperConcept);
            // Converts through Registry.Factory.CreateAppointedConcept, not the _factory field
            // used by the other members.
            return Registry.Factory.CreateAppointedConcept(appointedConcept);
        }

        public bool RemoveAppointedConcept(IConcept concept)
        {
            // Returns whatever boolean the logger passes back from the wrapped RemoveConcept call.
            return ConceptAppointerLogger.LogRemoveAppointedConcept(() => WrapperConceptAppointer.RemoveConcept(concept.WrapperConcept), WrapperConceptAppointer, concept.WrapperConcept);
        }

        #endregion

        #region Methods signed with additional signature externally:

        public void Delete()
        {
            var logger = Registry.EventLoggersSource.ViewpointFactoryTableLogger;
            // The deletion runs as a callback so the table logger can record it.
            logger.LogDeleting(() => WrapperViewpointFactoryTable.Delete(), WrapperViewpointFactoryTable);
        }
        #endregion

        #region Methods signed with additional signature at external interface:

        public IViewpointFactoryTableRow CreateViewpointFactoryTableRow()
        {
            var logger = Registry.EventLoggersSource.ViewpointFactoryTableRowLogger;
            // LogCreating returns the wrapper row made by the callback, and the row logger, not
            // the table logger, records it.
            var wrapperResult = logger.LogCreating(() => WrapperViewpointFactoryTable.CreateViewpointFactoryTableRow(), WrapperViewpointFactoryTable);
            // The as-cast yields null if the factory result is not an IViewpointFactoryTableRow.
            return _factory.Create(wrapperResult) as IViewpointFactoryTableRow;
        }

        #endregion
    }
}
