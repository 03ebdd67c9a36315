using System.Windows;

namespace Solridex.InScribe.Windows;

/// <summary>
/// The auto text window the main window keeps a reference to; no caller opens it yet.
/// </summary>
public class AutoTextWindow : Window
{
  public AutoTextWindow()
  {
    Title = "Auto Text";
  }
}
