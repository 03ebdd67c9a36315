/*
 * Collects spell-checking options: tri-state flags for what to check, ignore, report and suggest,
 * plus the collection of dictionary files. Each setter writes its field and raises PropertyChanged
 * with the property's name only when the new value differs, so reassigning the same value is
 * silent. No setter looks at another property, so a combination such as DisableSpellCheck true
 * with SpellcheckAsYouType true is stored exactly as given. This class applies no rule between the
 * options.
 */
using Solridex.Editor.Common.Spellchecking;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels;

public class SpellcheckSettingsViewModel : INotifyPropertyChanged
{
  private bool? _DisableSpellCheck;
  public bool? DisableSpellCheck
  {
    get
    {
      return _DisableSpellCheck;
    }
    set
    {
      // Null means not set and is distinct from false. The lifted != treats null to null as
      // unchanged and null to false as a change.
      if (_DisableSpellCheck != value)
      {
        _DisableSpellCheck = value;
        OnPropertyChanged(nameof(DisableSpellCheck));
      }
    }
  }

  private bool? _SpellcheckAsYouType;
  public bool? SpellcheckAsYouType
  {
    get
    {
      return _SpellcheckAsYouType;
    }
    set
    {
      if (_SpellcheckAsYouType != value)
      {
        _SpellcheckAsYouType = value;
        OnPropertyChanged(nameof(SpellcheckAsYouType));
      }
    }
  }

  private bool? _CapitalizeFirstLetterOfSentence;
  public bool? CapitalizeFirstLetterOfSentence
  {
    get
    {
      return _CapitalizeFirstLetterOfSentence;
    }
    set
    {
      if (_CapitalizeFirstLetterOfSentence != value)
      {
        _CapitalizeFirstLetterOfSentence = value;
        OnPropertyChanged(nameof(CapitalizeFirstLetterOfSentence));
      }
    }
  }

  private bool? _IgnoreWordsInAllCaps;
  public bool? IgnoreWordsInAllCaps
  {
    get
    {
      return _IgnoreWordsInAllCaps;
    }
    set
    {
      if (_IgnoreWordsInAllCaps != value)
      {
        _IgnoreWordsInAllCaps = value;
        OnPropertyChanged(nameof(IgnoreWordsInAllCaps));
      }
    }
  }

  private bool? _IgnoreDomainNames;
  public bool? IgnoreDomainNames
  {
    get
    {
      return _IgnoreDomainNames;
    }
    set
    {
      if (_IgnoreDomainNames != value)
      {
        _IgnoreDomainNames = value;
        OnPropertyChanged(nameof(IgnoreDomainNames));
      }
    }
  }

  /// <summary>
  /// IgnoreMixedCaseWords and ReportMixedCaseWords are separate fields, as are
  /// IgnoreWordsWithDigits and ReportWordsWithDigits. Setting one never updates its counterpart.
  /// </summary>
  private bool? _IgnoreMixedCaseWords;
  public bool? IgnoreMixedCaseWords
  {
    get
    {
      return _IgnoreMixedCaseWords;
    }
    set
    {
      if (_IgnoreMixedCaseWords != value)
      {
        _IgnoreMixedCaseWords = value;
        OnPropertyChanged(nameof(IgnoreMixedCaseWords));
      }
    }
  }

  private bool? _IgnoreWordsWithDigits;
  public bool? IgnoreWordsWithDigits
  {
    get
    {
      return _IgnoreWordsWithDigits;
    }
    set
    {
      if (_IgnoreWordsWithDigits != value)
      {
        _IgnoreWordsWithDigits = value;
        OnPropertyChanged(nameof(IgnoreWordsWithDigits));
      }
    }
  }

  private bool? _IgnoreNumbers;
  public bool? IgnoreNumbers
  {
    get
    {
      return _IgnoreNumbers;
    }
    set
    {
      if (_IgnoreNumbers != value)
      {
        _IgnoreNumbers = value;
        OnPropertyChanged(nameof(IgnoreNumbers));
      }
    }
  }

  private bool? _IgnoreCapitalizedWords;
  public bool? IgnoreCapitalizedWords
  {
    get
    {
      return _IgnoreCapitalizedWords;
    }
    set
    {
      if (_IgnoreCapitalizedWords != value)
      {
        _IgnoreCapitalizedWords = value;
        OnPropertyChanged(nameof(IgnoreCapitalizedWords));
      }
    }
  }

  /// <summary>
  /// The split and possessive options are independent flags too. The class does not interpret them;
  /// it only stores and announces them.
  /// </summary>
  private bool? _SplitHyphenatedWords;
  public bool? SplitHyphenatedWords
  {
    get
    {
      return _SplitHyphenatedWords;
    }
    set
    {
      if (_SplitHyphenatedWords != value)
      {
        _SplitHyphenatedWords = value;
        OnPropertyChanged(nameof(SplitHyphenatedWords));
      }
    }
  }

