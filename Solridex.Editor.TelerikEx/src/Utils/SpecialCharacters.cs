namespace Solridex.Editor.TelerikEx.Utils;

/// <summary>
/// Defines some special characters shared across modules.
/// </summary>
public static class SpecialCharacters
{
    /// <summary>
    /// Character value for potential line break
    /// </summary>
    public const string LineBreak = "\u00AC"; // utf8: c2,ac (hex). c2=194, ac=172

    /// <summary>
    /// Character value for non-breaking space
    /// </summary>
    public const string NBSP = "\u00A0";  // utf8: c2,a0. c2=194, a0=160

    /// <summary>
    /// Character value for a space
    /// </summary>
    public const string Space = "\u0020";

    /// <summary>
    /// Character value for zero-width space
    /// </summary>
    public const string ZWSP = "\u200B";
}
