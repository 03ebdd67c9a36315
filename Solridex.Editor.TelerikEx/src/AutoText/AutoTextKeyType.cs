/*
 * Lists the key categories an auto-text key press can be sorted into.
 */
namespace Solridex.Editor.TelerikEx.AutoText;

public enum AutoTextKeyType
{
    Ignore,
    Comma,
    Period,
    Backspace,
    Delete,
    Enter,
    Space,
    Apostrophe,
    Other
}
