using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.FootPedals
{
    /// <summary>
    /// The unconfigured foot pedal prompt: Result is true when the user chose to configure it.
    /// </summary>
    public class UnconfiguredFootPedalViewModel : ObservableViewModel, ICanBeDone
    {
        private bool _Result;
        public bool Result { get => _Result; set => Set(ref _Result, value); }

        private bool _IsDone;
        public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
    }
}
