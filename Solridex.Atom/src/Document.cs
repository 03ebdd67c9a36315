/*
 * Gives Atom feeds and entries a common shape: id, title, updated time, author, links and
 * extension elements, with visitor dispatch so a serializer can treat Entry and Feed separately. A
 * Feed adds its entries, and an Entry adds its content.
 */
namespace Solridex.Atom;

public abstract class Document
{
    /// <summary>
    /// Both lists start empty, so serializers can enumerate them without null checks.
    /// </summary>
    public Document()
    {
        Links = new List<Link>();
        ElementExtensions = new List<ElementExtension>();
    }

    public Uri Id { get; set; }
    public Text Title { get; set; }
    public DateTimeOffset? Updated { get; set; }
    public Person Author { get; set; }

    public List<Link> Links { get; set; }
    public List<ElementExtension> ElementExtensions { get; set; }

    public abstract TOut ApplyVisitor<TOut>(IDocumentVisitor<TOut> visitor);
}

public sealed class Entry : Document
{
    public override TOut ApplyVisitor<TOut>(IDocumentVisitor<TOut> visitor)
    {
        return visitor.Visit(this);
    }

    public Content Content { get; set; }
}

public sealed class Feed : Document
{
    public Feed()
    {
        Entries = new List<Entry>();
    }

    public override TOut ApplyVisitor<TOut>(IDocumentVisitor<TOut> visitor)
    {
        return visitor.Visit(this);
    }

    public List<Entry> Entries { get; set; }
}
