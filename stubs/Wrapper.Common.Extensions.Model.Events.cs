// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Events.


namespace Welletec.Polynom.Wrapper.Common.Extensions.Model.Events
{
    public class PropertyEvent : Welletec.Polynom.Common.Subscriptions.Event
    {
        public PropertyEvent(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    public class PropertyChangedEvent : PropertyEvent
    {
        public PropertyChangedEvent(string propertyName) : base(propertyName) { }
    }

    public class NeedCalculateEvent : Welletec.Polynom.Common.Subscriptions.Event { }

    public class AsyncOperationItemProcessedEvent : Welletec.Polynom.Common.Subscriptions.Event { }
}
