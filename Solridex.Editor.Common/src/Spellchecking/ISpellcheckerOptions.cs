/*
 * Reads and writes spellcheck settings and dictionary file lists with the same four methods
 * ISpellchecker declares, plus a Changed event.
 */
using System;
using System.Collections.Generic;

namespace Solridex.Editor.Common.Spellchecking;

public interface ISpellcheckerOptions
{
    SpellcheckSettings GetSettings();
    void SetSettings(SpellcheckSettings settings);
    IEnumerable<DictionaryFile> GetDictionaries();
    void SetDictionaries(IEnumerable<DictionaryFile> dictionaries);
    event EventHandler Changed;
}
