using System.Xml;

namespace Solridex.Atom.Serializer;

/// <summary>
/// Writes the attributes and body of an open atom:content element; the caller opens and closes
/// that element. A null Type writes no "type" attribute (Atom then reads the content as text).
/// </summary>
internal class ContentSerializationVisitor : IContentVisitor<XmlWriter, Task>
{
    public async Task Visit(BinaryContent inlineBinaryContent, XmlWriter xmlWriter)
    {
        WriteType(inlineBinaryContent, xmlWriter);
        await xmlWriter.WriteBase64Async(inlineBinaryContent.Bytes, 0, inlineBinaryContent.Bytes.Length);
    }

    public Task Visit(ExternalContent externalContent, XmlWriter xmlWriter)
    {
        WriteType(externalContent, xmlWriter);
        xmlWriter.WriteAttributeString("src", externalContent.Src.ToString());
        return Task.CompletedTask;
    }

    public async Task Visit(XmlStringContent inlineXmlContent, XmlWriter xmlWriter)
    {
        WriteType(inlineXmlContent, xmlWriter);
        using (var xmlReader = inlineXmlContent.GetXmlReader())
        {
            // Skips any declaration, which cannot stand inside the content element.
            await xmlReader.MoveToContentAsync();
            await xmlWriter.WriteNodeAsync(xmlReader, true);
        }
    }

    public async Task Visit(TextContent inlineTextContent, XmlWriter xmlWriter)
    {
        WriteType(inlineTextContent, xmlWriter);
        await xmlWriter.WriteStringAsync(inlineTextContent.Text);
    }

    public async Task Visit<TObject>(XmlObjectContent<TObject> xmlObjectContent, XmlWriter xmlWriter)
    {
        WriteType(xmlObjectContent, xmlWriter);
        await xmlObjectContent.WriteToAsync(xmlWriter);
    }

    private static void WriteType(Content content, XmlWriter xmlWriter)
    {
        if (content.Type != null)
        {
            xmlWriter.WriteAttributeString("type", content.Type);
        }
    }
}
