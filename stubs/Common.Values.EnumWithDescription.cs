// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Values.EnumWithDescription.

namespace Welletec.Polynom.Common.Values.EnumWithDescription
{
    public interface IEnumWithDescriptionItem
    {
        string Description { get; }
    }

    public interface IEnumWithDescriptionValue
    {
        IEnumWithDescriptionItem Item { get; }
    }
}
