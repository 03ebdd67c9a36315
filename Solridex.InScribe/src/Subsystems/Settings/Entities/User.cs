/*
 * Holds one user's stored settings: credentials and server, nested setting groups for each area,
 * and many nullable options. The constructor gives defaults to a subset of the options and creates
 * the per-author playback list, while every nested setting object stays null until assigned.
 * GetHeaderConfigurationSettings is the only method. It finds or creates the entry for a header
 * configuration and fills in default grid sorting, so calling it changes this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Security;

namespace Solridex.InScribe.Subsystems.Settings.Entities;

public class User
{
    public User()
    {
        ShowDocumentTypesByDescription = false;
        ResizeListPanelsOnFocus = false;
        HidePoolCount = false;
        AutoCheckForNewDictations = false;
        // The interval is set even though auto-checking starts off, so turning the check on
        // already has a one-minute period.
        AutoCheckForNewDictationsDuration = TimeSpan.FromMinutes(1);
        AutoSaveJob = true;
        // Auto-save starts on, with a one-minute interval.
        AutoSaveJobDuration = TimeSpan.FromMinutes(1);

        GetDocumentTemplateOnLocationChange = false;
        ProcessBracketedFieldsAfterInsertingDictationTemplate = false;

        // Template fields start with the Prompt behaviour rather than being filled without asking.
        AutomaticallyFillTemplateFields = FieldReplacementBehavior.Prompt;

        UseGlobalFunctionKeys = false;
        UseGlobalFootPedals = false;
        // This is the only collection the constructor creates; MTNotesSettings and
        // HeaderConfigurationSettings remain null.
        PlaybackSettingsForAuthors = new List<AuthorPlaybackSettings>();
        ShowCharacterCountOnComplete = true;

        ControlLeftMovesToBeginningOfPriorWord = true;
        ControlRightMovesToTheBeginningOfNextWord = true;

        BenchmarkUserName = null;
        BenchmarkPassword = null;
        DisplayJavaScriptErrors = false;

        UseToggleForFootPedalPlay = false;
        UseOrdersTab = false;

        // A zoom factor of 1.
        EditorZoomLevel = 1d;
        ShowRibbonShortcuts = false;
        UseMSecTimestamp = false;
        RetrieveRecalledJobs = false;
    }

    public Uri Id { get; set; }

    public string UserName { get; set; }

    public string Password { get; set; }

    public string LogonServer { get; set; }

    /// <summary>When the password was last changed; null until known.</summary>
    public DateTime? PasswordLastChangedDate { get; set; }

    /// <summary>Whether recalled jobs are fetched again; set from the options screen.</summary>
    public bool? RetrieveRecalledJobs { get; set; }

    public FunctionKeyAssignments FunctionKeyAssignments { get; set; }

    public WindowConfiguration WindowConfiguration { get; set; }

    public ToolBarConfiguration ToolBarConfiguration { get; set; }

    public SearchSettings SearchSettings { get; set; }

    public AutoTextSettings AutoTextSettings { get; set; }

    public PromptSettings PromptSettings { get; set; }

    public PlaybackSettings PlaybackSettings { get; set; }

    public ShortcutSettings ShortcutSettings { get; set; }

    public ProblemListSettings ProblemListSettings { get; set; }

    public List<MTNoteSettings> MTNotesSettings { get; set; }

    public SpellcheckSettings SpellcheckSettings { get; set; }

    public QAFeedbackSettings QAFeedbackSettings { get; set; }

    public AssociateSearchSettings AssociateSearchSettings { get; set; }

    public ArtifactSearchSettings ArtifactSearchSettings { get; set; }

    public PatientDetailsSettings PatientDetailsSettings { get; set; }

    public AssociateDetailsSettings AssociateDetailsSettings { get; set; }

    public AssociateSettings AssociateSettings { get; set; }

    public PriorTranscriptionsSettings PriorTranscriptionsSettings { get; set; }

    public PreviewTranscriptionSettings PreviewTranscriptionSettings { get; set; }

    public DictationTemplateSettings DicationTemplateSettings { get; set; }

    public TranscriptionPoolSettings TranscriptionPoolSettings { get; set; }

    #region Benchmark settings

    public string BenchmarkUserName { get; set; }

    /// <summary>
    /// Held as a SecureString rather than a plain string.
    /// </summary>
    public SecureString BenchmarkPassword { get; set; }

    #endregion

    public bool? AutoSaveJob { get; set; }

    public TimeSpan? AutoSaveJobDuration { get; set; }

    public bool? CanHighlightMedicalWords { get; set; }

    public bool? CanHighlightPHIWords { get; set; }

    public Color? MedicalTermsHighlightColor { get; set; }

    public Color? PHITermsHighlightColor { get; set; }

    public bool? ShowDocumentTypesByDescription { get; set; }

    public bool? ResizeListPanelsOnFocus { get; set; }

    public bool? HidePoolCount { get; set; }

    public bool? GetDocumentTemplateOnLocationChange { get; set; }

    public bool? ProcessBracketedFieldsAfterInsertingDictationTemplate { get; set; }

    public FieldReplacementBehavior? AutomaticallyFillTemplateFields { get; set; }

    public bool? ControlLeftMovesToBeginningOfPriorWord { get; set; }

    public bool? ControlRightMovesToTheBeginningOfNextWord { get; set; }


    public bool? UseOrdersTab { get; set; }

    public bool? AutoCheckForNewDictations { get; set; }

    public TimeSpan? AutoCheckForNewDictationsDuration { get; set; }

    public bool? UseGlobalFunctionKeys { get; set; }

    public bool? UseGlobalFootPedals { get; set; }

    public bool? UseMSecTimestamp { get; set; }

    public bool? UseToggleForFootPedalPlay { get; set; }

    public bool? DisplayJavaScriptErrors { get; set; }

    public bool? ShowRibbonShortcuts { get; set; }

    public bool? ShowCharacterCountOnComplete { get; set; }

    public List<AuthorPlaybackSettings> PlaybackSettingsForAuthors { get; set; }

    public List<HeaderConfigurationSettings> HeaderConfigurationSettings { get; set; }

    /// <summary>
    /// Never returns null. When HeaderConfigurationSettings is null, a new list is created and
    /// kept. When no entry matches the id, a new entry is appended, so the next call with the same
    /// id returns that same object and adds nothing. Any of the three grid settings that are still
    /// null are then given ascending defaults.
    /// </summary>
    public HeaderConfigurationSettings GetHeaderConfigurationSettings(Uri headerConfigurationId)
    {
        if (HeaderConfigurationSettings == null)
        {
            HeaderConfigurationSettings = new List<HeaderConfigurationSettings>();
        }

        // The first match wins, so a later duplicate for the same id is never returned.
        var headerConfiguration = HeaderConfigurationSettings.FirstOrDefault(i => i.HeaderConfiguration == headerConfigurationId);
        if (headerConfiguration == null)
        {
            headerConfiguration = new HeaderConfigurationSettings
            {
                HeaderConfiguration = headerConfigurationId,
            };

            HeaderConfigurationSettings.Add(headerConfiguration);
        }

        // Each grid is checked on its own. An entry that lacks only one grid gets only that grid
        // defaulted, and any sort the user has already saved is kept.
        if (headerConfiguration.PatientDataGridSettings == null)
        {
            headerConfiguration.PatientDataGridSettings = new DataGridSettings
            {
                SortColumnId = "FieldValues[Patient.LastName]",
                IsSortDescending = false,
            };
        }

        if (headerConfiguration.ArtifactDataGridSettings == null)
        {
            // Artifacts sort by the same patient last-name column as the patient grid.
            headerConfiguration.ArtifactDataGridSettings = new DataGridSettings
            {
                SortColumnId = "FieldValues[Patient.LastName]",
                IsSortDescending = false,
            };
        }

        if (headerConfiguration.OrderDataGridSettings == null)
        {
            // Orders sort by order number instead.
            headerConfiguration.OrderDataGridSettings = new DataGridSettings
            {
                SortColumnId = "OrderNumber",
                IsSortDescending = false,
            };
        }

        return headerConfiguration;
    }

    public double? EditorZoomLevel { get; set; }

    public string BenchmarkSiteID { get; set; }

    /// <summary>
    /// Held as a SecureString, like the benchmark password.
    /// </summary>
    public SecureString BenchmarkSiteKey { get; set; }

    public Uri BenchmarkEndpointAddress { get; set; }
}
