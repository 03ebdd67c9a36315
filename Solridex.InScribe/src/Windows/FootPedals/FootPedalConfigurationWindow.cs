using System;
using System.Collections.Generic;
using System.Windows;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.Settings.Entities;

namespace Solridex.InScribe.Windows.FootPedals;

/// <summary>
/// Steps through the pedal assignments: the user presses the pedal button for play, then rewind,
/// then fast forward on the pedal being configured. Save (once all three are set) puts the
/// mappings in Result and marks the view model done; Restart clears them; Cancel leaves Result
/// null.
/// </summary>
public class FootPedalConfigurationWindow : Window, IFootPedalSubsystemSink
{
    private readonly List<FootPedalDeviceButtonMapping> mappings = new();

    public FootPedalConfigurationWindow()
    {
        var save = DialogLayout.Button("Save", (s, e) =>
        {
            FootPedalConfigurationViewModel.Result = new FootPedalSettings { Id = FootPedalConfigurationViewModel.FootPedal?.Id, DeviceButtonMappings = new List<FootPedalDeviceButtonMapping>(mappings) };
            FootPedalConfigurationViewModel.IsDone = true;
        }, isDefault: true);
        save.SetBinding(IsEnabledProperty, new System.Windows.Data.Binding(nameof(FootPedalConfigurationViewModel.IsConfigurationComplete)));
        SetBinding(TitleProperty, new System.Windows.Data.Binding(nameof(FootPedalConfigurationViewModel.Title)) { TargetNullValue = "Configure Foot Pedal" });
        DialogLayout.Fill(this, null,
            DialogLayout.Text("Press the pedal button for each action in turn."),
            DialogLayout.BoundCheck("Play", nameof(FootPedalConfigurationViewModel.IsPlayConfigured), isReadOnly: true),
            DialogLayout.BoundCheck("Rewind", nameof(FootPedalConfigurationViewModel.IsRewindConfigured), isReadOnly: true),
            DialogLayout.BoundCheck("Fast forward", nameof(FootPedalConfigurationViewModel.IsFastForwardConfigured), isReadOnly: true),
            DialogLayout.BoundCheck("Use toggle for play", nameof(FootPedalConfigurationViewModel.UseToggleForPlay)),
            DialogLayout.Buttons(DialogLayout.Button("Restart", (s, e) => Restart()), save, DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    private FootPedalConfigurationViewModel _FootPedalConfigurationViewModel;
    public FootPedalConfigurationViewModel FootPedalConfigurationViewModel
    {
        get => _FootPedalConfigurationViewModel;
        set { _FootPedalConfigurationViewModel = value; DataContext = value; Restart(); }
    }

    private void Restart()
    {
        var viewModel = FootPedalConfigurationViewModel;
        mappings.Clear();
        viewModel.IsPlayConfigured = viewModel.IsRewindConfigured = viewModel.IsFastForwardConfigured = false;
        viewModel.IsRewindConfiguring = viewModel.IsFastForwardConfiguring = false;
        viewModel.IsConfigurationComplete = false;
        viewModel.IsPlayConfiguring = true;
    }

    /// <summary>Assigns the pressed button to the action being configured and moves to the next one.</summary>
    private void Assign(string button)
    {
        var viewModel = FootPedalConfigurationViewModel;
        // A button already assigned to an earlier action is not taken twice.
        if (mappings.Exists(i => i.ButtonId == button))
            return;
        if (viewModel.IsPlayConfiguring)
        {
            mappings.Add(new FootPedalDeviceButtonMapping { ButtonId = button, Action = FootPedalAction.Play });
            viewModel.IsPlayConfiguring = false;
            viewModel.IsPlayConfigured = true;
            viewModel.IsRewindConfiguring = true;
        }
        else if (viewModel.IsRewindConfiguring)
        {
            mappings.Add(new FootPedalDeviceButtonMapping { ButtonId = button, Action = FootPedalAction.Rewind });
            viewModel.IsRewindConfiguring = false;
            viewModel.IsRewindConfigured = true;
            viewModel.IsFastForwardConfiguring = true;
        }
        else if (viewModel.IsFastForwardConfiguring)
        {
            mappings.Add(new FootPedalDeviceButtonMapping { ButtonId = button, Action = FootPedalAction.Forward });
            viewModel.IsFastForwardConfiguring = false;
            viewModel.IsFastForwardConfigured = true;
            viewModel.IsConfigurationComplete = true;
        }
    }

    // Pedal events come from the device thread; only the pedal being configured counts.
    public void PressedButton(Device device, string button) => Dispatcher.InvokeAsync(() =>
    {
        if (FootPedalConfigurationViewModel?.FootPedal?.Id == device.Id)
            Assign(button);
    });
    public void ReleasedButton(Device device, string button) { }
    public void DeviceConnected(Device device) { }
    public void DeviceDisconnected(Device device) { }
    public void DeviceEnumerationError(Exception exc) { }
    public void DeviceError(Device device, Exception exc) { }
}
