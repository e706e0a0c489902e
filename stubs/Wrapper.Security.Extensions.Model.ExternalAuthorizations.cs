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
}
