// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Values.EnumWithDescription.String.

namespace Welletec.Polynom.Common.Values.EnumWithDescription.String
{
    public interface IEnumStringItem : IEnumWithDescriptionItem
    {
        string Value { get; }
    }
}
