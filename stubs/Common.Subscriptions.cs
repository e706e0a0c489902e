// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Subscriptions.

namespace Welletec.Polynom.Common.Subscriptions
{
    public class Attributes { }
    public class Event { }
    public interface IPublisher { }
    public interface ISubscriber { }
    public interface ISubscriptionMember { }
    public interface ISubscriptionsManager { }
    public class SubscriberExtensions { }
    public class SubscriptionInfo { }
    public enum SubscriptionMode { AliveOnly, Auto, Default, ExactlyThis, Filtered, Forced, Hard, Ignoring, Instantly, MainBusinessLogick, ManualOrAsyncSend, Named, None, Normal, ObjectDeleted, Once, OnlyForCurrentObject, OnlyNotificators, Ownership, Priority, ReceiveUpdateNotifications, Reloadable, Sequential, Simple, SuspendExecution, Synchronous }
    public enum SubscriptionPriority { AboveNormal, AfterEverything, AfterHighest, AfterImmediately, Api, BuiltIn, Core, Custom4, Default, EventInitiator, EventWithOutgoingData, External, ExternalObject, Handler, High, Highest, IdentifierHolder, Last, Least, Level4, Low, Lowest, MainProperty, Maximum, Medium, MetaInformation, Normal, Notificator, Standard, UI, Value, VeryHigh, Wrapper, WrapperGenericObject }
}
