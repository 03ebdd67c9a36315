using System.Windows;

namespace Solridex.InScribe.Windows.TranscriptionLog;

/// <summary>
/// The transcription log window the main window keeps a reference to; no caller opens it yet.
/// </summary>
public class TranscriptionLogWindow : Window
{
  public TranscriptionLogWindow()
  {
    Title = "Transcription Log";
  }
}
