using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.TranscriptionLog;

/// <summary>
/// Searches the transcription log by date range, date kind and client, and shows the entries found
/// with their line and price totals. Search and Save (as CSV) run the view model's commands; Print
/// hands the entries to the main window's reporting subsystem. Close marks the view model done.
/// </summary>
public class TranscriptionLogWindow : Window
{
  public TranscriptionLogWindow()
  {
    // Code serves as both the displayed text and the selected value. Choosing a client therefore
    // writes SelectedClient and SelectedClientCode together.
    var clients = new ComboBox { DisplayMemberPath = nameof(ClientViewModel.Code), SelectedValuePath = nameof(ClientViewModel.Code), MinWidth = 120 };
    clients.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(TranscriptionLogViewModel.Clients)));
    clients.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(TranscriptionLogViewModel.SelectedClient)));
    // Both SelectedItem and SelectedValue are bound, so the view model can preselect a client by
    // either the object or its code.
    clients.SetBinding(Selector.SelectedValueProperty, new Binding(nameof(TranscriptionLogViewModel.SelectedClientCode)));
    var dateTypes = new ComboBox { MinWidth = 120 };
    dateTypes.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(TranscriptionLogViewModel.DateTypes)));
    dateTypes.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(TranscriptionLogViewModel.SelectedDateType)));
    var qualifiedLines = DialogLayout.Labeled("Qualified lines", DialogLayout.BoundText(nameof(TranscriptionLogViewModel.QualifiedLines)));
    // The converter maps false to Collapsed, so when ShowQualifiedLines is false the label and
    // value take no space in the row.
    BindingOperations.SetBinding(qualifiedLines, VisibilityProperty, new Binding(nameof(TranscriptionLogViewModel.ShowQualifiedLines)) { Converter = new BooleanToVisibilityConverter() });
    // Close casts DataContext to TranscriptionLogViewModel, and the cast throws when anything else
    // is set.
    DialogLayout.Fill(this, "Transcription Log",
      DialogLayout.Row(
        DialogLayout.Labeled("From", Date(nameof(TranscriptionLogViewModel.StartDate))),
        DialogLayout.Labeled("To", Date(nameof(TranscriptionLogViewModel.EndDate))),
        DialogLayout.Labeled("Date", dateTypes),
        DialogLayout.Labeled("Client", clients)),
      DialogLayout.Row(DialogLayout.CommandButton("Search", nameof(TranscriptionLogViewModel.SearchCommand), isDefault: true), DialogLayout.Busy(nameof(TranscriptionLogViewModel.IsSearching))),
      DialogLayout.BoundGrid(nameof(TranscriptionLogViewModel.SearchResults), nameof(TranscriptionLogViewModel.SelectedSearchResult),
        ("Transcription ID", nameof(TranscriptionLogEntryViewModel.TranscriptionId)),
        ("Client", nameof(TranscriptionLogEntryViewModel.Client)),
        ("Author", nameof(TranscriptionLogEntryViewModel.Author)),
        ("Document Type", nameof(TranscriptionLogEntryViewModel.DocumentType)),
        ("Location", nameof(TranscriptionLogEntryViewModel.Location)),
        ("Job Type", nameof(TranscriptionLogEntryViewModel.JobType)),
        ("Stat", nameof(TranscriptionLogEntryViewModel.IsStat)),
        ("Lines", nameof(TranscriptionLogEntryViewModel.Lines)),
        ("QT Lines", nameof(TranscriptionLogEntryViewModel.QTLines)),
        ("Price", nameof(TranscriptionLogEntryViewModel.DocumentPrice)),
        ("Minutes", nameof(TranscriptionLogEntryViewModel.DictationMinutes))),
      DialogLayout.Row(
        DialogLayout.Labeled("Standard lines", DialogLayout.BoundText(nameof(TranscriptionLogViewModel.StandardLines))),
        DialogLayout.Labeled("Typed stat lines", DialogLayout.BoundText(nameof(TranscriptionLogViewModel.TypedStatLines))),
        DialogLayout.Labeled("ShadowScribe lines", DialogLayout.BoundText(nameof(TranscriptionLogViewModel.ShadowScribeLines))),
        DialogLayout.Labeled("Edited stat lines", DialogLayout.BoundText(nameof(TranscriptionLogViewModel.EditedStatLines))),
        qualifiedLines,
        DialogLayout.Labeled("Total lines", DialogLayout.BoundText(nameof(TranscriptionLogViewModel.TotalLines)))),
      DialogLayout.Row(
        DialogLayout.Labeled("Flat rate records", DialogLayout.BoundText(nameof(TranscriptionLogViewModel.FlatRateRecords))),
        DialogLayout.Labeled("Flat rate total", DialogLayout.BoundText(nameof(TranscriptionLogViewModel.TotalFlatRatePrice))),
        DialogLayout.Labeled("Records", DialogLayout.BoundText(nameof(TranscriptionLogViewModel.TotalRecords)))),
      DialogLayout.BoundText(nameof(TranscriptionLogViewModel.StatusMessage)),
      DialogLayout.Buttons(
        DialogLayout.CommandButton("Save", nameof(TranscriptionLogViewModel.SaveCommand)),
        DialogLayout.Button("Print", (s, e) => Print()),
        DialogLayout.Button("Close", (s, e) => ((TranscriptionLogViewModel)DataContext).IsDone = true, isCancel: true)));
  }

  private static DatePicker Date(string path)
  {
    var date = new DatePicker { Margin = new Thickness(0, 0, 8, 0) };
    // SelectedDate binds two-way by default, so picking or clearing a date writes StartDate or
    // EndDate, and clearing writes null.
    date.SetBinding(DatePicker.SelectedDateProperty, new Binding(path));
    return date;
  }

  /// <summary>
  /// Prints the entries found, without patient details; the price column comes when there are
  /// flat-rate records.
  /// </summary>
  private void Print()
  {
    // Printing does nothing, with no message, when the window has no MainWindow owner or no search
    // has filled SearchResults.
    if (Owner is Main.MainWindow mainWindow && DataContext is TranscriptionLogViewModel { SearchResults: { } results } viewModel)
    {
      // The last argument decides the price column. With 0 flat-rate records it is left out, and
      // with 1 or more it appears. The labels follow the localization that is current at the time
      // of printing.
      mainWindow.ReportingSubsystem.PrintReport(new TranscriptionLogReport(results.Select(ReportingModelFactory.CreateTranscriptionLogEntity).ToList(),
        ReportingModelFactory.CreateReportingLabelsEntity(mainWindow.LocalizationSubsystem.Current), Title, false, viewModel.FlatRateRecords > 0));
    }
  }
}
