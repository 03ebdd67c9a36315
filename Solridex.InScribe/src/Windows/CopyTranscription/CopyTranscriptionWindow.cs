using System.Windows;

namespace Solridex.InScribe.Windows.CopyTranscription;

/// <summary>
/// Asks how to copy (with or without tags, the former only when the job has tags); the choice
/// goes to Result and marks the view model done. Cancel leaves Result null.
/// </summary>
public class CopyTranscriptionWindow : Window
{
    public CopyTranscriptionWindow()
    {
        var withTags = DialogLayout.Button("Copy With Tags", (s, e) => Choose(CopyTranscriptionAction.CopyWithTags));
        withTags.SetBinding(IsEnabledProperty, new System.Windows.Data.Binding(nameof(CopyTranscriptionViewModel.HasTags)));
        DialogLayout.Fill(this, "Copy Transcription",
            DialogLayout.BoundText(nameof(CopyTranscriptionViewModel.CopyTranscriptionType)),
            DialogLayout.Buttons(
                DialogLayout.Button("Copy Without Tags", (s, e) => Choose(CopyTranscriptionAction.CopyWithoutTags), isDefault: true),
                withTags,
                DialogLayout.Button("Cancel", null, isCancel: true)));
    }

    private CopyTranscriptionViewModel _CopyTranscriptionViewModel;
    public CopyTranscriptionViewModel CopyTranscriptionViewModel
    {
        get => _CopyTranscriptionViewModel;
        set { _CopyTranscriptionViewModel = value; DataContext = value; }
    }

    private void Choose(CopyTranscriptionAction action)
    {
        CopyTranscriptionViewModel.Result = action;
        CopyTranscriptionViewModel.IsDone = true;
    }
}
