/*
 * Reads and writes a nullable DateTime as invariant text with seven fractional-second digits. On
 * read it still accepts date-only text as a fallback.
 */
using Solridex.Core;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize DateTime object - Should be using the RFC3339 serializer instead!
/// </summary>
[Obsolete("Should be using the RFC3339 serializer instead!")]
public class DateTimeXmlObjectSerializer : IXmlSerializer<DateTime?>
{
    private const string DATE_TIME_FORMAT_STRING = "yyyy-MM-dd HH:mm:ss.fffffff";
    private const string DATE_FORMAT_STRING = "yyyy-MM-dd";

    /// <inheritdoc />
    public Task<DateTime?> DeserializeAsync(XmlReader xmlReader)
    {
        var value = xmlReader.ReadElementContentAsString();
        if(value is not null)
        {
            // The full format is tried first. If it fails, date-only text is accepted and becomes
            // midnight of that date, and anything else gives null.
            if(DateTime.TryParseExact(value, DATE_TIME_FORMAT_STRING, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return Task.FromResult(result as DateTime?);
            }
            else if(DateTime.TryParseExact(value, DATE_FORMAT_STRING, CultureInfo.InvariantCulture, DateTimeStyles.None, out var oldFormatDate))
            {
                return Task.FromResult(oldFormatDate as DateTime?);
            }
        }
        return Task.FromResult(default(DateTime?));
    }

    /// <inheritdoc />
    public Task SerializeAsync(DateTime? element, XmlWriter xmlWriter)
    {
        if (element.HasValue)
        {
            // Always writes the full format with seven fractional digits, so values written here
            // match the first parse attempt.
            xmlWriter.WriteString(element.Value.ToString(DATE_TIME_FORMAT_STRING, CultureInfo.InvariantCulture));
        }
        else
        {
            // A null value ends the element with no text. Reading that empty element fails both
            // formats and returns null.
            xmlWriter.WriteEndElement();
            return Task.FromResult(0);
        }
        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
