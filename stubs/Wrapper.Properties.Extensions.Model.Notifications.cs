// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications.

using System.Security.Authentication;
using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Properties.Extensions.Model.Notifications
{
    public interface INotificationSystem : IModelObject
    {
        NotificationTypes NotificationTypes { get; set; }
        IMailNotificationSystem MailNotificationSystem { get; }
    }

    public interface IMailNotificationSystem : IModelObject
    {
        string Host { get; set; }
        int Port { get; set; }
        MailAuthenticationMechanism AuthenticationMechanism { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        MailSecureSocketOptions SecureSocketOptions { get; set; }
        string From { get; set; }
        MailBodyEncoding BodyEncoding { get; set; }
        SslProtocols SslProtocols { get; set; }
        void TestConnection();
    }
}
