// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications.

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications
{
    public interface IMailNotificationSystem { }
    public interface INotificationSystem { }
}
