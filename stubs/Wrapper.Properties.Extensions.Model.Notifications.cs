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

    public class NotificationSystem : ModelObject, INotificationSystem
    {
        private NotificationTypes _notificationTypes = NotificationTypes.None;

        public NotificationSystem(CommonModelRegistry registry) : base(registry, "NotificationSystem")
        {
            MailNotificationSystem = new MailNotificationSystem(registry);
        }

        public NotificationTypes NotificationTypes { get => _notificationTypes; set { _notificationTypes = value; Changed(nameof(NotificationTypes)); } }
        public IMailNotificationSystem MailNotificationSystem { get; }
    }

    // The mail settings; nothing goes over the network: what would be sent is kept in Outbox.
    public class MailNotificationSystem : ModelObject, IMailNotificationSystem
    {
        private string _host;
        private int _port = 25;
        private MailAuthenticationMechanism _authenticationMechanism = MailAuthenticationMechanism.NoAuthentication;
        private string _login;
        private string _password;
        private MailSecureSocketOptions _secureSocketOptions = MailSecureSocketOptions.Auto;
        private string _from;
        private MailBodyEncoding _bodyEncoding = MailBodyEncoding.Utf8;
        private SslProtocols _sslProtocols = SslProtocols.None;

        public MailNotificationSystem(CommonModelRegistry registry) : base(registry, "MailNotificationSystem") { }

        public List<string> Outbox { get; } = new List<string>();

        public string Host { get => _host; set { _host = value; Changed(nameof(Host)); } }
        public int Port { get => _port; set { _port = value; Changed(nameof(Port)); } }
        public MailAuthenticationMechanism AuthenticationMechanism { get => _authenticationMechanism; set { _authenticationMechanism = value; Changed(nameof(AuthenticationMechanism)); } }
        public string Login { get => _login; set { _login = value; Changed(nameof(Login)); } }
        public string Password { get => _password; set { _password = value; Changed(nameof(Password)); } }
        public MailSecureSocketOptions SecureSocketOptions { get => _secureSocketOptions; set { _secureSocketOptions = value; Changed(nameof(SecureSocketOptions)); } }
        public string From { get => _from; set { _from = value; Changed(nameof(From)); } }
        public MailBodyEncoding BodyEncoding { get => _bodyEncoding; set { _bodyEncoding = value; Changed(nameof(BodyEncoding)); } }
        public SslProtocols SslProtocols { get => _sslProtocols; set { _sslProtocols = value; Changed(nameof(SslProtocols)); } }

        // Checks the settings a connection needs and keeps the test message that would go to the server.
        public void TestConnection()
        {
            if (string.IsNullOrWhiteSpace(Host))
            {
                throw new InvalidOperationException("The mail server host is not set.");
            }
            if (Port <= 0 || Port > 65535)
            {
                throw new InvalidOperationException($"The mail server port {Port} is out of range.");
            }
            if (AuthenticationMechanism != MailAuthenticationMechanism.NoAuthentication && string.IsNullOrEmpty(Login))
            {
                throw new AuthenticationException("The login for the mail server is not set.");
            }
            Outbox.Add($"TEST {Host}:{Port} FROM {From}");
        }
    }
}
