using System;
using System.ComponentModel;

namespace Solridex.Editor.Common.Spellchecking;

/// <summary>
/// Represents the spellcheck settings
/// </summary>
public class SpellcheckSettings : INotifyPropertyChanged
{
	/// <summary>
	/// Clone copies these fields with MemberwiseClone, and that copy also takes the delegate behind
	/// PropertyChanged. Handlers attached to the original are therefore invoked for changes made on
	/// the clone, with the clone as sender. The copy constructor instead starts with no handlers
	/// attached.
	/// </summary>
	private bool _IgnoreWordsInAllCaps;
	private bool _IgnoreDomainNames;
	private bool _IgnoreMixedCaseWords;
	private bool _IgnoreWordsWithDigits;
	private bool _IgnoreNumbers;
	private bool _IgnoreCapitalizedWords;
	private bool _SplitHyphenatedWords;
	private bool _SplitContractedWords;
	private bool _AllowPossessives;
	private bool _ReportUncapitalizedWords;
	private bool _ReportDoubledWords;
	private bool _ReportMixedCaseWords;
	private bool _ReportWordsWithDigits;
	private bool _SuggestSplitWords;
	private bool _SuggestPhoneticWords;
	private bool _SuggestTypographicalWords;
	private bool _CaseSensitive;
	private bool _CheckWordParts;

