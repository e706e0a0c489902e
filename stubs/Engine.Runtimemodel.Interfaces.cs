// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Runtimemodel.Interfaces.

namespace Welletec.Polynom.Engine.Runtimemodel.Interfaces
{
    public interface IRunTimeModelManager { }
}
