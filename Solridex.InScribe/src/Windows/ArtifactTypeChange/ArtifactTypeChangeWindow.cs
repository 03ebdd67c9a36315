using System.Windows;

namespace Solridex.InScribe.Windows.ArtifactTypeChange;

/// <summary>
/// Asks whether the artifacts attached for the old type are removed or kept; the choice goes to
/// Result, which the caller waits on before closing the window.
/// </summary>
public class ArtifactTypeChangeWindow : Window
{
    public ArtifactTypeChangeWindow()
    {
        DialogLayout.Fill(this, "Artifact Type Change",
            DialogLayout.Text("The artifact type has changed. Remove the artifacts already attached, or keep them?"),
            DialogLayout.Link("Remove", "Remove the artifacts attached for the old type and search for the new one.", (s, e) => ArtifactTypeChangeViewModel.Result = ArtifactTypeChangeAction.Remove),
            DialogLayout.Link("Keep", "Keep the artifacts attached; no new search is made.", (s, e) => ArtifactTypeChangeViewModel.Result = ArtifactTypeChangeAction.Keep, isDefault: true));
    }

    private ArtifactTypeChangeViewModel _ArtifactTypeChangeViewModel;
    public ArtifactTypeChangeViewModel ArtifactTypeChangeViewModel
    {
        get => _ArtifactTypeChangeViewModel;
        set { _ArtifactTypeChangeViewModel = value; DataContext = value; }
    }
}
