using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Shows the caption and message of a running operation; Cancel (enabled by CanCancel) runs the
/// view model's CancelCommand. The caller ends the dialog by setting IsDone.
/// </summary>
public class ProgressWindow : Window
{
    public ProgressWindow()
    {
        SetBinding(TitleProperty, new Binding(nameof(ProgressViewModel.Caption)));
        var progress = new ProgressBar { IsIndeterminate = true, Height = 16, Margin = new Thickness(0, 4, 0, 4) };
        var cancel = DialogLayout.CommandButton("Cancel", nameof(ProgressViewModel.CancelCommand), isCancel: true);
        cancel.SetBinding(IsEnabledProperty, new Binding(nameof(ProgressViewModel.CanCancel)));
        DialogLayout.Fill(this, null, DialogLayout.BoundText(nameof(ProgressViewModel.Message)), progress, DialogLayout.Buttons(cancel));
    }

    private ProgressViewModel _ProgressViewModel;
    public ProgressViewModel ProgressViewModel
    {
        get => _ProgressViewModel;
        set { _ProgressViewModel = value; DataContext = value; }
    }
}
