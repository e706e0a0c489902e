/*
 * Flags enum with the single Nearest bit; None leaves it off.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

[Flags]
public enum IntegerCompareOptions
{
    None = 0,
    Nearest = 1
}
