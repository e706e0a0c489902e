/*
 * Three applicability levels numbered 0 to 2; the default value is Forbidden.
 */
namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

public enum Applicability
{
    Forbidden = 0,
    PartiallyAllowed = 1,
    Allowed = 2
}
