/*
 * Flags naming color channels to ignore: red 1, green 2, blue 4, alpha 8.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

[Flags]
public enum ColorCompareOptions
{
    None = 0,
    IgnoreRed = 1,
    IgnoreGreen = 2,
    IgnoreBlue = 4,
    IgnoreAlpha = 8
}
