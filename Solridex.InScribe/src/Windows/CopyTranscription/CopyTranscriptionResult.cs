/*
 * Two copy choices: whether tags are kept, and which content is copied, optionally together with
 * the header.
 */
using Solridex.InScribe.Subsystems.Job;

using System.Windows;

namespace Solridex.InScribe.Windows.CopyTranscription
{
    public enum CopyTranscriptionAction
    {
        CopyWithoutTags,
        CopyWithTags
    }

    public enum CopyTranscriptionType
    {
        Transcription,
        Dictation,
        DictationAndHeader
    }
}
