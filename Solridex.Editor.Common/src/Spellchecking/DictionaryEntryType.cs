/*
 * Kinds of dictionary entries: automatic or conditional changes, each with a case-preserving
 * variant, plus exclusions and ignores.
 */
namespace Solridex.Editor.Common.Spellchecking;

public enum DictionaryEntryType
{
    AutoChange,
    AutoChangePreserveCase,
    CondtitionalChange,
    CondtitionalChangePreserveCase,
    Exclude,
    Ignore,
}