  private bool? _SplitContractedWords;
  public bool? SplitContractedWords
  {
    get
    {
      return _SplitContractedWords;
    }
    set
    {
      if (_SplitContractedWords != value)
      {
        _SplitContractedWords = value;
        OnPropertyChanged(nameof(SplitContractedWords));
      }
    }
  }

  private bool? _AllowPossessives;
  public bool? AllowPossessives
  {
    get
    {
      return _AllowPossessives;
    }
    set
    {
      if (_AllowPossessives != value)
      {
        _AllowPossessives = value;
        OnPropertyChanged(nameof(AllowPossessives));
      }
    }
  }

  private bool? _ReportUncapitalizedWords;
  public bool? ReportUncapitalizedWords
  {
    get
    {
      return _ReportUncapitalizedWords;
    }
    set
    {
      if (_ReportUncapitalizedWords != value)
      {
        _ReportUncapitalizedWords = value;
        OnPropertyChanged(nameof(ReportUncapitalizedWords));
      }
    }
  }

  /// <summary>
  /// There is no batch setter, so changing several report flags raises one event for each property
  /// whose value differs.
  /// </summary>
  private bool? _ReportDoubledWords;
  public bool? ReportDoubledWords
  {
    get
    {
      return _ReportDoubledWords;
    }
    set
    {
      if (_ReportDoubledWords != value)
      {
        _ReportDoubledWords = value;
        OnPropertyChanged(nameof(ReportDoubledWords));
      }
    }
  }

  private bool? _ReportMixedCaseWords;
  public bool? ReportMixedCaseWords
  {
    get
    {
      return _ReportMixedCaseWords;
    }
    set
    {
      if (_ReportMixedCaseWords != value)
      {
        _ReportMixedCaseWords = value;
        OnPropertyChanged(nameof(ReportMixedCaseWords));
      }
    }
  }

  private bool? _ReportWordsWithDigits;
  public bool? ReportWordsWithDigits
  {
    get
    {
      return _ReportWordsWithDigits;
    }
    set
    {
      if (_ReportWordsWithDigits != value)
      {
        _ReportWordsWithDigits = value;
        OnPropertyChanged(nameof(ReportWordsWithDigits));
      }
    }
  }

  /// <summary>
  /// Each suggestion flag is stored separately, so any mix of the three, including all null, can be
  /// held at once.
  /// </summary>
  private bool? _SuggestSplitWords;
  public bool? SuggestSplitWords
  {
    get
    {
      return _SuggestSplitWords;
    }
    set
    {
      if (_SuggestSplitWords != value)
      {
        _SuggestSplitWords = value;
        OnPropertyChanged(nameof(SuggestSplitWords));
      }
    }
  }

  private bool? _SuggestPhoneticWords;
  public bool? SuggestPhoneticWords
  {
    get
    {
      return _SuggestPhoneticWords;
    }
    set
    {
      if (_SuggestPhoneticWords != value)
      {
        _SuggestPhoneticWords = value;
        OnPropertyChanged(nameof(SuggestPhoneticWords));
      }
    }
  }

  private bool? _SuggestTypographicalWords;
  public bool? SuggestTypographicalWords
  {
    get
    {
      return _SuggestTypographicalWords;
    }
    set
    {
      if (_SuggestTypographicalWords != value)
      {
        _SuggestTypographicalWords = value;
        OnPropertyChanged(nameof(SuggestTypographicalWords));
      }
    }
  }

  private bool? _CaseSensitive;
  public bool? CaseSensitive
  {
    get
    {
      return _CaseSensitive;
    }
    set
    {
      if (_CaseSensitive != value)
      {
        _CaseSensitive = value;
        OnPropertyChanged(nameof(CaseSensitive));
      }
    }
  }

  private bool? _CheckWordParts;
  public bool? CheckWordParts
  {
    get
    {
      return _CheckWordParts;
    }
    set
    {
      if (_CheckWordParts != value)
      {
        _CheckWordParts = value;
        OnPropertyChanged(nameof(CheckWordParts));
      }
    }
  }

  /// <summary>
  /// The field has no access modifier, so it is private by C# default, like the others.
  /// </summary>
  ObservableCollection<DictionaryFile> _Dictionaries;
  public ObservableCollection<DictionaryFile> Dictionaries
  {
    get
    {
      return _Dictionaries;
    }
    set
    {
      // This compares references, so the event fires only when a different collection instance is
      // assigned. Adding or removing dictionary files in the current collection raises that
      // collection's CollectionChanged, not this class's PropertyChanged. A listener that needs
      // both kinds of change has to subscribe to each.
      if (_Dictionaries != value)
      {
        _Dictionaries = value;
        OnPropertyChanged(nameof(Dictionaries));
      }
    }
  }

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName)
  {
    // The delegate is copied into a local before the null check. A handler detaching on another
    // thread between the check and the call then cannot cause a null invocation.
    var handler = PropertyChanged;
    if (handler != null)
    {
      handler(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
