namespace Solridex.Atom;

/// <summary>
/// Double dispatch over the content kinds; see Content.ApplyVisitor.
/// </summary>
public interface IContentVisitor<TOut>
{
    TOut Visit(BinaryContent inlineBinaryContent);
    TOut Visit(ExternalContent externalContent);
    TOut Visit(XmlStringContent inlineXmlContent);
    TOut Visit(TextContent inlineTextContent);
    TOut Visit<TObject>(XmlObjectContent<TObject> xmlObjectContent);
}

/// <summary>
/// As <see cref="IContentVisitor{TOut}"/>, with an argument handed to each visit.
/// </summary>
public interface IContentVisitor<T, TOut>
{
    TOut Visit(BinaryContent inlineBinaryContent, T arg);
    TOut Visit(ExternalContent externalContent, T arg);
    TOut Visit(XmlStringContent inlineXmlContent, T arg);
    TOut Visit(TextContent inlineTextContent, T arg);
    TOut Visit<TObject>(XmlObjectContent<TObject> xmlObjectContent, T arg);
}
