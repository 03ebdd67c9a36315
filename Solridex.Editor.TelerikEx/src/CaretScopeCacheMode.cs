/*
 * Selects which side, left or right, a caret scope cache anchors to.
 */
namespace Solridex.Editor.TelerikEx;

public enum CaretScopeCacheMode
{
    AnchorLeft,
    AnchorRight
}
