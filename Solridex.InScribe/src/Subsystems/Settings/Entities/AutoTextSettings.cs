/*
 * Holds auto-text options as nullable flags. The constructor sets all six to false, so a new
 * instance has every option off, and a flag is null only when it is explicitly assigned null
 * afterward.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class AutoTextSettings
    {
        public AutoTextSettings()
        {
            AutomaticallyExpand = false;
            JumpToNextBracket = false;
            SetCursorToStart = false;
            ShowAutoTextInComments = false;
            UseAllAutoTextAsCannedComments = false;
            UseDoubleSpaceAfterSentence = false;
        }

        public bool? AutomaticallyExpand { get; set; }

        public bool? JumpToNextBracket { get; set; }

        public bool? SetCursorToStart { get; set; }

        public bool? ShowAutoTextInComments { get; set; }

        public bool? UseAllAutoTextAsCannedComments { get; set; }

        public bool? UseDoubleSpaceAfterSentence { get; set; }
    }
}
