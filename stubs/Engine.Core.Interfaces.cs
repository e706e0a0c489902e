// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Core.Interfaces.

namespace Welletec.Polynom.Engine.Core.Interfaces
{
    public interface ICoreObjectManager { }
}
