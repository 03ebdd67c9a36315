using System.Windows.Input;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The about dialog: the text its copy-to-clipboard command copies, the command that submits
/// diagnostics through a support ticket, and the dialog's Result flag.
/// </summary>
public class AboutViewModel : ObservableViewModel, ICanBeDone
{
  private string _TranscriptionContent;
  public string TranscriptionContent { get => _TranscriptionContent; set => Set(ref _TranscriptionContent, value); }

  private ICommand _CopyToClipboardCommand;
  public ICommand CopyToClipboardCommand { get => _CopyToClipboardCommand; set => Set(ref _CopyToClipboardCommand, value); }

  private ICommand _SubmitDiagnosticsCommand;
  public ICommand SubmitDiagnosticsCommand { get => _SubmitDiagnosticsCommand; set => Set(ref _SubmitDiagnosticsCommand, value); }

  private bool _Result;
  public bool Result { get => _Result; set => Set(ref _Result, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
