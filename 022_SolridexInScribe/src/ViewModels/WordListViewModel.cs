namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The dictionary word list dialog: its Result flag, read by the caller once the dialog is done.
/// </summary>
public class WordListViewModel : ObservableViewModel, ICanBeDone
{
  private bool _Result;
  public bool Result { get => _Result; set => Set(ref _Result, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
