/*
 * Integer comparison operations written in decimal; 0x1_00 is 256 for NullValue and 0x1_01 is 257
 * for AnyValue, matching the binary-literal enums.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum IntegerCompareOperation : int
{
    None = 0,
    Equal = 1,
    NotEqual = 2,
    Less = 3,
    LessOrEqual = 4,
    Greater = 5,
    GreaterOrEqual = 6,
    Contains = 7,
    NotContains = 8,
    IsContained = 9,
    IsNotContained = 10,
    NullValue = 0x1_00,
    AnyValue = 0x1_01
}
