// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations.

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.ExternalAuthorizations
{
    public interface IBrokerConfiguration { }
    public interface IExternalAuthorization { }
    public interface IRabbitMqConfiguration { }
    public interface ISslConfiguration { }
}
