using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.ArtifactTypeChange
{
    /// <summary>
    /// The artifact type change prompt: Result stays None until the user picks Remove or Keep.
    /// </summary>
    public class ArtifactTypeChangeViewModel : ObservableViewModel
    {
        private ArtifactTypeChangeAction _Result;
        public ArtifactTypeChangeAction Result { get => _Result; set => Set(ref _Result, value); }
    }
}
