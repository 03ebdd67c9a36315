/*
 * Reads and writes a nullable double as element text. Writing uses the invariant culture, while
 * reading tries the current culture first and the invariant culture second. Both methods are
 * explicit interface implementations.
 */
using Solridex.Core;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize a Nullable Double using the current culture - Implementing for compiled XML serialization
/// </summary>
public class DoubleCurrentCultureXmlSerializer : IXmlSerializer<double?>
{
    /// <inheritdoc />
    Task<double?> IXmlSerializer<double?>.DeserializeAsync(XmlReader xmlReader)
    {
        _ = xmlReader.LocalName;
        var value = xmlReader.ReadElementContentAsString();
        if (string.IsNullOrEmpty(value))
        {
            return Task.FromResult(default(double?));
        }
        else if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out var result))
        {
            return Task.FromResult<double?>(result);
        }
        else if (double.TryParse(value, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out result))
        {
            return Task.FromResult<double?>(result);
        }

        // Non-empty text that neither attempt can parse throws instead of returning null.
        throw new FormatException("Invalid Double Format: " + value);
    }

    /// <inheritdoc />
    Task IXmlSerializer<double?>.SerializeAsync(double? element, XmlWriter xmlWriter)
    {
        if (element.HasValue)
        {
            xmlWriter.WriteString(element.Value.ToString(CultureInfo.InvariantCulture));
        }
        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
