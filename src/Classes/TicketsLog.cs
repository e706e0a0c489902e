/*
 * Wraps a tickets-log model object from the Tickets wrapper layer as an ITicketsLog API object.
 * The constructor stores the wrapped object and factory, subscribes synchronously to the wrapped
 * object, and sets the identifier. Owner and the completed ticket records are turned into API
 * objects through the factory, and write access is read straight from the wrapped object.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Engine.Common.Interfaces;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    /// <summary>
    /// Обертка для ITicketsLog.
    /// </summary>
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    internal class TicketsLog : ApiObject, ITicketsLog
    {
        /// <summary>
        /// Converts wrapped model objects into API objects for Owner and CompletedTicketRecords.
        /// </summary>
        private readonly IFullMdmFactory _factory;

        /// <summary>
        /// Инициализирует экземпляр TicketsLog.
        /// </summary>
        public TicketsLog(Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs.ITicketsLog wrapperTicketsLog, IFullMdmFactory factory, 
            IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper) : 
            base(subscriptionsManager, objectIdMapper, registry)
        {
            // Assigned first because the subscription and the identifier below both read it.
            WrapperTicketsLog = wrapperTicketsLog;
            _factory = factory;
            // Subscribes at Normal priority in Synchronous mode.
            MainPropertySubscriber.SubscribeTo(WrapperTicketsLog, new SubscriptionInfo(SubscriptionPriority.Normal),
                SubscriptionMode.Synchronous);
            // If the class name does not parse as an ObjectType member, this constructor does not
            // assign Identifier.
            if (Enum.TryParse<ObjectType>(nameof(TicketsLog), out var ot))
                Identifier = new ApiObjectIdentifier(ot, WrapperTicketsLog.ObjectId);
        }
        #region Properties

        /// <summary>
        /// Владелец журнала обращений.
        /// </summary>
        [MetaMemberType(MemberTypes.Role)]
        public IApiObject Owner => _factory.Create(WrapperTicketsLog.Owner) as IApiObject;

        /// <summary>
        /// Built by the ??= on the first read of CompletedTicketRecords and reused afterwards, so
        /// every read returns the same member's Collection.
        /// </summary>
        private ICollectionWrappingMember<ITicketsLogRecord> _completedTicketRecordsMember = null!;

        /// <summary>
        /// Журнал обращений.
        /// </summary>
        public IModelCollection<ITicketsLogRecord> CompletedTicketRecords => 
            (_completedTicketRecordsMember ??= _factory.CreateCollectionMember<Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs.ITicketsLogRecord, ITicketsLogRecord>(
                WrapperTicketsLog.CompletedTicketRecords, this, 
                nameof(CompletedTicketRecords))).Collection;

        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        public Welletec.Polynom.Wrapper.Tickets.Extensions.Model.TicketsLogs.ITicketsLog WrapperTicketsLog { get; }
        #endregion
        #region STORAGE
        /// <summary>
        /// Можно ли записывать данные пользователю в объект.
        /// Обычно применяется в случае, когда объект находится в состоянии Freeze или открыт в режиме ReadOnly.
        /// </summary>
        public override bool WrapperWriteAccess => WrapperTicketsLog.WriteAccess;

        #endregion
    }
}
