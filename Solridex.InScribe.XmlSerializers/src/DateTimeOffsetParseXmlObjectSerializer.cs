/*
 * Reads and writes a nullable DateTimeOffset as element text using the default, culture-dependent
 * ToString and TryParse.
 */
using Solridex.Core;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize Nullable DateTimeOffset object - Implementing for compiled XML serialization
/// </summary>
[Obsolete("This is for a setting that still uses a bad date format")]
public class DateTimeOffsetParseXmlObjectSerializer : IXmlSerializer<DateTimeOffset?>
{
    /// <inheritdoc />
    public Task<DateTimeOffset?> DeserializeAsync(XmlReader xmlReader)
    {
        _ = xmlReader.LocalName;
        var value = xmlReader.ReadElementContentAsString();
        // Empty content and text that does not parse both give null rather than an error.
        if (string.IsNullOrEmpty(value))
        {
            return Task.FromResult(default(DateTimeOffset?));
        }
        else if (DateTimeOffset.TryParse(value, out var result))
        {
            return Task.FromResult(result as DateTimeOffset?);
        }
        return Task.FromResult(default(DateTimeOffset?));
    }

    /// <inheritdoc />
    public Task SerializeAsync(DateTimeOffset? element, XmlWriter xmlWriter)
    {
        if (element.HasValue)
        {
            // The text follows the current culture's default format, which TryParse also uses on
            // read. A null value leaves the element empty, which reads back as null.
            xmlWriter.WriteString(element.Value.ToString());
        }
        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
