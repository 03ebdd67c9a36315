/*
 * Positions where a cancelled spellcheck leaves the cursor, as passed to the producer's Cancel.
 */
namespace Solridex.Editor.Common.Spellchecking;

public enum SpellcheckCursor
{
    Default,
    CurrentWord,
    Begin,
    End,
}
