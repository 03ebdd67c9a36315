namespace Solridex.Editor.TelerikEx.Highlighter;
/// <summary>
/// States the highlighter should use a placeholder {tag} rather than the {word}
/// Not a dictionary as that needs a unique key, but multiple words can have the same tag
/// </summary>
public class HighlighterWord
{
    /// <summary>
    /// The text is compared after Sanitize and without regard to case.
    /// </summary>
    public string Text { get; set; }

    public string Tag { get; set; }
}
