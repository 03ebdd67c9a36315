using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.TimeCodeValidation;

/// <summary>
/// The time code check's state: the problem shown now and whether the user cancelled the check.
/// </summary>
public class TimeCodeValidationViewModel : ObservableViewModel
{
    private string _Message;
    public string Message { get => _Message; set => Set(ref _Message, value); }

    private bool _IsCancelled;
    public bool IsCancelled { get => _IsCancelled; set => Set(ref _IsCancelled, value); }
}
