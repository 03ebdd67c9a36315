using System.Windows;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Asks whether to go on with a change of the transcription's format: the answer goes to
/// ShouldContinue, which the caller waits on before closing the window.
/// </summary>
public class TranscriptionFormatChangeWindow : Window
{
    public TranscriptionFormatChangeWindow()
    {
        DialogLayout.Fill(this, "Transcription Format Change",
            DialogLayout.Text("The transcription format will change and some formatting may be lost. Continue?"),
            DialogLayout.Link("Change Format", "Continue, and change the transcription to the new format.", (s, e) => TranscriptionFormatChangeViewModel.ShouldContinue = true, isDefault: true),
            DialogLayout.Link("Cancel", "Leave the document type and the transcription as they were.", (s, e) => TranscriptionFormatChangeViewModel.ShouldContinue = false, isCancel: true));
    }

    private TranscriptionFormatChangeViewModel _TranscriptionFormatChangeViewModel;
    public TranscriptionFormatChangeViewModel TranscriptionFormatChangeViewModel
    {
        get => _TranscriptionFormatChangeViewModel;
        set { _TranscriptionFormatChangeViewModel = value; DataContext = value; }
    }
}
