/*
 * Turns entry content back into an object of type T. XML string content is parsed with the given
 * serializer, object content is returned by casting, and binary, external and text content throw
 * NotImplementedException.
 */
using Solridex.Core;
using System.Xml;

namespace Solridex.Atom.Visitors;

public class XmlSerializerContentVisitor<T> : IContentVisitor<Task<T>> where T : class
{
    private readonly IXmlSerializer<T> serializer;

    public XmlSerializerContentVisitor(IXmlSerializer<T> serializer)
    {
        this.serializer = serializer;
    }

    public Task<T> Visit(BinaryContent inlineBinaryContent)
    {
        throw new NotImplementedException("XmlSerializerContentVisitor cannot read BinaryContent");
    }

    public Task<T> Visit(ExternalContent externalContent)
    {
        throw new NotImplementedException("XmlSerializerContentVisitor cannot access ExternalContent");
    }

    public async Task<T> Visit(XmlStringContent inlineXmlContent)
    {
        using (StringReader stringReader = new StringReader(inlineXmlContent.XmlString))
        using (XmlReader xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings { Async = true }))
        {
            // MoveToContent skips the declaration, whitespace and comments. Anything other than an
            // element at that point is rejected before the serializer runs.
            if (xmlReader.MoveToContent() != XmlNodeType.Element)
            {
                throw new InvalidOperationException();
            }

            return await serializer.DeserializeAsync(xmlReader);
        }
    }

    public Task<T> Visit(TextContent inlineTextContent)
    {
        throw new NotImplementedException("XmlSerializerContentVisitor cannot convert TextContent into XML");
    }

    public Task<T> Visit<TObject>(XmlObjectContent<TObject> xmlObjectContent)
    {
        // No deserialization happens here; if XmlObject is not a T, the result is null rather than
        // an error.
        return Task.FromResult(xmlObjectContent.XmlObject as T);
    }
}
