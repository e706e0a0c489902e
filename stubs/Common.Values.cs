// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Values.

namespace Welletec.Polynom.Common.Values
{
    public interface IAbstractValue
    {
        byte[] ToBytes();
    }

    public record class ValueHash(int Hash, Guid Signature);
}
