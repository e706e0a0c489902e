// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Subscriptions.

namespace Welletec.Polynom.Common.Subscriptions
{
    public class Event { }

    public class PropertyChangedEvent : Event
    {
        public PropertyChangedEvent(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    public interface ISubscriptionMember
    {
        ISubscriptionsManager SubscriptionsManager { get; }
    }

    public interface IPublisher : ISubscriptionMember { }

    public interface ISubscriber
    {
        void SubscribeTo(IPublisher publisher, SubscriptionInfo subscriptionInfo = null, SubscriptionMode mode = SubscriptionMode.Default);
    }

    public interface ISubscriptionsManager
    {
        void Subscribe(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo subscriptionInfo, SubscriptionMode mode);
        void EmitEvent(IPublisher publisher, Event anEvent);
    }

    public class SubscriptionInfo
    {
        public SubscriptionInfo() : this(SubscriptionPriority.Default) { }
        public SubscriptionInfo(SubscriptionPriority priority) { Priority = priority; }
        public SubscriptionPriority Priority { get; }
    }

    // Receives what the subscriptions manager emits to it and hands it to EventProcessing.
    public class Subscriber : ISubscriber
    {
        public Subscriber(ISubscriptionsManager subscriptionsManager) { SubscriptionsManager = subscriptionsManager; }
        public ISubscriptionsManager SubscriptionsManager { get; }
        public Action<IPublisher, ISubscriber, SubscriptionInfo, Event> EventProcessing { get; set; }

        public void SubscribeTo(IPublisher publisher, SubscriptionInfo subscriptionInfo = null, SubscriptionMode mode = SubscriptionMode.Default)
        {
            if (publisher == null)
            {
                throw new ArgumentNullException(nameof(publisher));
            }
            SubscriptionsManager.Subscribe(publisher, this, subscriptionInfo ?? new SubscriptionInfo(), mode);
        }

        internal void Receive(IPublisher publisher, SubscriptionInfo info, Event anEvent)
        {
            EventProcessing?.Invoke(publisher, this, info, anEvent);
        }
    }

    public static class SubscriberExtensions
    {
        public static void SubscribeTo(this ISubscriber subscriber, IPublisher publisher, SubscriptionInfo subscriptionInfo = null, SubscriptionMode mode = SubscriptionMode.Default)
            => subscriber.SubscribeTo(publisher, subscriptionInfo, mode);
    }

    // Keeps the subscriptions in memory and emits each event to the publisher's subscribers,
    // higher priority first, in subscription order within a priority.
    public class SubscriptionsManager : ISubscriptionsManager
    {
        private sealed class Subscription
        {
            public ISubscriber Subscriber;
            public SubscriptionInfo Info;
            public SubscriptionMode Mode;
            public long Order;
        }

        private readonly object _sync = new object();
        private readonly Dictionary<IPublisher, List<Subscription>> _subscriptions = new Dictionary<IPublisher, List<Subscription>>(ReferenceEqualityComparer.Instance);
        private long _order;

        public void Subscribe(IPublisher publisher, ISubscriber subscriber, SubscriptionInfo subscriptionInfo, SubscriptionMode mode)
        {
            lock (_sync)
            {
                if (!_subscriptions.TryGetValue(publisher, out var list))
                {
                    list = new List<Subscription>();
                    _subscriptions.Add(publisher, list);
                }
                var existing = list.Find(s => ReferenceEquals(s.Subscriber, subscriber));
                if (existing != null)
                {
                    existing.Info = subscriptionInfo;
                    existing.Mode = mode;
                    return;
                }
                list.Add(new Subscription { Subscriber = subscriber, Info = subscriptionInfo, Mode = mode, Order = _order++ });
            }
        }

        public void EmitEvent(IPublisher publisher, Event anEvent)
        {
            Subscription[] targets;
            lock (_sync)
            {
                if (publisher == null || !_subscriptions.TryGetValue(publisher, out var list))
                {
                    return;
                }
                targets = list.OrderByDescending(s => (int)s.Info.Priority).ThenBy(s => s.Order).ToArray();
                foreach (var once in targets.Where(s => s.Mode == SubscriptionMode.Once))
                {
                    list.Remove(once);
                }
            }
            foreach (var subscription in targets)
            {
                if (subscription.Subscriber is Subscriber subscriber)
                {
                    subscriber.Receive(publisher, subscription.Info, anEvent);
                }
            }
        }
    }

    public enum SubscriptionMode { Default, AliveOnly, Auto, ExactlyThis, Filtered, Forced, Hard, Ignoring, Instantly, MainBusinessLogick, ManualOrAsyncSend, Named, None, Normal, ObjectDeleted, Once, OnlyForCurrentObject, OnlyNotificators, Ownership, Priority, ReceiveUpdateNotifications, Reloadable, Sequential, Simple, SuspendExecution, Synchronous }

    // Higher values are served first.
    public enum SubscriptionPriority
    {
        Last = 0, AfterEverything = 10, Least = 20, Lowest = 30, Low = 40, UI = 50, Notificator = 60,
        Default = 100, Normal = 110, Standard = 120, Medium = 130, Api = 140, Wrapper = 150, WrapperGenericObject = 160,
        External = 170, ExternalObject = 180, Handler = 190, EventWithOutgoingData = 200, Value = 210, MetaInformation = 220,
        MainProperty = 230, IdentifierHolder = 240, AboveNormal = 250, High = 300, VeryHigh = 310, Core = 320, BuiltIn = 330,
        Level4 = 340, Custom4 = 350, EventInitiator = 360, AfterImmediately = 370, AfterHighest = 380, Highest = 400, Maximum = 410
    }
}
