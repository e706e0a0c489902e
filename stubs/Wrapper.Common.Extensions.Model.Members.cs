// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Members.

using Welletec.Polynom.Common.Subscriptions;
using SubscriptionEvent = Welletec.Polynom.Common.Subscriptions.Event;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Members
{
    public interface IBaseCollectionWrappingMember<T>
    {
        IModelCollection<T> Collection { get; }
    }

    // Turns the items of a data collection into model items through GetModelItem and keeps Collection in step
    // with the data collection.
    public abstract class BaseCollectionWrappingMember<TSource, TResult> : IBaseCollectionWrappingMember<TResult>
    {
        private readonly Subscriber _dataCollectionSubscriber;
        private ModelCollection<TResult> _collection;
        private List<TSource> _lastDataItems = new List<TSource>();
        private bool _recalculating;

        protected BaseCollectionWrappingMember(IPublisher dataCollection, ISubscriptionsManager subscriptionsManager, object owner, string propertyName)
        {
            DataCollection = dataCollection;
            SubscriptionsManager = subscriptionsManager;
            Owner = owner;
            PropertyName = propertyName;
            // The data collection emits through its own subscriptions manager, so the member listens there.
            var dataManager = dataCollection?.SubscriptionsManager ?? subscriptionsManager;
            _dataCollectionSubscriber = new Subscriber(dataManager) { EventProcessing = OnDataCollectionEvent };
            if (dataCollection != null && dataManager != null)
            {
                _dataCollectionSubscriber.SubscribeTo(dataCollection, new SubscriptionInfo(SubscriptionPriority.Wrapper));
            }
        }

        protected IPublisher DataCollection { get; }

        protected ISubscriptionsManager SubscriptionsManager { get; }

        protected object Owner { get; }

        protected string PropertyName { get; }

        // Built on first read; read again, it first takes in any change of the data items that was not published.
        public IModelCollection<TResult> Collection
        {
            get
            {
                if (_collection == null)
                {
                    _collection = new ModelCollection<TResult>(SubscriptionsManager);
                    RecalculateCollection();
                }
                else if (!_recalculating && !CurrentDataItems().SequenceEqual(_lastDataItems))
                {
                    RecalculateCollection();
                }
                return _collection;
            }
        }

        protected abstract TResult GetModelItem(TSource dataItem);

        protected virtual void RecalculateCollectionOverride()
        {
        }

        private void RecalculateCollection()
        {
            if (_recalculating)
            {
                return;
            }
            _recalculating = true;
            try
            {
                RecalculateCollectionOverride();
                _lastDataItems = CurrentDataItems();
                _collection.Assign(_lastDataItems.Select(GetModelItem).ToList());
            }
            finally
            {
                _recalculating = false;
            }
        }

        private List<TSource> CurrentDataItems() => (DataCollection as IEnumerable<TSource> ?? Enumerable.Empty<TSource>()).ToList();

        // A change of the data collection is taken into Collection at once, and the owner tells its
        // subscribers that the member's property changed.
        private void OnDataCollectionEvent(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, SubscriptionEvent anEvent)
        {
            if (_collection == null || _recalculating)
            {
                return;
            }
            RecalculateCollection();
            if (Owner is IPublisher ownerPublisher && PropertyName != null)
            {
                SubscriptionsManager?.EmitEvent(ownerPublisher, new Events.PropertyChangedEvent(PropertyName));
            }
        }
    }

    // Listens to the publishers it is given and passes on to the handler the events that EventCondition lets through.
    public class MemberEventHandler
    {
        private readonly Subscriber _subscriber;
        private readonly SubscriptionInfo _subscriptionInfo;
        private readonly Action<IPublisher, ISubscriber, SubscriptionInfo, SubscriptionEvent> _handler;
        private readonly List<IPublisher> _publishers = new List<IPublisher>();

        public MemberEventHandler(ISubscriptionsManager subscriptionsManager, SubscriptionInfo subscriptionInfo,
            Action<IPublisher, ISubscriber, SubscriptionInfo, SubscriptionEvent> handler)
        {
            _subscriptionInfo = subscriptionInfo ?? new SubscriptionInfo();
            _handler = handler;
            _subscriber = new Subscriber(subscriptionsManager) { EventProcessing = OnEvent };
            EventCondition = MemberEventCondition;
        }

        public Func<IPublisher, ISubscriber, SubscriptionInfo, SubscriptionEvent, bool> EventCondition { get; set; }

        public void SetPublishers(IEnumerable<IPublisher> publishers, SubscriptionMode mode)
        {
            _publishers.Clear();
            _publishers.AddRange((publishers ?? Enumerable.Empty<IPublisher>()).Where(p => p != null));
            if (_subscriber.SubscriptionsManager == null)
            {
                return;
            }
            foreach (var publisher in _publishers)
            {
                _subscriber.SubscribeTo(publisher, _subscriptionInfo, mode);
            }
        }

        // The usual condition: the event comes from one of the publishers set here.
        public bool MemberEventCondition(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, SubscriptionEvent anEvent)
        {
            return publisher != null && _publishers.Contains(publisher);
        }

        // Events of publishers that are no longer set here are dropped.
        private void OnEvent(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, SubscriptionEvent anEvent)
        {
            if (!_publishers.Contains(publisher))
            {
                return;
            }
            if (EventCondition == null || EventCondition(publisher, subscriber, info, anEvent))
            {
                _handler?.Invoke(publisher, subscriber, info, anEvent);
            }
        }
    }
}
