namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Represents the localized strings for the main application window, including
    /// the title, ribbon tabs, command bindings, and exit status strings.
    /// </summary>
    public class MainWindow
    {
        /// <summary>
        /// The title of the main application window.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The localized strings for the main window command bindings.
        /// </summary>
        public MainWindowCommandBindings CommandBindings { get; set; }

        /// <summary>
        /// The localized strings for the main window ribbon tabs.
        /// </summary>
        public MainWindowRibbonTabs RibbonTabs { get; set; }

        /// <summary>
        /// The localized strings for the main window exit operation.
        /// </summary>
        public MainWindowExitOperation ExitOperation { get; set; }

        /// <summary>
        /// The localized strings for the main window application menu.
        /// </summary>
        public MainWindowApplicationMenu ApplicationMenu { get; set; }
    }

    /// <summary>
    /// Holds ribbon tabs strings applied to the main window.
    /// </summary>
    public class MainWindowRibbonTabs
    {
        /// <summary>
        /// The localized strings for the home ribbon tab.
        /// </summary>
        public MainWindowHomeRibbonTab Home { get; set; }

        /// <summary>
        /// The localized strings for the transcription ribbon tab.
        /// </summary>
        public MainWindowTranscriptionRibbonTab Transcription { get; set; }

        /// <summary>
        /// The localized strings for the data ribbon tab.
        /// </summary>
        public MainWindowDataRibbonTab Data { get; set; }

        /// <summary>
        /// The localized strings for the format ribbon tab.
        /// </summary>
        public MainWindowFormatRibbonTab Format { get; set; }

        /// <summary>
        /// The localized strings for the view ribbon tab.
        /// </summary>
        public MainWindowViewRibbonTab View { get; set; }
    }

    /// <summary>
    /// Holds strings for the home ribbon tab.
    /// </summary>
    public class MainWindowHomeRibbonTab
    {
        /// <summary>
        /// The label for the home ribbon tab.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The label for the function keys group.
        /// </summary>
        public string FunctionKeysGroup { get; set; }

        /// <summary>
        /// The label for the dictation controls group.
        /// </summary>
        public string DictationControlsGroup { get; set; }
    }

    /// <summary>
    /// Holds strings for the transcription ribbon tab.
    /// </summary>
    public class MainWindowTranscriptionRibbonTab
    {
        /// <summary>
        /// The label for the transcription ribbon tab.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The label for the transcription create group.
        /// </summary>
        public string CreateGroup { get; set; }

        /// <summary>
        /// The label for the transcription navigate group.
        /// </summary>
        public string NavigateGroup { get; set; }

        /// <summary>
        /// The label for the transcription marking group.
        /// </summary>
        public string MarkingGroup { get; set; }

        /// <summary>
        /// The label for the transcription spelling group.
        /// </summary>
        public string SpellingGroup { get; set; }

        /// <summary>
        /// The label for the transcription completion group.
        /// </summary>
        public string CompletionGroup { get; set; }

        /// <summary>
        /// The label for the InstaNote group.
        /// </summary>
        public string InstaNoteGroup { get; set; }

        /// <summary>
        /// The label for the highlight group.
        /// </summary>
        public string HighlightGroup { get; set; }

        /// <summary>
        /// The label for the create new transcription button
        /// </summary>
        public string CreateNewButton { get; set; }


        /// <summary>
        /// The label for the copy transcription button
        /// </summary>
        public string CopyTranscriptionButton { get; set; }

        /// <summary>
        /// The label for the lessons button
        /// </summary>
        public string LessonsButton { get; set; }

        /// <summary>
        /// The label for the download next button
        /// </summary>
        public string DownloadNextButton { get; set; }

        /// <summary>
        /// The label for the move up button
        /// </summary>
        public string MoveUpButton { get; set; }

        /// <summary>
        /// The label for the move down button
        /// </summary>
        public string MoveDownButton { get; set; }

        /// <summary>
        /// The label for the mark for QA button
        /// </summary>
        public string MarkForQAButton { get; set; }

        /// <summary>
        /// The label for the mark for review button
        /// </summary>
        public string MarkForReviewButton { get; set; }

        /// <summary>
        /// The label for the lock transcription button
        /// </summary>
        public string LockTranscriptionButton { get; set; }

        /// <summary>
        /// The label for the spell check button
        /// </summary>
        public string SpellCheckButton { get; set; }

        /// <summary>
        /// The label for the complete button.
        /// </summary>
        public string CompleteButton { get; set; }
        
        /// <summary>
        /// The label for the repool button.
        /// </summary>
        public string RepoolButton { get; set; }

        /// <summary>
        /// The label for the invalidate button.
        /// </summary>
        public string InvalidateButton { get; set; }

        /// <summary>
        /// The label for the upload button.
        /// </summary>
        public string UploadButton { get; set; }
        
        /// <summary>
        /// The label for the reprocess button.
        /// </summary>
        public string ReprocessButton { get; set; }
        
        /// <summary>
        /// The label for the medical highlight button.
        /// </summary>
        public string HighlightMedicalTermsButton { get; set; }

        /// <summary>
        /// The label for the PHI highlight button.
        /// </summary>
        public string HighlightPHITermsButton { get; set; }

        /// <summary>
        /// The label for the select QA rating button.
        /// </summary>
        public string SelectQARatingButton { get; set; }
    }

    /// <summary>
    /// Holds strings for the data ribbon tab.
    /// </summary>
    public class MainWindowDataRibbonTab
    {
        /// <summary>
        /// The label for the data ribbon tab.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The label for the preview demographics button.
        /// </summary>
        public string PreviewDemographicsButton { get; set; }

        /// <summary>
        /// The label for the patient search button.
        /// </summary>
        public string PatientSearchButton { get; set; }
    }

    /// <summary>
    /// Holds strings for the format ribbon tab.
    /// </summary>
    public class MainWindowFormatRibbonTab
    {
        /// <summary>
        /// The label for the format ribbon tab.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// The label for the jump to first data command button.
        /// </summary>
        public string JumpToFirstDataCommandButton { get; set; }
    }

    /// <summary>
    /// Holds strings for the view ribbon tab.
    /// </summary>
    public class MainWindowViewRibbonTab
    {
        /// <summary>
        /// The label for the view ribbon tab.
        /// </summary>
        public string Label { get; set; }
    }

    /// <summary>
    /// Holds strings for the main window application menu.
    /// </summary>
    public class MainWindowApplicationMenu
    {
        /// <summary>
        /// The label for the load job from disk menu item.
        /// </summary>
        public string LoadJobFromDiskMenuItem { get; set; }

        /// <summary>
        /// The label for the configure foot pedal menu item.
        /// </summary>
        public string ConfigureFootPedalMenuItem { get; set; }

        /// <summary>
        /// The label for the Benchmark KB website menu item.
        /// </summary>
        public string BenchmarkKBWebsiteMenuItem { get; set; }

        /// <summary>
        /// The label for the about menu item.
        /// </summary>
        public string AboutMenuItem { get; set; }

        /// <summary>
        /// The label for the personal files menu item.
        /// </summary>
        public string PersonalFilesMenuItem { get; set; }

        /// <summary>
        /// The label for the custom dictionaries menu item.
        /// </summary>
        public string CustomDictionariesMenuItem { get; set; }
    }

    /// <summary>
    /// Holds strings for the main window exit to transcription operation status.
    /// </summary>
    public class MainWindowExitOperation
    {
        /// <summary>
        /// The label for change in transcription exit status during window closure.
        /// </summary>
        public string ExitStatus { get; set; }

        /// <summary>
        /// The dialog message presented to the user during a status change
        /// in transcription on window closure.
        /// </summary>
        public string ExitMessageText { get; set; }

        /// <summary>
        /// The dialog message caption presented to the user during a status change
        /// in transcription on window closure.
        /// </summary>
        public string ExitMessageCaption { get; set; }

        /// <summary>
        /// The status set on the transcription if the operation was cancelled
        /// and the transcription was not changed.
        /// </summary>
        public string ExitCancelled { get; set; }

        /// <summary>
        /// The status set on the transcription if the operation failed.
        /// </summary>
        public string ExitFailed { get; set; }

        /// <summary>
        /// The status set on the transcription if the operation was successful.
        /// </summary>
        public string ExitComplete { get; set; }

        /// <summary>
        /// The title label applied to the dictation editor title bar
        /// when the transcription is managed by a work item.
        /// </summary>
        public string WorkItemJobTitle { get; set; }

        /// <summary>
        /// The title label applied to the dictation editor title bar
        /// when a new transcription is being created.
        /// </summary>
        public string NewJobTitle { get; set; }

        /// <summary>
        /// The title label applied to the dictation editor title bar
        /// when a copy of a transcription is being created.
        /// </summary>
        public string CopyJobTitle { get; set; }

        /// <summary>
        /// The title label applied to the dictation editor title bar
        /// when the transcription is unknown.
        /// </summary>
        public string UnknownJobTitle { get; set; }

        /// <summary>
        /// The title label applied to the message window
        /// when the server is not available .
        /// </summary>
        public string ServerNotAvailableCaption { get; set; }

        /// <summary>
        /// The label applied to the message 
        /// when the server is not available .
        /// </summary>
        public string ServerNotAvailableText { get; set; }
    }
}
