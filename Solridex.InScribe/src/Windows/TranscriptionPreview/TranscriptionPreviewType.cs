/*
 * Preview modes: the transcription shown with its template, or ViewPrior.
 */
namespace Solridex.InScribe.Windows.TranscriptionPreview
{
    public enum TranscriptionPreviewType
    {
        PreviewWithTemplate,
        ViewPrior
    }
}
