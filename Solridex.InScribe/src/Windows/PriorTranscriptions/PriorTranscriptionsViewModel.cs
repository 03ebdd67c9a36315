/*
 * Holds the bindable state for a window that searches prior transcriptions, shows a chosen one as
 * content or through a template URL, and plays its dictation audio. The state covers search
 * filters, search progress and results, view options, playback position, volume and intervals, the
 * commands a view invokes, and the keyboard shortcuts. Every property follows one pattern: a
 * backing field, and a setter that stores the value and raises PropertyChanged only when the new
 * value differs from the stored one, so each real change gives exactly one notification. The class
 * has no constructor and no logic of its own, so each command, collection, label set and shortcut
 * map stays null until it is assigned through its setter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Shortcuts;


namespace Solridex.InScribe.Windows.PriorTranscriptions
{
    /// <summary>
    /// Serves as a data-binding source. Each setter passes its own property name to
    /// OnPropertyChanged as a string literal, so renaming a property without changing its literal
    /// leaves bindings to the new name without updates.
    /// </summary>
    public class PriorTranscriptionsViewModel : INotifyPropertyChanged, ICanBeDone
    {
        /// <summary>
        /// ByPatient, ByAuthor and ByDocumentType are separate flags. Nothing here keeps them
        /// mutually exclusive or ties them to the matching Has* flags, so any mix of them can be
        /// set at once.
        /// </summary>
        bool _ByPatient;
        public bool ByPatient
        {
            get { return _ByPatient; }
            set
            {
                if (_ByPatient != value)
                {
                    _ByPatient = value;
                    OnPropertyChanged("ByPatient");
                }
            }
        }

        bool _ByAuthor;
        public bool ByAuthor
        {
            get { return _ByAuthor; }
            set
            {
                if (_ByAuthor != value)
                {
                    _ByAuthor = value;
                    OnPropertyChanged("ByAuthor");
                }
            }
        }

        bool _ByDocumentType;
        public bool ByDocumentType
        {
            get { return _ByDocumentType; }
            set
            {
                if (_ByDocumentType != value)
                {
                    _ByDocumentType = value;
                    OnPropertyChanged("ByDocumentType");
                }
            }
        }

        /// <summary>
        /// Uses lifted nullable comparison, so null and 0 count as different values. Going from
        /// null to 0 raises a notification, while assigning null when the field is already null
        /// raises none.
        /// </summary>
        int? _ByTranscriptionId;
        public int? ByTranscriptionId
        {
            get { return _ByTranscriptionId; }
            set
            {
                if (_ByTranscriptionId != value)
                {
                    _ByTranscriptionId = value;
                    OnPropertyChanged("ByTranscriptionId");
                }
            }
        }

        /// <summary>
        /// Setting a Has* flag never changes the By* flag of the same name. A caller that wants
        /// them consistent must set both.
        /// </summary>
        bool _HasDocumentType;
        public bool HasDocumentType
        {
            get { return _HasDocumentType; }
            set
            {
                if (_HasDocumentType != value)
                {
                    _HasDocumentType = value;
                    OnPropertyChanged("HasDocumentType");
                }
            }
        }

        bool _HasAuthor;
        public bool HasAuthor
        {
            get { return _HasAuthor; }
            set
            {
                if (_HasAuthor != value)
                {
                    _HasAuthor = value;
                    OnPropertyChanged("HasAuthor");
                }
            }
        }

        bool _HasPatient;
        public bool HasPatient
        {
            get { return _HasPatient; }
            set
            {
                if (_HasPatient != value)
                {
                    _HasPatient = value;
                    OnPropertyChanged("HasPatient");
                }
            }
        }

        /// <summary>Whether the job should be viewed with its template incorporated into the viewer output.
        /// </summary>
        bool _ViewWithTemplate;
        public bool ViewWithTemplate
        {
            get { return _ViewWithTemplate; }
            set
            {
                if (_ViewWithTemplate != value)
                {
                    _ViewWithTemplate = value;
                    OnPropertyChanged("ViewWithTemplate");
                }
            }
        }

        /// <summary>Whether the job should be viewed in a new browser window
        /// </summary>
        bool _ViewInNewWindow;
        public bool ViewInNewWindow
        {
            get { return _ViewInNewWindow; }
            set
            {
                if (_ViewInNewWindow != value)
                {
                    _ViewInNewWindow = value;
                    OnPropertyChanged("ViewInNewWindow");
                }
            }
        }

        /// <summary>
        /// A change made inside the labels object does not pass through this setter, so it raises
        /// no Labels notification here. Only assigning a different object does.
        /// </summary>
        ClientLabelsViewModel _Labels;
        public ClientLabelsViewModel Labels
        {
            get { return _Labels; }
            set
            {
                if (_Labels != value)
                {
                    _Labels = value;
                    OnPropertyChanged("Labels");
                }
            }
        }

        /// <summary>
        /// Starts as false, not null. Because the type is bool?, null is a third value, and a move
        /// between false and null raises a notification just like a move between false and true.
        /// </summary>
        bool? _IsSearching = false;
        /// <summary>
        /// Whether prior note search is in progress.
        /// </summary>
        public bool? IsSearching
        {
            get { return _IsSearching; }
            set
            {
                if (_IsSearching != value)
                {
                    _IsSearching = value;
                    OnPropertyChanged("IsSearching");
                }
            }
        }

        /// <summary>
        /// Nothing here links this flag to Content or ViewWithTemplateUrl. Filling either of those
        /// leaves it unchanged until it is set on its own.
        /// </summary>
        bool _IsContentReadyToView;
        /// <summary>
        /// Whether prior note is ready to be viewed
        /// </summary>
        public bool IsContentReadyToView
        {
            get { return _IsContentReadyToView; }
            set
            {
                if (_IsContentReadyToView != value)
                {
                    _IsContentReadyToView = value;
                    OnPropertyChanged("IsContentReadyToView");
                }
            }
        }

        /// <summary>
        /// Starts as false like IsSearching, but the two flags are independent. Setting one never
        /// updates the other.
        /// </summary>
        bool? _IsSearchComplete = false;
        public bool? IsSearchComplete
        {
            get { return _IsSearchComplete; }
            set
            {
                if (_IsSearchComplete != value)
                {
                    _IsSearchComplete = value;
                    OnPropertyChanged("IsSearchComplete");
                }
            }
        }

        /// <summary>
        /// Starts as null. Assigning a new collection raises SearchResults. Adding or removing
        /// items in the current collection bypasses this setter and is reported only by the
        /// collection's own CollectionChanged event.
        /// </summary>
        ObservableCollection<TranscriptionViewModel> _SearchResults;
        public ObservableCollection<TranscriptionViewModel> SearchResults
        {
            get { return _SearchResults; }
            set
            {
                if (_SearchResults != value)
                {
                    _SearchResults = value;
                    OnPropertyChanged("SearchResults");
                }
            }
        }

        /// <summary>
        /// Starts as null, unlike IsSearching and IsSearchComplete, which start as false. The first
        /// assignment of false or true from that state therefore raises a notification.
        /// </summary>
        bool? _IsFilteredByPatient = null;
        public bool? IsFilteredByPatient
        {
            get { return _IsFilteredByPatient; }
            set
            {
                if (_IsFilteredByPatient != value)
                {
                    _IsFilteredByPatient = value;
                    OnPropertyChanged("IsFilteredByPatient");
                }
            }
        }

        /// <summary>
        /// Starts as null, so the first assignment of either false or true raises IsJobAppended.
        /// </summary>
        bool? _IsJobAppended = null;
        public bool? IsJobAppended
        {
            get { return _IsJobAppended; }
            set
            {
                if (_IsJobAppended != value)
                {
                    _IsJobAppended = value;
                    OnPropertyChanged("IsJobAppended");
                }
            }
        }

        /// <summary>
        /// Compared by reference like SearchResults, so only replacing the collection raises this
        /// notification. Nothing here keeps its items a subset of SearchResults.
        /// </summary>
        ObservableCollection<TranscriptionViewModel> _SelectedSearchResults;
        public ObservableCollection<TranscriptionViewModel> SelectedSearchResults
        {
            get { return _SelectedSearchResults; }
            set
            {
                if (_SelectedSearchResults != value)
                {
                    _SelectedSearchResults = value;
                    OnPropertyChanged("SelectedSearchResults");
                }
            }
        }

        /// <summary>Whether the user has completed an operation that ends this session.
        /// </summary>
        bool _IsDone;
        /// <summary>
        /// A plain flag: setting it only stores the value and notifies. Whatever ends the session
        /// has to watch for this change.
        /// </summary>
        public bool IsDone
        {
            get { return _IsDone; }
            set
            {
                if (_IsDone != value)
                {
                    _IsDone = value;
                    OnPropertyChanged("IsDone");
                }
            }
        }

        /// <summary>
        /// Uri overloads !=, comparing addresses by value. Assigning a new Uri instance with the
        /// same address therefore raises no notification.
        /// </summary>
        Uri _ViewWithTemplateUrl;
        public Uri ViewWithTemplateUrl
        {
            get { return _ViewWithTemplateUrl; }
            set
            {
                if (_ViewWithTemplateUrl != value)
                {
                    _ViewWithTemplateUrl = value;
                    OnPropertyChanged("ViewWithTemplateUrl");
                }
            }
        }

        /// <summary>
        /// String != compares content. Null and an empty string count as different, so switching
        /// between them raises Content.
        /// </summary>
        string _Content;
        public string Content
        {
            get { return _Content; }
            set
            {
                if (_Content != value)
                {
                    _Content = value;
                    OnPropertyChanged("Content");
                }
            }
        }

        string _StatusMessage;
        /// <summary>
        /// Message indicating result of requested operation to be shown to the user.
        /// </summary>
        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                // Assigning the same message text twice in a row raises only once. A listener that
                // reacts to the event will not see the repeat.
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }

        /// <summary>
        /// Whether Correct button is enabled. Should be true only if a job is selected.
        /// </summary>
        bool _CanCorrect = false;
        /// <summary>
        /// The initializer only restates the default value false.
        /// </summary>
        public bool CanCorrect
        {
            get { return _CanCorrect; }
            set
            {
                if (_CanCorrect != value)
                {
                    _CanCorrect = value;
                    OnPropertyChanged("CanCorrect");
                }
            }
        }

        /// <summary>
        /// This and every other command property below start as null and are compared by reference.
        /// Only assigning a different command object raises a notification.
        /// </summary>
        ICommand _SearchCommand;
        public ICommand SearchCommand
        {
            get { return _SearchCommand; }
            set
            {
                if (_SearchCommand != value)
                {
                    _SearchCommand = value;
                    OnPropertyChanged("SearchCommand");
                }
            }
        }

        ICommand _ViewCommand;
        public ICommand ViewCommand
        {
            get { return _ViewCommand; }
            set
            {
                if (_ViewCommand != value)
                {
                    _ViewCommand = value;
                    OnPropertyChanged("ViewCommand");
                }
            }
        }

        ICommand _CorrectCommand;
        public ICommand CorrectCommand 
        {
            get { return _CorrectCommand; }
            set
            {
                if (_CorrectCommand != value)
                {
                    _CorrectCommand = value;
                    OnPropertyChanged("CorrectCommand");
                }
            }
        }

        ICommand _AppendCommand;
        public ICommand AppendCommand
        {
            get { return _AppendCommand; }
            set
            {
                if (_AppendCommand != value)
                {
                    _AppendCommand = value;
                    OnPropertyChanged("AppendCommand");
                }
            }
        }

        ICommand _UnappendCommand;
        public ICommand UnappendCommand
        {
            get { return _UnappendCommand; }
            set
            {
                if (_UnappendCommand != value)
                {
                    _UnappendCommand = value;
                    OnPropertyChanged("UnappendCommand");
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the other command properties, with an extra blank line
        /// before the closing brace.
        /// </summary>
        ICommand _LoadDictationCommand;
        public ICommand LoadDictationCommand
        {
            get { return _LoadDictationCommand; }
            set
            {
                if (_LoadDictationCommand != value)
                {
                    _LoadDictationCommand = value;
                    OnPropertyChanged("LoadDictationCommand");
                }
            }

        }

        ICommand _PlayCommand;
        public ICommand PlayCommand
        {
            get { return _PlayCommand; }
            set
            {
                if (_PlayCommand != value)
                {
                    _PlayCommand = value;
                    OnPropertyChanged("PlayCommand");
                }
            }
        }

        ICommand _PauseCommand;
        public ICommand PauseCommand
        {
            get { return _PauseCommand; }
            set
            {
                if (_PauseCommand != value)
                {
                    _PauseCommand = value;
                    OnPropertyChanged("PauseCommand");
                }
            }
        }

        ICommand _RewindCommand;
        public ICommand RewindCommand
        {
            get { return _RewindCommand; }
            set
            {
                if (_RewindCommand != value)
                {
                    _RewindCommand = value;
                    OnPropertyChanged("RewindCommand");
                }
            }
        }

        ICommand _ForwardCommand;
        public ICommand ForwardCommand
        {
            get { return _ForwardCommand; }
            set
            {
                if (_ForwardCommand != value)
                {
                    _ForwardCommand = value;
                    OnPropertyChanged("ForwardCommand");
                }
            }
        }

        /// <summary>
        /// TimeSpan compares ticks. Writing a position that has not moved raises nothing, and
        /// nothing here keeps the position within DictationDuration.
        /// </summary>
        TimeSpan _DictationPosition;
        /// <summary>
        /// Current position in audio stream for user viewing.
        /// </summary>
        public TimeSpan DictationPosition
        {
            get { return _DictationPosition; }
            set
            {
                if (_DictationPosition != value)
                {
                    _DictationPosition = value;
                    OnPropertyChanged("DictationPosition");
                }
            }
        }

        /// <summary>
        /// Set on its own. Assigning a duration shorter than the current DictationPosition is not
        /// rejected or adjusted here.
        /// </summary>
        TimeSpan _DictationDuration;
        /// <summary>
        /// Duration of dictation audio stream, for user viewing.
        /// </summary>
        public TimeSpan DictationDuration
        {
            get { return _DictationDuration; }
            set
            {
                if (_DictationDuration != value)
                {
                    _DictationDuration = value;
                    OnPropertyChanged("DictationDuration");
                }
            }
        }

        ICommand _RestartCommand;
        public ICommand RestartCommand
        {
            get { return _RestartCommand; }
            set
            {
                if (_RestartCommand != value)
                {
                    _RestartCommand = value;
                    OnPropertyChanged("RestartCommand");
                }
            }
        }

        ICommand _UnloadDictationCommand;
        public ICommand UnloadDictationCommand
        {
            get { return _UnloadDictationCommand; }
            set
            {
                if (_UnloadDictationCommand != value)
                {
                    _UnloadDictationCommand = value;
                    OnPropertyChanged("UnloadDictationCommand");
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale. For example, when 0.5m is stored, assigning 0.50m counts
        /// as equal and raises no notification. No range is enforced in this setter; any limit
        /// comes from whatever writes the value.
        /// </summary>
        decimal _DictationVolume;
        /// <summary>
        /// Current playback audio volume.
        /// </summary>
        public decimal DictationVolume
        {
            get { return _DictationVolume; }
            set
            {
                if (_DictationVolume != value)
                {
                    _DictationVolume = value;
                    OnPropertyChanged("DictationVolume");
                }
            }
        }

        /// <summary>
        /// Holds the command itself, not a volume. The current level stays in DictationVolume.
        /// </summary>
        ICommand _SetVolume;
        public ICommand SetVolume
        {
            get { return _SetVolume; }
            set
            {
                if (_SetVolume != value)
                {
                    _SetVolume = value;
                    OnPropertyChanged("SetVolume");
                }
            }
        }

        /// <summary>
        /// The increment and the upper limit live in the command that is assigned, not in this
        /// property.
        /// </summary>
        ICommand _SetVolumeLouder;
        /// <summary>
        /// Command to make playback audio louder by one increment, up to maximum.
        /// </summary>
        public ICommand SetVolumeLouder
        {
            get { return _SetVolumeLouder; }
            set
            {
                if (_SetVolumeLouder != value)
                {
                    _SetVolumeLouder = value;
                    OnPropertyChanged("SetVolumeLouder");
                }
            }
        }

        ICommand _SetVolumeSofter;
        /// <summary>
        /// Command to make playback audio softer by one increment, down to zero
        /// </summary>
        public ICommand SetVolumeSofter
        {
            get { return _SetVolumeSofter; }
            set
            {
                if (_SetVolumeSofter != value)
                {
                    _SetVolumeSofter = value;
                    OnPropertyChanged("SetVolumeSofter");
                }
            }
        }

        /// <summary>
        /// Independent of CurrentDictationRow and of the media commands. Loading or clearing a row
        /// does not enable or disable the controls here.
        /// </summary>
        bool _CanUseMediaControls;
        /// <summary>
        /// Whether buttons for controlling dictation audio are enabled
        /// </summary>
        public bool CanUseMediaControls
        {
            get { return _CanUseMediaControls; }
            set
            {
                if (_CanUseMediaControls != value)
                {
                    _CanUseMediaControls = value;
                    OnPropertyChanged("CanUseMediaControls");
                }
            }
        }

        /// <summary>
        /// Compared by reference. Changes to the row object's own properties do not raise
        /// CurrentDictationRow.
        /// </summary>
        TranscriptionViewModel _CurrentDictationRow;
        public TranscriptionViewModel CurrentDictationRow
        {
            get { return _CurrentDictationRow; }
            set
            {
                if (_CurrentDictationRow != value)
                {
                    _CurrentDictationRow = value;
                    OnPropertyChanged("CurrentDictationRow");
                }
            }
        }

        /// <summary>
        /// Double != is true for NaN against NaN, so assigning NaN raises a notification every time
        /// even when NaN is already stored. Negative or zero intervals are accepted here.
        /// </summary>
        double _RewindIntervalInSeconds;
        /// <summary>
        /// The operator's preferred interval for rewinding audio.
        /// </summary>
        public double RewindIntervalInSeconds
        {
            get { return _RewindIntervalInSeconds; }
            set
            {
                if (_RewindIntervalInSeconds != value)
                {
                    _RewindIntervalInSeconds = value;
                    OnPropertyChanged("RewindIntervalInSeconds");
                }
            }
        }

        /// <summary>
        /// Same comparison rules as RewindIntervalInSeconds. NaN always notifies, and no sign or
        /// range check is made.
        /// </summary>
        double _FastForwardIntervalInSeconds;
        /// <summary>
        /// The operator's preferred interval for fast-forwarding audio.
        /// </summary>
        public double FastForwardIntervalInSeconds
        {
            get { return _FastForwardIntervalInSeconds; }
            set
            {
                if (_FastForwardIntervalInSeconds != value)
                {
                    _FastForwardIntervalInSeconds = value;
                    OnPropertyChanged("FastForwardIntervalInSeconds");
                }
            }
        }

        /// <summary>
        /// Whether player settings have been edited.
        /// </summary>
        bool _IsPlaybackSettingsUpdated;
        /// <summary>
        /// Nothing here sets this flag when a playback setting such as the volume or an interval
        /// changes. The code that edits those values must set it itself.
        /// </summary>
        public bool IsPlaybackSettingsUpdated
        {
            get { return _IsPlaybackSettingsUpdated; }
            set
            {
                if (_IsPlaybackSettingsUpdated != value)
                {
                    _IsPlaybackSettingsUpdated = value;
                    OnPropertyChanged("IsPlaybackSettingsUpdated");
                }
            }
        }

        /// <summary>
        /// All keyboard shortcuts, including those inactive.
        /// </summary>
        Dictionary<string, ShortcutViewModel> _AllShortcuts;
        /// <summary>
        /// A Dictionary raises no change events. Adding, removing or replacing entries in the
        /// current map notifies nothing, and only assigning a different dictionary raises
        /// AllShortcuts.
        /// </summary>
        public Dictionary<string, ShortcutViewModel> AllShortcuts
        {
            get { return _AllShortcuts; }
            set
            {
                if (_AllShortcuts != value)
                {
                    _AllShortcuts = value;
                    OnPropertyChanged("AllShortcuts");
                }
            }
        }

        /// <summary>
        /// Raised synchronously by every setter after the backing field already holds the new
        /// value. A handler that reads the property sees the updated value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local before the null check. If the last handler is removed
            // on another thread between the check and the call, the call still uses a non-null
            // delegate.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // Handlers run on the thread that called the setter. If one throws, the exception
                // leaves through the setter, though the new value has already been stored.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }
}
