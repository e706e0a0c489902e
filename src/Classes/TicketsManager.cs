/*
 * Wraps the inner tickets manager as an API object that lists tickets, creates them and builds
 * tables and logs from them. Six ticket collections are each wrapped lazily into a cached
 * collection member on first read, while ConceptAppointer and Numerator are re-wrapped by the
 * factory on every read. The six table methods share CreateTicketsTableAsync, which hands the
 * registry's async-operation factory a delegate, so the inner collection is only read when that
 * delegate is invoked. GetTicketsLog resolves an API object back to its inner classification item
 * through the registry before asking the inner manager.
 */
using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;
using Welletec.Polynom.Wrapper.FullMdm.Enums;
using Welletec.Polynom.Wrapper.FullMdm.Extensions;
using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
using Welletec.Polynom.Wrapper.Properties.Extensions.Model.Catalogization;
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Classes
{
    [GenerationOptions(GenerationOptions.ShouldBeGenerated)]
    class TicketsManager : ApiObject, ITicketsManager
    {
        private readonly IFullMdmFactory _factory;
        /// <summary>
        /// Each of these six fields caches the wrapping member for one ticket collection and stays
        /// null until its property is first read.
        /// </summary>
        private ICollectionWrappingMember<ITicket> _allTicketsMember;
        private ICollectionWrappingMember<ITicket> _myInactiveTicketsMember;
        private ICollectionWrappingMember<ITicket> _myOutgoingTicketsMember;
        private ICollectionWrappingMember<ITicket> _myFinishedTicketsMember;
        private ICollectionWrappingMember<ITicket> _myIncomingTicketsMember;
        private ICollectionWrappingMember<ITicket> _myProcessedTicketsMember;

        public TicketsManager(Tickets.Extensions.Model.ITicketsManager wrapperTicketsManager, IFullMdmFactory factory, IFullMdmRegistry registry, ISubscriptionsManager subscriptionsManager, IObjectIdMapper objectIdMapper)
            :
            base(subscriptionsManager, objectIdMapper, registry)
        {
            WrapperTicketsManager = wrapperTicketsManager;
            _factory = factory;

            // Подписываемся на изменения интерфейсного объекта, чтобы прокидывать события подписчикам вертки
            MainPropertySubscriber.SubscribeTo(WrapperTicketsManager, new SubscriptionInfo(SubscriptionPriority.VeryHigh), SubscriptionMode.SuspendExecution);

            // The identifier is only assigned when this name parses as an ObjectType member;
            // otherwise this constructor leaves it untouched.
            if (Enum.TryParse("TicketsManager", out ObjectType objectType))
            {
                Identifier =
                    new ApiObjectIdentifier(
                        objectType,
                        wrapperTicketsManager.ObjectId);
            }
        }

        public IModelCollection<ITicket> AllTickets
        {
            get
            {
                // The ??= builds the member once from the inner AllTickets collection with this
                // manager as owner; the other five ticket properties follow the same pattern with
                // their own field and name.
                return (_allTicketsMember ??= _factory.CreateCollectionMember<Tickets.Extensions.Model.ITicket, ITicket>(WrapperTicketsManager.AllTickets, this, "AllTickets")).Collection;
            }
        }

        public IModelCollection<ITicket> MyInactiveTickets
        {
            get
            {
                return (_myInactiveTicketsMember ??= _factory.CreateCollectionMember<Tickets.Extensions.Model.ITicket, ITicket>(WrapperTicketsManager.MyInactiveTickets, this, "MyInactiveTickets")).Collection;
            }
        }

        public IModelCollection<ITicket> MyOutgoingTickets
        {
            get
            {
                return (_myOutgoingTicketsMember ??= _factory.CreateCollectionMember<Tickets.Extensions.Model.ITicket, ITicket>(WrapperTicketsManager.MyOutgoingTickets, this, "MyOutgoingTickets")).Collection;
            }
        }

        public IModelCollection<ITicket> MyFinishedTickets
        {
            get
            {
                return (_myFinishedTicketsMember ??= _factory.CreateCollectionMember<Tickets.Extensions.Model.ITicket, ITicket>(WrapperTicketsManager.MyFinishedTickets, this, "MyFinishedTickets")).Collection;
            }
        }

        public IModelCollection<ITicket> MyIncomingTickets
        {
            get
            {
                return (_myIncomingTicketsMember ??= _factory.CreateCollectionMember<Tickets.Extensions.Model.ITicket, ITicket>(WrapperTicketsManager.MyIncomingTickets, this, "MyIncomingTickets")).Collection;
            }
        }

        public IModelCollection<ITicket> MyProcessedTickets
        {
            get
            {
                return (_myProcessedTicketsMember ??= _factory.CreateCollectionMember<Tickets.Extensions.Model.ITicket, ITicket>(WrapperTicketsManager.MyProcessedTickets, this, "MyProcessedTickets")).Collection;
            }
        }

        [MetaMemberType(MemberTypes.Role)]
        public ITicketConceptAppointer ConceptAppointer
        {
            get
            {
                // A new wrapper is made on each read, and CreateTicketsTableAsync goes through it
                // to reach the inner concept appointer.
                return _factory.Create(WrapperTicketsManager.ConceptAppointer) as ITicketConceptAppointer;
            }
        }

        [MetaMemberType(MemberTypes.Role)]
        public INumerator Numerator
        {
            get
            {
                return _factory.Create(WrapperTicketsManager.Numerator) as INumerator;
            }
        }

        public Tickets.Extensions.Model.ITicketsManager WrapperTicketsManager { get; }

        #region INumeratorOwner
        /// <summary>
        /// Returns the inner manager itself, viewed as the numerator owner.
        /// </summary>
        public Welletec.Polynom.Wrapper.Common.Extensions.Model.Numerators.INumeratorOwner WrapperNumeratorOwner
        {
            get { return WrapperTicketsManager; }
        }
        #endregion

        public override ObjectStorageType WrapperStorageType
        {
            get { return EnumConverter.ToObjectStorageType(((IStoreable)WrapperTicketsManager).StorageType); }
        }

        public override bool WrapperWriteAccess
        {
            get { return ((IStoreable)WrapperTicketsManager).WriteAccess; }
        }

        public ITicketStructureItemContextStorage GetAccountableUsersSettingsFor(IStructureItem structureItem)
        {
            // A null structureItem is passed on as null to the inner manager rather than rejected
            // here.
            var structureItemContextStorage = WrapperTicketsManager.GetAccountableUsersSettingsFor(
                structureItem?.WrapperStructureItem);

            return _factory.Create(structureItemContextStorage) as ITicketStructureItemContextStorage;
        }

        [MetaOperationOptions(OperationOptions.Unsafe)]
        public ITicket CreateTicket(string structureItemLocation)
        {
            // The location string goes to the inner manager unchanged; the new inner ticket is
            // then wrapped by the factory.
            var ticketsTicket = WrapperTicketsManager.CreateTicket(structureItemLocation);

            return _factory.Create(ticketsTicket) as ITicket;
        }

        public override bool WrapperIsAlive()
        {
            // The ?. and == true make a null inner manager report false; an inner object that does
            // not implement IAbleToDie makes the explicit cast throw.
            return ((IAbleToDie)WrapperTicketsManager)?.IsAlive == true;
        }

        public override void WrapperSignAllDerived()
        {
            base.WrapperSignAllDerived();

            ((IModelObject)WrapperTicketsManager)?.SignAllDerived();
        }

        public IAsyncOperation<ITable> CreateAllTicketsTableAsync()
        {
            // The lambda defers reading the inner collection until the table operation invokes it;
            // the five methods below work the same way with their own collection.
            return CreateTicketsTableAsync(() => WrapperTicketsManager.AllTickets);
        }

        public IAsyncOperation<ITable> CreateMyInactiveTicketsTableAsync()
        {
            return CreateTicketsTableAsync(() => WrapperTicketsManager.MyInactiveTickets);
        }

        public IAsyncOperation<ITable> CreateMyOutgoingTicketsTableAsync()
        {
            return CreateTicketsTableAsync(() => WrapperTicketsManager.MyOutgoingTickets);
        }

        public IAsyncOperation<ITable> CreateMyFinishedTicketsTableAsync()
        {
            return CreateTicketsTableAsync(() => WrapperTicketsManager.MyFinishedTickets);
        }

        public IAsyncOperation<ITable> CreateMyIncomingTicketsTableAsync()
        {
            return CreateTicketsTableAsync(() => WrapperTicketsManager.MyIncomingTickets);
        }

        public IAsyncOperation<ITable> CreateMyProcessedTicketsTableAsync()
        {
            return CreateTicketsTableAsync(() => WrapperTicketsManager.MyProcessedTickets);
        }

        private IAsyncOperation<ITable> CreateTicketsTableAsync(Func<IModelCollection<IModelObject>> items)
        {
            // ConceptAppointer must resolve to a wrapper here, since its WrapperConceptAppointer
            // is dereferenced to build the table.
            return Registry.AsyncOperationRegistry.CreateTableAsyncOperation(ConceptAppointer.WrapperConceptAppointer, items);
        }

        public ITicketsLog GetTicketsLog(IApiObject sourceObject)
        {
            // The registry maps the API identifier back to the inner model object; if that object
            // is not an IClassificationItem, the as cast passes null on to the inner manager.
            var classificationItem = Registry.GetModelObject(sourceObject.Identifier) as IClassificationItem;

            var ticketsLog = WrapperTicketsManager.GetTicketsLog(classificationItem);
            // The log is wrapped through the registry's factory, not through the _factory field
            // used elsewhere in this class.
            return Registry.Factory.CreateTicketsLog(ticketsLog);
        }
    }
}
