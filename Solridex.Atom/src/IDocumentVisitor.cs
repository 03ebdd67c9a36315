namespace Solridex.Atom;

/// <summary>
/// Double dispatch over the two document kinds; see Document.ApplyVisitor.
/// </summary>
public interface IDocumentVisitor<TOut>
{
    TOut Visit(Entry entry);
    TOut Visit(Feed feed);
}
