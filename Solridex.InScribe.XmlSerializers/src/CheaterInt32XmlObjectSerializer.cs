/*
 * Reads and writes a non-nullable int as element text, going through a nullable read so that a
 * null read result becomes 0.
 */
using Solridex.Core;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.XmlSerializers;

/// <summary>
/// Serialize an int - Implementing for compiled XML serialization
/// </summary>
[Obsolete("Code generator expects nullable ints.")]
public class CheaterInt32XmlObjectSerializer : IXmlSerializer<int>
{
    /// <inheritdoc />
    public Task<int> DeserializeAsync(XmlReader xmlReader) 
    {
        return Task.FromResult(xmlReader.ReadElementContentAsNullableInt32().GetValueOrDefault());
    }

    /// <inheritdoc />
    public Task SerializeAsync(int element, XmlWriter xmlWriter) 
    {
        // The caller has already written the start element, so this writes the number as text and
        // then ends that element.
        xmlWriter.WriteString(element.ToString());
        xmlWriter.WriteEndElement();
        return Task.FromResult(0);
    }
}
