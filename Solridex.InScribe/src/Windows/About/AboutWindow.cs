using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Shows the about text; Copy and Submit Diagnostics run the view model's commands, OK sets Result
/// and marks the view model done.
/// </summary>
public class AboutWindow : Window
{
    public AboutWindow()
    {
        DialogLayout.Fill(this, "About InScribe",
            DialogLayout.BoundText(nameof(ViewModels.AboutViewModel.TranscriptionContent)),
            DialogLayout.Buttons(
                DialogLayout.CommandButton("Copy", nameof(ViewModels.AboutViewModel.CopyToClipboardCommand)),
                DialogLayout.CommandButton("Submit Diagnostics", nameof(ViewModels.AboutViewModel.SubmitDiagnosticsCommand)),
                DialogLayout.Button("OK", (s, e) => { AboutViewModel.Result = true; AboutViewModel.IsDone = true; }, isDefault: true, isCancel: true)));
    }

    private AboutViewModel _AboutViewModel;
    public AboutViewModel AboutViewModel
    {
        get => _AboutViewModel;
        set { _AboutViewModel = value; DataContext = value; }
    }
}
