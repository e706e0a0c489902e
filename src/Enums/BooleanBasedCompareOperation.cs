/*
 * Boolean-based comparison operations written in binary; NullValue is 256, AnyValue 257.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum BooleanBasedCompareOperation : int
{
    None = 0b_0000_0000_0000,
    Equal = 0b_0000_0000_0001,
    NotEqual = 0b_0000_0000_0010,
    NullValue = 0b1_0000_0000,
    AnyValue = 0b1_0000_0001
}
