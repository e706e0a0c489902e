// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Tools.Config.

namespace Welletec.Polynom.Tools.Config
{
    public class ConnectionDto { }
}
