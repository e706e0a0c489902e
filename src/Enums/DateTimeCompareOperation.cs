/*
 * Date and time comparison operations. Besides equality, the ordered comparisons Less through
 * GreaterOrEqual take 3 to 6, and NullValue and AnyValue take 256 and 257.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum DateTimeCompareOperation : int
{
    None = 0b_0000_0000_0000,
    Equal = 0b_0000_0000_0001,
    NotEqual = 0b_0000_0000_0010,
    Less = 0b_0000_0000_0011,
    LessOrEqual = 0b_0000_0000_0100,
    Greater = 0b_0000_0000_0101,
    GreaterOrEqual = 0b_0000_0000_0110,
    NullValue = 0b1_0000_0000,
    AnyValue = 0b1_0000_0001
}
