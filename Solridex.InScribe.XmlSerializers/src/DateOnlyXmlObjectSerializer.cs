/*
 * Stores a nullable DateTime as date-only text in yyyy-MM-dd form with the invariant culture, and
 * drops the time of day on write.
 */
using Solridex.Core;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize Nullable DateTime objects, keep only the date portion.
/// </summary>
public class DateOnlyXmlObjectSerializer : IXmlSerializer<DateTime?>
{
    private const string DATE_FORMAT_STRING = "yyyy-MM-dd";

    /// <inheritdoc />
    public Task<DateTime?> DeserializeAsync(XmlReader xmlReader)
    {
        var value = xmlReader.ReadElementContentAsString();
        if (value is not null)
        {
            // Only text exactly in yyyy-MM-dd form is accepted, and its time is midnight. Anything
            // else, including an empty element, yields null.
            if (DateTime.TryParseExact(value, DATE_FORMAT_STRING, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return Task.FromResult(result as DateTime?);
            }
        }
        return Task.FromResult(default(DateTime?));
    }

    /// <inheritdoc />
    public Task SerializeAsync(DateTime? element, XmlWriter xmlWriter)
    {
        if (!element.HasValue)
        {
            // A null value is written as an empty element, which the reader turns back into null.
            xmlWriter.WriteEndElement();
            return Task.FromResult(0);
        }

        xmlWriter.WriteString(element.Value.ToString(DATE_FORMAT_STRING, CultureInfo.InvariantCulture));
        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
