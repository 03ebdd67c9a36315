using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.Core.Http;

/// <summary>
/// Provides convenient factory methods for creating <see cref="XmlContent{T}"/>
/// instances.
/// </summary>
public static class XmlContent
{
    /// <summary>
    /// Creates a new <see cref="XmlContent{T}"/> instance.
    /// </summary>
    /// <typeparam name="T">The type of XML content.</typeparam>
    /// <param name="item">The item to serialize.</param>
    /// <param name="serializer">The serializer to use.</param>
    /// <param name="rootElementName">The name of the root XML element.</param>
    /// <param name="namespaceString">The namespace to apply to the 
    /// <paramref name="rootElementName"/>.
    /// </param>
    /// <returns>
    /// A new <see cref="XmlContent{T}"/> instance.
    /// </returns>
    public static XmlContent<T> Create<T>(T item, 
                                          IXmlSerializer<T> serializer,
                                          string rootElementName, 
                                          string namespaceString) =>
        new(item, serializer, rootElementName, namespaceString);
    
}

/// <summary>
/// Encapsulates an <see cref="HttpContent"/> that can serialize to Xml.
/// </summary>
/// <typeparam name="T">The type of content.</typeparam>
/// <remarks>
/// Serialization of the content occurs asynchronously.
/// </remarks>
public class XmlContent<T> : HttpContent
{
    private T item;
    private string? namespaceString;
    private string rootElementName;
    private IXmlSerializer<T> serializer;
    private Dictionary<string, string> namespaces;

    /// <summary>
    /// Initializes a new <see cref="XmlContent{T}"/> instance.
    /// </summary>
    /// <param name="item">The item to serialize.</param>
    /// <param name="serializer">The serializer to use.</param>
    /// <param name="rootElementName">The name of the root XML element.</param>
    /// <param name="namespaceString">The namespace to apply to the 
    /// <paramref name="rootElementName"/>.
    /// </param>
    public XmlContent(T item, 
                      IXmlSerializer<T> serializer,
                      string rootElementName,
                      string? namespaceString = null)
    {
        this.item = item;
        this.serializer = serializer;
        this.rootElementName = rootElementName;
        this.namespaceString = namespaceString;

        // Prefix-to-URI pairs declared as xmlns attributes on the root element; the dictionary
        // starts empty, so by default no extra prefixes are declared.
        this.namespaces = new Dictionary<string, string>();
        // Content-Type is set once at construction and can be overridden through Headers.
        this.Headers.ContentType = new MediaTypeHeaderValue("application/xml");
    }

    public void AddRootNamespace(string namespacePrefix, string namespaceString)
    {
        // The first URI given for a prefix wins; later calls with the same prefix are ignored
        // rather than throwing or overwriting.
        if (this.namespaces.ContainsKey(namespacePrefix))
        {
            return;
        }

        this.namespaces[namespacePrefix] = namespaceString;
    }

    /// <inheritdoc />
    protected override async Task SerializeToStreamAsync(Stream stream,
                                                         TransportContext?
                                                             context)
    {
        // Create the XML writer. Note that the async property and closeOutput
        // properties must be specified.
        var settings = new XmlWriterSettings {Async = true, CloseOutput = false};
        // The writer must be async because the serializer awaits on it, and CloseOutput is false
        // so disposing it leaves the transport stream open.
        using var xmlWriter = XmlWriter.Create(stream, settings);
        // The root element is opened here and the serializer writes inside it; disposing the
        // writer at the end closes any open elements.
        xmlWriter.WriteStartElement(this.rootElementName, this.namespaceString);

        foreach (var (namespacePrefix, namespaceString) in this.namespaces)
        {
            // Each pair becomes xmlns:prefix="uri" on the root, so child elements written by the
            // serializer can use these prefixes.
            xmlWriter.WriteAttributeString("xmlns", namespacePrefix, null,
                                           namespaceString);
        }

        // Serialize the node.
        await this.serializer.SerializeAsync(this.item, xmlWriter)
                  .ConfigureAwait(false);
    }

    /// <inheritdoc />
    protected override bool TryComputeLength(out long length)
    {
        // Returning false means the length is not known, so the 0 is not sent; the body is
        // streamed without a Content-Length.
        length = 0L;
        return false;
    }
}
