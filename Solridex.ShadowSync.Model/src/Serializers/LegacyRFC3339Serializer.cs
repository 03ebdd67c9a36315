using System;
using System.Text;
using System.Threading.Tasks;

using Solridex.Core;
using System.Globalization;
using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
    /// <summary>
    /// Reads and writes DateTimeOffset? as RFC 3339 text and TimeSpan? as hours:minutes. A null
    /// value is written as an empty element, and empty text is read back as null.
    /// </summary>
    public class LegacyRFC3339Serializer : IXmlSerializer<DateTimeOffset?>, IXmlSerializer<TimeSpan?>
    {
        #region DateTimeOffset?

        /// <summary>
        /// ReadElementContentAsString sits outside the try, so reader errors throw directly. Only
        /// parse errors come back as a faulted task.
        /// </summary>
        Task<DateTimeOffset?> IXmlSerializer<DateTimeOffset?>.DeserializeAsync(XmlReader xmlReader)
        {
            string str = xmlReader.ReadElementContentAsString();
            var tcs = new TaskCompletionSource<DateTimeOffset?>();
            try
            {
                tcs.SetResult(ParseDateTimeOffset(str));
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }
            return tcs.Task;
        }

        /// <summary>
        /// Accepts a date alone, or a date, 'T', hh:mm with optional :ss and fraction, then 'Z',
        /// ±hh:mm, ±hh, ±hhmm or no zone at all. Returns null for null or empty input.
        /// </summary>
        public static DateTimeOffset? ParseDateTimeOffset(string dateString)
        {
            if (string.IsNullOrEmpty(dateString))
            {
                return null;
            }
            // Non-ASCII characters are encoded as '?', which the digit check then rejects.
            var strBytes = Encoding.ASCII.GetBytes(dateString);
            int length = strBytes.Length;
            int index = 0; // read position for bytes array
            int year = ByteScanner.ScanInt32(strBytes, ref index, length);
            // The index == length test must come first because TryScanByte does not check bounds.
            if (index == length || !ByteScanner.TryScanByte(strBytes, ByteScanner.BYTE_DASH, ref index))
            {
                throw new InvalidOperationException("Invalid RFC 3339 Date: missing year-month separator: " + dateString);
            }
            int month = ByteScanner.ScanInt32(strBytes, ref index, length);
            if (index == length || !ByteScanner.TryScanByte(strBytes, ByteScanner.BYTE_DASH, ref index))
            {
                throw new InvalidOperationException("Invalid RFC 3339 Date: missing month-day separator: " + dateString);
            }

            int day = ByteScanner.ScanInt32(strBytes, ref index, length);
            // A bare date means midnight at zero offset.
            if (index == length)
            {
                return new DateTimeOffset(year, month, day, 0, 0, 0, 0, TimeSpan.Zero);
            }
            if (!ByteScanner.TryScanByte(strBytes, ByteScanner.BYTE_T, ref index))
            {
                throw new InvalidOperationException("Invalid RFC 3339 Date: missing date-time separator: " + dateString);
            }
            int hours = ByteScanner.ScanInt32(strBytes, ref index, length);
            if (index == length || !ByteScanner.TryScanByte(strBytes, ByteScanner.BYTE_COLON, ref index))
            {
                throw new InvalidOperationException("Invalid RFC 3339 Date: missing hours-minutes separator: " + dateString);
            }
            int minutes = ByteScanner.ScanInt32(strBytes, ref index, length);
            int seconds, milliseconds;
            // Seconds are optional, so "T10:15" gives 0 seconds.
            if (index != length && ByteScanner.TryScanByte(strBytes, ByteScanner.BYTE_COLON, ref index))
            {
                seconds = ByteScanner.ScanInt32(strBytes, ref index, length);
                // We do not support fractional seconds beyond milliseconds
                if (index != length && ByteScanner.TryScanByte(strBytes, ByteScanner.BYTE_DOT, ref index))
                {
                    if (index == length)
                    {
                        throw new InvalidOperationException("Invalid RFC 3339 Date: missing partial seconds: " + dateString);
                    }

                    // Only the first three fractional digits count; the rest are truncated, not
                    // rounded. For example, ".1234" scans as 0.1234, times 1000 is 123.4, which
                    // gives 123 ms.
                    milliseconds = (int)Math.Truncate(
                        ByteScanner.ScanAsFractionalNumberPart(strBytes, ref index, length) * 1000
                        );
                }
                else
                {
                    milliseconds = 0;
                }
            }
            else
            {
                seconds = 0;
                milliseconds = 0;
            }
            // With no zone suffix, the machine's current local offset is used, taken when parsing.
            // The same text can therefore give different instants on different machines.
            if (index == length)
            {
                return new DateTimeOffset(year, month, day, hours, minutes, seconds, milliseconds,
                    DateTimeOffset.Now.Offset);
            }

            bool negative;
            var signCharacter = ByteScanner.ScanByte(strBytes, ref index);
            switch (signCharacter)
            {
                case ByteScanner.BYTE_DASH:
                    negative = true;
                    break;
                case ByteScanner.BYTE_PLUS:
                    negative = false;
                    break;
                // 'Z' must be the last character.
                case ByteScanner.BYTE_Z:
                    {
                        if (index != length)
                        {
                            throw new InvalidOperationException("Invalid RFC 3339 Date: unexpected characters after Z terminator: " + dateString);
                        }
                        return new DateTimeOffset(year, month, day, hours, minutes, seconds, milliseconds, TimeSpan.Zero);
                    }
                default:
                    throw new InvalidOperationException("Invalid RFC 3339 Date: invalid offset separator: " + dateString);
            }
            int offsetHours = ByteScanner.ScanInt32(strBytes, ref index, length);
            int offsetMinutes;
            // Leading zeros are lost once the offset is scanned as an int. "+0300" arrives as 300
            // (3 digits) and splits into "3" hours and "00" minutes. "+1030" gives 10 h 30 min,
            // and "+03" gives 3 h 0 min.
            if (index == length) // Handle formats like 03 or 0300
            {
                // Zone offset with no separator, most likely as 0300
                string offsetHoursString = offsetHours.ToString();
                switch (offsetHoursString.Length)
                {
                    case 1: // 3
                    case 2: // 03
                        offsetMinutes = 0;
                        break;
                    case 3: // 300
                    case 4: // 0300
                        // offsetMinString holds the hour digits and offsetHourString the last two
                        // (minute) digits; the assignments below put each into the right variable.
                        var offsetMinutesIndex = offsetHoursString.Length - 2;
                        var offsetMinString = offsetHoursString.Substring(0, offsetMinutesIndex);
                        var offsetHourString = offsetHoursString.Substring(offsetMinutesIndex, 2);
                        if (!int.TryParse(offsetMinString, out offsetHours))
                        {
                            throw new InvalidOperationException("Invalid RFC 3339 Date: unexpected format (" + offsetHoursString + ") for combined hours-minutes offset: " + dateString);
                        }
                        if (!int.TryParse(offsetHourString, out offsetMinutes))
                        {
                            throw new InvalidOperationException("Invalid RFC 3339 Date: unexpected format (" + offsetHoursString + ") for combined hours-minutes offset: " + dateString);
                        }
                        break;
                    default:
                        throw new InvalidOperationException("Invalid RFC 3339 Date: unexpected format (" + offsetHoursString + ") for combined hours-minutes offset: " + dateString);
                }
            }
            else if (ByteScanner.TryScanByte(strBytes, ByteScanner.BYTE_COLON, ref index))
            {
                if (index == length)
                {
                    throw new InvalidOperationException("Invalid RFC 3339 Date: missing offset minutes: " + dateString);
                }
                offsetMinutes = ByteScanner.ScanInt32(strBytes, ref index, length);
            }
            else
            {
                throw new InvalidOperationException("Invalid RFC 3339 Date: invalid hours-minutes offset separator(" + Encoding.ASCII.GetString(strBytes, index, 1) + "): " + dateString);
            }

            if (index != length)
            {
                throw new InvalidOperationException("Invalid RFC 3339 Date: unexpected characters after offset: " + dateString);
            }
            // The sign is applied to the whole offset, so "-05:30" gives -5 h 30 min, not -5 h +
            // 30 min.
            var offset = new TimeSpan(offsetHours, offsetMinutes, 0);
            if (negative)
            {
                offset = -offset;
            }
            // The DateTimeOffset constructor throws ArgumentOutOfRangeException, not
            // InvalidOperationException, for fields out of range such as month 13, and for offsets
            // beyond 14 hours.
            return new DateTimeOffset(year, month, day, hours, minutes, seconds, milliseconds, offset);
        }

        /// <summary>
        /// The caller must have opened the element; this writes its content and closes it. A null
        /// value leaves the element empty.
        /// </summary>
        Task IXmlSerializer<DateTimeOffset?>.SerializeAsync(DateTimeOffset? element, XmlWriter xmlWriter)
        {

            if (!element.HasValue)
            {
                xmlWriter.WriteEndElement();
                return Task.FromResult(0);
            }
            var str = GetString(element.Value);
            xmlWriter.WriteString(str);
            xmlWriter.WriteEndElement();
            return Task.FromResult(0);
        }

        /// <summary>
        /// A zero offset is written with "Z"; any other offset as "+02:00" style. Fractional
        /// seconds are not written, so a round trip drops milliseconds.
        /// </summary>
        public static string GetString(DateTimeOffset value)
        {
            string str;
            if (TimeSpan.Zero == value.Offset)
            {
                str = value.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ssZ", CultureInfo.InvariantCulture);
            }
            else
            {
                str = value.ToString("yyyy-MM-dd'T'HH:mm:sszzz", CultureInfo.InvariantCulture);
            }
            return str;
        }

        #endregion DateTimeOffset?


        #region TimeSpan?

        Task<TimeSpan?> IXmlSerializer<TimeSpan?>.DeserializeAsync(XmlReader xmlReader)
        {
            var str = xmlReader.ReadElementContentAsString();
            var tcs = new TaskCompletionSource<TimeSpan?>();
            try
            {
                tcs.SetResult(ParseTimeSpan(str));
            }
            catch (Exception ex)
            {
                tcs.SetException(ex);
            }
            return tcs.Task;
        }

        /// <summary>
        /// Reads "hh:mm" only, e.g. "07:30" gives 7 h 30 min. Minutes above 59 carry into hours
        /// through the TimeSpan constructor, so "01:90" gives 2 h 30 min.
        /// </summary>
        public static TimeSpan? ParseTimeSpan(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            var strBytes = Encoding.ASCII.GetBytes(str);
            int length = strBytes.Length;
            int index = 0; // read position for bytes array

            int hours = ByteScanner.ScanInt32(strBytes, ref index, length);
            // The colon is consumed by the index++ in this test.
            if (index == length || strBytes[index++] != 0x3A/*':'*/)
            {
                throw new InvalidOperationException("Invalid RFC 3339 Date: missing hours-minutes separator");
            }
            int minutes = ByteScanner.ScanInt32(strBytes, ref index, length);

            var timespan = new TimeSpan(hours, minutes, 0);
            return timespan;
        }

        /// <summary>
        /// As with dates, the caller opens the element and this closes it.
        /// </summary>
        Task IXmlSerializer<TimeSpan?>.SerializeAsync(TimeSpan? element, XmlWriter xmlWriter)
        {
            if (!element.HasValue)
            {
                xmlWriter.WriteEndElement();
                return Task.FromResult(0);
            }
            var str = GetString(element.Value);
            xmlWriter.WriteString(str);
            xmlWriter.WriteEndElement();
            return Task.FromResult(0);
        }

        /// <summary>
        /// Accepts only non-negative spans under a day, or whole days with no hours or minutes. 7 h
        /// 5 min gives "07:05", 1 day gives "24:00", and 1 day 1 h throws. Seconds are not written.
        /// </summary>
        public static string GetString(TimeSpan value)
        {
            if (value.Ticks < 0)
            {
                throw new ArgumentOutOfRangeException("element", "TimeSpan cannot be negative");
            }
            if (value.Days > 0 && (value.Hours > 0 || value.Minutes > 0))
            {
                throw new ArgumentOutOfRangeException("element", "TimeSpan cannot exceed a day");
            }
            return String.Format("{0:00}:{1:00}", value.Days * 24 + value.Hours, value.Minutes);
        }

        #endregion TimeSpan?


        /// <summary>
        /// This class specializes in parsing sequence of bytes into valid integer values.
        /// </summary>
        internal static class ByteScanner
        {
            public const byte BYTE_PLUS = 0x2B; // '+'
            public const byte BYTE_DASH = 0x2D; // '-'
            public const byte BYTE_T = 0x54; // 'T'
            public const byte BYTE_Z = 0x5A; // 'Z'
            public const byte BYTE_COLON = 0x3A; // ':'
            public const byte BYTE_DOT = 0x2E; // '.'
            /// <summary>
            /// Scans the number in the specified position of the bytes array 
            /// until a non-numeric character is found or the end of the bytes has been reached.
            /// As a safety measure, this method throws an exception when the first character
            /// is non-numerical. In other words, this method does not allow leading non-numeric
            /// characters.
            /// </summary>
            /// <param name="bytes">Byte array</param>
            /// <param name="index">Position in the byte array where to scan</param>
            /// <param name="length">The length of the byte array to consider. It may end up before bytes.Length</param>
            public static int ScanInt32(byte[] bytes, ref int index, int length)
            {
                // The unsigned subtraction wraps, so any byte below '0' becomes large ('/' becomes
                // 255). The single b > 9 test therefore rejects both sides of the digit range.
                byte b = bytes[index];
                b -= 0x30;
                if (b > 9)
                {
                    // Not a decimal digit
                    throw new InvalidOperationException("Invalid RFC 3339 Date");
                }
                int result = b;
                // Stops on the first non-digit and leaves index there for the caller. No sign is
                // accepted.
                while (++index != length)
                {
                    b = bytes[index];
                    b -= 0x30;
                    if (b > 9)
                    {
                        // Not a decimal digit
                        return result;
                    }
                    result = result * 10 + b;
                }
                return result;
            }

            /// <summary>
            /// Scans the number in the specified position of the bytes array 
            /// until a non-numeric character is found or the end of the bytes has been reached.
            /// As a safety measure, this method throws an exception when the first character
            /// is non-numerical. In other words, this method does not allow leading non-numeric
            /// characters. It is meant to be used after the decimal point has been found.
            /// </summary>
            /// <param name="bytes">Byte array</param>
            /// <param name="index">Position in the byte array where to scan</param>
            /// <param name="length">The length of the byte array to consider. It may end up before bytes.Length</param>
            public static decimal ScanAsFractionalNumberPart(byte[] bytes, ref int index, int length)
            {
                byte b = bytes[index];
                b -= 0x30;
                if (b > 9)
                {
                    // Not a decimal digit
                    throw new InvalidOperationException("Invalid RFC 3339 Date");
                }
                // This is 0.1 as a decimal (value 1, scale 1). Each later digit weighs a tenth of
                // the one before, so "25" gives 0.25, kept exact in decimal.
                decimal fractionFactor = new decimal(1, 0, 0, false, 1);
                decimal result = (decimal)b * fractionFactor;
                while (++index != length)
                {
                    b = bytes[index];
                    b -= 0x30;
                    if (b > 9)
                    {
                        // Not a decimal digit
                        return result;
                    }
                    fractionFactor *= new decimal(1, 0, 0, false, 1);
                    result += (decimal)b * fractionFactor;
                }
                return result;
            }

            /// <summary>
            /// Scans and returns whether the next character is the byte <paramref name="seekByte"/>. If it is, it
            /// moves to the next characters to continue scanning. Otherwise it keeps the same position.
            /// Note that this method does not validate the bounds of the byte array to scan.
            /// </summary>
            public static bool TryScanByte(byte[] bytes, byte seekByte, ref int index)
            {
                // The caller must ensure index < length.
                if (bytes[index] == seekByte)
                {
                    index++;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Returns the next byte and moves to the next position to continue scanning.
            /// Note that this method does not validate the bounds of the byte array to scan. The
            /// caller is responsible for doing so.
            /// </summary>
            public static byte ScanByte(byte[] bytes, ref int index)
            {
                byte b = bytes[index];
                index++;
                return b;
            }
        }

    }
}
