namespace Solridex.Editor.TelerikEx.AutoText;

/// <summary>
/// A word just finished in the editor, handed to the auto-text listeners: the word and the key
/// that ended it. A listener that knows the word sets Replacement, which then takes its place.
/// </summary>
public class AutoTextWord
{
    public AutoTextWord(string word, AutoTextKeyType keyType)
    {
        Word = word;
        KeyType = keyType;
    }

    public string Word { get; }

    public AutoTextKeyType KeyType { get; }

    public IAutoTextReplacement Replacement { get; set; }
}
