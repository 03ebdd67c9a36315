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
    // The statuses the editor's spellcheck loops (TelerikEx) switch on besides the ones above.
    MaxErrorsCount,
    Pause,
    Sink,
    CorrectedDouble,
    AlwaysIgnore,
    Ignore,
    CapitalizationError,
    Punctuator,
    SingleLetter,
    SingleWord,
    UnknownWord,
    WrongCasing,
    NumberShouldBeSpelledOut,
    WrongHyphenation,
    // The loops name some of the statuses above in their own words: SCAYT, the producer and
    // GetAllSpellingErrors each switch on their own set. These names are the same values, so what
    // the engine wrapper reports reads alike in every loop.
    /// <summary>
    /// The end of the check: the rest of the text holds no finding.
    /// </summary>
    Done = EndOfFile,
    Success = EndOfFile,
    Correct = EndOfFile,
    /// <summary>
    /// A word that repeats the one before it.
    /// </summary>
    Repeated = DoubleWord,
    Double = DoubleWord,
    /// <summary>
    /// A word of the change list, reported with its replacement.
    /// </summary>
    ChangeAll = AutoCorrect,
    ExcludedWord = AutoCorrect,
    DoNotIndex = Misspelled,
    EngineError = Error,

}
