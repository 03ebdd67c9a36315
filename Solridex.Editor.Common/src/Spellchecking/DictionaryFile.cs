namespace Solridex.Editor.Common.Spellchecking;

/// <summary>
/// A dictionary the spellchecker opens; only active ones are used, and new words go to the user
/// default dictionary.
/// </summary>
public class DictionaryFile
{
    public string Name { get; set; }

    public string FilePath { get; set; }

    public bool IsActive { get; set; }

    public bool IsUserDictionary { get; set; }

    public bool IsUserDefaultDictionary { get; set; }
}
