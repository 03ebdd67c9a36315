namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The format change prompt: ShouldContinue stays null until the user answers.
/// </summary>
public class TranscriptionFormatChangeViewModel : ObservableViewModel
{
  private bool? _ShouldContinue;
  public bool? ShouldContinue { get => _ShouldContinue; set => Set(ref _ShouldContinue, value); }
}
