/*
 * Compatibility direction: None 0, Forward 1, Backward 2.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum CompatibilityDirection
{
    None = 0,
    Forward = 1,
    Backward = 2
}
