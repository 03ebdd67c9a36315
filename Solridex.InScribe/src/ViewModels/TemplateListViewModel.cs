using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The dictation template list: the templates, the selected one, the insert commands the caller
/// wires to the selection, and IsDone, which ends the list window.
/// </summary>
public class TemplateListViewModel : ObservableViewModel, ICanBeDone
{
  private ObservableCollection<TemplateViewModel> _Templates;
  public ObservableCollection<TemplateViewModel> Templates { get => _Templates; set => Set(ref _Templates, value); }

  private TemplateViewModel _SelectedTemplate;
  public TemplateViewModel SelectedTemplate { get => _SelectedTemplate; set => Set(ref _SelectedTemplate, value); }

  private ICommand _InsertCommand;
  public ICommand InsertCommand { get => _InsertCommand; set => Set(ref _InsertCommand, value); }

  private ICommand _InsertAndCloseCommand;
  public ICommand InsertAndCloseCommand { get => _InsertAndCloseCommand; set => Set(ref _InsertAndCloseCommand, value); }

  private ICommand _SelectionChangedCommand;
  public ICommand SelectionChangedCommand { get => _SelectionChangedCommand; set => Set(ref _SelectionChangedCommand, value); }

  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
