/*
 * Passes the shortcut settings and a filter string to the list view, and holds command slots that
 * the main window fills. None of the filtering, text sizing, favorites handling or printing
 * happens in this class. Every command starts null until assigned.
 */
using System.Windows.Input;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// The shortcut key list window: the shortcut settings it shows, the filter text, and the
/// commands the main window wires to the settings (expand/collapse, text size, favorites, print).
/// </summary>
public class ShortcutKeyListViewModel : ObservableViewModel, ICanBeDone
{
  private ShortcutSettingsViewModel _ShortcutSettings;
  public ShortcutSettingsViewModel ShortcutSettings { get => _ShortcutSettings; set => Set(ref _ShortcutSettings, value); }

  /// <summary>
  /// Filter is stored exactly as typed. Nothing here resets it, so clearing it depends on the
  /// action ClearFilter was given.
  /// </summary>
  private string _Filter;
  public string Filter { get => _Filter; set => Set(ref _Filter, value); }

  /// <summary>
  /// CollapseAll and ExpandAll are separate slots, so the window may wire one without the other.
  /// </summary>
  private ICommand _CollapseAll;
  public ICommand CollapseAll { get => _CollapseAll; set => Set(ref _CollapseAll, value); }

  private ICommand _ExpandAll;
  public ICommand ExpandAll { get => _ExpandAll; set => Set(ref _ExpandAll, value); }

  private ICommand _Print;
  public ICommand Print { get => _Print; set => Set(ref _Print, value); }

  private ICommand _ResetFavorites;
  public ICommand ResetFavorites { get => _ResetFavorites; set => Set(ref _ResetFavorites, value); }

  private ICommand _DecreaseTextSize;
  public ICommand DecreaseTextSize { get => _DecreaseTextSize; set => Set(ref _DecreaseTextSize, value); }

  private ICommand _IncreaseTextSize;
  public ICommand IncreaseTextSize { get => _IncreaseTextSize; set => Set(ref _IncreaseTextSize, value); }

  private ICommand _ResetTextSize;
  public ICommand ResetTextSize { get => _ResetTextSize; set => Set(ref _ResetTextSize, value); }

  private ICommand _ClearFilter;
  public ICommand ClearFilter { get => _ClearFilter; set => Set(ref _ClearFilter, value); }

  /// <summary>
  /// IsDone is the only completion signal. There is no Result, so a caller cannot tell how the
  /// window was closed.
  /// </summary>
  private bool _IsDone;
  public bool IsDone { get => _IsDone; set => Set(ref _IsDone, value); }
}
