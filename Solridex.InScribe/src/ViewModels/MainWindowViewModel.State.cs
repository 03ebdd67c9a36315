/*
 * Backs the main window's bindings with one private field and one public property per value, and
 * every setter goes through Set. Collections come in two kinds. The get-only ones (Authors,
 * AssociateTypes, ZoomLevels) keep one instance for the view model's whole life and must be
 * refilled in place. The others can be swapped for a new instance through their setter. Nullable
 * bools hold a third state besides true and false. A small IList<T> extension gives FindIndex to
 * collections such as ObservableCollection<T>, which have none of their own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The main window's state: the session shown in the title and status bar, the current job and
    /// its lists and selections, playback, zoom, highlighting and the panels' visibility. MainWindow
    /// sets these as the session, the settings and the job change; the command flows watch them.
    /// </summary>
    public partial class MainWindowViewModel
    {
        // Session
        private string _ApplicationTitle;
        public string ApplicationTitle { get => _ApplicationTitle; set => Set(ref _ApplicationTitle, value); }
        private string _SystemName;
        public string SystemName { get => _SystemName; set => Set(ref _SystemName, value); }
        private string _SessionUserName;
        public string SessionUserName { get => _SessionUserName; set => Set(ref _SessionUserName, value); }
        private int? _SessionUserId;
        /// <summary>
        /// Nullable, so a session without a user id (null) stays distinct from an id of 0; read it
        /// with HasValue or ?? before using it as an int.
        /// </summary>
        public int? SessionUserId { get => _SessionUserId; set => Set(ref _SessionUserId, value); }
        private bool _IsSessionValid;
        public bool IsSessionValid { get => _IsSessionValid; set => Set(ref _IsSessionValid, value); }
        private bool _IsSessionTrainingMode;
        public bool IsSessionTrainingMode { get => _IsSessionTrainingMode; set => Set(ref _IsSessionTrainingMode, value); }
        /// <summary>
        /// Three states: a test such as CanViewPool == true treats null like false, while
        /// CanViewPool != false treats null like true, so pick the test that matches what an
        /// unknown value should mean.
        /// </summary>
        private bool? _CanViewPool;
        public bool? CanViewPool { get => _CanViewPool; set => Set(ref _CanViewPool, value); }
        private bool _DownloadsStopped;
        public bool DownloadsStopped { get => _DownloadsStopped; set => Set(ref _DownloadsStopped, value); }
        /// <summary>
        /// The flag and ActivateEmailVerificationMessage below are separate properties; nothing
        /// here sets one when the other changes, so the caller updates both together.
        /// </summary>
        private bool _ShowActivateEmailVerification;
        public bool ShowActivateEmailVerification { get => _ShowActivateEmailVerification; set => Set(ref _ShowActivateEmailVerification, value); }
        private string _ActivateEmailVerificationMessage;
        public string ActivateEmailVerificationMessage { get => _ActivateEmailVerificationMessage; set => Set(ref _ActivateEmailVerificationMessage, value); }
        /// <summary>
        /// Kept apart from ShowActivateEmailVerification; nothing here resets it when the prompt is
        /// hidden or the session changes.
        /// </summary>
        private bool _HasPromptedForEmailVerification;
        public bool HasPromptedForEmailVerification { get => _HasPromptedForEmailVerification; set => Set(ref _HasPromptedForEmailVerification, value); }
        private LocalizedStrings _LocalizedStrings;
        public LocalizedStrings LocalizedStrings { get => _LocalizedStrings; set => Set(ref _LocalizedStrings, value); }
        /// <summary>
        /// Starts as the system highlight brush rather than null, so the label binding has a colour
        /// before any setting replaces it.
        /// </summary>
        private SolidColorBrush _FocusedControlLabelBrush = SystemColors.HighlightBrush;
        public SolidColorBrush FocusedControlLabelBrush { get => _FocusedControlLabelBrush; set => Set(ref _FocusedControlLabelBrush, value); }

        // User settings
        private WindowConfigurationViewModel _WindowConfiguration;
        public WindowConfigurationViewModel WindowConfiguration { get => _WindowConfiguration; set => Set(ref _WindowConfiguration, value); }
        private ShortcutSettingsViewModel _ShortcutSettings;
        public ShortcutSettingsViewModel ShortcutSettings { get => _ShortcutSettings; set => Set(ref _ShortcutSettings, value); }
        private FunctionKeysViewModel _FunctionKeys;
        public FunctionKeysViewModel FunctionKeys { get => _FunctionKeys; set => Set(ref _FunctionKeys, value); }
        /// <summary>
        /// Nullable like ShowRibbonShortcuts: null is a third state, separate from false, and a
        /// test written as == true treats it as off.
        /// </summary>
        private bool? _EnableSpellcheckAsYouType;
        public bool? EnableSpellcheckAsYouType { get => _EnableSpellcheckAsYouType; set => Set(ref _EnableSpellcheckAsYouType, value); }
        private bool? _ShowRibbonShortcuts;
        public bool? ShowRibbonShortcuts { get => _ShowRibbonShortcuts; set => Set(ref _ShowRibbonShortcuts, value); }
        private bool _UseGlobalFootPedals;
        public bool UseGlobalFootPedals { get => _UseGlobalFootPedals; set => Set(ref _UseGlobalFootPedals, value); }
        private bool _UseToggleForFootPedalPlay;
        public bool UseToggleForFootPedalPlay { get => _UseToggleForFootPedalPlay; set => Set(ref _UseToggleForFootPedalPlay, value); }
        private bool _UseMSecTimestamp;
        public bool UseMSecTimestamp { get => _UseMSecTimestamp; set => Set(ref _UseMSecTimestamp, value); }
        /// <summary>
        /// ShowOrders, IsOrderGridVisible and IsOrderTabVisible are three independent flags; none
        /// is computed from another here, so whoever sets one keeps the others consistent.
        /// </summary>
        private bool _ShowOrders;
        public bool ShowOrders { get => _ShowOrders; set => Set(ref _ShowOrders, value); }
        private bool _IsOrderGridVisible;
        public bool IsOrderGridVisible { get => _IsOrderGridVisible; set => Set(ref _IsOrderGridVisible, value); }
        private bool _IsOrderTabVisible;
        public bool IsOrderTabVisible { get => _IsOrderTabVisible; set => Set(ref _IsOrderTabVisible, value); }

        // Highlighting and InstaNote
        private bool _ShowHighlightGroup;
        public bool ShowHighlightGroup { get => _ShowHighlightGroup; set => Set(ref _ShowHighlightGroup, value); }
        private bool? _ShowInstaNoteGroup;
        public bool? ShowInstaNoteGroup { get => _ShowInstaNoteGroup; set => Set(ref _ShowInstaNoteGroup, value); }
        /// <summary>
        /// Each word kind, medical and PHI, has three separate properties here (Can…, Is…Enabled
        /// and the nullable Is…Highlighted); none is derived from another, so a caller changing one
        /// must set the others itself.
        /// </summary>
        private bool _CanHighlightMedicalWords;
        public bool CanHighlightMedicalWords { get => _CanHighlightMedicalWords; set => Set(ref _CanHighlightMedicalWords, value); }
        private bool _CanHighlightPHIWords;
        public bool CanHighlightPHIWords { get => _CanHighlightPHIWords; set => Set(ref _CanHighlightPHIWords, value); }
        private bool _IsHighlightMedicalWordsEnabled;
        public bool IsHighlightMedicalWordsEnabled { get => _IsHighlightMedicalWordsEnabled; set => Set(ref _IsHighlightMedicalWordsEnabled, value); }
        private bool _IsHighlightPHIWordsEnabled;
        public bool IsHighlightPHIWordsEnabled { get => _IsHighlightPHIWordsEnabled; set => Set(ref _IsHighlightPHIWordsEnabled, value); }
        private bool? _IsMedicalTermsHighlighted;
        public bool? IsMedicalTermsHighlighted { get => _IsMedicalTermsHighlighted; set => Set(ref _IsMedicalTermsHighlighted, value); }
        private bool? _IsPHITermsHighlighted;
        public bool? IsPHITermsHighlighted { get => _IsPHITermsHighlighted; set => Set(ref _IsPHITermsHighlighted, value); }
        private bool _IsReprocessing;
        public bool IsReprocessing { get => _IsReprocessing; set => Set(ref _IsReprocessing, value); }

        // Jobs
        private ObservableCollection<AvailableJobViewModel> _AvailableJobs = new ObservableCollection<AvailableJobViewModel>();
        /// <summary>
        /// Starts as an empty collection, so it can be bound and enumerated before any jobs are
        /// loaded; assigning null through the setter would undo that.
        /// </summary>
        public ObservableCollection<AvailableJobViewModel> AvailableJobs { get => _AvailableJobs; set => Set(ref _AvailableJobs, value); }
        private Subsystems.Job.Job _CurrentJob;
        /// <summary>
        /// Null until a job is assigned; code reading its members must check for null first.
        /// </summary>
        public Subsystems.Job.Job CurrentJob { get => _CurrentJob; set => Set(ref _CurrentJob, value); }
        private bool _IsEditingEnabled;
        public bool IsEditingEnabled { get => _IsEditingEnabled; set => Set(ref _IsEditingEnabled, value); }
        private bool _IsASR;
        public bool IsASR { get => _IsASR; set => Set(ref _IsASR, value); }
        private bool _IsCopyPriorTranscriptionAsQTEnabled;
        public bool IsCopyPriorTranscriptionAsQTEnabled { get => _IsCopyPriorTranscriptionAsQTEnabled; set => Set(ref _IsCopyPriorTranscriptionAsQTEnabled, value); }
        private bool? _ShowRatingsTab;
        public bool? ShowRatingsTab { get => _ShowRatingsTab; set => Set(ref _ShowRatingsTab, value); }
        private bool? _ShowSTTDraftsTab;
        public bool? ShowSTTDraftsTab { get => _ShowSTTDraftsTab; set => Set(ref _ShowSTTDraftsTab, value); }
        private TranscriptionCountsViewModel _TranscriptionCounts;
        /// <summary>
        /// No initial value, so it is null until assigned, unlike the job lists below that start
        /// empty.
        /// </summary>
        public TranscriptionCountsViewModel TranscriptionCounts { get => _TranscriptionCounts; set => Set(ref _TranscriptionCounts, value); }

        // The current job's lists and the selections in them
        public ObservableCollection<AuthorViewModel> Authors { get; } = new ObservableCollection<AuthorViewModel>();
        /// <summary>
        /// Authors above and AssociateTypes are get-only: the same instance lives as long as the
        /// view model, so new data must go in with Clear and Add rather than by assignment.
        /// </summary>
        public ObservableCollection<AssociateTypeViewModel> AssociateTypes { get; } = new ObservableCollection<AssociateTypeViewModel>();
        private ObservableCollection<AssociateViewModel> _CurrentJobAssociates = new ObservableCollection<AssociateViewModel>();
        /// <summary>
        /// Unlike AssociateTypes, this list can be replaced through its setter; it starts empty so
        /// it can be bound right away.
        /// </summary>
        public ObservableCollection<AssociateViewModel> CurrentJobAssociates { get => _CurrentJobAssociates; set => Set(ref _CurrentJobAssociates, value); }
        private AssociateViewModel _SelectedCurrentAssociate;
        /// <summary>
        /// Stored apart from CurrentJobAssociates: replacing or clearing that list does not clear
        /// this selection here, so it may still point to an item no longer in the list.
        /// </summary>
        public AssociateViewModel SelectedCurrentAssociate { get => _SelectedCurrentAssociate; set => Set(ref _SelectedCurrentAssociate, value); }
        private string _AvailableAssociateName;
        public string AvailableAssociateName { get => _AvailableAssociateName; set => Set(ref _AvailableAssociateName, value); }
        private ObservableCollection<AuthenticatorViewModel> _CurrentJobAuthenticators = new ObservableCollection<AuthenticatorViewModel>();
        public ObservableCollection<AuthenticatorViewModel> CurrentJobAuthenticators { get => _CurrentJobAuthenticators; set => Set(ref _CurrentJobAuthenticators, value); }
        private AuthenticatorViewModel _SelectedAuthenticator;
        public AuthenticatorViewModel SelectedAuthenticator { get => _SelectedAuthenticator; set => Set(ref _SelectedAuthenticator, value); }
        private ObservableCollection<FieldViewModel> _CurrentJobDiscreteDataFields = new ObservableCollection<FieldViewModel>();
        public ObservableCollection<FieldViewModel> CurrentJobDiscreteDataFields { get => _CurrentJobDiscreteDataFields; set => Set(ref _CurrentJobDiscreteDataFields, value); }
        private FieldViewModel _SelectedDiscreteDataField;
        public FieldViewModel SelectedDiscreteDataField { get => _SelectedDiscreteDataField; set => Set(ref _SelectedDiscreteDataField, value); }
        private ObservableCollection<QAFeedbackRatingViewModel> _CurrentJobQAFeedbackRatings = new ObservableCollection<QAFeedbackRatingViewModel>();
        public ObservableCollection<QAFeedbackRatingViewModel> CurrentJobQAFeedbackRatings { get => _CurrentJobQAFeedbackRatings; set => Set(ref _CurrentJobQAFeedbackRatings, value); }
        private CommentTagViewModel _SelectedAvailableCommentTag;
        /// <summary>
        /// SelectedAvailableCommentTag and SelectedCurrentCommentTag are two independent selections
        /// of the same type; setting one leaves the other as it is.
        /// </summary>
        public CommentTagViewModel SelectedAvailableCommentTag { get => _SelectedAvailableCommentTag; set => Set(ref _SelectedAvailableCommentTag, value); }
        private CommentTagViewModel _SelectedCurrentCommentTag;
        public CommentTagViewModel SelectedCurrentCommentTag { get => _SelectedCurrentCommentTag; set => Set(ref _SelectedCurrentCommentTag, value); }
        private string _SelectedCannedComment;
        public string SelectedCannedComment { get => _SelectedCannedComment; set => Set(ref _SelectedCannedComment, value); }
        private string _SelectedAutoTextItem;
        public string SelectedAutoTextItem { get => _SelectedAutoTextItem; set => Set(ref _SelectedAutoTextItem, value); }

        // Playback: volume runs from 0.1 to 1.0 and speed from 0.5 to 2.0, both starting at 1.0.
        private bool _CanUseMediaControls;
        public bool CanUseMediaControls { get => _CanUseMediaControls; set => Set(ref _CanUseMediaControls, value); }
        private bool _IsCorrectionPlayback;
        public bool IsCorrectionPlayback { get => _IsCorrectionPlayback; set => Set(ref _IsCorrectionPlayback, value); }
        private TimeSpan _DictationPosition;
        /// <summary>
        /// DictationPosition and DictationDuration start at TimeSpan.Zero; nothing here keeps the
        /// position within the duration, so the code setting them must.
        /// </summary>
        public TimeSpan DictationPosition { get => _DictationPosition; set => Set(ref _DictationPosition, value); }
        private TimeSpan _DictationDuration;
        public TimeSpan DictationDuration { get => _DictationDuration; set => Set(ref _DictationDuration, value); }
        private decimal _DictationVolume = 1.0M;
        /// <summary>
        /// Decimal, so steps such as 0.1 add exactly (1.0 - 0.1 - 0.1 gives 0.8 with no binary
        /// rounding); the setter does not clamp, so keeping it in range falls to the caller.
        /// </summary>
        public decimal DictationVolume { get => _DictationVolume; set => Set(ref _DictationVolume, value); }
        private decimal _DictationSpeed = 1.0M;
        /// <summary>
        /// As with volume, the setter stores any decimal it gets, so clamping to the speed range
        /// happens outside this property.
        /// </summary>
        public decimal DictationSpeed { get => _DictationSpeed; set => Set(ref _DictationSpeed, value); }
        private int _RewindIntervalInSeconds;
        /// <summary>
        /// Plain ints starting at 0 until assigned, unlike the nullable intervals of the playback
        /// settings, so a null setting must be turned into a number before it is stored here.
        /// </summary>
        public int RewindIntervalInSeconds { get => _RewindIntervalInSeconds; set => Set(ref _RewindIntervalInSeconds, value); }
        private int _FastForwardIntervalInSeconds;
        public int FastForwardIntervalInSeconds { get => _FastForwardIntervalInSeconds; set => Set(ref _FastForwardIntervalInSeconds, value); }

        // Editor zoom: ZoomLevel is a scale factor (1.0 is 100%), ZoomLevels the choices offered.
        private double _ZoomLevel = 1.0;
        /// <summary>
        /// A scale factor, so 1.25 means 125% and 0.5 means 50%. It is a separate double, not a
        /// reference to an entry of ZoomLevels, so matching it to a choice compares against
        /// NameDoubleValueViewModel.Value.
        /// </summary>
        public double ZoomLevel { get => _ZoomLevel; set => Set(ref _ZoomLevel, value); }
        /// <summary>
        /// Get-only and filled once when the view model is created, by copying the items the
        /// factory returns into a new collection.
        /// </summary>
        public ObservableCollection<NameDoubleValueViewModel> ZoomLevels { get; } = new ObservableCollection<NameDoubleValueViewModel>(ViewModelFactory.CreateZoomLevelList());
    }

    /// <summary>
    /// Gives IList&lt;T&gt; a FindIndex; on a variable typed List&lt;T&gt; the C# compiler picks
    /// List&lt;T&gt;'s own FindIndex instead, since instance methods win over extension methods.
    /// </summary>
    internal static class MainWindowViewModelListExtensions
    {
        /// <summary>The index of the first item that matches, or -1 when none does.</summary>
        public static int FindIndex<T>(this IList<T> list, Predicate<T> match)
        {
            // Scans from index 0 and reads Count on each pass; an empty list skips the loop and
            // never calls match.
            for (int i = 0; i < list.Count; i++)
            {
                // Returns at the first hit, so with duplicates the lowest index wins and later
                // items are never passed to match; e.g. in ["a", "b", "b"] a match for "b" gives
                // 1.
                if (match(list[i])) return i;
            }
            // Reached on no match or an empty list; callers must check for -1 before indexing with
            // the result.
            return -1;
        }
    }
}
