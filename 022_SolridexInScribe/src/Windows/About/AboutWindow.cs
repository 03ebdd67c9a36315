using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Shows the about text; OK sets Result and marks the view model done.
/// </summary>
public class AboutWindow : Window
{
    public AboutWindow()
    {
        DialogLayout.Fill(this, "About InScribe",
            DialogLayout.BoundText(nameof(ViewModels.AboutViewModel.TranscriptionContent)),
            DialogLayout.Buttons(DialogLayout.Button("OK", (s, e) => { AboutViewModel.Result = true; AboutViewModel.IsDone = true; }, isDefault: true, isCancel: true)));
    }

    private AboutViewModel _AboutViewModel;
    public AboutViewModel AboutViewModel
    {
        get => _AboutViewModel;
        set { _AboutViewModel = value; DataContext = value; }
    }
}
