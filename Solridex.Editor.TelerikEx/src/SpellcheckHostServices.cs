/*
 * Holds the ignore-all words and ignore-once entries in memory and serves them through the two
 * spellchecking list interfaces, each list raising its own Changed event after a change.
 * Ignore-all keeps each word once, by case-sensitive match, and raises Changed only when a word
 * was really added or removed. Ignore-once accepts duplicates and raises Changed on every Add.
 * IsIntact checks whether an ignore-once entry still matches the document.
 */
using System;
using System.Collections.Generic;
using Solridex.Editor.Common.Spellchecking;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.TextSearch;

namespace Solridex.Editor.TelerikEx;

/// <summary>
/// The host lists the spellcheckers read: words ignored everywhere and single occurrences
/// ignored at their position. An ignore-once entry stays intact while the same word still
/// starts at its position.
/// </summary>
internal class SpellcheckHostServices : IIgnoreAllWordsList, IIgnoreOnceWordsList
{
    private readonly TelerikEditor _editor;
    private readonly List<string> _ignoreAll = new();
    private readonly List<IgnoreOnceWord> _ignoreOnce = new();
    private event EventHandler _ignoreAllChanged;
    private event EventHandler _ignoreOnceChanged;

    public SpellcheckHostServices(TelerikEditor editor) => _editor = editor;

    IEnumerable<string> IIgnoreAllWordsList.Words => _ignoreAll;

    IEnumerable<IgnoreOnceWord> IIgnoreOnceWordsList.Words => _ignoreOnce;

    event EventHandler IIgnoreAllWordsList.Changed { add => _ignoreAllChanged += value; remove => _ignoreAllChanged -= value; }

    event EventHandler IIgnoreOnceWordsList.Changed { add => _ignoreOnceChanged += value; remove => _ignoreOnceChanged -= value; }

    void IIgnoreAllWordsList.Reset()
    {
        _ignoreAll.Clear();
        _ignoreAllChanged?.Invoke(this, EventArgs.Empty);
    }

    void IIgnoreAllWordsList.Add(string word)
    {
        if (!_ignoreAll.Contains(word))
        {
            _ignoreAll.Add(word);
            _ignoreAllChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    void IIgnoreAllWordsList.Remove(string word)
    {
        if (_ignoreAll.Remove(word))
        {
            _ignoreAllChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    void IIgnoreOnceWordsList.Reset()
    {
        _ignoreOnce.Clear();
        _ignoreOnceChanged?.Invoke(this, EventArgs.Empty);
    }

    void IIgnoreOnceWordsList.Add(IgnoreOnceWord ignoreOnceWord)
    {
        _ignoreOnce.Add(ignoreOnceWord);
        _ignoreOnceChanged?.Invoke(this, EventArgs.Empty);
    }

    void IIgnoreOnceWordsList.Remove(IgnoreOnceWord ignoreOnceWord)
    {
        if (_ignoreOnce.Remove(ignoreOnceWord))
        {
            _ignoreOnceChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool IsIntact(IgnoreOnceWord ignoreOnceWord)
    {
        // An entry whose position is not a DocumentPosition, or belongs to a document the editor
        // no longer shows, is never intact.
        if (ignoreOnceWord.Position is not DocumentPosition position || position.Document != _editor.Document)
        {
            return false;
        }
        var end = new DocumentPosition(position);
        // Takes one step per character of the word and stops early at the document's end. For
        // "teh" it takes three steps; if only two are possible, the shorter text fails the
        // comparison below.
        for (int i = 0; i < ignoreOnceWord.Word.Length && end.MoveToNext(); i++)
        {
        }
        return string.Equals(new TextRange(position, end).Text, ignoreOnceWord.Word);
    }
}
