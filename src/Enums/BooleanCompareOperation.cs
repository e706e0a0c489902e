/*
 * Boolean comparison operations; the binary literals give NullValue 256 and AnyValue 257.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum BooleanCompareOperation : int
{
    None = 0b_0000_0000_0000,
    Equal = 0b_0000_0000_0001,
    NotEqual = 0b_0000_0000_0010,
    NullValue = 0b1_0000_0000,
    AnyValue = 0b1_0000_0001
}
