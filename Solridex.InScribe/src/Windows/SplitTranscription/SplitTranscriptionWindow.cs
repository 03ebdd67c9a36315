using System.Windows;

namespace Solridex.InScribe.Windows.SplitTranscription;

/// <summary>
/// Confirms splitting the transcription; the answer goes to ShouldContinue and marks the view
/// model done.
/// </summary>
public class SplitTranscriptionWindow : Window
{
    public SplitTranscriptionWindow()
    {
        DialogLayout.Fill(this, "Split Transcription",
            DialogLayout.Text("Split the transcription at the cursor into a new transcription?"),
            DialogLayout.Buttons(
                DialogLayout.Button("Split", (s, e) => Answer(true), isDefault: true),
                DialogLayout.Button("Cancel", (s, e) => Answer(false), isCancel: true)));
    }

    private SplitTranscriptionViewModel _SplitTranscriptionViewModel;
    public SplitTranscriptionViewModel SplitTranscriptionViewModel
    {
        get => _SplitTranscriptionViewModel;
        set { _SplitTranscriptionViewModel = value; DataContext = value; }
    }

    private void Answer(bool shouldContinue)
    {
        SplitTranscriptionViewModel.ShouldContinue = shouldContinue;
        SplitTranscriptionViewModel.IsDone = true;
    }
}
