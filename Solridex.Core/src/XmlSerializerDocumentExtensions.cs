using System.Xml;

namespace Solridex.Core;

/// <summary>
/// Writes or reads a whole XML document as a string with an <see cref="IXmlSerializer{TObject}"/>.
/// </summary>
public static class XmlSerializerDocumentExtensions
{
    /// <summary>
    /// Opens the root element, lets the serializer write inside it and returns the text with no
    /// XML declaration; disposing the writer closes any element still open.
    /// </summary>
    public static async Task<string> SerializeDocumentAsync<T>(this IXmlSerializer<T> serializer, T element, string rootElementName, bool indent)
    {
        var stringWriter = new StringWriter();
        using (var xmlWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings { Async = true, Indent = indent, OmitXmlDeclaration = true }))
        {
            xmlWriter.WriteStartElement(rootElementName);
            await serializer.SerializeAsync(element, xmlWriter);
        }
        return stringWriter.ToString();
    }

    /// <summary>
    /// Moves onto the root element and deserializes the document from it.
    /// </summary>
    public static async Task<T> DeserializeDocumentAsync<T>(this IXmlSerializer<T> serializer, string xml)
    {
        using var xmlReader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { Async = true });
        if (await xmlReader.MoveToContentAsync() != XmlNodeType.Element)
            throw new InvalidOperationException("The XML document has no root element");
        return await serializer.DeserializeAsync(xmlReader);
    }
}
