/*
 * Flags enum with the single CaseSensitive bit; None leaves it off.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

[Flags]
public enum EnumCompareOptions
{
    None = 0,
    CaseSensitive = 1
}
