/*
 * Wraps an inner tickets-log record as a read-only API object. The Ticket and Log roles go through
 * the factory to their API wrappers, and the ticket name, number and completion date are read
 * straight from the inner record. Storage type, write access and liveness are taken from the inner
 * record through casts to IStoreable and IAbleToDie.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    class TicketsLogRecord : ApiObject, ITicketsLogRecord
    {
        /// <summary>
        /// Used by the Ticket and Log getters to wrap the inner objects; each read makes a new
        /// factory call.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        public TicketsLogRecord(Tickets.Extensions.Model.TicketsLogs.ITicketsLogRecord wrapperTicketsLogRecord, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            :
            base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperTicketsLogRecord = wrapperTicketsLogRecord;
            _factory = factory;

            // Подписываемся на изменения интерфейсного объекта, чтобы прокидывать события подписчикам вертки
            MainPropertySubscriber.SubscribeTo(WrapperTicketsLogRecord, new SubscriptionInfo(SubscriptionPriority.VeryHigh), SubscriptionMode.SuspendExecution);

            // The identifier is only assigned when this name parses as an ObjectType member.
            if (Enum.TryParse("TicketsLogRecord", out ObjectType objectType))
            {
                Identifier =
                    new ApiObjectIdentifier(
                        objectType,
                        wrapperTicketsLogRecord.ObjectId);
            }
        }

        [MetaMemberType(MemberTypes.Role)]
        public ITicket Ticket
        {
            get
            {
                // The as cast returns null if the factory result is not an ITicket.
                return _factory.Create(WrapperTicketsLogRecord.Ticket) as ITicket;
            }
        }

        [MetaMemberType(MemberTypes.Role)]
        public ITicketsLog Log
        {
            get
            {
                return _factory.Create(WrapperTicketsLogRecord.Log) as ITicketsLog;
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string TicketName
        {
            get
            {
                return WrapperTicketsLogRecord.TicketName;
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public string TicketNumber
        {
            get
            {
                return WrapperTicketsLogRecord.TicketNumber;
            }
        }

        [MetaMemberType(MemberTypes.Attribute)]
        public DateTime TicketDateOfCompletion
        {
            get
            {
                // Returned just as the inner record holds it, with no conversion of kind or time
                // zone.
                return WrapperTicketsLogRecord.TicketDateOfCompletion;
            }
        }

        public Tickets.Extensions.Model.TicketsLogs.ITicketsLogRecord WrapperTicketsLogRecord { get; }

        public override ObjectStorageType WrapperStorageType
        {
            // EnumConverter maps the inner record's storage type to the API ObjectStorageType.
            get { return EnumConverter.ToObjectStorageType(((IStoreable)WrapperTicketsLogRecord).StorageType); }
        }

        public override bool WrapperWriteAccess
        {
            get { return ((IStoreable)WrapperTicketsLogRecord).WriteAccess; }
        }

        public override bool WrapperIsAlive()
        {
            // The ?. covers a null inner record and == true turns the resulting null into false; a
            // record that does not implement IAbleToDie makes the explicit cast throw instead.
            return ((IAbleToDie)WrapperTicketsLogRecord)?.IsAlive == true;
        }

        public override void WrapperSignAllDerived()
        {
            // Base signing runs before the inner record is signed.
            base.WrapperSignAllDerived();

            ((IModelObject)WrapperTicketsLogRecord)?.SignAllDerived();
        }
    }
}
