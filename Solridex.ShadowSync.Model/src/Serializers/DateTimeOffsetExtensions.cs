/*
 * Formats DateTimeOffset values as Atom-style date strings using the invariant culture, so output
 * never depends on the machine's locale. The precision overload either hands off to the default
 * formatting or forces a date-only string.
 */
using System;

namespace Solridex.ShadowSync.Model.Serializers;
public static class DateTimeOffsetExtensions
{
    public static string ToAtomDateString(this DateTimeOffset dateTime)
    {
        // A zero offset with a time of exactly 00:00:00 yields only year-month-day. Any other
        // zero-offset time gets a trailing "Z".
        if (dateTime.Offset == TimeSpan.Zero)
        {
            if (dateTime.TimeOfDay == TimeSpan.Zero)
            {
                return dateTime.ToUniversalTime().ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            }

            return dateTime.ToUniversalTime().ToString(@"yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture);
        }

        // A non-zero offset keeps the local clock time and appends the offset, such as "+02:00".
        return dateTime.ToString("yyyy-MM-ddTHH:mm:sszzz", System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string ToAtomDateString(this DateTimeOffset dateTime, AtomDatePrecision precision)
    {
        switch (precision)
        {
            case AtomDatePrecision.Default:
                return ToAtomDateString(dateTime);

            case AtomDatePrecision.Day:
                // Day precision drops the time and ignores the offset, so the date printed is the
                // local date of the value as given.
                return dateTime.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

            default:
                // Any enum value beyond the two defined ones, such as a cast integer, throws here.
                throw new InvalidOperationException("Invalid AtomDatePrecision: " + precision);
        }
    }

    public enum AtomDatePrecision
    {
        Default,
        Day
    }
}
