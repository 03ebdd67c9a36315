/*
 * Reads and writes a non-nullable bool as element text, going through a nullable read so that a
 * null read result becomes false.
 */
using Solridex.Core;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize a boolean - Implementing for compiled XML serialization
/// </summary>
[Obsolete("Code generator expects nullable booleans.")]
public class CheaterBooleanXmlObjectSerializer : IXmlSerializer<bool>
{
    /// <inheritdoc />
    public Task<bool> DeserializeAsync(XmlReader xmlReader) 
    {
        return Task.FromResult(xmlReader.ReadElementContentAsNullableBoolean().GetValueOrDefault());
    }

    /// <inheritdoc />
    public Task SerializeAsync(bool element, XmlWriter xmlWriter) 
    {
        // Writes bool.ToString(), so the text is "True" or "False", then ends the element the
        // caller has already opened.
        xmlWriter.WriteString(element.ToString());
        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
