/*
 * Callbacks for the start and end of an HTML node, each returning a VisitorAction.
 */
namespace Solridex.Editor.TelerikEx.FormatProviders.Html;

public interface IHtmlVisitor
{
    VisitorAction VisitNodeStart(VisitableHtmlNode visitableNode);
    VisitorAction VisitNodeEnd(VisitableHtmlNode visitableNode);
}
