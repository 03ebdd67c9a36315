/*
 * Holds the bindable state of a spellcheck window: the current and replacement text, a suggestion
 * list, error and completion flags, and a set of nullable permission flags. Every setter stores a
 * new value and raises PropertyChanged only when it differs from the old one. OnPropertyChanged
 * then derives extra state. Assigning Suggestions recomputes HasSuggestions. Picking a non-null
 * SelectedSuggestion copies it into ReplacementText, which raises its own notification in turn.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Solridex.InScribe.Windows.Spellcheck;

public class SpellcheckViewModel : INotifyPropertyChanged
{
    private bool _IsDone;
    private bool _IsSuccess;
    private string _ErrorText;
    private string _CurrentText;
    private string _ReplacementText;
    private ObservableCollection<string> _Suggestions;
    /// <summary>
    /// Starts as null and stays null until Suggestions gets a value that differs from the current
    /// one. Assigning null to a fresh instance raises nothing, so HasSuggestions remains null
    /// rather than false.
    /// </summary>
    private bool? _HasSuggestions;
    private string _SelectedSuggestion;
    /// <summary>
    /// The Can flags and IsProcessing are bool?, so null is a third state apart from false. They
    /// start as null, and moving from null to false counts as a change and raises a notification.
    /// </summary>
    private bool? _CanIgnore;
    private bool? _CanIgnoreAll;
    private bool? _CanChange;
    private bool? _CanChangeAll;
    private bool? _CanDelete;
    private bool? _CanAdd;
    private bool? _CanSuggest;
    private bool? _CanUndo;
    private bool? _IsProcessing;
    public bool IsDone
    {
        get { return _IsDone; }
        set
        {
            if (_IsDone != value)
            {
                _IsDone = value;
                OnPropertyChanged(nameof(IsDone));
            }
        }
    }

    public bool IsSuccess
    {
        get { return _IsSuccess; }
        set
        {
            if (_IsSuccess != value)
            {
                _IsSuccess = value;
                OnPropertyChanged(nameof(IsSuccess));
            }
        }
    }

    public string ErrorText
    {
        get { return _ErrorText; }
        set
        {
            // String != compares contents, so assigning an equal string built elsewhere raises no
            // notification.
            if (_ErrorText != value)
            {
                _ErrorText = value;
                OnPropertyChanged(nameof(ErrorText));
            }
        }
    }

    public string CurrentText
    {
        get { return _CurrentText; }
        set
        {
            if (_CurrentText != value)
            {
                _CurrentText = value;
                OnPropertyChanged(nameof(CurrentText));
            }
        }
    }

    public string ReplacementText
    {
        get { return _ReplacementText; }
        set
        {
            if (_ReplacementText != value)
            {
                _ReplacementText = value;
                OnPropertyChanged(nameof(ReplacementText));
            }
        }
    }

    public ObservableCollection<string> Suggestions
    {
        get { return _Suggestions; }
        set
        {
            // This compares references, so adding or removing items in the same collection never
            // passes through here and leaves HasSuggestions untouched.
            if (_Suggestions != value)
            {
                _Suggestions = value;
                OnPropertyChanged(nameof(Suggestions));
            }
        }
    }

    public bool? HasSuggestions
    {
        get { return _HasSuggestions; }
        set
        {
            if (_HasSuggestions != value)
            {
                _HasSuggestions = value;
                OnPropertyChanged(nameof(HasSuggestions));
            }
        }
    }

    public string SelectedSuggestion
    {
        get { return _SelectedSuggestion; }
        set
        {
            if (_SelectedSuggestion != value)
            {
                _SelectedSuggestion = value;
                OnPropertyChanged(nameof(SelectedSuggestion));
            }
        }
    }

    public bool? CanIgnore
    {
        get { return _CanIgnore; }
        set
        {
            if (_CanIgnore != value)
            {
                _CanIgnore = value;
                OnPropertyChanged(nameof(CanIgnore));
            }
        }
    }

    public bool? CanIgnoreAll
    {
        get { return _CanIgnoreAll; }
        set
        {
            if (_CanIgnoreAll != value)
            {
                _CanIgnoreAll = value;
                OnPropertyChanged(nameof(CanIgnoreAll));
            }
        }
    }

    public bool? CanChange
    {
        get { return _CanChange; }
        set
        {
            if (_CanChange != value)
            {
                _CanChange = value;
                OnPropertyChanged(nameof(CanChange));
            }
        }
    }

    public bool? CanChangeAll
    {
        get { return _CanChangeAll; }
        set
        {
            if (_CanChangeAll != value)
            {
                _CanChangeAll = value;
                OnPropertyChanged(nameof(CanChangeAll));
            }
        }
    }

    public bool? CanDelete
    {
        get { return _CanDelete; }
        set
        {
            if (_CanDelete != value)
            {
                _CanDelete = value;
                OnPropertyChanged(nameof(CanDelete));
            }
        }
    }

    public bool? CanAdd
    {
        get { return _CanAdd; }
        set
        {
            if (_CanAdd != value)
            {
                _CanAdd = value;
                OnPropertyChanged(nameof(CanAdd));
            }
        }
    }

    public bool? CanSuggest
    {
        get { return _CanSuggest; }
        set
        {
            if (_CanSuggest != value)
            {
                _CanSuggest = value;
                OnPropertyChanged(nameof(CanSuggest));
            }
        }
    }

    public bool? CanUndo
    {
        get { return _CanUndo; }
        set
        {
            if (_CanUndo != value)
            {
                _CanUndo = value;
                OnPropertyChanged(nameof(CanUndo));
            }
        }
    }

    public bool? IsProcessing
    {
        get { return _IsProcessing; }
        set
        {
            if (_IsProcessing != value)
            {
                _IsProcessing = value;
                OnPropertyChanged(nameof(IsProcessing));
            }
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Raises the event first and only then updates derived properties, so listeners see the
    /// Suggestions or SelectedSuggestion change before the HasSuggestions or ReplacementText change
    /// it causes. The derived setters call back into this method, but their names match no case
    /// below, so the chain stops after one step.
    /// </summary>
    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        switch (propertyName)
        {
            // Only null counts as no suggestions; an empty collection still sets HasSuggestions to
            // true.
            case nameof(Suggestions):
                if (Suggestions == null)
                {
                    HasSuggestions = false;
                }
                else
                {
                    HasSuggestions = true;
                }
                break;
            case nameof(SelectedSuggestion):
                // Clearing the selection leaves ReplacementText as it was. For example, selecting
                // "their" sets ReplacementText to "their", and then setting SelectedSuggestion to
                // null keeps "their".
                if (SelectedSuggestion != null)
                {
                    ReplacementText = SelectedSuggestion;
                }
                break;
        }
    }
}
