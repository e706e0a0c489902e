// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.

using Welletec.Polynom.Engine.Runtimemodel.Entity;
using Welletec.Polynom.Engine.Runtimemodel.Interfaces;

namespace Welletec.Polynom.Engine
{
    public static class DatabaseServiceFactory
    {
        // The full model is every runtime class known to the process; a given model is used as is.
        public static IRunTimeModelManager CreateFullModelManager(IRunTimeModelManager model)
            => model ?? RunTimeModelManager.Full;
    }
}
