/*
 * Flags enum that defines no option bits besides None.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

[Flags]
public enum BinaryCompareOptions
{
    None = 0
}
