// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Engine.Concurrency.Interfaces.

namespace Welletec.Polynom.Engine.Concurrency.Interfaces
{
    public interface IConcurrencyManager
    {
        bool IsExclusiveMode { get; }
        object ExternalData { get; set; }
    }
}
