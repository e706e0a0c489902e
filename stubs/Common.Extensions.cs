// A stand-in for the engine, written from this project's calls: namespace Welletec.Polynom.Common.Extensions.

namespace Welletec.Polynom.Common.Extensions
{
    public static class DoubleExtensions
    {
        // Equal up to rounding: the difference is within a relative 1e-9 (or 1e-12 near zero).
        public static bool AreAboutEqual(this double value, double other)
        {
            if (value.Equals(other))
            {
                return true;
            }
            var difference = Math.Abs(value - other);
            return difference <= 1e-12 || difference <= 1e-9 * Math.Max(Math.Abs(value), Math.Abs(other));
        }
    }
}
