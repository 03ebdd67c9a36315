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

}
