/*
 * Byte-backed intersection type: Or is 0 and the default, And is 1.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum IntersectionType : byte
{
    Or = 0,
    And = 1
}
