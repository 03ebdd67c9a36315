using Solridex.InScribe.ViewModels;
using Solridex.WpfPatterns;

namespace Solridex.InScribe.Windows.PersonalFiles
{
    /// <summary>
    /// The name typed in the set-name window, its status line, and whether the window is done.
    /// </summary>
    public class SetNameViewModel : ObservableViewModel, ICanBeDone
    {
        private string _Name;
        public string Name { get => _Name; set => Set(ref _Name, value); }
        private string _StatusMessage;
        public string StatusMessage { get => _StatusMessage; set => Set(ref _StatusMessage, value); }
        private bool _IsDone;
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
    }
}
