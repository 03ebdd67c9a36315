using System;
using System.Linq;
using System.Windows;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.FootPedals;

/// <summary>
/// Lists the connected pedals; pressing a button on one selects it. OK puts the selection in
/// Result and marks the view model done; Cancel leaves Result null.
/// </summary>
public class SelectFootPedalWindow : Window, IFootPedalSubsystemSink
{
    public SelectFootPedalWindow()
    {
        var pedals = DialogLayout.BoundList(nameof(SelectFootPedalViewModel.FootPedals), nameof(SelectFootPedalViewModel.SelectedFootPedal), 120, nameof(FootPedalViewModel.Name));
        DialogLayout.Fill(this, "Select Foot Pedal",
            DialogLayout.Text("Choose a foot pedal, or press one of its buttons."),
            pedals,
            DialogLayout.BoundText(nameof(SelectFootPedalViewModel.StatusMessage)),
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) =>
                {
                    SelectFootPedalViewModel.Result = SelectFootPedalViewModel.SelectedFootPedal;
                    SelectFootPedalViewModel.IsDone = true;
                }, isDefault: true),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    private SelectFootPedalViewModel _SelectFootPedalViewModel;
    public SelectFootPedalViewModel SelectFootPedalViewModel
    {
        get => _SelectFootPedalViewModel;
        set { _SelectFootPedalViewModel = value; DataContext = value; }
    }

    // Pedal events come from the device thread; the view model is updated on the window's thread.
    public void PressedButton(Device device, string button) => Dispatcher.InvokeAsync(() =>
    {
        var footPedal = SelectFootPedalViewModel?.FootPedals?.FirstOrDefault(i => i.Id == device.Id);
        if (footPedal != null)
            SelectFootPedalViewModel.SelectedFootPedal = footPedal;
    });
    public void ReleasedButton(Device device, string button) { }
    public void DeviceConnected(Device device) => Dispatcher.InvokeAsync(() =>
    {
        if (SelectFootPedalViewModel?.FootPedals != null && !SelectFootPedalViewModel.FootPedals.Any(i => i.Id == device.Id))
            SelectFootPedalViewModel.FootPedals.Add(ViewModelFactory.CreateFootPedalViewModel(device));
    });
    public void DeviceDisconnected(Device device) => Dispatcher.InvokeAsync(() =>
    {
        var footPedal = SelectFootPedalViewModel?.FootPedals?.FirstOrDefault(i => i.Id == device.Id);
        if (footPedal != null)
            SelectFootPedalViewModel.FootPedals.Remove(footPedal);
    });
    public void DeviceEnumerationError(Exception exc) => Dispatcher.InvokeAsync(() => SelectFootPedalViewModel.StatusMessage = "Unable to list the foot pedals.");
    public void DeviceError(Device device, Exception exc) => Dispatcher.InvokeAsync(() => SelectFootPedalViewModel.StatusMessage = $"{device.Name} reported an error.");
}
