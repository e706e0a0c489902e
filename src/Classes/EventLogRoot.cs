/*
 * Exposes an event-log root from the records model through the FullMdm API, passing its attributes
 * and operations through to the wrapped WrapperEventLogRoot. Session record groups are wrapped
 * lazily as a collection member. Search results become fresh event-record collections built with
 * the registry's factory. Logging on/off and new log records go to the registry's
 * EventLoggersSource instead of the wrapped root, so IsLoggingEnabled raises its own change
 * notification. The constructor stores the wrapper, subscribes MainPropertySubscriber to it and
 * builds the API identifier from the wrapper's ObjectId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using api = Welletec.Polynom.Api.Service.Internal;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class EventLogRoot : Welletec.Polynom.Wrapper.FullMdm.Classes.RecordsGroup, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEventLogRoot, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IRecordsGroup, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// Kept for SessionRecordsGroups, which creates its collection member through it; other
        /// wrapping in this class goes through Registry.Factory.
        /// </summary>
        private readonly Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory _factory;
        /// <summary>
        /// Null until SessionRecordsGroups is first read; from then on the same member, and so the
        /// same collection, is returned on every read.
        /// </summary>
        private Welletec.Polynom.Wrapper.FullMdm.Extensions.ICollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISessionRecordsGroup> _sessionRecordsGroupsMember;

        public EventLogRoot(Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventLogRoot wrapperEventLogRoot, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(wrapperEventLogRoot, factory, registry, subscriptionsManager, objectIdMapper)
        {
            this.WrapperEventLogRoot = wrapperEventLogRoot;
            _factory = factory;
            // Must come after WrapperEventLogRoot is assigned, because that property is read here
            // as the object being subscribed to.
            Welletec.Polynom.Common.Subscriptions.SubscriberExtensions.SubscribeTo(
                this.MainPropertySubscriber,
                this.WrapperEventLogRoot,
                new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Medium));
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType objectTypeValue;
            // The identifier's type is looked up by enum name; if ObjectType has no member named
            // EventLogRoot, Identifier is not assigned here.
            if (Enum.TryParse("EventLogRoot", out objectTypeValue))
            {
                this.Identifier = new Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier(objectTypeValue, this.WrapperEventLogRoot.ObjectId);
            }
        }

        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISessionRecordsGroup> SessionRecordsGroups
        {
            get
            {
                if (_sessionRecordsGroupsMember == null)
                {
                    // The wrapped root's Children are read through its IRecordsGroup view and
                    // exposed as ISessionRecordsGroup items. This object and the property name, as
                    // a string, are passed along to the member.
                    _sessionRecordsGroupsMember = _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.ITimedRecordsGroup, Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISessionRecordsGroup>(
                        ((Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IRecordsGroup)this.WrapperEventLogRoot).Children,
                        this,
                        "SessionRecordsGroups");
                }
                // The field is typed as ICollectionWrappingMember, but Collection is read through
                // IBaseCollectionWrappingMember, hence the cast.
                return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.Members.IBaseCollectionWrappingMember<Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISessionRecordsGroup>)_sessionRecordsGroupsMember).Collection;
            }
        }

        /// <summary>
        /// This and the next two attributes only pass values through to the wrapped root; unlike
        /// IsLoggingEnabled, they raise no change notification here.
        /// </summary>
        [MetaMemberType(MemberTypes.Attribute)]
        public int AutoClearHistoryStorageTimeInDays
        {
            get { return this.WrapperEventLogRoot.AutoClearHistoryStorageTimeInDays; }
            set { this.WrapperEventLogRoot.AutoClearHistoryStorageTimeInDays = value; }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsLoggingEnabledGlobal
        {
            get { return this.WrapperEventLogRoot.IsLoggingEnabledGlobal; }
            set { this.WrapperEventLogRoot.IsLoggingEnabledGlobal = value; }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public bool IsAutoClearEnabled
        {
            get { return this.WrapperEventLogRoot.IsAutoClearEnabled; }
            set { this.WrapperEventLogRoot.IsAutoClearEnabled = value; }
        }

        public Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventLogRoot WrapperEventLogRoot { get; }

        public Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IRecordsGroup WrapperRecordsGroup
        {
            get { return this.WrapperEventLogRoot; }
        }

        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType
        {
            // The wrapper's storage type is read through IStoreable and translated to the FullMdm
            // enum by EnumConverter.
            get { return EnumConverter.ToObjectStorageType(((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)this.WrapperEventLogRoot).StorageType); }
        }

        public override bool WrapperWriteAccess
        {
            get { return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)this.WrapperEventLogRoot).WriteAccess; }
        }

        [MetaOperationOptions(OperationOptions.Unsafe)]
        public void ClearLog()
        {
            this.WrapperEventLogRoot.ClearLog();
        }

        /// <summary>
        /// Each call returns a new collection with every matching record wrapped afresh, so two
        /// calls never share one collection.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEventRecord> FindEventRecordsContainsMessage(string message)
        {
            IEnumerable<Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventRecord> records = this.WrapperEventLogRoot.FindEventRecordsContainsMessage(message);
            return ToEventRecordCollection(records);
        }

        /// <summary>
        /// Same search with the given start and finish times passed to the wrapped root, which
        /// decides how the bounds are applied.
        /// </summary>
        [MetaOperationOptions(OperationOptions.Unsafe)]
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEventRecord> FindEventRecordsContainsMessage(string message, System.DateTime startDateTime, System.DateTime finishDateTime)
        {
            IEnumerable<Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventRecord> records = this.WrapperEventLogRoot.FindEventRecordsContainsMessage(message, startDateTime, finishDateTime);
            return ToEventRecordCollection(records);
        }

        private Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEventRecord> ToEventRecordCollection(IEnumerable<Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventRecord> records)
        {
            var collection = new Welletec.Polynom.Wrapper.Common.Extensions.Model.ModelCollection<Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEventRecord>(this.SubscriptionsManager);
            // Each record is wrapped by the registry's factory and cast to IEventRecord. A factory
            // result of another type would throw InvalidCastException at this cast.
            collection.Assign(records.Select(item => (Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEventRecord)this.Registry.Factory.Create(item)));
            return collection;
        }

        public override bool WrapperIsAlive()
        {
            // If the wrapped root is null, ?. yields null and ?? turns it into false, so a missing
            // wrapper counts as not alive.
            return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)this.WrapperEventLogRoot)?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // Base derived values are signed first, then the wrapped root's; a null wrapper is
            // skipped by ?.
            base.WrapperSignAllDerived();
            ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)this.WrapperEventLogRoot)?.SignAllDerived();
        }

        private api.EventLog.EventLoggersSource EventLoggersSource
        {
            // Read from the registry on every access rather than stored in this object.
            get { return this.Registry.EventLoggersSource; }
        }

        public bool IsLoggingEnabled
        {
            get { return this.EventLoggersSource.IsLoggingEnabled; }
            set
            {
                this.EventLoggersSource.IsLoggingEnabled = value;
                // The value lives in EventLoggersSource, which this class does not subscribe to,
                // so the notification is raised by hand after the write.
                OnPropertyChanged(nameof(IsLoggingEnabled));
            }
        }

        public void AddRecord(string message, Welletec.Polynom.Wrapper.FullMdm.Enums.EventRecordType type)
        {
            // EventRecordType is translated to the source's record type before the record is
            // added; no logged object is attached in this overload.
            this.EventLoggersSource.AddRecord(message, EnumConverter.FromEventRecordType(type));
        }

        /// <summary>
        /// The API identifier is mapped to a core identifier so the record can point at the logged
        /// object; apiObject must be non-null.
        /// </summary>
        public void AddRecord(string message, Welletec.Polynom.Wrapper.FullMdm.Enums.EventRecordType type, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject apiObject)
        {
            this.EventLoggersSource.AddRecord(
                message,
                EnumConverter.FromEventRecordType(type),
                this.Registry.ObjectIdMapper.ToCoreIdentifier(apiObject.Identifier));
        }

        /// <summary>
        /// Builds a session group under the wrapped root from the given values and returns it
        /// wrapped as an API object.
        /// </summary>
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.ISessionRecordsGroup AddSessionRecordsGroupDirectly(string moduleName, string machineName, [GenerationOptions(GenerationOptions.DontNeedValidChecking)] Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser user, System.DateTime openingDateTime, System.DateTime closingDateTime, Welletec.Polynom.Wrapper.FullMdm.Enums.SessionRecordsGroupResult result)
        {
            Welletec.Polynom.Wrapper.EventLogRecords.SessionResultTypes sessionResult = EnumConverter.FromSessionRecordsGroupResult(result);
            // A null user is stored as id 0; otherwise the user's ObjectId is read through
            // IApiEntity.
            int userId = user == null ? 0 : ((Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity)user).ObjectId;
            Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.ISessionRecordsGroup sessionRecordsGroup = this.Registry.EventLogRecordsModelRegistry.CreateSessionRecordsGroup(
                this.WrapperEventLogRoot,
                moduleName,
                machineName,
                userId,
                0,
                openingDateTime,
                closingDateTime,
                sessionResult);
            // The new model group is wrapped directly by the registry's factory, not looked up
            // through SessionRecordsGroups.
            return this.Registry.Factory.CreateSessionRecordsGroup(sessionRecordsGroup);
        }
    }
}
