using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The dictionary word list dialog: the words, the one chosen, the commands that add, edit and
/// delete a word, and its Result flag, read by the caller once the dialog is done.
/// </summary>
public class WordListViewModel : ObservableViewModel, ICanBeDone
{
  private ObservableCollection<string> _Words;
  public ObservableCollection<string> Words { get => _Words; set => Set(ref _Words, value); }

  private string _SelectedWord;
  public string SelectedWord { get => _SelectedWord; set => Set(ref _SelectedWord, value); }

  private ICommand _AddWordCommand;
  public ICommand AddWordCommand { get => _AddWordCommand; set => Set(ref _AddWordCommand, value); }

  private ICommand _EditWordCommand;
  public ICommand EditWordCommand { get => _EditWordCommand; set => Set(ref _EditWordCommand, value); }

  private ICommand _DeleteWordCommand;
  public ICommand DeleteWordCommand { get => _DeleteWordCommand; set => Set(ref _DeleteWordCommand, value); }

  private bool _Result;
  public bool Result { get => _Result; set => Set(ref _Result, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
