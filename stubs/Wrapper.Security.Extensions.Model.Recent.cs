// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent.

namespace Welletec.Polynom.Wrapper.Security.Extensions.Model.Recent
{
    public interface IAbleToBeRecent { }
}
