using System.Windows;

namespace Solridex.InScribe.Windows.TemplateChange;

/// <summary>
/// Asks what to do with the transcription when the document template changes; the choice goes to
/// Result, which the caller waits on before closing the window.
/// </summary>
public class TemplateChangeWindow : Window
{
    public TemplateChangeWindow()
    {
        DialogLayout.Fill(this, "Template Change",
            DialogLayout.Text("The document template has changed. What should be done with the transcription?"),
            DialogLayout.Buttons(
                DialogLayout.Button("Overwrite", (s, e) => TemplateChangeViewModel.Result = TemplateChangeAction.Overwrite),
                DialogLayout.Button("Insert", (s, e) => TemplateChangeViewModel.Result = TemplateChangeAction.Insert, isDefault: true),
                DialogLayout.Button("Keep", (s, e) => TemplateChangeViewModel.Result = TemplateChangeAction.Keep),
                DialogLayout.Button("Cancel", (s, e) => TemplateChangeViewModel.Result = TemplateChangeAction.Cancel, isCancel: true)));
    }

    private TemplateChangeViewModel _TemplateChangeViewModel;
    public TemplateChangeViewModel TemplateChangeViewModel
    {
        get => _TemplateChangeViewModel;
        set { _TemplateChangeViewModel = value; DataContext = value; }
    }
}
