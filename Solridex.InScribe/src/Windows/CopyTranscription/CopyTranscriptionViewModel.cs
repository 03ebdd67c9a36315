using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.CopyTranscription
{
    /// <summary>
    /// The copy prompt: what is being copied, whether the job has tags to copy along, and the
    /// chosen action (null when the user cancelled).
    /// </summary>
    public class CopyTranscriptionViewModel : ObservableViewModel, ICanBeDone
    {
        private CopyTranscriptionType _CopyTranscriptionType;
        public CopyTranscriptionType CopyTranscriptionType { get => _CopyTranscriptionType; set => Set(ref _CopyTranscriptionType, value); }

        private bool _HasTags;
        public bool HasTags { get => _HasTags; set => Set(ref _HasTags, value); }

        private CopyTranscriptionAction? _Result;
        public CopyTranscriptionAction? Result { get => _Result; set => Set(ref _Result, value); }

        private bool _IsDone;
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
    }
}
