/*
 * Models the content of an Atom entry as a small class hierarchy. Each subclass holds one form of
 * payload (raw bytes, a URI to external data, plain text, a typed object with its serializer, or
 * an XML string), and the base class keeps the media type string. Callers do not switch on the
 * subclass; they call ApplyVisitor, and each subclass dispatches to the visitor overload for its
 * own type, optionally passing an extra argument through. XmlObjectContent can also write its
 * object to an XmlWriter through its serializer, optionally inside a named root element.
 */
using Solridex.Core;
using System.Xml;

namespace Solridex.Atom;

/// <summary>
/// Represents the atom:content construct.  See http://atompub.org/rfc4287.html#rfc.section.4.1.3
/// </summary>
public abstract class Content
{
    /// <summary>
    /// Shortcut that infers TObject from the object; the resulting content has media type text/xml
    /// and no root element wrapper.
    /// </summary>
    public static XmlObjectContent<TObject> Create<TObject>(TObject xmlObject, IXmlSerializer<TObject> serializer)
    {
        return new XmlObjectContent<TObject>(xmlObject, serializer);
    }

    /// <summary>
    /// Same as above, but WriteToAsync will first open an element with this name and namespace
    /// before the serialized object.
    /// </summary>
    public static XmlObjectContent<TObject> Create<TObject>(TObject xmlObject, IXmlSerializer<TObject> serializer, string rootElementName, string rootElementNamespace)
    {
        return new XmlObjectContent<TObject>(xmlObject, serializer, rootElementName, rootElementNamespace);
    }

    public Content(string type)
    {
        Type = type;
    }

    public string Type { get; private set; }

    /// <summary>
    /// Double dispatch: each subclass calls visitor.Visit(this), so overload resolution picks the
    /// method for its concrete type.
    /// </summary>
    public abstract TOut ApplyVisitor<TOut>(IContentVisitor<TOut> visitor);

    /// <summary>
    /// Same dispatch, threading one extra argument through to the visitor, such as the XmlWriter
    /// passed by the document serializer.
    /// </summary>
    public abstract TOut ApplyVisitor<T, TOut>(IContentVisitor<T, TOut> visitor, T arg);
}

public class BinaryContent : Content
{
    public BinaryContent(byte[] bytes, string type) : base(type)
    {
        Bytes = bytes;
    }

    public byte[] Bytes { get; private set; }

    public override TOut ApplyVisitor<TOut>(IContentVisitor<TOut> visitor)
    {
        return visitor.Visit(this);
    }

    public override TOut ApplyVisitor<T, TOut>(IContentVisitor<T, TOut> visitor, T arg)
    {
        return visitor.Visit(this, arg);
    }
}

public class ExternalContent : Content
{
    public ExternalContent(Uri sourceUri, string type) : base(type)
    {
        Src = sourceUri;
    }

    public Uri Src { get; private set; }

    public override TOut ApplyVisitor<TOut>(IContentVisitor<TOut> visitor)
    {
        return visitor.Visit(this);
    }

    public override TOut ApplyVisitor<T, TOut>(IContentVisitor<T, TOut> visitor, T arg)
    {
        return visitor.Visit(this, arg);
    }
}

public class TextContent : Content
{
    /// <summary>
    /// Leaves Type null, so no media type is recorded for this text.
    /// </summary>
    public TextContent(string text) : this(text, null) { }
    public TextContent(string text, string type) : base(type)
    {
        Text = text;
    }

    public string Text { get; private set; }

    public override TOut ApplyVisitor<TOut>(IContentVisitor<TOut> visitor)
    {
        return visitor.Visit(this);
    }

    public override TOut ApplyVisitor<T, TOut>(IContentVisitor<T, TOut> visitor, T arg)
    {
        return visitor.Visit(this, arg);
    }
}

public class XmlObjectContent<TObject> : Content
{
    /// <summary>
    /// The root element fields are set only by the four-argument constructor; otherwise they stay
    /// null and WriteToAsync writes the object without a wrapper.
    /// </summary>
    private readonly IXmlSerializer<TObject> serializer;
    private readonly string rootElementName;
    private readonly string rootElementNamespace;

    /// <summary>
    /// This constructor and the one below leave XmlObject at its default, to be set later through
    /// the public setter.
    /// </summary>
    public XmlObjectContent(IXmlSerializer<TObject> serializer, string type) : base(type)
    {
        this.serializer = serializer;
    }

    public XmlObjectContent(IXmlSerializer<TObject> serializer) : this(serializer, "text/xml") { }

    public XmlObjectContent(TObject xmlObject, IXmlSerializer<TObject> serializer) : this(serializer, "text/xml") => XmlObject = xmlObject;

    public XmlObjectContent(TObject xmlObject, IXmlSerializer<TObject> serializer, string rootElementName, string rootElementNamespace) : this(xmlObject, serializer)
    {
        this.rootElementName = rootElementName;
        this.rootElementNamespace = rootElementNamespace;
    }

    public TObject XmlObject { get; set; }

    public override TOut ApplyVisitor<TOut>(IContentVisitor<TOut> visitor)
    {
        // Passes TObject explicitly to the visitor's generic Visit overload.
        return visitor.Visit<TObject>(this);
    }

    public override TOut ApplyVisitor<T, TOut>(IContentVisitor<T, TOut> visitor, T arg)
    {
        return visitor.Visit<TObject>(this, arg);
    }


    /// <summary>
    /// Writes an optional start element, then lets the serializer emit XmlObject into the same
    /// writer. With a name but no namespace, the element is written without a namespace. With no
    /// name, nothing precedes the serialized object.
    /// </summary>
    public async Task WriteToAsync(XmlWriter xmlWriter)
    {
        if (rootElementName != null)
        {
            if (rootElementNamespace != null)
            {
                xmlWriter.WriteStartElement(rootElementName, rootElementNamespace);
                // This is a bit of a hack to force this element to use the correct namespace
                //  and namespace prefix, without this the XmlSerializer will generate a new prefix
                //  and emit the following element namespace pair
                //      <ns1:element xmlns:ns1="namespace">
                xmlWriter.WriteAttributeString("xmlns", null, null, rootElementNamespace);
            }
            else
            {
                xmlWriter.WriteStartElement(rootElementName);
            }
        }

        await serializer.SerializeAsync(XmlObject, xmlWriter);
    }
}

public class XmlStringContent : Content
{
    public XmlStringContent(string type, string content) : base(type)
    {
        XmlString = content;
    }

    public XmlStringContent(string xmlString) : this("text/xml", xmlString)
    {
    }

    public string XmlString { get; private set; }

    public XmlReader GetXmlReader()
    {
        // Each call creates a new reader over XmlString, positioned at the start. Async is set so
        // that the caller can use the reader's async methods; the caller owns the returned reader.
        return XmlReader.Create(new StringReader(XmlString), new XmlReaderSettings { Async = true });
    }

    public override TOut ApplyVisitor<TOut>(IContentVisitor<TOut> visitor)
    {
        return visitor.Visit(this);
    }

    public override TOut ApplyVisitor<T, TOut>(IContentVisitor<T, TOut> visitor, T arg)
    {
        return visitor.Visit(this, arg);
    }
}
