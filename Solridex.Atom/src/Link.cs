/*
 * Holds the href, relation, title and optional media type of one document link. The shorter
 * constructors pass null for the omitted parts, and the serializer then leaves those attributes
 * out.
 */
namespace Solridex.Atom;

public class Link
{
    public Link(System.Uri uri, string rel, string title, string mediaType)
    {
        this.Uri = uri;
        this.Rel = rel;
        this.Title = title;
        this.MediaType = mediaType;
    }

    public Link(System.Uri uri, string rel, string title) : this(uri, rel, title, null)
    {

    }

    public Link(System.Uri uri, string rel) : this(uri, rel, null, null)
    {
    }

    public string MediaType { get; set; }
    public string Title { get; private set; }
    public string Rel { get; private set; }
    public System.Uri Uri { get; private set; }
}
