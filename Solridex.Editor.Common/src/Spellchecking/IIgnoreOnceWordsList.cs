/*
 * Holds words to skip once. Unlike the ignore-all list, it stores IgnoreOnceWord entries rather
 * than strings and offers an IsIntact test on a stored entry.
 */
using System;
using System.Collections.Generic;

namespace Solridex.Editor.Common.Spellchecking;

public interface IIgnoreOnceWordsList
{
    void Reset();
    void Add(IgnoreOnceWord ignoreOnceWord);
    void Remove(IgnoreOnceWord ignoreOnceWord);
    IEnumerable<IgnoreOnceWord> Words
    {
        get;
    }
    bool IsIntact(IgnoreOnceWord ignoreOnceWord);
    event EventHandler Changed;
}
