using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.TemplateChange
{
    /// <summary>
    /// The template change prompt: Result stays None until the user picks what to do.
    /// </summary>
    public class TemplateChangeViewModel : ObservableViewModel
    {
        private TemplateChangeAction _Result;
        public TemplateChangeAction Result { get => _Result; set => Set(ref _Result, value); }
    }
}
