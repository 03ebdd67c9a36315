using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Confirms completing the transcription and lets the MT mark it for QA (when allowed) or client
/// review. Complete sets ContinueCompletion and marks the view model done; Cancel leaves it false.
/// </summary>
public class CompleteTranscriptionWindow : Window
{
    public CompleteTranscriptionWindow()
    {
        DialogLayout.Fill(this, "Complete Transcription",
            DialogLayout.Text("Complete this transcription?"),
            DialogLayout.BoundCheck("The transcription has questionable data", nameof(ViewModels.CompleteTranscriptionViewModel.HasQuestionableData), isReadOnly: true),
            DialogLayout.BoundCheck("The transcription has comments", nameof(ViewModels.CompleteTranscriptionViewModel.HasComments), isReadOnly: true),
            DialogLayout.BoundCheck("Mark for QA", nameof(ViewModels.CompleteTranscriptionViewModel.IsMarkedForQA), nameof(ViewModels.CompleteTranscriptionViewModel.CanMarkForQA)),
            DialogLayout.BoundCheck("Mark for client review", nameof(ViewModels.CompleteTranscriptionViewModel.IsMarkedForReview)),
            DialogLayout.Buttons(
                DialogLayout.Button("Complete", (s, e) => { CompleteTranscriptionViewModel.ContinueCompletion = true; CompleteTranscriptionViewModel.IsDone = true; }, isDefault: true),
                DialogLayout.Button("Cancel", (s, e) => CompleteTranscriptionViewModel.ContinueCompletion = false, isCancel: true)));
    }

    private CompleteTranscriptionViewModel _CompleteTranscriptionViewModel;
    public CompleteTranscriptionViewModel CompleteTranscriptionViewModel
    {
        get => _CompleteTranscriptionViewModel;
        set { _CompleteTranscriptionViewModel = value; DataContext = value; }
    }
}
