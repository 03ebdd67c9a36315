/*
 * Writes Atom documents by handing them to AsyncDocumentSerializationVisitor through ApplyVisitor,
 * and reads them in one forward pass over an XmlReader. ReadChildrenAsync walks the children of
 * the element the reader is on and calls back for each child element. ReadDocumentAsync and
 * ReadPersonAsync supply those callbacks, and a feed's entries recurse into ReadDocumentAsync.
 * Every callback must consume exactly the element it is given, so each method leaves the reader
 * just past the element it started on.
 */
using Solridex.Core;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace Solridex.Atom.Serializer;

/// <summary>
/// Reads and writes Atom feed and entry documents. Writing goes through
/// AsyncDocumentSerializationVisitor; reading gives back what it writes: title and author name as
/// plain text, content with a "src" as ExternalContent, with no type or "text"/"html" as
/// TextContent, with an XML type as XmlStringContent and any other type as base64 BinaryContent.
/// Document-level elements outside the Atom namespace become ElementExtensions.
/// </summary>
public class AtomXmlSerializer : IXmlSerializer<Document>
{
    private const string AtomNamespace = "http://www.w3.org/2005/Atom";

    public Task SerializeAsync(Document element, XmlWriter xmlWriter)
    {
        return element.ApplyVisitor(new AsyncDocumentSerializationVisitor(xmlWriter));
    }

    public async Task<Document> DeserializeAsync(XmlReader xmlReader)
    {
        await xmlReader.MoveToContentAsync();

        // Only the namespace and local name count, so an "entry" outside the Atom namespace falls
        // through to the exception.
        if (xmlReader.IsStartElement("entry", AtomNamespace))
        {
            return await ReadDocumentAsync(xmlReader, new Entry());
        }

        if (xmlReader.IsStartElement("feed", AtomNamespace))
        {
            return await ReadDocumentAsync(xmlReader, new Feed());
        }

        throw new XmlException($"Expected an Atom feed or entry, found '{xmlReader.Name}'");
    }

    private static async Task<TDocument> ReadDocumentAsync<TDocument>(XmlReader xmlReader, TDocument document) where TDocument : Document
    {
        // The callback starts with the reader on a child's start tag and must consume that whole
        // element; a child left unread would be seen again by ReadChildrenAsync without end.
        await ReadChildrenAsync(xmlReader, async () =>
        {
            if (xmlReader.NamespaceURI != AtomNamespace)
            {
                // Value joins all descendant text and drops attributes, so <x:a><b>1</b>2</x:a> is
                // kept as "12".
                var element = (XElement)await XNode.ReadFromAsync(xmlReader, CancellationToken.None);
                document.ElementExtensions.Add(new ElementExtension(element.Name.LocalName, element.Name.NamespaceName, element.Value));
                return;
            }

            switch (xmlReader.LocalName)
            {
                case "id":
                    document.Id = new Uri(await xmlReader.ReadElementContentAsStringAsync(), UriKind.RelativeOrAbsolute);
                    break;
                case "title":
                    document.Title = new PlainText(await xmlReader.ReadElementContentAsStringAsync());
                    break;
                case "updated":
                    // A timestamp with no offset is taken as UTC; text that does not parse throws
                    // FormatException and ends the whole read.
                    document.Updated = DateTimeOffset.Parse(await xmlReader.ReadElementContentAsStringAsync(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
                    break;
                case "author":
                    document.Author = await ReadPersonAsync(xmlReader);
                    break;
                case "link":
                    // The attributes must be read before SkipAsync moves off the element; a link
                    // with no href passes null to Uri and throws.
                    document.Links.Add(new Link(new Uri(xmlReader.GetAttribute("href"), UriKind.RelativeOrAbsolute), xmlReader.GetAttribute("rel"), xmlReader.GetAttribute("title"), xmlReader.GetAttribute("type")));
                    await xmlReader.SkipAsync();
                    break;
                // These guards make content inside a feed, and entry inside an entry, fall to
                // default and be skipped.
                case "content" when document is Entry entry:
                    entry.Content = await ReadContentAsync(xmlReader);
                    break;
                case "entry" when document is Feed feed:
                    feed.Entries.Add(await ReadDocumentAsync(xmlReader, new Entry()));
                    break;
                default:
                    await xmlReader.SkipAsync();
                    break;
            }
        });

        return document;
    }

    private static async Task<Person> ReadPersonAsync(XmlReader xmlReader)
    {
        var person = new Person();

        await ReadChildrenAsync(xmlReader, async () =>
        {
            // Only an Atom-namespace name is kept, and a later one overwrites an earlier one; all
            // other children are skipped.
            if (xmlReader.LocalName == "name" && xmlReader.NamespaceURI == AtomNamespace)
            {
                person.Name = await xmlReader.ReadElementContentAsStringAsync();
            }
            else
            {
                await xmlReader.SkipAsync();
            }
        });

        return person;
    }

    private static async Task<Content> ReadContentAsync(XmlReader xmlReader)
    {
        var type = xmlReader.GetAttribute("type");
        var src = xmlReader.GetAttribute("src");

        // A src wins over any body, which is skipped unread.
        if (src != null)
        {
            await xmlReader.SkipAsync();
            return new ExternalContent(new Uri(src, UriKind.RelativeOrAbsolute), type);
        }

        // The comparisons are exact: "text/plain" matches none of these nor the XML suffixes
        // below, so it takes the base64 way.
        if (type == null || type == "text" || type == "html")
        {
            return new TextContent(await xmlReader.ReadElementContentAsStringAsync(), type);
        }

        if (type == "xhtml" || type.EndsWith("/xml", StringComparison.OrdinalIgnoreCase) || type.EndsWith("+xml", StringComparison.OrdinalIgnoreCase))
        {
            // ReadInnerXmlAsync returns the children's markup as a string, so for xhtml any
            // wrapping element stays part of that string.
            return new XmlStringContent(type, await xmlReader.ReadInnerXmlAsync());
        }

        return new BinaryContent(Convert.FromBase64String(await xmlReader.ReadElementContentAsStringAsync()), type);
    }

    /// <summary>
    /// Calls readChild on each child element of the current element (readChild must consume it),
    /// skipping other nodes, and leaves the reader after the current element's end.
    /// </summary>
    private static async Task ReadChildrenAsync(XmlReader xmlReader, Func<Task> readChild)
    {
        // An empty element such as <author/> has no end tag, so one read moves past it and the
        // callback is never called.
        if (xmlReader.IsEmptyElement)
        {
            await xmlReader.ReadAsync();
            return;
        }

        await xmlReader.ReadAsync();

        // MoveToContentAsync skips whitespace, comments and processing instructions; stray text
        // stops it and is skipped below.
        while (await xmlReader.MoveToContentAsync() != XmlNodeType.EndElement)
        {
            if (xmlReader.NodeType == XmlNodeType.Element)
            {
                await readChild();
            }
            else
            {
                await xmlReader.SkipAsync();
            }
        }

        await xmlReader.ReadAsync();
    }
}
