/*
 * Maps a single character or a string to a LayoutWordType category.
 */
namespace Solridex.Editor.TelerikEx.Utils;

public interface ILayoutWordComparator
{
    LayoutWordType GetLayoutWordType(char chr);
    LayoutWordType GetLayoutWordType(string str);
}
