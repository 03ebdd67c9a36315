namespace Solridex.Editor.TelerikEx.Highlighter;
using System.Windows.Media;

/// <summary>
/// States the highlighter should use a color
/// Not a dictionary as that needs a unique key, but multiple tags can have the same word
/// </summary>
public class HighlighterTag
{
    /// <summary>
    /// This is matched against HighlighterWord.Tag by exact, case-sensitive equality.
    /// </summary>
    public string Tag { get; set; }

    public Color Color { get; set; }

    public bool IsVisible { get; set; }

    /// <summary>
    /// When several tags match one word, the newest value decides the color.
    /// </summary>
    public DateTime LastUpdated { get; set; }
}
