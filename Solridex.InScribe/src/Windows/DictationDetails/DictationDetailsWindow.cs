using System.Linq;
using System.Windows;
using JobEntity = Solridex.InScribe.Subsystems.Job.Job;

namespace Solridex.InScribe.Windows;

/// <summary>
/// Shows the details of the job's dictation, read-only; its DataContext is the job.
/// </summary>
public class DictationDetailsWindow : Window
{
  private static readonly string[] Details =
  {
    nameof(JobEntity.TranscriptionID), nameof(JobEntity.Patient) + "." + nameof(JobEntity.Patient.FullName), nameof(JobEntity.Patient) + "." + nameof(JobEntity.Patient.Code),
    nameof(JobEntity.DateDictated), nameof(JobEntity.DictationLength), nameof(JobEntity.DictationMediaType), nameof(JobEntity.DateDictationReceived),
    nameof(JobEntity.DateQueued), nameof(JobEntity.DueDate), nameof(JobEntity.Priority), nameof(JobEntity.DictationIndex),
    nameof(JobEntity.AppendTranscriptionID), nameof(JobEntity.HasCorrectionDictation), nameof(JobEntity.CorrectionDictationLength),
  };

  public DictationDetailsWindow()
  {
    DialogLayout.Fill(this, "Dictation Details",
      Details.Select(path => DialogLayout.Labeled(path, DialogLayout.BoundText(path)))
        .Append(DialogLayout.Buttons(DialogLayout.Button("Close", (s, e) => Close(), isDefault: true, isCancel: true)))
        .ToArray());
  }
}
