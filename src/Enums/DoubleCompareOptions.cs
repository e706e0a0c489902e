/*
 * Flags Nearest 1 and PartialEntry 2, combinable with bitwise OR.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

[Flags]
public enum DoubleCompareOptions
{
    None = 0,
    Nearest = 1,
    PartialEntry = 2
}
