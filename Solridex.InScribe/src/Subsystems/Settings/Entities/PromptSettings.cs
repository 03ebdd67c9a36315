/*
 * Holds prompt preferences. The constructor sets MarkForQA to QAPromptBehavior.Always, every
 * boolean to false, and DictationNotFinishedPlayingTimeInSeconds to 5.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class PromptSettings
    {
        public PromptSettings()
        {
            // MarkForQA is the only member that takes an enum value rather than a flag or a
            // number. Its Always default differs from the all-false boolean defaults.
            MarkForQA = QAPromptBehavior.Always;
            MarkForQAForCommentsOrCommentTags = false;

            UnselectedJobRemovedFromPool = false;
            ShowShutdownConfirmation = false;

            HighPriorityJobRecieved = false;

            QueueIsEmptyAndNewWorkExists = false;

            AuthorFieldChanged = false;

            AppointmentDateAfterDictationDate = false;
            DictationNotFinishedPlaying = false;
            DictationNotFinishedPlayingTimeInSeconds = 5;
        }

        public QAPromptBehavior? MarkForQA { get; set; }

        public bool? MarkForQAForCommentsOrCommentTags { get; set; }

        public bool? UnselectedJobRemovedFromPool { get; set; }

        public bool? ShowShutdownConfirmation { get; set; }

        public bool? HighPriorityJobRecieved { get; set; }

        public bool? QueueIsEmptyAndNewWorkExists { get; set; }

        public bool? AuthorFieldChanged { get; set; }

        public bool? AppointmentDateAfterDictationDate { get; set; }

        public bool? DictationNotFinishedPlaying { get; set; }

        /// <summary>
        /// This value is separate from DictationNotFinishedPlaying. The constructor sets it to 5
        /// even though that flag starts false, so turning the flag on later already finds a
        /// duration in place.
        /// </summary>
        public int? DictationNotFinishedPlayingTimeInSeconds { get; set; }
    }
}
