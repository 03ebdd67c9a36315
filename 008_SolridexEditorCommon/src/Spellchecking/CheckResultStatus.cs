namespace Solridex.Editor.Common.Spellchecking;

/// <summary>
/// OK marks an accepted word; EndOfFile, Error and Unknown describe scan state rather than a word
/// problem.
/// </summary>
public enum CheckResultStatus
{
    OK,
    /// <summary>
    /// Misspelled
    /// </summary>
    Misspelled,
    /// <summary>
    /// AutoCorrect
    /// </summary>
    AutoCorrect,
    /// <summary>
    /// Uncapitalized
    /// </summary>
    Uncapitalized,
    /// <summary>
    /// MixedCase
    /// </summary>
    MixedCase,
    /// <summary>
    /// MixedDigits
    /// </summary>
    MixedDigits,
    /// <summary>
    /// DoubleWord
    /// </summary>
    DoubleWord,
    EndOfFile,
    Error,
    Unknown,
    // The statuses the editor's spellcheck loops (TelerikEx) switch on.
    Success,
    MaxErrorsCount,
    Done,
    Pause,
    EngineError,
    Sink,
    Correct,
    CorrectedDouble,
    ChangeAll,
    AlwaysIgnore,
    Ignore,
    CapitalizationError,
    Double,
    DoNotIndex,
    ExcludedWord,
    Punctuator,
    SingleLetter,
    SingleWord,
    UnknownWord,
    WrongCasing,
    NumberShouldBeSpelledOut,
    WrongHyphenation,
    Repeated,
}
