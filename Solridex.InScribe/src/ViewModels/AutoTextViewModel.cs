using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The auto text picker: the user's auto text files, the fields and functions they may use, and
/// the editor zoom and shortcut settings. Result is the file chosen for insertion (null for none).
/// </summary>
public class AutoTextViewModel : ObservableViewModel, ICanBeDone
{
  private bool _CanSelectItem;
  public bool CanSelectItem { get => _CanSelectItem; set => Set(ref _CanSelectItem, value); }

  private ObservableCollection<AutoTextFileViewModel> _AutoTextItems;
  public ObservableCollection<AutoTextFileViewModel> AutoTextItems { get => _AutoTextItems; set => Set(ref _AutoTextItems, value); }

  private ObservableCollection<AutoTextFieldViewModel> _AutoTextFields;
  public ObservableCollection<AutoTextFieldViewModel> AutoTextFields { get => _AutoTextFields; set => Set(ref _AutoTextFields, value); }

  private ObservableCollection<AutoTextFunctionViewModel> _AutoTextFunctions;
  public ObservableCollection<AutoTextFunctionViewModel> AutoTextFunctions { get => _AutoTextFunctions; set => Set(ref _AutoTextFunctions, value); }

  private ObservableCollection<NameDoubleValueViewModel> _ZoomLevels;
  public ObservableCollection<NameDoubleValueViewModel> ZoomLevels { get => _ZoomLevels; set => Set(ref _ZoomLevels, value); }

  private ShortcutSettingsViewModel _ShortcutSettings;
  public ShortcutSettingsViewModel ShortcutSettings { get => _ShortcutSettings; set => Set(ref _ShortcutSettings, value); }

  private AutoTextFileViewModel _Result;
  public AutoTextFileViewModel Result { get => _Result; set => Set(ref _Result, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
