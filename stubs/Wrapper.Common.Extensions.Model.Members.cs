// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Members.

using Welletec.Polynom.Common.Subscriptions;
using Welletec.Polynom.Wrapper.Common.Extensions.Model.Events;
using SubscriptionEvent = Welletec.Polynom.Common.Subscriptions.Event;

namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Members
{
    public interface IBaseCollectionWrappingMember<T>
    {
        IModelCollection<T> Collection { get; }
    }

    /// <summary>
    /// Turns the items of a data collection into model items through GetModelItem and keeps Collection in step
    /// with the data collection.
    /// </summary>
    public abstract class BaseCollectionWrappingMember<TSource, TResult> : IBaseCollectionWrappingMember<TResult>
    {
        private ModelCollection<TResult> _collection;

        protected BaseCollectionWrappingMember(IPublisher dataCollection, ISubscriptionsManager subscriptionsManager, object owner, string propertyName)
        {
            DataCollection = dataCollection;
            SubscriptionsManager = subscriptionsManager;
            Owner = owner;
            PropertyName = propertyName;
            if (dataCollection is ModelCollection<TSource> modelCollection)
            {
                modelCollection.Emitted += OnDataCollectionEvent;
            }
        }

        public IPublisher DataCollection { get; }

        public ISubscriptionsManager SubscriptionsManager { get; }

        public object Owner { get; }

        public string PropertyName { get; }

        public IModelCollection<TResult> Collection
        {
            get
            {
                if (_collection == null)
                {
                    _collection = new ModelCollection<TResult>(SubscriptionsManager);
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
            RecalculateCollectionOverride();
            var dataItems = DataCollection as IEnumerable<TSource> ?? Enumerable.Empty<TSource>();
            _collection.Assign(dataItems.Select(GetModelItem).ToList());
        }

        private void OnDataCollectionEvent(SubscriptionEvent anEvent)
        {
            if (_collection != null && anEvent is PropertyEvent)
            {
                RecalculateCollection();
            }
        }
    }

    /// <summary>
    /// Holds the publishers a member listens to and decides, through EventCondition, which of their events reach the handler.
    /// </summary>
    public class MemberEventHandler
    {
        private readonly Action<IPublisher, ISubscriber, SubscriptionInfo, SubscriptionEvent> _handler;
        private readonly List<IPublisher> _publishers = new List<IPublisher>();

        public MemberEventHandler(ISubscriptionsManager subscriptionsManager, SubscriptionInfo subscriptionInfo,
            Action<IPublisher, ISubscriber, SubscriptionInfo, SubscriptionEvent> handler)
        {
            SubscriptionsManager = subscriptionsManager;
            SubscriptionInfo = subscriptionInfo;
            _handler = handler;
            EventCondition = MemberEventCondition;
        }

        internal ISubscriptionsManager SubscriptionsManager { get; }

        internal SubscriptionInfo SubscriptionInfo { get; }

        internal SubscriptionMode SubscriptionMode { get; private set; }

        internal IReadOnlyList<IPublisher> Publishers => _publishers;

        public Func<IPublisher, ISubscriber, SubscriptionInfo, SubscriptionEvent, bool> EventCondition { get; set; }

        public void SetPublishers(IEnumerable<IPublisher> publishers, SubscriptionMode mode)
        {
            _publishers.Clear();
            _publishers.AddRange(publishers.Where(p => p != null));
            SubscriptionMode = mode;
        }

        /// <summary>
        /// The usual condition: the event comes from one of the publishers set here.
        /// </summary>
        public bool MemberEventCondition(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo info, SubscriptionEvent anEvent)
        {
            return publisher != null && _publishers.Contains(publisher);
        }

        /// <summary>
        /// Passes an event on to the handler when EventCondition lets it through.
        /// </summary>
        internal bool Receive(IPublisher publisher, ISubscriber subscriber, SubscriptionEvent anEvent)
        {
            if (EventCondition != null && !EventCondition(publisher, subscriber, SubscriptionInfo, anEvent))
            {
                return false;
            }
            _handler?.Invoke(publisher, subscriber, SubscriptionInfo, anEvent);
            return true;
        }
    }
}
