/*
 * Steers a running spellcheck from the consumer's side: restart, continue with or without an
 * action on a word, cancel at a chosen cursor position, suspend and resume. It also edits the
 * dictionary and the change-all and ignore-all lists, and exposes status flags plus the Error of a
 * faulted run.
 */
using System;
using System.Collections.Generic;

namespace Solridex.Editor.Common.Spellchecking;

public interface ISpellcheckProducer
{
    void Restart();
    void ContinueWithUI();
    void ContinueWithAction(SpellcheckAction action, string word);
    void Cancel(SpellcheckCursor cursorPosition);
    IList<string> GetSuggestions(string word);
    void AddToDictionary(string word);
    void AddToChangeAll(string word, string word2);
    void AddToIgnoreAll(string word);
    bool IsSucceeded
    {
        get;
    }
    bool IsCompleted
    {
        get;
    }
    bool IsCancellationRequested
    {
        get;
    }
    bool IsFaulted
    {
        get;
    }
    Exception Error
    {
        get;
    }
    bool CanExecuteAction(SpellcheckAction action);

    void RemoveFromDictionary(string word);

    ISpellcheckerOptions SpellcheckerOptions { get; }
    void Suspend();
    void Resume();
}
