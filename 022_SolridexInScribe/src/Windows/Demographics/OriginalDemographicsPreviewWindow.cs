using System.Windows;

namespace Solridex.InScribe.Windows.Demographics;

/// <summary>
/// The original demographics preview the main window keeps a reference to; no caller opens it yet.
/// </summary>
public class OriginalDemographicsPreviewWindow : Window
{
  public OriginalDemographicsPreviewWindow()
  {
    Title = "Original Demographics";
  }
}
