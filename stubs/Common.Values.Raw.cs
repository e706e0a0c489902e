// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Values.Raw.

namespace Welletec.Polynom.Common.Values.Raw
{
    public interface IRawValue
    {
        int Size { get; }
    }
}
