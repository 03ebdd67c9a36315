/*
 * Wraps a spellcheck engine: checking text against an ignore list and a change list, giving
 * suggestions, and editing user dictionary, change-all and ignore-all entries, settings and
 * dictionary files.
 */
using System.Collections.Generic;

namespace Solridex.Editor.Common.Spellchecking;

using System;

public interface ISpellchecker
{
    /// <summary>
    /// Language has only a setter, so it cannot be read back through this interface.
    /// </summary>
    string Language
    {
        set;
    }
    bool ProvideSuggestions
    {
        get; set;
    }
    List<string> GetSuggestions(string word);
    /// <summary>
    /// CheckAllText gathers every finding for the whole text, whereas CheckText returns one result
    /// from startIndex onward.
    /// </summary>
    List<CheckResult> CheckAllText(string text, IEnumerable<string> ignoreList, Dictionary<string, string> changeList);
    CheckResult CheckText(string text, IEnumerable<string> ignoreList, Dictionary<string, string> changeList = null, int startIndex = 0);
    void AddToUserDictionary(string word);
    void AddToChangeAll(string word, string word2);
    void RemoveFromChangeAll(string word);
    void AddToIgnoreAll(string word);
    void RemoveFromIgnoreAll(string word);
    void Restart();
    void RemoveFromUserDictionary(string word);
    IEnumerable<DictionaryEntry> GetDictionaryWords(string dictionaryPath);
    void SetDictionaryWords(string dictionaryPath, IEnumerable<DictionaryEntry> words);
    SpellcheckSettings GetSettings();
    void SetSettings(SpellcheckSettings settings);
    IEnumerable<DictionaryFile> GetDictionaries();
    void SetDictionaries(IEnumerable<DictionaryFile> dictionaries);
    event EventHandler Changed;
    event EventHandler WordAdded;
    void ResetChangeAll();
    void AddDictionary(DictionaryFile dictionary);
}
