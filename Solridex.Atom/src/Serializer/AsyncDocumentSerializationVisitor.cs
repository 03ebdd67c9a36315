/*
 * Writes an Atom feed or entry to an XmlWriter in the Atom namespace. Visit(Feed) writes the
 * feed's own metadata elements and then visits each entry in list order. Visit(Entry) writes the
 * same metadata and, if content is present, a content element whose inside is produced by a
 * ContentSerializationVisitor given the same writer. Writing the metadata throws for a document
 * with no id, no title, or a title that is not PlainText.
 */
using System.Globalization;

namespace Solridex.Atom.Serializer;

internal class AsyncDocumentSerializationVisitor : IDocumentVisitor<Task>
{
    private readonly System.Xml.XmlWriter xmlWriter;
    private readonly ContentSerializationVisitor contentSerializationVisitor = new ContentSerializationVisitor();

    public AsyncDocumentSerializationVisitor(System.Xml.XmlWriter xmlWriter)
    {
        this.xmlWriter = xmlWriter;
    }

    public async Task Visit(Entry entry)
    {
        await xmlWriter.WriteStartElementAsync(null, "entry", "http://www.w3.org/2005/Atom");
        await WriteDocumentElementsAsync(entry);

        if (entry.Content != null)
        {
            await WriteContentAsync(xmlWriter, entry.Content);
        }

        await xmlWriter.WriteEndElementAsync();
    }

    private async Task WriteDocumentElementsAsync(Document document)
    {
        if (document.Id == null)
        {
            throw new InvalidOperationException("Unable to serialize document with missing id");
        }

        xmlWriter.WriteElementString("id", "http://www.w3.org/2005/Atom", document.Id.ToString());

        // The cast runs before the null check, but a null title also casts to null. The null check
        // below therefore reports a missing title before the plain-text check applies.
        PlainText titleText = document.Title as PlainText;

        if (document.Title == null)
        {
            throw new InvalidOperationException("Unable to serialize document without a title");
        }

        if (titleText == null)
        {
            throw new InvalidOperationException("Only plain text can be serialized as the document title");
        }

        xmlWriter.WriteElementString("title", "http://www.w3.org/2005/Atom", titleText.Text);

        // A missing Updated value is replaced by the current local time, so an updated element is
        // written for every serialized document.
        var updatedDate = document.Updated ?? DateTimeOffset.Now;
        xmlWriter.WriteElementString("updated", "http://www.w3.org/2005/Atom", ToAtomDateString(updatedDate));

        // An author with no name is skipped entirely.
        if (document.Author != null && document.Author.Name != null)
        {
            xmlWriter.WriteStartElement("author", "http://www.w3.org/2005/Atom");
            xmlWriter.WriteElementString("name", "http://www.w3.org/2005/Atom", document.Author.Name);
            xmlWriter.WriteEndElement();
        }


        foreach (Link link in document.Links)
        {
            xmlWriter.WriteStartElement("link", "http://www.w3.org/2005/Atom");

            if (link.Rel != null)
            {
                xmlWriter.WriteAttributeString("rel", link.Rel);
            }

            if (link.Title != null)
            {
                xmlWriter.WriteAttributeString("title", link.Title);
            }

            // href is written for every link; rel, title and type are written only when they are
            // not null.
            xmlWriter.WriteAttributeString("href", link.Uri.ToString());

            if (link.MediaType != null)
            {
                xmlWriter.WriteAttributeString("type", link.MediaType);
            }

            xmlWriter.WriteEndElement();
        }

        foreach (ElementExtension extension in document.ElementExtensions)
        {
            // Each extension becomes one element with text content, written in list order after
            // the links.
            xmlWriter.WriteElementString(extension.LocalName, extension.Namespace, extension.Value);
        }
    }

    private async Task WriteContentAsync(System.Xml.XmlWriter xmlWriter, Content content)
    {
        xmlWriter.WriteStartElement("content", "http://www.w3.org/2005/Atom");
        // The content visitor receives the writer as its argument and writes the body inside the
        // content element opened above.
        await content.ApplyVisitor<System.Xml.XmlWriter, Task>(this.contentSerializationVisitor, xmlWriter);
        xmlWriter.WriteEndElement();
    }

    public async Task Visit(Feed feed)
    {
        await xmlWriter.WriteStartElementAsync(null, "feed", "http://www.w3.org/2005/Atom");
        await WriteDocumentElementsAsync(feed);
        foreach (Entry entry in feed.Entries)
        {
            await Visit(entry);
        }
        await xmlWriter.WriteEndElementAsync();
    }

    /// <summary>
    /// Picks one of three formats. Midnight at offset zero yields only yyyy-MM-dd. Other times at
    /// offset zero yield UTC with Z, for example 14:30 gives ...T14:30:00Z. Any other offset is
    /// kept, so 14:30 at +02:00 gives ...T14:30:00+02:00.
    /// </summary>
    public static string ToAtomDateString(DateTimeOffset dateTime)
    {
        if (dateTime.Offset == TimeSpan.Zero)
        {
            if (dateTime.TimeOfDay == TimeSpan.Zero)
            {
                return dateTime.ToUniversalTime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }

            return dateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        }

        return dateTime.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
    }
}
