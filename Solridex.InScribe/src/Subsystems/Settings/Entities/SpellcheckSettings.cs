/*
 * Holds a user's spellcheck options as nullable flags, together with the list of dictionary files.
 * Only three flags get a value in the constructor; every other flag and the dictionary list start
 * as null, so readers must handle null.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Settings.Entities;

public class SpellcheckSettings
{
    /// <summary>
    /// These three start as false, while all other flags stay null until they are assigned.
    /// </summary>
    public SpellcheckSettings()
    {
        CapitalizeFirstLetterOfSentence = false;
        SpellcheckAsYouType = false;
        DisableSpellCheck = false;
    }

    public bool? DisableSpellCheck { get; set; }

    public bool? SpellcheckAsYouType { get; set; }

    public bool? CapitalizeFirstLetterOfSentence { get; set; }

    public bool? IgnoreWordsInAllCaps { get; set; }

    public bool? IgnoreDomainNames { get; set; }

    public bool? IgnoreMixedCaseWords { get; set; }

    public bool? IgnoreWordsWithDigits { get; set; }

    public bool? IgnoreNumbers { get; set; }

    public bool? IgnoreCapitalizedWords { get; set; }

    public bool? SplitHyphenatedWords { get; set; }

    public bool? SplitContractedWords { get; set; }

    public bool? AllowPossessives { get; set; }

    public bool? ReportUncapitalizedWords { get; set; }

    public bool? ReportDoubledWords { get; set; }

    public bool? ReportMixedCaseWords { get; set; }

    public bool? ReportWordsWithDigits { get; set; }

    public bool? SuggestSplitWords { get; set; }

    public bool? SuggestPhoneticWords { get; set; }

    public bool? SuggestTypographicalWords { get; set; }

    public bool? CaseSensitive { get; set; }

    public bool? CheckWordParts { get; set; }

    /// <summary>
    /// Not created by the constructor, so it stays null until something assigns a list.
    /// </summary>
    public List<DictionaryFileSettings> Dictionaries { get; set; }
}
