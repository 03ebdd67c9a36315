using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The support dialog; Close marks the view model done.
/// </summary>
public class SupportWindow : Window
{
    public SupportWindow()
    {
        DialogLayout.Fill(this, "Support",
            DialogLayout.Text("For help with InScribe, contact your company's support desk or submit a ticket with About's Submit Diagnostics (in the ribbon's application menu)."),
            DialogLayout.Buttons(DialogLayout.Button("Close", (s, e) => SupportViewModel.IsDone = true, isDefault: true, isCancel: true)));
    }

    private SupportViewModel _SupportViewModel;
    public SupportViewModel SupportViewModel
    {
        get => _SupportViewModel;
        set { _SupportViewModel = value; DataContext = value; }
    }
}
