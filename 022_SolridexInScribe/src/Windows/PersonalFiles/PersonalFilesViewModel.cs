using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.PersonalFiles
{
    /// <summary>
    /// The personal files dialog returns nothing; the caller only waits until it is done.
    /// </summary>
    public class PersonalFilesViewModel : ObservableViewModel, ICanBeDone
    {
        private bool _IsDone;
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
    }
}
