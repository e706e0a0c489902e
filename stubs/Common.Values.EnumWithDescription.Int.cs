// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Values.EnumWithDescription.Int.

namespace Welletec.Polynom.Common.Values.EnumWithDescription.Int
{
    public interface IEnumIntItem : IEnumWithDescriptionItem
    {
        int Value { get; }
    }
}
