/*
 * A struct with no fields; Value is its shared default instance.
 */
namespace Solridex.Editor.TelerikEx.Utils;

public struct Empty
{
    public static readonly Empty Value = new Empty();
}
