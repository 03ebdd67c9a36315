namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The edit-word dialog: the word being edited, read back by the caller after the dialog.
/// </summary>
public class EditWordViewModel : ObservableViewModel, ICanBeDone
{
  private string _Word;
  public string Word { get => _Word; set => Set(ref _Word, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
