/*
 * Abstract base wrapping a group of event-log records, exposing its child timed groups and its
 * event records as model collections. Each collection is built lazily through the factory on first
 * access, mapping wrapped element types to model interfaces, and is then cached for later reads.
 * The constructor stores the wrapped group, subscribes to it and sets the identifier from the
 * class name.
 */
using System;
using Welletec.Polynom.Common.DataTypes;
using Welletec.Polynom.Common.Dates;
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common;
using Welletec.Polynom.Wrapper.Common.Exceptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Event;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Members;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.SpecInterfaces;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Measurements.Extensions.Model.AccessControl;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Visibility;
using Welletec.Polynom.Wrapper.Security;
using Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations;
using Welletec.Polynom.Wrapper.Tickets.Extensions.Model.Used.HomeUsed;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal abstract class RecordsGroup : ApiObject, IRecordsGroup
    {
        private readonly IFullMdmFactory _factory;
        #region constructors

        /// <summary>
        /// Unlike the property wrappers, the base constructor receives only the subscription
        /// manager, the id mapper and the registry, not the wrapped object or the factory.
        /// </summary>
        public RecordsGroup(Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IRecordsGroup wrapperRecordsGroup, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : base( subscriptionsManager, objectIdMapper, registry)
        {
          WrapperRecordsGroup = wrapperRecordsGroup;
          _factory = factory;
          MainPropertySubscriber.SubscribeTo(WrapperRecordsGroup);
          // Identifier is set only when ObjectType has a member named "RecordsGroup".
          if (Enum.TryParse(nameof(RecordsGroup), out ObjectType objectType))
          {
          Identifier = new ApiObjectIdentifier(objectType, WrapperRecordsGroup.ObjectId);
          }
        }

        #endregion

        #region instance Properties

        /// <summary>
        /// Stays null until Children is first read, and is then created once with this object as
        /// owner and "Children" as the member name.
        /// </summary>
        private ICollectionWrappingMember<ITimedRecordsGroup> _childrenMember;
        /// <summary>
        /// The ?? with assignment builds the member on the first call and reuses it afterwards, so
        /// every read returns the same member's Collection.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<ITimedRecordsGroup> Children => (_childrenMember ?? (_childrenMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.ITimedRecordsGroup, ITimedRecordsGroup>(WrapperRecordsGroup.Children, this, nameof(Children)))).Collection;

        private ICollectionWrappingMember<IEventRecord> _eventRecordsMember;
        /// <summary>
        /// Built and cached the same way as Children, but over the wrapped event records.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<IEventRecord> EventRecords => (_eventRecordsMember ?? (_eventRecordsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventRecord, IEventRecord>(WrapperRecordsGroup.EventRecords, this, nameof(EventRecords)))).Collection;

        #endregion


        #region Wrapping External AP Core implementation

        #region instance Properties

        public Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IRecordsGroup WrapperRecordsGroup { get; }

        public override ObjectStorageType WrapperStorageType => WrapperRecordsGroup.StorageType.ToObjectStorageType();

        public override bool WrapperWriteAccess => WrapperRecordsGroup.WriteAccess;

        #endregion

        #region instance Methods

        public override bool WrapperIsAlive()
        {
            // A null wrapped group counts as not alive instead of throwing.
            return WrapperRecordsGroup?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // The base class signs first, then the wrapped group.
            base.WrapperSignAllDerived();
            WrapperRecordsGroup?.SignAllDerived();
        }


        #endregion

        #endregion
    }
}
