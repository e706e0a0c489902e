/*
 * Presents one event-log record through the FullMdm API as a read-only object: message, type,
 * time, result, and the related logged object, reference and user, all read from the wrapped
 * record on each access. Related objects are wrapped anew through the factory. LoggedObjectId
 * rebuilds the logged object's API identifier from the record's stored type and object ids through
 * the registry's ObjectIdMapper, the reverse of the mapping EventLogRoot.AddRecord applies.
 */
using System;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class EventRecord : Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.ApiObject, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IEventRecord, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiEntity, System.ComponentModel.INotifyPropertyChanged, Welletec.Polynom.Common.Subscriptions.IPublisher, Welletec.Polynom.Common.Subscriptions.ISubscriptionMember, Welletec.Polynom.Engine.Common.Interfaces.IIdentificable
    {
        /// <summary>
        /// Used by the role properties to wrap related model objects.
        /// </summary>
        private readonly Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory _factory;

        public EventRecord(Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventRecord wrapperEventRecord, Welletec.Polynom.Wrapper.FullMdm.Interfaces.IFullMdmFactory factory, Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual.IFullMdmRegistry registry, Welletec.Polynom.Common.Subscriptions.ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            : base(subscriptionsManager, objectIdMapper, registry)
        {
            this.WrapperEventRecord = wrapperEventRecord;
            _factory = factory;
            Welletec.Polynom.Common.Subscriptions.SubscriberExtensions.SubscribeTo(
                this.MainPropertySubscriber,
                this.WrapperEventRecord,
                new Welletec.Polynom.Common.Subscriptions.SubscriptionInfo(Welletec.Polynom.Common.Subscriptions.SubscriptionPriority.Medium));
            Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectType objectTypeValue;
            // Identifier is set only if ObjectType has a member named EventRecord.
            if (Enum.TryParse("EventRecord", out objectTypeValue))
            {
                this.Identifier = new Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier(objectTypeValue, this.WrapperEventRecord.ObjectId);
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string Message
        {
            get { return this.WrapperEventRecord.Message; }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public Welletec.Polynom.Wrapper.FullMdm.Enums.EventRecordType Type
        {
            // The model's record type is mapped to the FullMdm EventRecordType on each read.
            get { return EnumConverter.ToEventRecordType(this.WrapperEventRecord.Type); }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public System.DateTime DateTime
        {
            get { return this.WrapperEventRecord.DateTime; }
        }

        [MetaMemberType(MemberTypes.Role)]
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject LoggedObject
        {
            // The factory result is cast with as, so anything the factory does not return as
            // IApiObject comes back as null instead of throwing.
            get { return _factory.Create(this.WrapperEventRecord.LoggedObject) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IApiObject; }
        }

        [MetaMemberType(MemberTypes.Role)]
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IReference Reference
        {
            get { return _factory.Create(this.WrapperEventRecord.Reference) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IReference; }
        }

        [MetaMemberType(MemberTypes.Role)]
        public Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser User
        {
            // Requires the wrapped record to implement IRecordWithUser; otherwise the explicit
            // cast throws InvalidCastException before the factory is called.
            get { return _factory.Create(((Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IRecordWithUser)this.WrapperEventRecord).User) as Welletec.Polynom.Wrapper.FullMdm.Interfaces.IUser; }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public Welletec.Polynom.Wrapper.FullMdm.Enums.TransactionRecordsGroupResult Result
        {
            // Likewise requires the wrapped record to implement IRecordWithResult, then maps its
            // result to TransactionRecordsGroupResult.
            get { return EnumConverter.ToTransactionRecordsGroupResult(((Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IRecordWithResult)this.WrapperEventRecord).Result); }
        }

        public Welletec.Polynom.Wrapper.EventLogRecords.Extensions.Model.IEventRecord WrapperEventRecord { get; }

        public override Welletec.Polynom.Wrapper.FullMdm.Enums.ObjectStorageType WrapperStorageType
        {
            get { return EnumConverter.ToObjectStorageType(((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)this.WrapperEventRecord).StorageType); }
        }

        public override bool WrapperWriteAccess
        {
            get { return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IStoreable)this.WrapperEventRecord).WriteAccess; }
        }

        public override bool WrapperIsAlive()
        {
            // A null wrapper makes ?. yield null, which ?? turns into false.
            return ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IAbleToDie)this.WrapperEventRecord)?.IsAlive ?? false;
        }

        public override void WrapperSignAllDerived()
        {
            // Base derived values are signed before the wrapped record's; a null wrapper is
            // skipped.
            base.WrapperSignAllDerived();
            ((Welletec.Polynom.Wrapper.Common.Extensions.Model.IModelObject)this.WrapperEventRecord)?.SignAllDerived();
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public Welletec.Polynom.Wrapper.FullMdm.Extensions.ApiObjectIdentifier LoggedObjectId
        {
            get
            {
                // The record's LoggedTypeId and LoggedObjectId form a CoreObjectIdentifier, which
                // ObjectIdMapper turns into an ApiObjectIdentifier. Unlike LoggedObject, no object
                // is created or wrapped here.
                return this.Registry.ObjectIdMapper.ToFullMdmApiObjectIdentifier(
                    Welletec.Polynom.Engine.Common.Identificable.CoreObjectIdentifier.Create(this.WrapperEventRecord.LoggedTypeId, this.WrapperEventRecord.LoggedObjectId));
            }
        }
    }
}
