/*
 * Flags enum with the single CaseSensitive bit; None leaves it off.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

[Flags]
public enum EnumStringCompareOptions
{
    None = 0,
    CaseSensitive = 1
}
