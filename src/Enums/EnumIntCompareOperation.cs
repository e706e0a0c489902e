/*
 * Enum-integer comparison operations numbered 1 to 10 in binary, covering equality, ordering and
 * containment. NullValue and AnyValue sit at 256 and 257. These are plain values, not combinable
 * flags.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum EnumIntCompareOperation : int
{
    None = 0b_0000_0000_0000,
    Equal = 0b_0000_0000_0001,
    NotEqual = 0b_0000_0000_0010,
    Less = 0b_0000_0000_0011,
    LessOrEqual = 0b_0000_0000_0100,
    Greater = 0b_0000_0000_0101,
    GreaterOrEqual = 0b_0000_0000_0110,
    Contains = 0b_0000_0000_0111,
    NotContains = 0b_0000_0000_1000,
    IsContained = 0b_0000_0000_1001,
    IsNotContained = 0b_0000_0000_1010,
    NullValue = 0b1_0000_0000,
    AnyValue = 0b1_0000_0001
}
