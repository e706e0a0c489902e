/*
 * Base for asynchronous operations whose progress is counted by the items they subscribe to.
 * Execute first collects the distinct items from the subclass and subscribes to each, then runs
 * the subclass work. Every processed event removes its item from the pending list, and Current is
 * recalculated as Max minus what remains. An abort ends the work quietly, and the handler is
 * always detached afterwards.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Operations
{
    using Welletec.Polynom.Common.Subscriptions;
    using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
    using Welletec.Polynom.Wrapper.FullMdm.Enums;
    using Welletec.Polynom.Wrapper.FullMdm.Extensions.Manual;
    using Welletec.Polynom.Wrapper.FullMdm.Interfaces;
    using Welletec.Polynom.Wrapper.FullMdm.Operations.Exceptions;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class AsyncOperationWithProcessingItems<T> : AsyncOperation<T>
        where T : class, IApiObject

    {
        /// <summary>
        /// Pending items; null until InitOperation runs, so events must not be handled before it.
        /// </summary>
        private IList<IPublisher> _itemsToProcess;
        private Subscriber _itemsSubscriber;

        public AsyncOperationWithProcessingItems(ObjectType objectType,
                                                 ISubscriptionsManager subscriptionsManager,
                                                 IObjectIdMapper objectIdMapper,
                                                 IFullMdmRegistry registry)
            : base(
                   objectType,
                   subscriptionsManager,
                   objectIdMapper,
                   registry)
        { }

        protected abstract IList<IPublisher> GetItemsToProcess();

        protected void OnEventProcessing(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, Event anEvent)
        {
            if (!(anEvent is AsyncOperationItemProcessedEvent))
            {
                return;
            }

            // A repeated event for the same item removes nothing and leaves Current unchanged.
            _ = _itemsToProcess.Remove(publisher);

            if (Aborted)
            {
                // The abort surfaces as OperationAbortedException thrown from within event
                // processing.
                throw new OperationAbortedException();
            }

            // Example: Max 10 and three items processed leaves 7 pending, so Current is 3.
            Current = Max - _itemsToProcess.Count;
        }

        protected void InitOperation()
        {
            // Distinct uses the publishers' default equality, so repeats from GetItemsToProcess
            // are subscribed once.
            _itemsToProcess = GetItemsToProcess().Distinct().ToList();
            _itemsSubscriber = new Subscriber(SubscriptionsManager) { EventProcessing = OnEventProcessing };

            foreach (IPublisher item in _itemsToProcess)
            {
                _itemsSubscriber.SubscribeTo(item);
                OnSubscribeToChanged(item);
            }

            // Max is set once, after every item is subscribed.
            Max = _itemsToProcess.Count;
        }

        public override void Execute()
        {
            // Runs outside the try, so if it throws, the finally block does not run.
            InitOperation();

            try
            {
                // Only an OperationAbortedException from here is caught and swallowed; other
                // exceptions propagate after the finally block.
                ExecuteOverride();
            }
            catch (OperationAbortedException)
            {
            }
            finally
            {
                // Once the work ends, later events of the items are no longer this operation's.
                _itemsSubscriber.EventProcessing = null;
                OnUnsubscribeEventsChanged();
            }
        }

        protected abstract void ExecuteOverride();

        protected void AfterExecuteOverride()
        {
        }
    }
}
