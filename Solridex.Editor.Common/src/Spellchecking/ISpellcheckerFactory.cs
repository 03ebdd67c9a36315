/*
 * Creates spellcheck engines and also exposes an engine and the options through properties.
 */
namespace Solridex.Editor.Common.Spellchecking;

public interface ISpellcheckerFactory
{
    ISpellchecker CreateSpellcheckerEngine();
    ISpellchecker SpellcheckerEngine { get; }
    ISpellcheckerOptions SpellcheckerOptions { get; }
}
