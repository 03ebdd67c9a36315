/*
 * Holds the on/off switches for auto-text behaviour as bool properties that data-bound UI can
 * observe. Each setter stores the new value and raises PropertyChanged with the property's name,
 * but only when the value actually differs, so writing the same value twice gives at most one
 * notification. Every switch starts false except EnableSuppressingHotkeys, which starts true.
 * Clone gives a shallow copy whose switches can be edited without touching the original's flags.
 */
using System.ComponentModel;

namespace Solridex.Editor.TelerikEx.AutoText;

public class AutoTextSettings : INotifyPropertyChanged
{
    /// <summary>
    /// Backing fields for the public switches; as bools they default to false, so a new instance
    /// has every feature off unless a field is initialized otherwise.
    /// </summary>
    private bool _correctSpacingAfterRemovingPunctuation;
    private bool _correctCapitalizationAfterRemovingPunctuation;
    private bool _suppressExtraSpaces;
    private bool _autoCapitalizeFirstLetterAsYouType;
    private bool _doubleSpaceSentences;
    private bool _removePunctuationWhenHittingEnter;
    private bool _removeSpacesWhenHittingEnter;
    private bool _removeSpacesAsYouType;
    private bool _autoCapitalizeFirstLetterWhenHittingEnter;
    private bool _autoReplacePunctuation;
    /// <summary>
    /// The only switch initialized to true, so hotkey suppression is on for a new instance and
    /// carries over to clones unless set false.
    /// </summary>
    private bool _enableSuppressingHotkeys = true;
    private bool _allowSpecialCharactersInTriggers;

    /// <summary>
    /// Every property below follows the same pattern: the getter returns its backing field and the
    /// setter compares before assigning, so listeners see only real changes.
    /// </summary>
    public bool CorrectSpacingAfterRemovingPunctuation
    {
        get => _correctSpacingAfterRemovingPunctuation;
        set
        {
            // Skipping equal values keeps bindings from re-running on no-op writes; for example,
            // setting true while already true raises nothing.
            if (_correctSpacingAfterRemovingPunctuation != value)
            {
                _correctSpacingAfterRemovingPunctuation = value;
                // nameof keeps the notified name in step with the property if it is renamed, which
                // matters because bindings match on that string.
                OnPropertyChanged(nameof(CorrectSpacingAfterRemovingPunctuation));
            }
        }
    }

    public bool CorrectCapitalizationAfterRemovingPunctuation
    {
        get => _correctCapitalizationAfterRemovingPunctuation;
        set
        {
            if (_correctCapitalizationAfterRemovingPunctuation != value)
            {
                _correctCapitalizationAfterRemovingPunctuation = value;
                OnPropertyChanged(nameof(CorrectCapitalizationAfterRemovingPunctuation));
            }
        }
    }

    public bool SuppressExtraSpaces
    {
        get => _suppressExtraSpaces;
        set
        {
            if (_suppressExtraSpaces != value)
            {
                _suppressExtraSpaces = value;
                OnPropertyChanged(nameof(SuppressExtraSpaces));
            }
        }
    }

    public bool AutoCapitalizeFirstLetterAsYouType
    {
        get => _autoCapitalizeFirstLetterAsYouType;
        set
        {
            if (_autoCapitalizeFirstLetterAsYouType != value)
            {
                _autoCapitalizeFirstLetterAsYouType = value;
                OnPropertyChanged(nameof(AutoCapitalizeFirstLetterAsYouType));
            }
        }
    }

    public bool DoubleSpaceSentences
    {
        get => _doubleSpaceSentences;
        set
        {
            if (_doubleSpaceSentences != value)
            {
                _doubleSpaceSentences = value;
                OnPropertyChanged(nameof(DoubleSpaceSentences));
            }
        }
    }

    public bool RemovePunctuationWhenHittingEnter
    {
        get => _removePunctuationWhenHittingEnter;
        set
        {
            if (_removePunctuationWhenHittingEnter != value)
            {
                _removePunctuationWhenHittingEnter = value;
                OnPropertyChanged(nameof(RemovePunctuationWhenHittingEnter));
            }
        }
    }

    public bool RemoveSpacesWhenHittingEnter
    {
        get => _removeSpacesWhenHittingEnter;
        set
        {
            if (_removeSpacesWhenHittingEnter != value)
            {
                _removeSpacesWhenHittingEnter = value;
                OnPropertyChanged(nameof(RemoveSpacesWhenHittingEnter));
            }
        }
    }

    public bool RemoveSpacesAsYouType
    {
        get => _removeSpacesAsYouType;
        set
        {
            if (_removeSpacesAsYouType != value)
            {
                _removeSpacesAsYouType = value;
                OnPropertyChanged(nameof(RemoveSpacesAsYouType));
            }
        }
    }

    public bool AutoCapitalizeFirstLetterWhenHittingEnter
    {
        get => _autoCapitalizeFirstLetterWhenHittingEnter;
        set
        {
            if (_autoCapitalizeFirstLetterWhenHittingEnter != value)
            {
                _autoCapitalizeFirstLetterWhenHittingEnter = value;
                OnPropertyChanged(nameof(AutoCapitalizeFirstLetterWhenHittingEnter));
            }
        }
    }

    public bool AutoReplacePunctuation
    {
        get => _autoReplacePunctuation;
        set
        {
            if (_autoReplacePunctuation != value)
            {
                _autoReplacePunctuation = value;
                OnPropertyChanged(nameof(AutoReplacePunctuation));
            }
        }
    }

    public bool EnableSuppressingHotkeys
    {
        get => _enableSuppressingHotkeys;
        set
        {
            if (_enableSuppressingHotkeys != value)
            {
                _enableSuppressingHotkeys = value;
                OnPropertyChanged(nameof(EnableSuppressingHotkeys));
            }
        }
    }

    public bool AllowSpecialCharactersInTriggers
    {
        get => _allowSpecialCharactersInTriggers;
        set
        {
            if (_allowSpecialCharactersInTriggers != value)
            {
                _allowSpecialCharactersInTriggers = value;
                OnPropertyChanged(nameof(AllowSpecialCharactersInTriggers));
            }
        }
    }

    /// <summary>
    /// Raised once per actual change with the changed property's name; Clone itself never raises
    /// it.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
    private void OnPropertyChanged(string propertyName)
    {
        // The null-conditional call turns a change with no subscribers into a silent no-op instead
        // of a NullReferenceException.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Returns a shallow MemberwiseClone typed as object, so callers must cast it back to
    /// AutoTextSettings.
    /// </summary>
    public object Clone()
    {
        // All state is in bool fields, so the copy's switches are independent; the PropertyChanged
        // delegate is copied too, so the clone starts with the handlers the original had at this
        // moment.
        return MemberwiseClone();
    }
}
