/*
 * Builds the whole options dialog in code, with no XAML. Every binding is made by property path
 * against the DataContext, which the OptionsViewModel setter assigns, so the controls show nothing
 * until a view model is set. Most setting controls are made by reflection over the settings view
 * model types: each writable property becomes a control chosen by its type, bound under a path
 * such as "User.Name". The foot pedal sink methods hand their work to the window's dispatcher,
 * which updates the status message or the selected pedal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Options;

/// <summary>
/// The options dialog: the user's settings on tabs (the general ones, then one tab per group of
/// settings, the foot pedals with the selected pedal's actions, and the Benchmark KB credentials)
/// and the option actions (each a command the caller put on the view model). OK sets
/// ShouldUpdateOptions and marks the view model done. While registered as a foot pedal listener, a
/// pressed pedal becomes the selected one.
/// </summary>
public class OptionsWindow : Window, IFootPedalSubsystemSink
{
    public OptionsWindow()
    {
        // SelectedValuePath is Code, so LocalizedLanguage holds the chosen language's code rather
        // than the LanguageViewModel itself.
        var language = new ComboBox { DisplayMemberPath = nameof(LanguageViewModel.Name), SelectedValuePath = nameof(LanguageViewModel.Code), Margin = new Thickness(0, 0, 0, 4) };
        language.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(OptionsViewModel.LocalizedLanguages)));
        language.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(OptionsViewModel.LocalizedLanguage)));
        // SelectedItem is bound to SelectedFootPedal, the same path the Foot Pedals tab's setting
        // controls sit under, so those controls follow the pedal chosen here or pressed on the
        // device.
        var footPedals = new ComboBox { DisplayMemberPath = nameof(ViewModels.FootPedalViewModel.Name), Margin = new Thickness(0, 0, 0, 4) };
        footPedals.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(OptionsViewModel.FootPedals)));
        footPedals.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(OptionsViewModel.SelectedFootPedal)));

        // The buttons appear in the order of the array below and wrap to a new row past 480 units
        // of width.
        var actions = new WrapPanel { MaxWidth = 480 };
        foreach (var (text, path) in new[]
        {
            ("Change Password", nameof(OptionsViewModel.ChangePasswordCommand)),
            ("Modify Account", nameof(OptionsViewModel.ModifyAccountCommand)),
            ("Reset Shortcuts", nameof(OptionsViewModel.ResetShortcutsCommand)),
            ("Import Shortcuts", nameof(OptionsViewModel.ImportShortcutsCommand)),
            ("Export Shortcuts", nameof(OptionsViewModel.ExportShortcutsCommand)),
            ("Reset Spellcheck", nameof(OptionsViewModel.ResetSpellcheckSettingsCommand)),
            ("Custom Dictionaries", nameof(OptionsViewModel.CustomDictionariesCommand)),
            ("Remove Save Folders", nameof(OptionsViewModel.RemoveSaveFoldersCommand)),
            ("Personal Files", nameof(OptionsViewModel.PersonalFilesCommand)),
            ("Configure Foot Pedal", nameof(OptionsViewModel.ConfigureFootPedalCommand)),
            ("Get Recalled Jobs", nameof(OptionsViewModel.GetRecalledJobsCommand)),
        })
        {
            var button = new Button { Content = text, Margin = new Thickness(0, 0, 4, 4), Padding = new Thickness(4, 0, 4, 0) };
            // The command is looked up by name on the DataContext, so each button runs whatever
            // command the caller put on that property.
            button.SetBinding(Button.CommandProperty, new Binding(path));
            actions.Children.Add(button);
        }

        // The Benchmark KB user name and password reach both the credentials update (the view
        // model's own) and OK (the user's settings).
        var benchmarkUserName = DialogLayout.BoundBox(UserPath(nameof(UserSettingsViewModel.BenchmarkUserName)));
        // This copies the text into the view model's own credentials field, while the box's
        // binding writes User.BenchmarkUserName; the guard skips the copy while no view model is
        // set.
        benchmarkUserName.TextChanged += (s, e) => { if (OptionsViewModel != null) OptionsViewModel.BenchmarkKBUsername = benchmarkUserName.Text; };
        // PasswordBox.Password is not a dependency property and cannot be bound, so the handler
        // below copies it by hand.
        var benchmarkPassword = new PasswordBox { Margin = new Thickness(0, 0, 0, 4) };
        benchmarkPassword.PasswordChanged += (s, e) =>
        {
            OptionsViewModel.BenchmarkKBRawPassword = benchmarkPassword.Password;
            // The same password is kept twice: as raw text for the credentials update and as a
            // SecureString on the user settings for OK.
            OptionsViewModel.User.NewBenchmarkPassword = benchmarkPassword.SecurePassword;
        };

        // These user settings get no control on the General tab; some appear on the Foot Pedals or
        // Benchmark KB tab instead.
        var general = new[] { nameof(UserSettingsViewModel.Password), nameof(UserSettingsViewModel.BenchmarkUserName), nameof(UserSettingsViewModel.IsBenchmarkValidationDone),
            nameof(UserSettingsViewModel.HasBenchmarkSiteLicense), nameof(UserSettingsViewModel.CanHighlightMedicalWords), nameof(UserSettingsViewModel.CanHighlightPHIWords),
            nameof(UserSettingsViewModel.UseGlobalFootPedals), nameof(UserSettingsViewModel.UseToggleForFootPedalPlay) };
        var tabs = new TabControl { Margin = new Thickness(0, 0, 0, 4) };
        tabs.Items.Add(Tab("General", new UIElement[]
        {
            DialogLayout.BoundCheck("Download dictations on login", nameof(OptionsViewModel.DownloadDictationsOnLogin), nameof(OptionsViewModel.CanCheckForNewDictations)),
            DialogLayout.BoundCheck("Hide available upgrades", nameof(OptionsViewModel.HideAvailableUpgrades)),
            DialogLayout.Labeled("Language", language),
        }.Concat(SettingControls(typeof(UserSettingsViewModel), nameof(OptionsViewModel.User), i => !general.Contains(i.Name)))));
        // Each property whose type implements INotifyPropertyChanged is a group of settings and
        // gets its own tab. For example, ShortcutSettings becomes "Shortcut Settings" and then the
        // header "Shortcut". A group that yields no controls gets no tab.
        foreach (var group in typeof(UserSettingsViewModel).GetProperties().Where(i => typeof(INotifyPropertyChanged).IsAssignableFrom(i.PropertyType)))
        {
            var controls = SettingControls(group.PropertyType, UserPath(group.Name), i => true).ToList();
            if (controls.Count > 0)
                tabs.Items.Add(Tab(Words(group.Name).Replace(" Settings", string.Empty), controls));
        }
        // String properties of the pedal are left out, so the name is shown only through the combo
        // box above.
        tabs.Items.Add(Tab("Foot Pedals", new UIElement[]
        {
            DialogLayout.Labeled("Foot pedal", footPedals),
            DialogLayout.BoundCheck("Use global foot pedals", UserPath(nameof(UserSettingsViewModel.UseGlobalFootPedals))),
            DialogLayout.BoundCheck("Use toggle for foot pedal play", UserPath(nameof(UserSettingsViewModel.UseToggleForFootPedalPlay))),
        }.Concat(SettingControls(typeof(FootPedalViewModel), nameof(OptionsViewModel.SelectedFootPedal), i => i.PropertyType != typeof(string)))));
        tabs.Items.Add(Tab("Benchmark KB", new UIElement[]
        {
            DialogLayout.BoundCheck("Site license", UserPath(nameof(UserSettingsViewModel.HasBenchmarkSiteLicense)), isReadOnly: true),
            DialogLayout.Labeled("User name", benchmarkUserName),
            DialogLayout.Labeled("Password", benchmarkPassword),
            DialogLayout.Row(
                DialogLayout.CommandButton("Update Benchmark KB Credentials", nameof(OptionsViewModel.BenchmarkKBCredentialsUpdatedCommand)),
                DialogLayout.CommandButton("Benchmark KB Website", nameof(OptionsViewModel.OpenBenchmarkKBWebsiteCommand))),
        }));

        DialogLayout.Fill(this, "Options",
            tabs,
            actions,
            DialogLayout.BoundText(nameof(OptionsViewModel.StatusMessage)),
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) => { OptionsViewModel.ShouldUpdateOptions = true; OptionsViewModel.IsDone = true; }, isDefault: true),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    /// <summary>
    /// For example, UserPath("UseGlobalFootPedals") gives "User.UseGlobalFootPedals".
    /// </summary>
    private static string UserPath(string name) => $"{nameof(OptionsViewModel.User)}.{name}";

    /// <summary>
    /// Puts a space after a lowercase letter or digit that is followed by a capital, and between
    /// two capitals when the second starts a lowercase word. Traced on "CanHighlightPHIWords": n|H,
    /// t|P and I|Wo each get a space, which gives "Can Highlight PHI Words".
    /// </summary>
    private static string Words(string name) => Regex.Replace(name, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");

    private static TabItem Tab(string header, IEnumerable<UIElement> controls)
    {
        var panel = new StackPanel { Margin = new Thickness(4) };
        foreach (var control in controls)
            panel.Children.Add(control);
        // The height cap makes long groups scroll inside the tab instead of stretching the dialog.
        return new TabItem { Header = header, Content = new ScrollViewer { Content = panel, MaxHeight = 420, VerticalScrollBarVisibility = ScrollBarVisibility.Auto } };
    }

    /// <summary>
    /// A control for each setting of the type that the filter takes, bound under the path: a check
    /// box for a flag, a list for a choice or an action (a function key holds its action's id), a
    /// text box for text, numbers, durations and colours (as WPF converts them). Groups, lists, ids
    /// and passwords get none here.
    /// </summary>
    private static IEnumerable<UIElement> SettingControls(Type type, string path, Func<PropertyInfo, bool> filter) =>
        type.GetProperties().Where(i => i.CanWrite && filter(i)).Select(i => SettingControl(i, $"{path}.{i.Name}")).Where(i => i != null);

    private static UIElement SettingControl(PropertyInfo property, string path)
    {
        // Nullable types are unwrapped first, so a bool? still gets a check box and an int? a text
        // box.
        var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
        if (type == typeof(bool))
            return DialogLayout.BoundCheck(Words(property.Name), path);
        // Checks the declaring type, not the property type: every writable property of
        // FunctionKeyAssignmentsViewModel becomes an action list, whatever its own type.
        var isActionId = property.DeclaringType == typeof(FunctionKeyAssignmentsViewModel);
        if (type.IsEnum || type == typeof(ActionViewModel) || isActionId)
        {
            var choices = new ComboBox { Margin = new Thickness(0, 0, 0, 4) };
            // For an enum, the list holds the enum's own values and the selected item is the value
            // itself.
            if (type.IsEnum)
                choices.ItemsSource = Enum.GetValues(type);
            else
            {
                choices.DisplayMemberPath = nameof(ActionViewModel.FullLabel);
                choices.SelectedValuePath = nameof(ActionViewModel.Id);
                choices.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(OptionsViewModel.Actions)));
            }
            // Function key properties store the action's Id, so they bind SelectedValue;
            // ActionViewModel properties store the action object, so they bind SelectedItem.
            choices.SetBinding(isActionId ? Selector.SelectedValueProperty : Selector.SelectedItemProperty, new Binding(path));
            return DialogLayout.Labeled(Words(property.Name), choices);
        }
        // Color and TimeSpan are not primitives and are listed by name. Their text is turned into
        // values by WPF's type conversion on the binding.
        if (type == typeof(string) || type.IsPrimitive || type == typeof(decimal) || type == typeof(TimeSpan) || type == typeof(Color))
            return DialogLayout.Labeled(Words(property.Name), DialogLayout.BoundBox(path));
        // A null here makes SettingControls drop the property, which is how groups, lists and
        // other types go without a control.
        return null;
    }

    private OptionsViewModel _OptionsViewModel;
    public OptionsViewModel OptionsViewModel
    {
        get => _OptionsViewModel;
        // Setting DataContext here makes every path binding built in the constructor point at the
        // new view model.
        set { _OptionsViewModel = value; DataContext = value; }
    }

    // Pedal events come from the device thread; the view model is updated on the window's thread.
    private void OnUi(Action action) => Dispatcher.InvokeAsync(() => { if (OptionsViewModel != null) action(); });

    /// <summary>
    /// Each sink callback only posts its work. The posted action is skipped if the view model is
    /// gone by the time it runs.
    /// </summary>
    public void DeviceConnected(Device device) => OnUi(() => OptionsViewModel.StatusMessage = $"{device.Name} connected.");
    public void DeviceDisconnected(Device device) => OnUi(() => OptionsViewModel.StatusMessage = $"{device.Name} disconnected.");
    public void PressedButton(Device device, string button) => OnUi(() =>
    {
        // A pedal is matched by device Id; a press from a device not in the list leaves the
        // selection unchanged.
        var footPedal = OptionsViewModel.FootPedals?.FirstOrDefault(i => i.Id == device.Id);
        if (footPedal != null)
            OptionsViewModel.SelectedFootPedal = footPedal;
    });
    /// <summary>
    /// Only presses change the selection; releases are ignored.
    /// </summary>
    public void ReleasedButton(Device device, string button) { }
    /// <summary>
    /// An enumeration error has no device, so the message names none.
    /// </summary>
    public void DeviceEnumerationError(Exception exc) => OnUi(() => OptionsViewModel.StatusMessage = "Unable to list the foot pedals.");
    public void DeviceError(Device device, Exception exc) => OnUi(() => OptionsViewModel.StatusMessage = $"{device.Name} reported an error.");
}
