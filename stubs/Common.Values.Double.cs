// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Values.Double.

namespace Welletec.Polynom.Common.Values.Double
{
    public enum DoubleValueKind { Simple, Range, Tolerance, NumberInRange }
}
