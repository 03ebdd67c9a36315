/*
 * Carries shortcut settings: the chosen shortcut type, two string-keyed dictionaries of shortcut
 * view models, a list of selected shortcut names, a font size, option toggles and the expanded
 * state of each settings section. Every setter stores the value and raises PropertyChanged only
 * when it differs from the current one. The nullable bool fields are tri-state, so null is a state
 * of its own, distinct from false.
 */
using Solridex.InScribe.Windows.Shortcuts;
using System.Collections.Generic;
using System.ComponentModel;

namespace Solridex.InScribe.ViewModels;

public class ShortcutSettingsViewModel : INotifyPropertyChanged
{
  private ShortcutTypes? _ShortcutType;
  private Dictionary<string, ShortcutViewModel> _CustomShortcuts;
  private Dictionary<string, ShortcutViewModel> _AllShortcuts;
  private List<string> _SelectedShortcuts;
  private double? _FontSize;
  private bool? _DisableShortcutsforRepoolAndInvalidate;
  private bool? _ShowFavorites;
  private bool? _NavigationSectionExpanded;
  private bool? _EditingSectionExpanded;
  private bool? _FormattingSectionExpanded;
  private bool? _PlaybackSectionExpanded;
  private bool? _AdditionalOptionsSectionExpanded;
  private bool? _JumpSectionExpanded;

  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// The null-conditional call reads PropertyChanged once. It skips raising when no one is
  /// subscribed and cannot fail if the last handler detaches between the read and the call.
  /// </summary>
  private void OnPropertyChanged(string propertyName)
  {
    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
  }

  public ShortcutTypes? ShortcutType
  {
    get
    {
      return _ShortcutType;
    }
    set
    {
      if (_ShortcutType != value)
      {
        _ShortcutType = value;
        OnPropertyChanged(nameof(ShortcutType));
      }
    }
  }

  public Dictionary<string, ShortcutViewModel> CustomShortcuts
  {
    get
    {
      return _CustomShortcuts;
    }
    set
    {
      // Dictionary has no value equality, so this compares references. Adding, removing or
      // replacing entries inside the same dictionary raises nothing here; only assigning a
      // different dictionary instance notifies.
      if (_CustomShortcuts != value)
      {
        _CustomShortcuts = value;
        OnPropertyChanged(nameof(CustomShortcuts));
      }
    }
  }

  public Dictionary<string, ShortcutViewModel> AllShortcuts
  {
    get
    {
      return _AllShortcuts;
    }
    set
    {
      if (_AllShortcuts != value)
      {
        _AllShortcuts = value;
        OnPropertyChanged(nameof(AllShortcuts));
      }
    }
  }

  public List<string> SelectedShortcuts
  {
    get
    {
      return _SelectedShortcuts;
    }
    set
    {
      // As with the dictionaries, editing the existing list in place sends no notification.
      // Listeners see new selections only when a different list is assigned.
      if (_SelectedShortcuts != value)
      {
        _SelectedShortcuts = value;
        OnPropertyChanged(nameof(SelectedShortcuts));
      }
    }
  }

  public double? FontSize
  {
    get
    {
      return _FontSize;
    }
    set
    {
      // The comparison is lifted: null to 12.0 raises, and 12.0 to 12.0 does not. NaN never equals
      // itself, so assigning double.NaN while the value is already NaN raises the event again each
      // time.
      if (_FontSize != value)
      {
        _FontSize = value;
        OnPropertyChanged(nameof(FontSize));
      }
    }
  }

  public bool? DisableShortcutsforRepoolAndInvalidate
  {
    get
    {
      return _DisableShortcutsforRepoolAndInvalidate;
    }
    set
    {
      // For bool?, two nulls count as equal, so resetting an already unset option is silent. Null
      // to false is a change and raises.
      if (_DisableShortcutsforRepoolAndInvalidate != value)
      {
        _DisableShortcutsforRepoolAndInvalidate = value;
        OnPropertyChanged(nameof(DisableShortcutsforRepoolAndInvalidate));
      }
    }
  }

  public bool? ShowFavorites
  {
    get
    {
      return _ShowFavorites;
    }
    set
    {
      if (_ShowFavorites != value)
      {
        _ShowFavorites = value;
        OnPropertyChanged(nameof(ShowFavorites));
      }
    }
  }

  public bool? NavigationSectionExpanded
  {
    get
    {
      return _NavigationSectionExpanded;
    }
    set
    {
      // The section flags follow the same pattern and are not linked to one another. Expanding one
      // section changes no other flag.
      if (_NavigationSectionExpanded != value)
      {
        _NavigationSectionExpanded = value;
        OnPropertyChanged(nameof(NavigationSectionExpanded));
      }
    }
  }

  public bool? EditingSectionExpanded
  {
    get
    {
      return _EditingSectionExpanded;
    }
    set
    {
      if (_EditingSectionExpanded != value)
      {
        _EditingSectionExpanded = value;
        OnPropertyChanged(nameof(EditingSectionExpanded));
      }
    }
  }

  public bool? FormattingSectionExpanded
  {
    get
    {
      return _FormattingSectionExpanded;
    }
    set
    {
      if (_FormattingSectionExpanded != value)
      {
        _FormattingSectionExpanded = value;
        OnPropertyChanged(nameof(FormattingSectionExpanded));
      }
    }
  }

  public bool? PlaybackSectionExpanded
  {
    get
    {
      return _PlaybackSectionExpanded;
    }
    set
    {
      if (_PlaybackSectionExpanded != value)
      {
        _PlaybackSectionExpanded = value;
        OnPropertyChanged(nameof(PlaybackSectionExpanded));
      }
    }
  }

  public bool? AdditionalOptionsSectionExpanded
  {
    get
    {
      return _AdditionalOptionsSectionExpanded;
    }
    set
    {
      if (_AdditionalOptionsSectionExpanded != value)
      {
        _AdditionalOptionsSectionExpanded = value;
        OnPropertyChanged(nameof(AdditionalOptionsSectionExpanded));
      }
    }
  }

  public bool? JumpSectionExpanded
  {
    get
    {
      return _JumpSectionExpanded;
    }
    set
    {
      if (_JumpSectionExpanded != value)
      {
        _JumpSectionExpanded = value;
        OnPropertyChanged(nameof(JumpSectionExpanded));
      }
    }
  }
}
