using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The dictionaries dialog: the user's custom dictionaries, the one chosen, the command that edits
/// its words, and its Result flag, read by the caller once the dialog is done.
/// </summary>
public class DictionaryViewModel : ObservableViewModel, ICanBeDone
{
  private ObservableCollection<DictionaryFileViewModel> _Dictionaries;
  public ObservableCollection<DictionaryFileViewModel> Dictionaries { get => _Dictionaries; set => Set(ref _Dictionaries, value); }

  private DictionaryFileViewModel _SelectedDictionary;
  public DictionaryFileViewModel SelectedDictionary { get => _SelectedDictionary; set => Set(ref _SelectedDictionary, value); }

  private ICommand _EditWordsCommand;
  public ICommand EditWordsCommand { get => _EditWordsCommand; set => Set(ref _EditWordsCommand, value); }

  private bool _Result;
  public bool Result { get => _Result; set => Set(ref _Result, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
