/*
 * Reads and writes a nullable decimal as element text. It writes invariant text and reads through
 * several culture attempts in turn. Both methods are explicit interface implementations, so they
 * are reached only through IXmlSerializer<decimal?>.
 */
using Solridex.Core;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize a Nullable Decimal using the current culture - Implementing for compiled XML serialization
/// </summary>
public class DecimalCurrentCultureXmlSerializer : IXmlSerializer<decimal?>
{
    /// <inheritdoc />
    Task<decimal?> IXmlSerializer<decimal?>.DeserializeAsync(XmlReader xmlReader)
    {
        _ = xmlReader.LocalName;
        var value = xmlReader.ReadElementContentAsString();
        // Empty content means null. Non-empty text that none of the attempts can parse throws a
        // FormatException.
        if (string.IsNullOrEmpty(value))
        {
            return Task.FromResult(default(decimal?));
        }
        else if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
        {
            return Task.FromResult<decimal?>(result);
        }
        else if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out result))
        {
            return Task.FromResult<decimal?>(result);
        }
        else if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result))
        {
            return Task.FromResult<decimal?>(result);
        }

        throw new FormatException("Invalid Decimal Format: " + value);
    }

    /// <inheritdoc />
    Task IXmlSerializer<decimal?>.SerializeAsync(decimal? element, XmlWriter xmlWriter)
    {
        if (element.HasValue)
        {
            xmlWriter.WriteString(element.Value.ToString(CultureInfo.InvariantCulture));
        }
        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
