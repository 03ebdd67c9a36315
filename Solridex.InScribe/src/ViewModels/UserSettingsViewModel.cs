/*
 * Gathers every user preference into one settable object: flat flags, durations and colors, plus
 * nested view models for each settings area such as playback, spell check, shortcuts and window
 * layout. Almost every flag is a nullable bool, so a setting never loaded stays null and can be
 * told apart from an explicit false. HasBenchmarkSiteLicense is the one plain bool. The class only
 * holds values: it sets no defaults and checks no ranges, so that work belongs to whoever loads,
 * edits or saves them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// All settings of the signed-in user, as edited in the options window.
/// </summary>
public class UserSettingsViewModel : ObservableViewModel
{
  /// <summary>
  /// The check flag and its duration are separate properties. Nothing here requires a duration when
  /// the flag is true, or clears it when the flag is false or null.
  /// </summary>
  private bool? _AutoCheckForNewDictations;
  public bool? AutoCheckForNewDictations { get => _AutoCheckForNewDictations; set => Set(ref _AutoCheckForNewDictations, value); }
  private TimeSpan? _AutoCheckForNewDictationsDuration;
  public TimeSpan? AutoCheckForNewDictationsDuration { get => _AutoCheckForNewDictationsDuration; set => Set(ref _AutoCheckForNewDictationsDuration, value); }
  /// <summary>
  /// FieldReplacementBehavior? keeps null apart from every enum member, including whichever one has
  /// the value 0.
  /// </summary>
  private FieldReplacementBehavior? _AutomaticallyFillTemplateFields;
  public FieldReplacementBehavior? AutomaticallyFillTemplateFields { get => _AutomaticallyFillTemplateFields; set => Set(ref _AutomaticallyFillTemplateFields, value); }
  /// <summary>
  /// As with the dictation check, the auto-save flag and AutoSaveJobDuration are independent. A
  /// duration of, say, five minutes stays stored even while AutoSaveJob is false.
  /// </summary>
  private bool? _AutoSaveJob;
  public bool? AutoSaveJob { get => _AutoSaveJob; set => Set(ref _AutoSaveJob, value); }
  private TimeSpan? _AutoSaveJobDuration;
  public TimeSpan? AutoSaveJobDuration { get => _AutoSaveJobDuration; set => Set(ref _AutoSaveJobDuration, value); }
  /// <summary>
  /// Nested settings objects such as AutoTextSettings start null and are replaced as a whole
  /// through Set. Edits to their own properties are handled by those objects.
  /// </summary>
  private AutoTextSettingsViewModel _AutoTextSettings;
  public AutoTextSettingsViewModel AutoTextSettings { get => _AutoTextSettings; set => Set(ref _AutoTextSettings, value); }
  /// <summary>
  /// Both benchmark passwords are SecureString objects held by reference. This class neither copies
  /// nor disposes them, so their lifetime rests with whoever assigns them.
  /// </summary>
  private System.Security.SecureString _CurrentBenchmarkPassword;
  public System.Security.SecureString CurrentBenchmarkPassword { get => _CurrentBenchmarkPassword; set => Set(ref _CurrentBenchmarkPassword, value); }
  private System.Security.SecureString _NewBenchmarkPassword;
  public System.Security.SecureString NewBenchmarkPassword { get => _NewBenchmarkPassword; set => Set(ref _NewBenchmarkPassword, value); }
  /// <summary>
  /// The benchmark user name is a plain string kept beside the two SecureString passwords.
  /// </summary>
  private string _BenchmarkUserName;
  public string BenchmarkUserName { get => _BenchmarkUserName; set => Set(ref _BenchmarkUserName, value); }
  private bool? _UseOrdersTab;
  public bool? UseOrdersTab { get => _UseOrdersTab; set => Set(ref _UseOrdersTab, value); }
  private bool? _DisplayJavaScriptErrors;
  public bool? DisplayJavaScriptErrors { get => _DisplayJavaScriptErrors; set => Set(ref _DisplayJavaScriptErrors, value); }
  /// <summary>
  /// The medical and PHI highlight switches are independent of their colors. A color can be set
  /// while its switch is false or null.
  /// </summary>
  private bool? _CanHighlightMedicalWords;
  public bool? CanHighlightMedicalWords { get => _CanHighlightMedicalWords; set => Set(ref _CanHighlightMedicalWords, value); }
  private bool? _CanHighlightPHIWords;
  public bool? CanHighlightPHIWords { get => _CanHighlightPHIWords; set => Set(ref _CanHighlightPHIWords, value); }
  /// <summary>
  /// Color? so an unset highlight color is null rather than the default Color value, whose channels
  /// are all zero.
  /// </summary>
  private System.Windows.Media.Color? _MedicalTermsHighlightColor;
  public System.Windows.Media.Color? MedicalTermsHighlightColor { get => _MedicalTermsHighlightColor; set => Set(ref _MedicalTermsHighlightColor, value); }
  private System.Windows.Media.Color? _PHITermsHighlightColor;
  public System.Windows.Media.Color? PHITermsHighlightColor { get => _PHITermsHighlightColor; set => Set(ref _PHITermsHighlightColor, value); }
  private FunctionKeyAssignmentsViewModel _FunctionKeyAssignments;
  public FunctionKeyAssignmentsViewModel FunctionKeyAssignments { get => _FunctionKeyAssignments; set => Set(ref _FunctionKeyAssignments, value); }
  private bool? _GetDocumentTemplateOnLocationChange;
  public bool? GetDocumentTemplateOnLocationChange { get => _GetDocumentTemplateOnLocationChange; set => Set(ref _GetDocumentTemplateOnLocationChange, value); }
  private bool? _ProcessBracketedFieldsAfterInsertingDictationTemplate;
  public bool? ProcessBracketedFieldsAfterInsertingDictationTemplate { get => _ProcessBracketedFieldsAfterInsertingDictationTemplate; set => Set(ref _ProcessBracketedFieldsAfterInsertingDictationTemplate, value); }
  /// <summary>
  /// Id is held as a Uri, not as a string or number.
  /// </summary>
  private Uri _Id;
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  /// <summary>
  /// MTNotesSettings is a List, not an ObservableCollection, so adding or removing notes raises no
  /// collection change. Only assigning a new list passes through Set.
  /// </summary>
  private List<MTNoteSettingsViewModel> _MTNotesSettings;
  public List<MTNoteSettingsViewModel> MTNotesSettings { get => _MTNotesSettings; set => Set(ref _MTNotesSettings, value); }
  private PlaybackSettingsViewModel _PlaybackSettings;
  public PlaybackSettingsViewModel PlaybackSettings { get => _PlaybackSettings; set => Set(ref _PlaybackSettings, value); }
  /// <summary>
  /// The per-author playback list follows the same rule as MTNotesSettings. It sits beside the
  /// general PlaybackSettings, and nothing here decides which of the two applies.
  /// </summary>
  private List<AuthorPlaybackSettingsViewModel> _PlaybackSettingsForAuthors;
  public List<AuthorPlaybackSettingsViewModel> PlaybackSettingsForAuthors { get => _PlaybackSettingsForAuthors; set => Set(ref _PlaybackSettingsForAuthors, value); }
  private ProblemListSettingsViewModel _ProblemListSettings;
  public ProblemListSettingsViewModel ProblemListSettings { get => _ProblemListSettings; set => Set(ref _ProblemListSettings, value); }
  private PromptSettingsViewModel _PromptSettings;
  public PromptSettingsViewModel PromptSettings { get => _PromptSettings; set => Set(ref _PromptSettings, value); }
  private QAFeedbackSettingsViewModel _QAFeedbackSettings;
  public QAFeedbackSettingsViewModel QAFeedbackSettings { get => _QAFeedbackSettings; set => Set(ref _QAFeedbackSettings, value); }
  private SearchSettingsViewModel _SearchSettings;
  public SearchSettingsViewModel SearchSettings { get => _SearchSettings; set => Set(ref _SearchSettings, value); }
  /// <summary>
  /// ShortcutSettingsViewModel is the same type that the problem list and shortcut key list expose.
  /// Whether they share one instance is up to the caller.
  /// </summary>
  private ShortcutSettingsViewModel _ShortcutSettings;
  public ShortcutSettingsViewModel ShortcutSettings { get => _ShortcutSettings; set => Set(ref _ShortcutSettings, value); }
  private bool? _ShowCharacterCountOnComplete;
  public bool? ShowCharacterCountOnComplete { get => _ShowCharacterCountOnComplete; set => Set(ref _ShowCharacterCountOnComplete, value); }
  private bool? _ShowDocumentTypesByDescription;
  public bool? ShowDocumentTypesByDescription { get => _ShowDocumentTypesByDescription; set => Set(ref _ShowDocumentTypesByDescription, value); }
  private bool? _ResizeListPanelsOnFocus;
  public bool? ResizeListPanelsOnFocus { get => _ResizeListPanelsOnFocus; set => Set(ref _ResizeListPanelsOnFocus, value); }
  private bool? _HidePoolCount;
  public bool? HidePoolCount { get => _HidePoolCount; set => Set(ref _HidePoolCount, value); }
  private SpellcheckSettingsViewModel _SpellcheckSettings;
  public SpellcheckSettingsViewModel SpellcheckSettings { get => _SpellcheckSettings; set => Set(ref _SpellcheckSettings, value); }
  private ToolBarConfigurationViewModel _ToolBarConfiguration;
  public ToolBarConfigurationViewModel ToolBarConfiguration { get => _ToolBarConfiguration; set => Set(ref _ToolBarConfiguration, value); }
  /// <summary>
  /// The global function key and global foot pedal flags are separate nullable switches with no
  /// link to FunctionKeyAssignments or PlaybackSettings here.
  /// </summary>
  private bool? _UseGlobalFunctionKeys;
  public bool? UseGlobalFunctionKeys { get => _UseGlobalFunctionKeys; set => Set(ref _UseGlobalFunctionKeys, value); }
  private bool? _UseGlobalFootPedals;
  public bool? UseGlobalFootPedals { get => _UseGlobalFootPedals; set => Set(ref _UseGlobalFootPedals, value); }
  private bool? _ShowRibbonShortcuts;
  public bool? ShowRibbonShortcuts { get => _ShowRibbonShortcuts; set => Set(ref _ShowRibbonShortcuts, value); }
  private bool? _UseToggleForFootPedalPlay;
  public bool? UseToggleForFootPedalPlay { get => _UseToggleForFootPedalPlay; set => Set(ref _UseToggleForFootPedalPlay, value); }
  /// <summary>
  /// The window layout is a nested WindowConfigurationViewModel and is replaced whole when
  /// assigned.
  /// </summary>
  private WindowConfigurationViewModel _WindowConfiguration;
  public WindowConfigurationViewModel WindowConfiguration { get => _WindowConfiguration; set => Set(ref _WindowConfiguration, value); }
  private AssociateSettingsViewModel _AssociateSettings;
  public AssociateSettingsViewModel AssociateSettings { get => _AssociateSettings; set => Set(ref _AssociateSettings, value); }
  private PriorTranscriptionsSettingsViewModel _PriorTranscriptionsSettings;
  public PriorTranscriptionsSettingsViewModel PriorTranscriptionsSettings { get => _PriorTranscriptionsSettings; set => Set(ref _PriorTranscriptionsSettings, value); }
  private PreviewTranscriptionSettingsViewModel _PreviewTranscriptionSettings;
  public PreviewTranscriptionSettingsViewModel PreviewTranscriptionSettings { get => _PreviewTranscriptionSettings; set => Set(ref _PreviewTranscriptionSettings, value); }
  private DictationTemplateSettingsViewModel _DictationTemplateSettings;
  public DictationTemplateSettingsViewModel DictationTemplateSettings { get => _DictationTemplateSettings; set => Set(ref _DictationTemplateSettings, value); }
  private bool? _UseMSecTimestamp;
  public bool? UseMSecTimestamp { get => _UseMSecTimestamp; set => Set(ref _UseMSecTimestamp, value); }
  /// <summary>
  /// IsBenchmarkValidationDone is nullable, so "not yet known" is null rather than false.
  /// </summary>
  private bool? _IsBenchmarkValidationDone;
  public bool? IsBenchmarkValidationDone { get => _IsBenchmarkValidationDone; set => Set(ref _IsBenchmarkValidationDone, value); }
  private string _Password;
  public string Password { get => _Password; set => Set(ref _Password, value); }
  private bool? _RetrieveRecalledJobs;
  public bool? RetrieveRecalledJobs { get => _RetrieveRecalledJobs; set => Set(ref _RetrieveRecalledJobs, value); }
  /// <summary>
  /// HasBenchmarkSiteLicense is a plain bool, so it reads false until set and has no unknown state
  /// like the nullable flags.
  /// </summary>
  private bool _HasBenchmarkSiteLicense;
  public bool HasBenchmarkSiteLicense { get => _HasBenchmarkSiteLicense; set => Set(ref _HasBenchmarkSiteLicense, value); }
}
