// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Core.Entity.Subscriptions.

using Welletec.Polynom.Common.Subscriptions;

namespace Welletec.Polynom.Engine.Core.Entity.Subscriptions
{
    public class RightChangedEvent : Event { }
}