	/// <summary>
	/// Initializes a new instance of the <see cref="SpellcheckSettings"/> class.
	/// </summary>
	/// <param name="copy">The copy.</param>
	public SpellcheckSettings(SpellcheckSettings copy)
		: this()
	{
		// copy must not be null, or this first read throws NullReferenceException. Because this()
		// has already set the defaults, a field only changes where copy differs from its default.
		// AllowAccentedCaps is not copied because it holds no state. Each setter writes only its
		// own field, so the order of these assignments has no effect.
		IgnoreCapitalizedWords = copy.IgnoreCapitalizedWords;
		IgnoreDomainNames = copy.IgnoreDomainNames;
		IgnoreMixedCaseWords = copy.IgnoreMixedCaseWords;
		IgnoreWordsInAllCaps = copy.IgnoreWordsInAllCaps;
		IgnoreWordsWithDigits = copy.IgnoreWordsWithDigits;
		ReportMixedCaseWords = copy.ReportMixedCaseWords;
		ReportWordsWithDigits = copy.ReportWordsWithDigits;
		SplitContractedWords = copy.SplitContractedWords;
		SuggestPhoneticWords = copy.SuggestPhoneticWords;
		SuggestSplitWords = copy.SuggestSplitWords;
		IgnoreNumbers = copy.IgnoreNumbers;
		SplitHyphenatedWords = copy.SplitHyphenatedWords;
		AllowPossessives = copy.AllowPossessives;
		ReportUncapitalizedWords = copy.ReportUncapitalizedWords;
		ReportDoubledWords = copy.ReportDoubledWords;
		SuggestTypographicalWords = copy.SuggestTypographicalWords;
		CaseSensitive = copy.CaseSensitive;
		CheckWordParts = copy.CheckWordParts;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="SpellcheckSettings"/> class.
	/// </summary>
	public SpellcheckSettings()
	{
		// NOTE: Defaults are defined below rather than using property initializers so that they
		// raise property change notifications, which are required for certain user scenarios

		IgnoreCapitalizedWords = false;
		// The copy constructor runs these assignments first and then overwrites them. Changing a
		// default here therefore alters only freshly built instances, never copies.
		IgnoreDomainNames = false;
		IgnoreMixedCaseWords = false;
		IgnoreWordsInAllCaps = false;
		IgnoreWordsWithDigits = false;
		ReportMixedCaseWords = false;
		ReportWordsWithDigits = false;
		SplitContractedWords = false;
		SuggestPhoneticWords = true;
		SuggestSplitWords = true;
		IgnoreNumbers = true;
		SplitHyphenatedWords = true;
		AllowPossessives = true;
		ReportUncapitalizedWords = true;
		ReportDoubledWords = true;
		SuggestTypographicalWords = true;
		CaseSensitive = true;
		CheckWordParts = false;
	}

	/// <summary>
	/// Gets or sets a value whether or not the editor should allow words in all CAPS.
	/// </summary>
	/// <value><c>true</c> if the editor should allow words in all CAPS; otherwise, <c>false</c>.</value>
	public bool IgnoreWordsInAllCaps
	{
		get { return _IgnoreWordsInAllCaps; }
		set
		{
			// The comparison stops a repeat assignment of the same value from raising
			// PropertyChanged. Listeners hear only real changes, and a listener that writes the
			// current value back does not trigger another notification. Every setter below follows
			// this pattern.
			if (_IgnoreWordsInAllCaps != value)
			{
				_IgnoreWordsInAllCaps = value;
				// The string must match the property name exactly. Listeners that filter on the
				// name miss the change if the property is renamed and this literal is not.
				OnPropertyChanged("IgnoreWordsInAllCaps");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not editor should allow domain names.
	/// </summary>
	/// <value><c>true</c> if the editor should allow domain names; otherwise, <c>false</c>.</value>
	public bool IgnoreDomainNames
	{
		get { return _IgnoreDomainNames; }
		set
		{
			if (_IgnoreDomainNames != value)
			{
				_IgnoreDomainNames = value;
				OnPropertyChanged("IgnoreDomainNames");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to allow mixed-case words.
	/// </summary>
	/// <value><c>true</c> if the editor should allow mixed-case words; otherwise, <c>false</c>.</value>
	public bool IgnoreMixedCaseWords
	{
		get { return _IgnoreMixedCaseWords; }
		set
		{
			if (_IgnoreMixedCaseWords != value)
			{
				_IgnoreMixedCaseWords = value;
				OnPropertyChanged("IgnoreMixedCaseWords");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to allow words with numbers in them.
	/// </summary>
	/// <value><c>true</c> if the editor should allow words with digits; otherwise, <c>false</c>.</value>
	public bool IgnoreWordsWithDigits
	{
		get { return _IgnoreWordsWithDigits; }
		set
		{
			if (_IgnoreWordsWithDigits != value)
			{
				_IgnoreWordsWithDigits = value;
				OnPropertyChanged("IgnoreWordsWithDigits");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not the editor should allow numbers ("23", "5,476.99").
	/// </summary>
	/// <value><c>true</c> if the editor should allow numbers ("23", "5,476.99"); otherwise, <c>false</c>.</value>
	public bool IgnoreNumbers
	{
		get { return _IgnoreNumbers; }
		set
		{
			if (_IgnoreNumbers != value)
			{
				_IgnoreNumbers = value;
				OnPropertyChanged("IgnoreNumbers");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to allow capitalized (first letter capitalized
	/// and not an entire all-cap word) words.
	/// </summary>
	/// <value><c>true</c> if the editor should allow words that are capitalized; otherwise, <c>false</c>.</value>
	public bool IgnoreCapitalizedWords
	{
		get { return _IgnoreCapitalizedWords; }
		set
		{
			if (_IgnoreCapitalizedWords != value)
			{
				_IgnoreCapitalizedWords = value;
				OnPropertyChanged("IgnoreCapitalizedWords");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to split hyphenated words when spell checking.
	/// </summary>
	/// <value><c>true</c> if the editor should split hyphenated words; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>true</c>. When set to <c>false</c>, the editor will perform
	/// the spell check on a hyphenated word as well as each individual word in the hyphenated word.
	/// The user will not be able to select a correction for the individual words that make up the
	/// hyphenated word.
	/// Splitting hyphenated words is preferred due to the fact that Word style sheets allow you to
	/// specify the language in which a style should be spell checked, but not in what language you
	/// want a hyphenated word spell checked. Consequently, it makes more sense to split the words
	/// since the remainder of the document is already spell checked in the style's language.
	/// But if performance is an issue, you may set <see cref="ReportMixedCaseWords"/> to <c>false</c>,
	/// which can dramatically increase spell check performance while only marginally compromising the
	/// spell check quality.
	/// </remarks>
	public bool SplitHyphenatedWords
	{
		get { return _SplitHyphenatedWords; }
		set
		{
			if (_SplitHyphenatedWords != value)
			{
				_SplitHyphenatedWords = value;
				OnPropertyChanged("SplitHyphenatedWords");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to split contracted words ("can't", "I'm") when spell checking.
	/// </summary>
	/// <value><c>true</c> if the editor should split contracted words; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>false</c>. When set to <c>true</c>, the editor will indicate contracted
	/// words ("can't", "I'm") as being misspelled.
	/// </remarks>
	public bool SplitContractedWords
	{
		get { return _SplitContractedWords; }
		set
		{
			if (_SplitContractedWords != value)
			{
				_SplitContractedWords = value;
				OnPropertyChanged("SplitContractedWords");
			}
		}
	}

	/// <summary>
	/// [Deprecated] Gets or sets a value whether or not to allow accented capital letters.
	/// </summary>
	/// <value><c>true</c> if the editor should allow accents on capital letters; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>true</c>.
	/// </remarks>
	[Obsolete("AllowAccentedCaps is being forced to true at all times to prevent application hanging issues when spellchecking large runs of all caps. This property will be removed in a future update.")]
	public bool AllowAccentedCaps
	{
		// Forcing AllowAccentedCaps to true at all times to prevent application hanging issues when
		// spellchecking large runs of all caps.
		get { return true; }
		// The assigned value is dropped. There is no backing field, the getter always returns
		// true, and PropertyChanged is never raised, so a binding to this property never sees a
		// change.
		set { }
	}

	/// <summary>
	/// Gets or sets a value whether or not to allow possessive nouns ("Fred's hat").
	/// </summary>
	/// <value><c>true</c> if the editor should allow possessives; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>true</c>.
	/// </remarks>
	public bool AllowPossessives
	{
		get { return _AllowPossessives; }
		set
		{
			if (_AllowPossessives != value)
			{
				_AllowPossessives = value;
				OnPropertyChanged("AllowPossessives");
			}
		}
	}

	/// <summary>
	/// Determines whether words that are not capitalized are reported as errors.
	/// </summary>
	/// <value>
	/// 	<c>true</c> if uncapitalized words are reported as errors; otherwise, <c>false</c>.
	/// </value>
	/// <remarks>
	/// This setting is initially <c>true</c>.
	/// </remarks>
	public bool ReportUncapitalizedWords
	{
		get { return _ReportUncapitalizedWords; }
		set
		{
			if (_ReportUncapitalizedWords != value)
			{
				_ReportUncapitalizedWords = value;
				OnPropertyChanged("ReportUncapitalizedWords");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to report doubled words ("a a") as errors.
	/// </summary>
	/// <value><c>true</c> if double words should be reported as errors; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>true</c>.
	/// </remarks>
	public bool ReportDoubledWords
	{
		get { return _ReportDoubledWords; }
		set
		{
			if (_ReportDoubledWords != value)
			{
				_ReportDoubledWords = value;
				OnPropertyChanged("ReportDoubledWords");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not mixed case (not all letters capitalized) words should
	/// be reported as spelling errors.
	/// </summary>
	/// <value><c>true</c> if mixed case words should be reported as errors; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>false</c>. When set to <c>true</c>, the editor may report many
	/// algorithmically formed words (such as Turkish language words) as being spelled incorrectly.
	/// </remarks>
	public bool ReportMixedCaseWords
	{
		get { return _ReportMixedCaseWords; }
		set
		{
			if (_ReportMixedCaseWords != value)
			{
				_ReportMixedCaseWords = value;
				OnPropertyChanged("ReportMixedCaseWords");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to allow words with numbers in them ("2ndly", "Win95").
	/// </summary>
	/// <value><c>true</c> if the editor should report words with digits as spelling errors; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>false</c>, as it is recommended that words with numbers not
	/// be reported as errors.
	/// </remarks>
	public bool ReportWordsWithDigits
	{
		get { return _ReportWordsWithDigits; }
		set
		{
			if (_ReportWordsWithDigits != value)
			{
				_ReportWordsWithDigits = value;
				OnPropertyChanged("ReportWordsWithDigits");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to suggest the correct time for misspellings that are
	/// nearly identical to existing words but are broken into two words (for example, when the
	/// user types "logout" instead of "log out") when the user requests suggestions.
	/// </summary>
	/// <value><c>true</c> if the editor should suggest the correct time for misspellings that are nearly
	/// identical to existing words but are broken into two words; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>true</c>. For example, if the user types "negitive", the editor
	/// will suggest the split word "neg itive" as a replacement for the word "negitive".
	/// </remarks>
	public bool SuggestSplitWords
	{
		get { return _SuggestSplitWords; }
		set
		{
			if (_SuggestSplitWords != value)
			{
				_SuggestSplitWords = value;
				OnPropertyChanged("SuggestSplitWords");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to suggest words that sound similar to misspelled words.
	/// </summary>
	/// <value><c>true</c> if the editor should suggest words that sound similar to the word being
	/// checked when the user requests suggestions; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>true</c>. For example, if the user types "recieve", the editor
	/// will suggest the word "receive" as a replacement for the word "recieve".
	/// <note type="note">
	/// The <see cref="CaseSensitive"/> setting has no effect on phonetics based suggestions.
	/// </note>
	/// <note type="caution">
	/// Performance will be greatly affected when allowing word replacements based on phoenetics.
	/// The more suggestions allowed, the
	/// greater the affect on performance. The same is true for lowering
	/// the suggestion threshold level. It is recommended that applications
	/// that are competely offline and provide spell checking (editors) should provide the user with
	/// settings to allow or disallow phonetics based suggestions; by default however, phonetics
	/// suggestions should be off. This will guarantee optimum performance. If a user wants to check
	/// for phonetics style suggestions, they can just check the "allow" setting and run the spell
	/// check again.
	/// </note>
	/// </remarks>
	public bool SuggestPhoneticWords
	{
		get { return _SuggestPhoneticWords; }
		set
		{
			if (_SuggestPhoneticWords != value)
			{
				_SuggestPhoneticWords = value;
				OnPropertyChanged("SuggestPhoneticWords");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to suggest possible replacements for misspelled words
	/// that omit accents and/or capitalization.
	/// </summary>
	/// <value><c>true</c> if the editor should allow suggestions based on accent marks; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>true</c>.
	/// </remarks>
	public bool SuggestTypographicalWords
	{
		get { return _SuggestTypographicalWords; }
		set
		{
			if (_SuggestTypographicalWords != value)
			{
				_SuggestTypographicalWords = value;
				OnPropertyChanged("SuggestTypographicalWords");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to check the case of the words being spell checked.
	/// </summary>
	/// <value><c>true</c> if the editor should check the case of the words being spell checked; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>true</c>. Setting this property to <c>false</c> turns off case
	/// sensitivity and may result in a substantial performance gain.
	/// </remarks>
	public bool CaseSensitive
	{
		get { return _CaseSensitive; }
		set
		{
			if (_CaseSensitive != value)
			{
				_CaseSensitive = value;
				OnPropertyChanged("CaseSensitive");
			}
		}
	}

	/// <summary>
	/// Gets or sets a value whether or not to spell check the component parts of words.
	/// </summary>
	/// <value><c>true</c> if the editor should spell check the individual parts of compound words; otherwise, <c>false</c>.</value>
	/// <remarks>
	/// This setting is initially <c>false</c>. Compound words may be in the dictionary as either
	/// words broken apart by spaces ("Madisoncounty"), by hyphens ("mazda-biased", "Houston-based",
	/// the editor allows no more than two component parts separated by only one hyphen), or as
	/// single components ("on-line", "antisocial"). If <see cref="CheckWordParts"/> is <c>true</c>,
	/// then when the editor encounters a compound word neither as a stand-alone dictionary entry
	/// nor with its component parts separated by hyphens, it will attempt to validate the word by
	/// separating it at the hyphens and checking component parts individually. When compound words
	/// are validated using this method, both components must be spelled correctly or none as the
	/// word. For instance, "guilt-driven" would be accepted where "guilt" and "driven" both exist
	/// as single words in the dictionary, and
	/// "computer-assisted" is a stand-alone word recognized in the dictionary, and
	/// "save-videotape" would be
	/// accepted because "save" exists as a stand-alone word and "videotape" as two separate words.
	/// <note type="note">
	/// Enabling this setting can degrade performance.
	/// </note>
	/// </remarks>
	public bool CheckWordParts
	{
		get { return _CheckWordParts; }
		set
		{
			if (_CheckWordParts != value)
			{
				_CheckWordParts = value;
				OnPropertyChanged("CheckWordParts");
			}
		}
	}

	/// <summary>
	/// Occurs when a property value changes.
	/// </summary>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// Called when a property value changes.
	/// </summary>
	/// <param name="propertyName">Name of the property whose value changed.</param>
	private void OnPropertyChanged(string? propertyName)
	{
		// The null-conditional call reads the handler once. With no subscribers the event args are
		// never created and nothing is called. A handler removed on another thread between the
		// check and the call cannot lead to invoking null.
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Creates a shallow copy of the current <see cref="SpellcheckSettings"/>.
	/// </summary>
	/// <returns>A shallow copy of the current <see cref="SpellcheckSettings"/>.</returns>
	public object Clone()
	{
		// Perform a simple memberwise copy
		return MemberwiseClone();
	}
}
