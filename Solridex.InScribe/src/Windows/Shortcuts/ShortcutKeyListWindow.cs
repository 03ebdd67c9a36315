using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Solridex.InScribe.ValueConverters;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Shortcuts;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Lists the shortcut keys of the user's shortcut settings, filtered by the view model's Filter
/// text; each entry's check box marks it as a favorite. Closing the window marks the view model
/// done, which ends the caller's wait.
/// </summary>
public class ShortcutKeyListWindow : Window
{
  private readonly StackPanel groups = new StackPanel();

  public ShortcutKeyListWindow()
  {
    Title = "Shortcut Keys";
    Width = 450;
    Height = 600;

    var filter = new TextBox { Margin = new Thickness(0, 0, 0, 8) };
    filter.SetBinding(TextBox.TextProperty, new Binding(nameof(ShortcutKeyListViewModel.Filter)) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

    var panel = new DockPanel { Margin = new Thickness(8) };
    DockPanel.SetDock(filter, Dock.Top);
    panel.Children.Add(filter);
    panel.Children.Add(new ScrollViewer { Content = groups, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
    Content = panel;

    Closed += (s, e) => { if (ShortcutKeyListViewModel != null) ShortcutKeyListViewModel.IsDone = true; };
  }

  private ShortcutKeyListViewModel _ShortcutKeyListViewModel;
  public ShortcutKeyListViewModel ShortcutKeyListViewModel
  {
    get => _ShortcutKeyListViewModel;
    set { _ShortcutKeyListViewModel = value; DataContext = value; }
  }

  /// <summary>
  /// Rebuilds the list from ShortcutSettings.AllShortcuts, in display order.
  /// </summary>
  public void CreateShortcuts()
  {
    groups.Children.Clear();
    var shortcuts = ShortcutKeyListViewModel?.ShortcutSettings?.AllShortcuts;
    if (shortcuts == null)
      return;

    var items = new StackPanel();
    foreach (var shortcut in shortcuts.Values.OrderBy(i => i.Display))
    {
      var control = new ShortcutControl { DataContext = shortcut, Key = shortcut.Key, DisplayText = shortcut.Display, Content = $"{shortcut.Display}\t{shortcut.Key?.DisplayString}" };
      control.SetBinding(ToggleButtonIsChecked, new Binding(nameof(ShortcutViewModel.IsSelected)));

      // Mouse mode passes every entry on the mode check, so only the filter text decides.
      var visibility = new MultiBinding { Converter = new ShortcutControlVisibilityMultiConverter() };
      visibility.Bindings.Add(new Binding(nameof(ShortcutViewModel.Display)));
      visibility.Bindings.Add(new Binding(nameof(ShortcutViewModel.Key)));
      visibility.Bindings.Add(new Binding { Source = true });
      visibility.Bindings.Add(new Binding(nameof(ShortcutKeyListViewModel.Filter)) { Source = ShortcutKeyListViewModel });
      visibility.Bindings.Add(new Binding { Source = false });
      control.SetBinding(VisibilityProperty, visibility);
      items.Children.Add(control);
    }

    groups.Children.Add(new ShortcutExpanderControl { Header = "Shortcuts", IsExpanded = true, Content = items });
  }

  private static readonly DependencyProperty ToggleButtonIsChecked = System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty;
}

/// <summary>
/// One group of the shortcut key list.
/// </summary>
public class ShortcutExpanderControl : Expander
{
}

/// <summary>
/// One entry of the shortcut key list: its text and key; checked marks it as a favorite.
/// </summary>
public class ShortcutControl : CheckBox
{
  public string DisplayText { get; set; }

  public KeyGesture Key { get; set; }

  public bool? IsSelected => IsChecked;
}
