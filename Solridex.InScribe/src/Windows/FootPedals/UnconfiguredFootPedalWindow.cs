using System;
using System.Windows;
using Solridex.FootPedals;
using Solridex.InScribe.Subsystems.FootPedal;

namespace Solridex.InScribe.Windows.FootPedals;

/// <summary>
/// Tells the user a new foot pedal was connected and asks whether to configure it now: Configure
/// sets Result; both answers mark the view model done.
/// </summary>
public class UnconfiguredFootPedalWindow : Window, IFootPedalSubsystemSink
{
    public UnconfiguredFootPedalWindow()
    {
        DialogLayout.Fill(this, "New Foot Pedal",
            DialogLayout.Text("A foot pedal that has not been configured was connected. Configure it now?"),
            DialogLayout.Buttons(
                DialogLayout.Button("Configure", (s, e) => Answer(true), isDefault: true),
                DialogLayout.Button("Not Now", (s, e) => Answer(false), isCancel: true)));
    }

    private UnconfiguredFootPedalViewModel _UnconfiguredFootPedalViewModel;
    public UnconfiguredFootPedalViewModel UnconfiguredFootPedalViewModel
    {
        get => _UnconfiguredFootPedalViewModel;
        set { _UnconfiguredFootPedalViewModel = value; DataContext = value; }
    }

    private void Answer(bool configure)
    {
        UnconfiguredFootPedalViewModel.Result = configure;
        UnconfiguredFootPedalViewModel.IsDone = true;
    }

    public void PressedButton(Device device, string button) { }
    public void ReleasedButton(Device device, string button) { }
    public void DeviceConnected(Device device) { }
    public void DeviceDisconnected(Device device) { }
    public void DeviceEnumerationError(Exception exc) { }
    public void DeviceError(Device device, Exception exc) { }
}
