/*
 * Flags to ignore date parts: days 1, months 2, years 4.
 */
using System;

namespace Welletec.Polynom.Wrapper.FullMdm.Enums;

[Flags]
public enum DateTimeCompareOptions
{
    None = 0,
    IgnoreDays = 1,
    IgnoreMonths = 2,
    IgnoreYears = 4
}
