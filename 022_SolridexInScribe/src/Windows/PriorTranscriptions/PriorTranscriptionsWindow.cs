using System.Windows;

namespace Solridex.InScribe.Windows.PriorTranscriptions;

/// <summary>
/// The prior transcriptions window the main window keeps a reference to; no caller opens it yet.
/// </summary>
public class PriorTranscriptionsWindow : Window
{
  public PriorTranscriptionsWindow()
  {
    Title = "Prior Transcriptions";
  }
}
