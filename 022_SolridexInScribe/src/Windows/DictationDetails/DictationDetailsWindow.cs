using System.Windows;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The dictation details window the main window keeps a reference to; no caller opens it yet.
/// </summary>
public class DictationDetailsWindow : Window
{
  public DictationDetailsWindow()
  {
    Title = "Dictation Details";
  }
}
