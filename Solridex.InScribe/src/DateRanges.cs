/*
 * Checks nullable dates against a fixed span of accepted dates.
 */
using System;

namespace Solridex.InScribe;
public static class DateRanges
{
    public static readonly DateTime MaximumDate = new(3000, 12, 31);

    public static readonly DateTime MinimumDate = new(1800, 1, 1);

    public static bool IsValidDateRange(DateTime? datetime)
    {
        // Null fails and both bounds are inclusive, but the maximum is midnight at the start of
        // its last day, so later times that day fail.
        return datetime is not null && datetime <= MaximumDate && datetime >= MinimumDate;
    }
}
