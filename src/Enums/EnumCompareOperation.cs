/*
 * Enum comparison operations: equality and containment take 1 to 6, and NullValue and AnyValue
 * take 256 and 257. Iso13399 has the literal value 13399, far above both groups.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum EnumCompareOperation : int
{
    None = 0b_0000_0000_0000,
    Equal = 0b_0000_0000_0001,
    NotEqual = 0b_0000_0000_0010,
    Contains = 0b_0000_0000_0011,
    NotContains = 0b_0000_0000_0100,
    IsContained = 0b_0000_0000_0101,
    IsNotContained = 0b_0000_0000_0110,
    Iso13399 = 13399,
    NullValue = 0b1_0000_0000,
    AnyValue = 0b1_0000_0001
}
