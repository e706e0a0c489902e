/*
 * Byte-backed real-number property modes, Simple through NumberInRange, numbered 0 to 3.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum DoublePropertyMode : byte
{
    Simple = 0,
    Range = 1,
    Tolerance = 2,
    NumberInRange = 3
}
