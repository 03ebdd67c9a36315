/*
 * Holds the artifact search window's state as properties that callers set. The two collections are
 * created once and have no setter, so callers change their contents rather than replace them. The
 * selection, flags, message and six commands each sit in a backing field and are assigned through
 * Set. None of the commands is built here, so each stays null until a caller assigns it.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.ArtifactSearch;

/// <summary>
/// The artifact search window: the editable criteria, the result rows and the selected one, the
/// search state and message, which buttons show, and the commands the main window wires up.
/// </summary>
public class ArtifactSearchViewModel : ObservableViewModel, ICanBeDone
{
  /// <summary>
  /// Created with the object and never replaced, so anything bound to Criteria keeps the same
  /// collection instance; changes go through Add, Remove or Clear.
  /// </summary>
  public ObservableCollection<ArtifactSearchCriterionViewModel> Criteria { get; } = new ObservableCollection<ArtifactSearchCriterionViewModel>();

  /// <summary>
  /// Like Criteria, this collection lasts as long as the object, so a new search has to clear and
  /// refill it rather than assign a new one.
  /// </summary>
  public ObservableCollection<ArtifactSearchRowViewModel> Results { get; } = new ObservableCollection<ArtifactSearchRowViewModel>();

  private ArtifactSearchRowViewModel _SelectedResult;
  /// <summary>
  /// Null until a row is picked; nothing in this class keeps it pointing at an item that is still
  /// in Results.
  /// </summary>
  public ArtifactSearchRowViewModel SelectedResult { get => _SelectedResult; set => Set(ref _SelectedResult, value); }

  private bool _IsSearching;
  public bool IsSearching { get => _IsSearching; set => Set(ref _IsSearching, value); }

  private string _SearchMessage;
  public string SearchMessage { get => _SearchMessage; set => Set(ref _SearchMessage, value); }

  private bool _ShowRemoveAllButton;
  public bool ShowRemoveAllButton { get => _ShowRemoveAllButton; set => Set(ref _ShowRemoveAllButton, value); }

  private bool _ShowBackButton;
  public bool ShowBackButton { get => _ShowBackButton; set => Set(ref _ShowBackButton, value); }

  private bool _HideSearchButton;
  public bool HideSearchButton { get => _HideSearchButton; set => Set(ref _HideSearchButton, value); }

  private string _RemoveSelectionsLabel;
  public string RemoveSelectionsLabel { get => _RemoveSelectionsLabel; set => Set(ref _RemoveSelectionsLabel, value); }

  private ICommand _SearchCommand;
  public ICommand SearchCommand { get => _SearchCommand; set => Set(ref _SearchCommand, value); }

  private ICommand _ToggleChecked;
  public ICommand ToggleChecked { get => _ToggleChecked; set => Set(ref _ToggleChecked, value); }

  private ICommand _ApplyResult;
  public ICommand ApplyResult { get => _ApplyResult; set => Set(ref _ApplyResult, value); }

  private ICommand _CancelResult;
  public ICommand CancelResult { get => _CancelResult; set => Set(ref _CancelResult, value); }

  private ICommand _RemoveResults;
  public ICommand RemoveResults { get => _RemoveResults; set => Set(ref _RemoveResults, value); }

  private ICommand _GoBack;
  public ICommand GoBack { get => _GoBack; set => Set(ref _GoBack, value); }

  private bool _IsDone;
  /// <summary>
  /// Part of ICanBeDone. Nothing in this class sets it, so it changes only when a caller or a bound
  /// control assigns it.
  /// </summary>
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
