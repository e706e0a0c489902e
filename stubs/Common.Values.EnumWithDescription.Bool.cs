// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Values.EnumWithDescription.Bool.

namespace Welletec.Polynom.Common.Values.EnumWithDescription.Bool
{
    public interface IEnumBoolItem : IEnumWithDescriptionItem
    {
        bool Value { get; }
    }

    public interface IEnumBoolValue : IEnumWithDescriptionValue { }
}
