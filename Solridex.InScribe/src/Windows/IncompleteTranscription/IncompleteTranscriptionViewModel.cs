using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.IncompleteTranscription
{
    /// <summary>
    /// The incomplete transcription prompt: the chosen action, null when the user cancelled.
    /// </summary>
    public class IncompleteTranscriptionViewModel : ObservableViewModel, ICanBeDone
    {
        private IncompleteTranscriptionAction? _Result;
        public IncompleteTranscriptionAction? Result { get => _Result; set => Set(ref _Result, value); }

        private bool _IsDone;
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
    }
}
