namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The about dialog: the text its copy-to-clipboard command copies, and the dialog's Result flag.
/// </summary>
public class AboutViewModel : ObservableViewModel, ICanBeDone
{
  private string _TranscriptionContent;
  public string TranscriptionContent { get => _TranscriptionContent; set => Set(ref _TranscriptionContent, value); }

  private bool _Result;
  public bool Result { get => _Result; set => Set(ref _Result, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
