/*
 * Extension methods on XmlReader that read an element's text and convert it to a URI, number,
 * date, time, enum or duration, returning null instead of throwing when the text does not parse.
 * The double, decimal and date conversions use the invariant culture with fixed patterns. The
 * bool, int, byte and seconds parses use the default overloads.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Solridex.InScribe.Extensions;

internal static class XmlExtensions
{
    /// <summary>
    /// Whole seconds followed by the offset written as a sign with hours and minutes. Text with
    /// fractional seconds does not match.
    /// </summary>
    public const string DateTimeOffsetFormatString = "yyyy-MM-dd'T'HH:mm:sszzz";

    /// <summary>
    /// Only absolute URIs are returned, and relative text gives null. Reading the element's content
    /// moves the reader past it, even when the result is null.
    /// </summary>
    public static Uri ReadElementContentAsUri(this XmlReader xmlReader)
    {
        return Uri.TryCreate(xmlReader.ReadElementContentAsString(), UriKind.Absolute, out var uri) ? uri : null;
    }
    public static Uri ReadContentAsUri(this XmlReader xmlReader)
    {
        return Uri.TryCreate(xmlReader.ReadContentAsString(), UriKind.Absolute, out var uri) ? uri : null;
    }
    public static bool? ReadElementContentAsNullableBoolean(this XmlReader xmlReader)
    {
        return bool.TryParse(xmlReader.ReadElementContentAsString(), out var result) ? result : (bool?)null;
    }
    public static int? ReadElementContentAsNullableInt32(this XmlReader xmlReader)
    {
        return int.TryParse(xmlReader.ReadElementContentAsString(), out var result) ? result : (int?)null;
    }
    public static double? ReadElementContentAsNullableDouble(this XmlReader xmlReader)
    {
        // Float allows a sign, an exponent and a decimal point. With AllowThousands, "1,234.5"
        // reads as 1234.5.
        return double.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var result) ? result : (double?)null;
    }
    public static decimal? ReadElementContentAsNullableDecimal(this XmlReader xmlReader)
    {
        return decimal.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ? result : (decimal?)null;
    }
    public static DateTime? ReadElementContentAsNullableDateTime(this XmlReader xmlReader)
    {
        // Expects a space between the date and the time and exactly seven fractional digits, not
        // the 'T' separator.
        return DateTime.TryParseExact(xmlReader.ReadElementContentAsString(), "yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) ? result : (DateTime?)null;
    }
    public static DateTime? ReadElementContentAsNullableDate(this XmlReader xmlReader)
    {
        return DateTime.TryParseExact(xmlReader.ReadElementContentAsString(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) ? result : (DateTime?)null;
    }
    public static DateTime? ReadElementContentAsNullableTime(this XmlReader xmlReader)
    {
        return DateTime.TryParseExact(xmlReader.ReadElementContentAsString(), "HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) ? result : (DateTime?)null;
    }
    public static DateTimeOffset? ReadElementContentAsNullableDateTimeOffset(this XmlReader xmlReader)
    {
        return DateTimeOffset.TryParseExact(xmlReader.ReadElementContentAsString(), DateTimeOffsetFormatString, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result) ? result : (DateTimeOffset?) null;
    }
    public static T? ReadElementContentAsNullableEnum<T>(this XmlReader xmlReader)
        where T : struct
    {
        // Struct types that are not enums give null without reading, which leaves the reader on
        // the element.
        if (!typeof(T).IsEnum)
            return null;
        // Member names match regardless of case, and numeric text also parses, even when no member
        // has that value.
        return Enum.TryParse(xmlReader.ReadElementContentAsString(), true, out T result) 
            ? result 
            : (T?)null;
    }

    public static byte? ReadElementContentAsNullableByte(this XmlReader xmlReader)
    {
        return byte.TryParse(xmlReader.ReadElementContentAsString(), out var result) ? result : (byte?)null;
    }

    public static TimeSpan? ReadElementContentAsNullableTimeSpan(this XmlReader xmlReader)
    {
        // The text is a whole number of seconds. For example, "90" gives one minute and thirty
        // seconds, while "1.5" gives null.
        return int.TryParse(xmlReader.ReadElementContentAsString(), out var result)
            ? TimeSpan.FromSeconds(result)
            : null;
    }
}
