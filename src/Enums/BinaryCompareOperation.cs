/*
 * Binary comparison operations; NullValue and AnyValue sit at 256 and 257.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum BinaryCompareOperation
{
    None = 0,
    Equal = 1,
    NotEqual = 2,
    NullValue = 0x100,
    AnyValue = 0x101
}
