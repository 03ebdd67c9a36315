/*
 * Kinds of layout word, from punctuation and whitespace to page breaks, plus None.
 */
namespace Solridex.Editor.TelerikEx.Utils;

public enum LayoutWordType
{
    Period,
    Comma,
    Word,
    WhiteSpace,
    LineBreak,
    PageBreak,
    Other,
    None
}
