namespace Solridex.Editor.Common.Spellchecking;

/// <summary>
/// One entry of a dictionary file; Replacement is the other word of the change entries.
/// </summary>
public class DictionaryEntry
{
    public string Word { get; set; }

    public DictionaryEntryType Type { get; set; }

    public string Replacement { get; set; }
}
