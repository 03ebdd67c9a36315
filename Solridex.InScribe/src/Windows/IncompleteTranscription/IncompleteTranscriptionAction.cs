/*
 * Choices for an incomplete transcription: complete, remove, keep, or check in all.
 */
namespace Solridex.InScribe.Windows.IncompleteTranscription
{
    public enum IncompleteTranscriptionAction
    {
        Complete,
        Remove,
        Keep,
        CheckInAll
    }
}
