using System.Windows;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The QA feedback window the main window keeps a reference to; no caller opens it yet.
/// </summary>
public class QAFeedbackWindow : Window
{
  public QAFeedbackWindow()
  {
    Title = "QA Feedback";
  }
}
