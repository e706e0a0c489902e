// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.

using Welletec.Polynom.Wrapper.Common.Extensions.Model;

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations
{
    public interface IExternalAuthorization : IModelObject
    {
        bool Usage { get; set; }
        DateTime LastTimestamp { get; }
        bool SyncProcessState { get; }
        IBrokerConfiguration BrokerConfiguration { get; }
        string Url { get; set; }
    }

    public interface IBrokerConfiguration : IModelObject
    {
        string Host { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        int Port { get; set; }
        string QueueName { get; set; }
    }

    public interface IRabbitMqConfiguration : IBrokerConfiguration
    {
        string VirtualHost { get; set; }
        bool UseSsl { get; set; }
        ISslConfiguration SslConfiguration { get; }
        bool CheckConnection();
    }

    public interface ISslConfiguration : IModelObject
    {
        string CertificatePath { get; set; }
        string CertificatePassphrase { get; set; }
        string ServerName { get; set; }
        bool IgnoreRemoteCertificateChainErrors { get; set; }
    }

    // The one external-authorization setting of the security manager: whether it is used, its address and its broker.
    // The stand-in runs no synchronization, so the timestamp stays unset and no process runs.
    public class ExternalAuthorization : ModelObject, IExternalAuthorization
    {
        private bool _usage;
        private string _url;

        public ExternalAuthorization(CommonModelRegistry registry) : base(registry, "ExternalAuthorization")
        {
            BrokerConfiguration = new RabbitMqConfiguration(registry);
        }

        public bool Usage { get => _usage; set { _usage = value; Changed(nameof(Usage)); } }
        public DateTime LastTimestamp { get; }
        public bool SyncProcessState { get; }
        public IBrokerConfiguration BrokerConfiguration { get; }
        public string Url { get => _url; set { _url = value; Changed(nameof(Url)); } }
    }

    // The broker's connection settings, with those of its SSL connection.
    public class RabbitMqConfiguration : ModelObject, IRabbitMqConfiguration
    {
        private string _host;
        private string _login;
        private string _password;
        private int _port;
        private string _queueName;
        private string _virtualHost;
        private bool _useSsl;

        public RabbitMqConfiguration(CommonModelRegistry registry) : base(registry, "RabbitMqConfiguration")
        {
            SslConfiguration = new SslConfiguration(registry);
        }

        public string Host { get => _host; set { _host = value; Changed(nameof(Host)); } }
        public string Login { get => _login; set { _login = value; Changed(nameof(Login)); } }
        public string Password { get => _password; set { _password = value; Changed(nameof(Password)); } }
        public int Port { get => _port; set { _port = value; Changed(nameof(Port)); } }
        public string QueueName { get => _queueName; set { _queueName = value; Changed(nameof(QueueName)); } }
        public string VirtualHost { get => _virtualHost; set { _virtualHost = value; Changed(nameof(VirtualHost)); } }
        public bool UseSsl { get => _useSsl; set { _useSsl = value; Changed(nameof(UseSsl)); } }
        public ISslConfiguration SslConfiguration { get; }

        // The stand-in has no network, so no broker can be reached.
        public bool CheckConnection() => false;
    }

    public class SslConfiguration : ModelObject, ISslConfiguration
    {
        private string _certificatePath;
        private string _certificatePassphrase;
        private string _serverName;
        private bool _ignoreRemoteCertificateChainErrors;

        public SslConfiguration(CommonModelRegistry registry) : base(registry, "SslConfiguration") { }

        public string CertificatePath { get => _certificatePath; set { _certificatePath = value; Changed(nameof(CertificatePath)); } }
        public string CertificatePassphrase { get => _certificatePassphrase; set { _certificatePassphrase = value; Changed(nameof(CertificatePassphrase)); } }
        public string ServerName { get => _serverName; set { _serverName = value; Changed(nameof(ServerName)); } }
        public bool IgnoreRemoteCertificateChainErrors
        {
            get => _ignoreRemoteCertificateChainErrors;
            set { _ignoreRemoteCertificateChainErrors = value; Changed(nameof(IgnoreRemoteCertificateChainErrors)); }
        }
    }
}
