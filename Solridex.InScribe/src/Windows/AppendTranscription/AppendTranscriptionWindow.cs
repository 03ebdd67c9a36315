using System.Windows;
using System.Windows.Controls;

namespace Solridex.InScribe.Windows.AppendTranscription;

/// <summary>
/// Asks for the ID of the transcription to append to. OK stores a positive number in
/// TranscriptionID and marks the view model done; Cancel leaves TranscriptionID null.
/// </summary>
public class AppendTranscriptionWindow : Window
{
    public AppendTranscriptionWindow()
    {
        var id = new TextBox { Margin = new Thickness(0, 0, 0, 4) };
        DialogLayout.Fill(this, "Append Transcription",
            DialogLayout.Labeled("Transcription ID", id),
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) =>
                {
                    if (!int.TryParse(id.Text.Trim(), out var transcriptionId) || transcriptionId <= 0)
                    {
                        MessageBox.Show(this, "Enter a transcription ID.", Title);
                        return;
                    }
                    AppendTranscriptionViewModel.TranscriptionID = transcriptionId;
                    AppendTranscriptionViewModel.IsDone = true;
                }, isDefault: true),
                DialogLayout.Button("Cancel", (s, e) => AppendTranscriptionViewModel.TranscriptionID = null, isCancel: true)));
    }

    private AppendTranscriptionViewModel _AppendTranscriptionViewModel;
    public AppendTranscriptionViewModel AppendTranscriptionViewModel
    {
        get => _AppendTranscriptionViewModel;
        set { _AppendTranscriptionViewModel = value; DataContext = value; }
    }
}
