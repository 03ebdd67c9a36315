namespace Solridex.Editor.Common.Spellchecking;

/// <summary>
/// Default is the first member and so the enum's default value.
/// </summary>
public enum SpellcheckAction
{
    Default,
    Add,
    Delete,
    Ignore,
    IgnoreAll,
    Change,
    ChangeAll,
    AutoCorrect,
    Undo,
    Keep,
    // The answers the editor's spellcheck dialog flow (TelerikEx) gives.
    AddToUserDictionary,
    AutoChange,
    ChangeOnce,
    IgnoreOnce,
    NoResponse,
}
