/*
 * Stores a nullable DateTime as time-of-day text in HH:mm:ss form with the invariant culture. The
 * date part is not written.
 */
using Solridex.Core;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize Nullable DateTime objects, keep only the time portion.
/// </summary>
public class DateTimeWithoutDateXmlObjectSerializer : IXmlSerializer<DateTime?>
{
    private const string DATE_FORMAT_STRING = "HH:mm:ss";

    /// <inheritdoc />
    public Task<DateTime?> DeserializeAsync(XmlReader xmlReader)
    {
        var value = xmlReader.ReadElementContentAsString();
        // Because the format has no date part, a parsed value carries the current date together
        // with the stored time. Empty or mismatched text yields null.
        if(value is not null && 
           DateTime.TryParseExact(value, DATE_FORMAT_STRING, CultureInfo.InvariantCulture, DateTimeStyles.None, out var oldFormatDate))
        {
            return Task.FromResult(oldFormatDate as DateTime?);
        }
        return Task.FromResult(default(DateTime?));
    }

    /// <inheritdoc />
    public Task SerializeAsync(DateTime? element, XmlWriter xmlWriter)
    {
        if (element.HasValue)
        {
            // Fractional seconds are not written. A null value leaves the element empty, and that
            // reads back as null.
            xmlWriter.WriteString(element.Value.ToString(DATE_FORMAT_STRING, CultureInfo.InvariantCulture));
        }
        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
