/*
 * Holds words to skip in every occurrence during spellchecking, with a Changed event for listeners
 * to follow edits.
 */
using System;
using System.Collections.Generic;

namespace Solridex.Editor.Common.Spellchecking;

public interface IIgnoreAllWordsList
{
    void Reset();
    void Add(string word);
    void Remove(string word);
    IEnumerable<string> Words
    {
        get;
    }
    event EventHandler Changed;
}
