using System.Windows;

namespace Solridex.InScribe.Windows.IncompleteTranscription;

/// <summary>
/// Asks what to do with a transcription that is not complete; the choice goes to Result and marks
/// the view model done. Closing without a choice leaves Result null.
/// </summary>
public class IncompleteTranscriptionWindow : Window
{
    public IncompleteTranscriptionWindow()
    {
        DialogLayout.Fill(this, "Incomplete Transcription",
            DialogLayout.Text("This transcription is not complete. What would you like to do?"),
            DialogLayout.Buttons(
                DialogLayout.Button("Complete", (s, e) => Choose(IncompleteTranscriptionAction.Complete), isDefault: true),
                DialogLayout.Button("Remove", (s, e) => Choose(IncompleteTranscriptionAction.Remove)),
                DialogLayout.Button("Keep", (s, e) => Choose(IncompleteTranscriptionAction.Keep)),
                DialogLayout.Button("Check In All", (s, e) => Choose(IncompleteTranscriptionAction.CheckInAll)),
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    private IncompleteTranscriptionViewModel _IncompleteTranscriptionViewModel;
    public IncompleteTranscriptionViewModel IncompleteTranscriptionViewModel
    {
        get => _IncompleteTranscriptionViewModel;
        set { _IncompleteTranscriptionViewModel = value; DataContext = value; }
    }

    private void Choose(IncompleteTranscriptionAction action)
    {
        IncompleteTranscriptionViewModel.Result = action;
        IncompleteTranscriptionViewModel.IsDone = true;
    }
}
