namespace Solridex.Editor.TelerikEx;

/// <summary>
/// A word the spellchecker rejected and why.
/// </summary>
public class SpellingErrorInfo
{
    public string Word { get; set; }

    public SpellingErrorReason Reason { get; set; }
}
