/*
 * Reads and writes RFC 3339 style timestamps and hh:mm clock times as XML element text. Parsing
 * turns the text into ASCII bytes and walks them with a single offset. ByteScanner.ScanInt32 reads
 * each number and moves the offset, and the code checks each separator by hand, throwing
 * InvalidOperationException on the first mismatch. The async DeserializeAsync methods wrap the
 * static parsers. The SerializeAsync methods write the formatted text and then close the element,
 * so they expect the element to be open already.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using System.Text;

namespace Solridex.Core.XmlSerializers
{

public class RFC3339Serializer : IXmlSerializer<DateTimeOffset?>, IXmlSerializer<TimeSpan?>
{
    async Task<DateTimeOffset?> IXmlSerializer<DateTimeOffset?>.DeserializeAsync(XmlReader xmlReader)
    {
        string str = xmlReader.ReadElementContentAsString();

        // The parse runs synchronously. Its result or exception is stored in the completion
        // source, so an exception surfaces when the returned task is awaited.
        TaskCompletionSource<DateTimeOffset?> source = new();

        try
        {
            source.SetResult(ParseDateTimeOffset(str));
        }
        catch (Exception ex)
        {
            source.SetException(ex);
        }

        return await source.Task;
    }

    public static DateTimeOffset? ParseDateTimeOffset(string? str)
    {
        // Missing or empty text means no value, not an error.
        if (string.IsNullOrEmpty(str)) return null;

        // Example: 2018-09-19T20:41:16Z

        // Convert to a byte array to avoid lots of string comparisons
        var bytes = Encoding.ASCII.GetBytes(str);

        var length = bytes.Length;
        // offset is the next unread byte. Separator reads check it against length before indexing.
        var offset = 0;

        // Read Year
        var year = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        // Read Separator
        if ((offset == length) || (bytes[offset++] != (byte)'-'))
            throw new InvalidOperationException("Invalid RFC 3339 Date: missing year-month separator");

        // Read Month
        var month = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        // Read Separator
        if ((offset == length) || (bytes[offset++] != (byte)'-'))
            throw new InvalidOperationException("Invalid RFC 3339 Date: missing month-day separator");

        // Read Day
        var day = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        // A string that ends after the day, such as 2018-09-19, is read as that date at midnight
        // UTC.
        if (offset == length) // We are finished; this is a pure Date
            return new DateTimeOffset(year, month, day, 0, 0, 0, TimeSpan.Zero);

        // Read separator
        if (bytes[offset++] != (byte)'T')
            throw new InvalidOperationException("Invalid RFC 3339 Date: missing date-time separator");

        // Read Hours
        var hours = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        // Read separator
        if ((offset == length) || (bytes[offset++] != (byte)':'))
            throw new InvalidOperationException("Invalid RFC 3339 Date: missing hours-minutes separator");

        // Read Minutes
        var minutes = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        // Read separator
        if ((offset == length) || (bytes[offset++] != (byte)':'))
            throw new InvalidOperationException("Invalid RFC 3339 Date: missing minutes-seconds separator");

        // Read Seconds
        var seconds = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        // Seconds are required, and so is a zone designator: 2018-09-19T20:41:16 with no Z and no
        // offset is rejected.
        if (offset == length)
            throw new InvalidOperationException("Invalid RFC 3339 Date: missing offset");

        // Check for milliseconds
        var milliseconds = 0;
        byte tag = bytes[offset++];
        if (tag == (byte)'.')
        {
            if (offset == length)
                throw new InvalidOperationException("Invalid RFC 3339 Date: missing milliseconds");

            // Only the first three fraction digits are kept; shorter fractions are scaled up.
            var fractionStart = offset;
            while ((offset < length) && (bytes[offset] >= (byte)'0') && (bytes[offset] <= (byte)'9'))
            {
                if (offset - fractionStart < 3)
                    milliseconds = milliseconds * 10 + (bytes[offset] - (byte)'0');
                offset++;
            }
            // A dot with no digit after it, as in 16.Z, fails here with a FormatException rather
            // than InvalidOperationException.
            if (offset == fractionStart)
                throw new FormatException($"Expected a digit at position {fractionStart}");
            // For .5 one digit was read, so the value is scaled twice: 5 to 50 to 500 ms.
            // Likewise, .12 becomes 120.
            for (var digits = offset - fractionStart; digits < 3; digits++)
                milliseconds *= 10;
            
            if (offset == length)
                throw new InvalidOperationException("Invalid RFC 3339 Date: missing offset");
            
            tag = bytes[offset++];
        }

        // Z means UTC and must end the string, so the offset is zero.
        if (tag == (byte)'Z')
        {
            if (offset != length)
                throw new InvalidOperationException("Invalid RFC 3339 Date: unexpected characters after Z terminator");

            return new DateTimeOffset(year, month, day, hours, minutes, seconds, milliseconds, TimeSpan.Zero);
        }

        // Now read separator
        bool negative;
        // Any other character after the seconds or the fraction, such as a space, is rejected.
        if (tag == (byte)'-')
            negative = true;
        else if (tag == (byte)'+')
            negative = false;
        else
            throw new InvalidOperationException("Invalid RFC 3339 Date: invalid offset separator");

        // Read Offset Hours
        var offsetHours = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        // Read separator
        if ((offset == length) || (bytes[offset++] != (byte)':'))
            throw new InvalidOperationException("Invalid RFC 3339 Date: missing offset hours-minutes separator");

        // Read Offset Minutes
        var offsetMinutes = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        if (offset != length)
            throw new InvalidOperationException("Invalid RFC 3339 Date: unexpected characters after offset");

        // For 2018-09-19T20:41:16.5-05:30, the offset is built as +05:30 and then negated to
        // -05:30. The sign applies to the whole offset, minutes included.
        var offsetTimeSpan = new TimeSpan(offsetHours, offsetMinutes, 0);

        if (negative)
            offsetTimeSpan = -offsetTimeSpan;

        return new DateTimeOffset(year, month, day, hours, minutes, seconds, milliseconds, offsetTimeSpan);
    }

    async Task IXmlSerializer<DateTimeOffset?>.SerializeAsync(DateTimeOffset? element, XmlWriter xmlWriter)
    {
        // A null value writes no text and leaves the element empty, which ParseDateTimeOffset
        // reads back as null.
        if (element == null)
        {
            xmlWriter.WriteEndElement();
            await Task.CompletedTask;
            return;
        }

        string str = GetString(element.Value);

        xmlWriter.WriteString(str);
        xmlWriter.WriteEndElement();
        await Task.CompletedTask;
    }

    public static string GetString(DateTimeOffset value)
    {
        string str;
        // A zero offset is written with a Z suffix, as in 2018-09-19T20:41:16Z; any other offset
        // is written like +02:00 or -05:30. Milliseconds are not written, so 16.500 is written as
        // 16 and reads back without its fraction.
        if (value.Offset == TimeSpan.Zero)
            str = value.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ssZ", CultureInfo.InvariantCulture);
        else
            str = value.ToString("yyyy-MM-dd'T'HH:mm:sszzz", CultureInfo.InvariantCulture);

        return str;
    }

    async Task<TimeSpan?> IXmlSerializer<TimeSpan?>.DeserializeAsync(XmlReader xmlReader)
    {
        string str = xmlReader.ReadElementContentAsString();

        TaskCompletionSource<TimeSpan?> source = new();

        try
        {
            source.SetResult(ParseTimeSpan(str));
        }
        catch (Exception ex)
        {
            source.SetException(ex);
        }

        return await source.Task;
    }

    public static TimeSpan? ParseTimeSpan(string? str)
    {
        if (string.IsNullOrEmpty(str)) return null;

        // Example: 22:05

        // Convert to a byte array to avoid lots of string comparisons
        var bytes = Encoding.ASCII.GetBytes(str);

        var length = bytes.Length;
        var offset = 0;

        // Read Hour
        var hour = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        // Read Separator
        if ((offset == length) || (bytes[offset++] != (byte)':'))
            throw new InvalidOperationException("Invalid RFC 3339 Date: missing hours-minutes separator");

        // Read Minutes
        var minutes = ByteScanner.ScanInt32(ref bytes, ref offset, ref length);

        // For 22:05 this gives 22 hours and 5 minutes; no seconds are read.
        return new TimeSpan(hour, minutes, 0);
    }

    async Task IXmlSerializer<TimeSpan?>.SerializeAsync(TimeSpan? element, XmlWriter xmlWriter)
    {
        if (element == null)
        {
            xmlWriter.WriteEndElement();
            await Task.CompletedTask;
            return;
        }

        string str = GetString(element.Value);

        xmlWriter.WriteString(str);
        xmlWriter.WriteEndElement();
        await Task.CompletedTask;
    }

    public static string GetString(TimeSpan value)
    {
        // Negative spans are rejected. Seconds and smaller units are dropped, so 9:30:45 is
        // written as 09:30.
        if (value.Ticks < 0)
            throw new ArgumentOutOfRangeException("element", "TimeSpan cannot be negative");

        // Whole days are allowed only with zero hours and minutes. One day becomes 24:00 and two
        // days become 48:00, but 1 day 2 hours is rejected.
        if (value.Days > 0)
            if ((value.Hours > 0) || (value.Minutes > 0))
                throw new ArgumentOutOfRangeException("element", "TimeSpan cannot exceed a day");

        return $"{value.Days * 24 + value.Hours:00}:{value.Minutes:00}";
    }
}

}
