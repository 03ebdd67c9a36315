using System.Linq;
using System.Windows;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Windows.DemographicsPreview;

namespace Solridex.InScribe.Windows.Demographics;

/// <summary>
/// Shows the demographics the dictation first arrived with, one read-only line per value of the
/// original dictation.
/// </summary>
public class OriginalDemographicsPreviewWindow : Window
{
  public OriginalDemographicsPreviewWindow()
  {
    var values = typeof(OriginalDictationInfo).GetProperties()
      .Select(i => DialogLayout.Labeled(i.Name, DialogLayout.BoundText(nameof(OriginalDemographicsViewModel.OriginalDictation) + "." + i.Name)));
    DialogLayout.Fill(this, "Original Demographics",
      values.Append(DialogLayout.Buttons(DialogLayout.Button("Close", (s, e) => Close(), isDefault: true, isCancel: true))).ToArray());
  }
}
