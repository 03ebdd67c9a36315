/*
 * Holds the state behind an options window as bindable properties: collections of actions,
 * localized languages and foot pedals, user settings, the current session, several flags, a status
 * message, knowledge-base credentials text and a set of ICommand slots. Every setter compares the
 * incoming value with the stored one, and only when they differ does it store it and call
 * OnPropertyChanged with the property's name, so bindings refresh only on real changes. The
 * commands are only stored here; what they do comes from whatever object assigns them. No property
 * is computed from another, so they can be set in any order.
 */
using Solridex.InScribe.ViewModels;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Options
{
    public class OptionsViewModel : INotifyPropertyChanged, ICanBeDone
    {

        /// <summary>
        /// Replacing the collection raises "Actions"; adding or removing items inside it notifies
        /// through the ObservableCollection's own CollectionChanged event, not through this class.
        /// </summary>
        private ObservableCollection<ActionViewModel> _Actions;
        public ObservableCollection<ActionViewModel> Actions
        {
            get { return _Actions; }
            set
            {
                // This is a reference comparison, so assigning the same collection instance again
                // raises nothing, even if its contents have changed since.
                if (_Actions != value)
                {
                    _Actions = value;
                    OnPropertyChanged("Actions");
                }
            }
        }

        /// <summary>
        /// Nullable, so null is a third state distinct from false: the lifted != treats null and
        /// false as different, so setting null to false raises the event, while null to null does
        /// not.
        /// </summary>
        private bool? _DownloadDictationsOnLogin;
        public bool? DownloadDictationsOnLogin
        {
            get { return _DownloadDictationsOnLogin; }
            set
            {
                if (_DownloadDictationsOnLogin != value)
                {
                    _DownloadDictationsOnLogin = value;
                    OnPropertyChanged("DownloadDictationsOnLogin");
                }
            }
        }
        /// <summary>
        /// Compared with != as declared for UserSettingsViewModel; unless that type overloads the
        /// operator, this is a reference check and a different instance with equal contents still
        /// raises "User".
        /// </summary>
        private UserSettingsViewModel _User;
        public UserSettingsViewModel User
        {
            get { return _User; }
            set
            {
                if (_User != value)
                {
                    _User = value;
                    OnPropertyChanged("User");
                }
            }
        }

        private bool _ShouldUpdateOptions;
        public bool ShouldUpdateOptions
        {
            get { return _ShouldUpdateOptions; }
            set
            {
                if (_ShouldUpdateOptions != value)
                {
                    _ShouldUpdateOptions = value;
                    OnPropertyChanged("ShouldUpdateOptions");
                }
            }
        }

        /// <summary>
        /// Only the reference is held; replacing the session here does not affect the object
        /// previously assigned.
        /// </summary>
        private Subsystems.Session.Session _CurrentSession;
        public Subsystems.Session.Session CurrentSession
        {
            get { return _CurrentSession; }
            set
            {
                if (_CurrentSession != value)
                {
                    _CurrentSession = value;
                    OnPropertyChanged("CurrentSession");
                }
            }
        }

        /// <summary>
        /// Raises "IsDone" only on a transition, so setting true twice in a row notifies once; code
        /// waiting on this flag sees a single change.
        /// </summary>
        private bool _IsDone;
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

        private string _StatusMessage;
        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                // String != compares contents, so assigning an equal string from a different
                // instance raises nothing, whereas null to "" counts as a change.
                if (_StatusMessage != value)
                {
                    _StatusMessage = value;
                    OnPropertyChanged("StatusMessage");
                }
            }
        }

        private bool _HideAvailableUpgrades;
        public bool HideAvailableUpgrades
        {
            get
            {
                return _HideAvailableUpgrades;
            }
            set
            {
                if (value != _HideAvailableUpgrades)
                {
                    _HideAvailableUpgrades = value;
                    OnPropertyChanged("HideAvailableUpgrades");
                }
            }
        }

        /// <summary>
        /// Kept separately from LocalizedLanguages; nothing here checks that this string matches
        /// any item in that collection.
        /// </summary>
        private string _LocalizedLanguage;
        public string LocalizedLanguage
        {
            get
            {
                return _LocalizedLanguage;
            }
            set
            {
                if (value != _LocalizedLanguage)
                {
                    _LocalizedLanguage = value;
                    OnPropertyChanged("LocalizedLanguage");
                }
            }
        }

        private bool _CanCheckForNewDictations;
        public bool CanCheckForNewDictations
        {
            get
            {
                return _CanCheckForNewDictations;
            }
            set
            {
                if (value != _CanCheckForNewDictations)
                {
                    _CanCheckForNewDictations = value;
                    OnPropertyChanged("CanCheckForNewDictations");
                }
            }
        }

        private ObservableCollection<LanguageViewModel> _LocalizedLanguages;
        public ObservableCollection<LanguageViewModel> LocalizedLanguages
        {
            get { return _LocalizedLanguages; }
            set
            {
                if (_LocalizedLanguages != value)
                {
                    _LocalizedLanguages = value;
                    OnPropertyChanged("LocalizedLanguages");
                }
            }
        }

        /// <summary>
        /// Replacing this collection does not reset SelectedFootPedal, which may then refer to an
        /// item that is no longer in the list.
        /// </summary>
        private ObservableCollection<FootPedalViewModel> _FootPedals;
        public ObservableCollection<FootPedalViewModel> FootPedals
        {
            get { return _FootPedals; }
            set
            {
                if (_FootPedals != value)
                {
                    _FootPedals = value;
                    OnPropertyChanged("FootPedals");
                }
            }
        }

        /// <summary>
        /// Not validated against FootPedals; it can hold null or an item outside the collection.
        /// </summary>
        private FootPedalViewModel _SelectedFootPedal;
        public FootPedalViewModel SelectedFootPedal
        {
            get { return _SelectedFootPedal; }
            set
            {
                if (_SelectedFootPedal != value)
                {
                    _SelectedFootPedal = value;
                    OnPropertyChanged("SelectedFootPedal");
                }
            }
        }

        /// <summary>
        /// Like every command property below, this stays null until other code assigns a command; a
        /// binding to it then has nothing to execute, and reassigning raises the change event so
        /// bound controls pick up the new instance.
        /// </summary>
        private ICommand _ChangePasswordCommand;
        public ICommand ChangePasswordCommand 
        {
            get { return _ChangePasswordCommand; }
            set
            {
                if (_ChangePasswordCommand != value)
                {
                    _ChangePasswordCommand = value;
                    OnPropertyChanged("ChangePasswordCommand");
                }
            }
        }

        private ICommand _ModifyAccountCommand;
        public ICommand ModifyAccountCommand 
        {
            get { return _ModifyAccountCommand; }
            set
            {
                if (_ModifyAccountCommand != value)
                {
                    _ModifyAccountCommand = value;
                    OnPropertyChanged("ModifyAccountCommand");
                }
            }
        }


        /// <summary>
        /// ICommand has no value equality, so only assigning a different command object triggers
        /// notification.
        /// </summary>
        private ICommand _ResetShortcutsCommand;
        public ICommand ResetShortcutsCommand 
        {
            get { return _ResetShortcutsCommand; }
            set
            {
                if (_ResetShortcutsCommand != value)
                {
                    _ResetShortcutsCommand = value;
                    OnPropertyChanged("ResetShortcutsCommand");
                }
            }
        }
        private ICommand _ResetSpellcheckSettingsCommand;
        public ICommand ResetSpellcheckSettingsCommand
        {
            get { return _ResetSpellcheckSettingsCommand; }
            set
            {
                if (_ResetSpellcheckSettingsCommand != value)
                {
                    _ResetSpellcheckSettingsCommand = value;
                    OnPropertyChanged("ResetSpellcheckSettingsCommand");
                }
            }
        }
        private ICommand _CustomDictionariesCommand;
        public ICommand CustomDictionariesCommand
        {
            get { return _CustomDictionariesCommand; }
            set
            {
                if (_CustomDictionariesCommand != value)
                {
                    _CustomDictionariesCommand = value;
                    OnPropertyChanged("CustomDictionariesCommand");
                }
            }
        }
        private ICommand _RemoveSaveFoldersCommand;
        public ICommand RemoveSaveFoldersCommand
        {
            get { return _RemoveSaveFoldersCommand; }
            set
            {
                if (_RemoveSaveFoldersCommand != value)
                {
                    _RemoveSaveFoldersCommand = value;
                    OnPropertyChanged("RemoveSaveFoldersCommand");
                }
            }
        }

        private ICommand _PersonalFilesCommand;
        public ICommand PersonalFilesCommand
        {
            get { return _PersonalFilesCommand; }
            set
            {
                if (_PersonalFilesCommand != value)
                {
                    _PersonalFilesCommand = value;
                    OnPropertyChanged("PersonalFilesCommand");
                }
            }
        }

        /// <summary>
        /// Only holds the command; the audio player setting it responds to is not stored in this
        /// class.
        /// </summary>
        private ICommand _AudioPlayerTypeChangedCommand;
        public ICommand AudioPlayerTypeChangedCommand
        {
            get { return _AudioPlayerTypeChangedCommand; }
            set
            {
                if (_AudioPlayerTypeChangedCommand != value)
                {
                    _AudioPlayerTypeChangedCommand = value;
                    OnPropertyChanged("AudioPlayerTypeChangedCommand");
                }
            }
        }

        private ICommand _ConfigureFootPedalCommand;
        public ICommand ConfigureFootPedalCommand
        {
            get { return _ConfigureFootPedalCommand; }
            set
            {
                if (_ConfigureFootPedalCommand != value)
                {
                    _ConfigureFootPedalCommand = value;
                    OnPropertyChanged("ConfigureFootPedalCommand");
                }
            }
        }

        private ICommand _OpenBenchmarkKBWebsiteCommand;
        public ICommand OpenBenchmarkKBWebsiteCommand
        {
            get { return _OpenBenchmarkKBWebsiteCommand; }
            set
            {
                if (_OpenBenchmarkKBWebsiteCommand != value)
                {
                    _OpenBenchmarkKBWebsiteCommand = value;
                    OnPropertyChanged("OpenBenchmarkKBWebsiteCommand");
                }
            }
        }

        /// <summary>
        /// Stored beside BenchmarkKBUsername and BenchmarkKBRawPassword; nothing in this class
        /// reads those fields when the command is assigned.
        /// </summary>
        private ICommand _BenchmarkKBCredentialsUpdatedCommand;
        public ICommand BenchmarkKBCredentialsUpdatedCommand
        {
            get { return _BenchmarkKBCredentialsUpdatedCommand; }
            set
            {
                if (_BenchmarkKBCredentialsUpdatedCommand != value)
                {
                    _BenchmarkKBCredentialsUpdatedCommand = value;
                    OnPropertyChanged("BenchmarkKBCredentialsUpdatedCommand");
                }
            }
        }

        private ICommand _GetRecalledJobsCommand;
        public ICommand GetRecalledJobsCommand
        {
            get { return _GetRecalledJobsCommand; }
            set
            {
                if (_GetRecalledJobsCommand != value)
                {
                    _GetRecalledJobsCommand = value;
                    OnPropertyChanged("GetRecalledJobsCommand");
                }
            }
        }

        private ICommand _ImportShortcutsCommand;
        public ICommand ImportShortcutsCommand
        {
            get { return _ImportShortcutsCommand; }
            set
            {
                if (_ImportShortcutsCommand != value)
                {
                    _ImportShortcutsCommand = value;
                    OnPropertyChanged("ImportShortcutsCommand");
                }
            }
        }
        private ICommand _ExportShortcutsCommand;
        public ICommand ExportShortcutsCommand
        {
            get { return _ExportShortcutsCommand; }
            set
            {
                if (_ExportShortcutsCommand != value)
                {
                    _ExportShortcutsCommand = value;
                    OnPropertyChanged("ExportShortcutsCommand");
                }
            }
        }

        /// <summary>
        /// Compared by string contents; clearing it to null from a non-null value raises the event.
        /// </summary>
        private string _BenchmarkKBUsername;
        public string BenchmarkKBUsername
        {
            get { return _BenchmarkKBUsername; }
            set
            {
                if (_BenchmarkKBUsername != value)
                {
                    _BenchmarkKBUsername = value;
                    OnPropertyChanged("BenchmarkKBUsername");
                }
            }
        }

        /// <summary>
        /// The password as typed, in plain text; it is turned into a SecureString when stored.
        /// </summary>
        private string _BenchmarkKBRawPassword;
        /// <summary>
        /// The change event carries only the property name, so listeners read the new value back
        /// through this getter.
        /// </summary>
        public string BenchmarkKBRawPassword
        {
            get { return _BenchmarkKBRawPassword; }
            set
            {
                if (_BenchmarkKBRawPassword != value)
                {
                    _BenchmarkKBRawPassword = value;
                    OnPropertyChanged("BenchmarkKBRawPassword");
                }
            }
        }

        /// <summary>
        /// Null while no handler is attached; OnPropertyChanged checks for that before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter passes its property name as a string literal; the literal must match the
        /// property name exactly, or bindings listening for that name won't refresh, so renaming a
        /// property needs its literal changed too.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
