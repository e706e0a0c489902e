/*
 * Three color application choices; the default value, zero, is Always.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum ApplyColor
{
    Always = 0,
    Never = 1,
    OnRequest = 2
}
