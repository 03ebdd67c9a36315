using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.FootPedal;

namespace Solridex.InScribe.Windows.Options;

/// <summary>
/// The options dialog: the user's settings, the foot pedal list and the option actions (each a
/// command the caller put on the view model). OK sets ShouldUpdateOptions and marks the view model
/// done. While registered as a foot pedal listener, a pressed pedal becomes the selected one.
/// </summary>
public class OptionsWindow : Window, IFootPedalSubsystemSink
{
    public OptionsWindow()
    {
        var language = new ComboBox { DisplayMemberPath = nameof(LanguageViewModel.Name), SelectedValuePath = nameof(LanguageViewModel.Code), Margin = new Thickness(0, 0, 0, 4) };
        language.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(OptionsViewModel.LocalizedLanguages)));
        language.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(OptionsViewModel.LocalizedLanguage)));
        var footPedals = new ComboBox { DisplayMemberPath = nameof(ViewModels.FootPedalViewModel.Name), Margin = new Thickness(0, 0, 0, 4) };
        footPedals.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(OptionsViewModel.FootPedals)));
        footPedals.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(OptionsViewModel.SelectedFootPedal)));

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
            ("Benchmark KB Website", nameof(OptionsViewModel.OpenBenchmarkKBWebsiteCommand)),
            ("Update Benchmark KB Credentials", nameof(OptionsViewModel.BenchmarkKBCredentialsUpdatedCommand)),
            ("Get Recalled Jobs", nameof(OptionsViewModel.GetRecalledJobsCommand)),
        })
        {
            var button = new Button { Content = text, Margin = new Thickness(0, 0, 4, 4), Padding = new Thickness(4, 0, 4, 0) };
            button.SetBinding(Button.CommandProperty, new Binding(path));
            actions.Children.Add(button);
        }

        DialogLayout.Fill(this, "Options",
            DialogLayout.BoundCheck("Download dictations on login", nameof(OptionsViewModel.DownloadDictationsOnLogin), nameof(OptionsViewModel.CanCheckForNewDictations)),
            DialogLayout.BoundCheck("Hide available upgrades", nameof(OptionsViewModel.HideAvailableUpgrades)),
            DialogLayout.Labeled("Language", language),
            DialogLayout.Labeled("Foot pedal", footPedals),
            actions,
            DialogLayout.BoundText(nameof(OptionsViewModel.StatusMessage)),
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) => { OptionsViewModel.ShouldUpdateOptions = true; OptionsViewModel.IsDone = true; }, isDefault: true),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    private OptionsViewModel _OptionsViewModel;
    public OptionsViewModel OptionsViewModel
    {
        get => _OptionsViewModel;
        set { _OptionsViewModel = value; DataContext = value; }
    }

    // Pedal events come from the device thread; the view model is updated on the window's thread.
    private void OnUi(Action action) => Dispatcher.InvokeAsync(() => { if (OptionsViewModel != null) action(); });

    public void DeviceConnected(Device device) => OnUi(() => OptionsViewModel.StatusMessage = $"{device.Name} connected.");
    public void DeviceDisconnected(Device device) => OnUi(() => OptionsViewModel.StatusMessage = $"{device.Name} disconnected.");
    public void PressedButton(Device device, string button) => OnUi(() =>
    {
        var footPedal = OptionsViewModel.FootPedals?.FirstOrDefault(i => i.Id == device.Id);
        if (footPedal != null)
            OptionsViewModel.SelectedFootPedal = footPedal;
    });
    public void ReleasedButton(Device device, string button) { }
    public void DeviceEnumerationError(Exception exc) => OnUi(() => OptionsViewModel.StatusMessage = "Unable to list the foot pedals.");
    public void DeviceError(Device device, Exception exc) => OnUi(() => OptionsViewModel.StatusMessage = $"{device.Name} reported an error.");
}
