namespace Solridex.Editor.Common.Spellchecking;

/// <summary>
/// A single occurrence the user chose to skip; Position is the editor's own document position.
/// </summary>
public class IgnoreOnceWord
{
    public string Word { get; set; }

    public bool IsDoubleWord { get; set; }

    public object Position { get; set; }
}
