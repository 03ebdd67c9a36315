namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Represents the localized strings for the application, including
    /// subsections for different windows and controls.
    /// </summary>
    public class LocalizedStrings
    {
        /// <summary>
        /// The login window localization.
        /// </summary>
        public LoginWindow LoginWindow { get; set; }

        /// <summary>
        /// The main application window localization.
        /// </summary>
        public MainWindow MainWindow { get; set; }

        /// <summary>
        /// The options window localization.
        /// </summary>
        public OptionsWindow OptionsWindow { get; set; }

        /// <summary>
        /// The transcription preview window localization.
        /// </summary>
        public TranscriptionPreviewWindow TranscriptionPreviewWindow { get; set; }

        /// <summary>
        /// The MT character count window localization.
        /// </summary>
        public MTCharacterCountWindow MTCharacterCountWindow { get; set; }

        /// <summary>
        /// The character count control localization.
        /// </summary>
        public CharacterCountControl CharacterCountControl { get; set; }

        /// <summary>
        /// The MT line count window localization.
        /// </summary>
        public MTLineCountWindow MTLineCountWindow { get; set; }

        /// <summary>
        /// The template change window localization.
        /// </summary>
        public TemplateChangeWindow TemplateChangeWindow { get; set; }

        /// <summary>
        /// The transcription format change window localization.
        /// </summary>
        public TranscriptionFormatChangeWindow TranscriptionFormatChangeWindow { get; set; }

        /// <summary>
        /// The shortcut key list window localization.
        /// </summary>
        public ShortcutKeyListWindow ShortcutKeyListWindow { get; set; }

        /// <summary>
        /// The new transcription window localization.
        /// </summary>
        public NewTranscriptionWindow NewTranscriptionWindow { get; set; }

        /// <summary>
        /// The split transcription window localization.
        /// </summary>
        public SplitTranscriptionWindow SplitTranscriptionWindow { get; set; }

        /// <summary>
        /// The prior transcriptions window localization.
        /// </summary>
        public PriorTranscriptionsWindow PriorTranscriptionsWindow { get; set; }

        /// <summary>
        /// The artifact type change window localization.
        /// </summary>
        public ArtifactTypeChangeWindow ArtifactTypeChangeWindow { get; set; }

        /// <summary>
        /// The global strings localization.
        /// </summary>
        public GlobalStrings GlobalStrings { get; set; }
    }
}
