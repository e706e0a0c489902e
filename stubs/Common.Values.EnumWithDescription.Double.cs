// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Values.EnumWithDescription.Double.

namespace Welletec.Polynom.Common.Values.EnumWithDescription.Double
{
    public interface IEnumDoubleItem : IEnumWithDescriptionItem
    {
        double Value { get; }
    }

    public interface IEnumDoubleValue : IEnumWithDescriptionValue
    {
        new IEnumDoubleItem Item { get; }
    }
}
