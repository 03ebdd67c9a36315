/*
 * Reads and writes a nullable TimeSpan as colon-separated element text. Reading tries three exact
 * formats from most to fewest fields, then falls back to splitting on colons and parsing each part
 * as an integer; empty text yields null and text that no path accepts throws. Writing picks the
 * shortest form for the value's size, closes the element itself, and writes only the end element
 * for null.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Solridex.Core;


using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
    public class TimeSpanSerializer : IXmlSerializer<TimeSpan?>
    {
        private const string DAY_HOUR_MINUTE_SECOND_FORMAT = @"dd\:hh\:mm\:ss";
        private const string HOUR_MINUTE_SECOND_FORMAT = @"hh\:mm\:ss";
        private const string MINUTE_SECOND_FORMAT = @"mm\:ss";
        private const string TOTALHOUR_MINUTE_SECOND_STRINGFORMAT = @"{0:00}:{1:00}:{2:00}";
        Task<TimeSpan?> IXmlSerializer<TimeSpan?>.DeserializeAsync(XmlReader xmlReader)
        {
            var str = xmlReader.ReadElementContentAsString();
            if (!string.IsNullOrEmpty(str))
            {
                TimeSpan t;
                // The exact formats limit their hour, minute and second fields, so text such as
                // 26:03:04 fails all three and reaches the split below.
                if (TimeSpan.TryParseExact(str, DAY_HOUR_MINUTE_SECOND_FORMAT, CultureInfo.InvariantCulture,
                    TimeSpanStyles.None, out t))
                {
                    return Task.FromResult<TimeSpan?>(t);
                }

                if (TimeSpan.TryParseExact(str, HOUR_MINUTE_SECOND_FORMAT, CultureInfo.InvariantCulture,
                    TimeSpanStyles.None, out t))
                {
                    return Task.FromResult<TimeSpan?>(t);
                }

                if (TimeSpan.TryParseExact(str, MINUTE_SECOND_FORMAT, CultureInfo.InvariantCulture,
                    TimeSpanStyles.None, out t))
                {
                    return Task.FromResult<TimeSpan?>(t);
                }

                // The split fallback accepts unbounded parts, so 26:03:04 becomes 26 h 3 m 4 s (1
                // day 2 h 3 m 4 s), which is how the total-hours form written below reads back.
                var parts = str.Split(':');
                switch (parts.Length)
                {
                    // A bare integer counts as seconds: 90 gives 1 min 30 s.
                    case 1:
                        int seconds;
                        if (int.TryParse(str, out seconds))
                        {
                            return Task.FromResult<TimeSpan?>(new TimeSpan(0, 0, seconds));
                        }

                        break;
                    // Reached when minutes exceed 59: 75:10 gives 1 h 15 m 10 s.
                    case 2:
                        int minutes;
                        if (int.TryParse(parts[0], out minutes) &&
                            int.TryParse(parts[1], out seconds))
                        {
                            return Task.FromResult<TimeSpan?>(new TimeSpan(0, minutes, seconds));
                        }

                        break;
                    case 3:
                        int hours;
                        if (int.TryParse(parts[0], out hours) &&
                            int.TryParse(parts[1], out minutes) &&
                            int.TryParse(parts[2], out seconds))
                        {
                            return Task.FromResult<TimeSpan?>(new TimeSpan(hours, minutes, seconds));
                        }

                        break;
                }

                // Reached when no pattern accepts the text.
                throw new InvalidOperationException("Unable to convert to TimeSpan: " + str);
            }
            return Task.FromResult<TimeSpan?>(null);
        }

        Task IXmlSerializer<TimeSpan?>.SerializeAsync(TimeSpan? element, XmlWriter xmlWriter)
        {
            if (element == null)
            {
                xmlWriter.WriteEndElement();
                return Task.FromResult(0);
            }
            TimeSpan value = element.Value;
            // Under an hour the hour field is dropped, so 45 min 7 s writes 45:07; fractions of a
            // second are not written by any branch.
            if (value.TotalHours < 1)
            {
                xmlWriter.WriteString(element.Value.ToString(MINUTE_SECOND_FORMAT));
            }
            else if (value.TotalDays < 1)
            {
                xmlWriter.WriteString(element.Value.ToString(HOUR_MINUTE_SECOND_FORMAT));
            }
            else
            {
                // A day or more is written as total hours because the hh field wraps at 24: 1 day
                // 2 h 3 m 4 s writes 26:03:04.
                xmlWriter.WriteString(string.Format(TOTALHOUR_MINUTE_SECOND_STRINGFORMAT, (int)value.TotalHours,
                    value.Minutes, value.Seconds));
            }

            xmlWriter.WriteEndElement();
            return Task.FromResult(0);
        }
    }
}
