/*
 * Builds the prior transcriptions dialog in code: search options and a Search button, a result
 * grid that allows several rows to be picked, and View, Append and Correct buttons. It also has
 * dictation playback controls with a volume slider, an embedded page for the viewed text and a
 * status line. Most elements are bound by property name to the PriorTranscriptionsViewModel in
 * DataContext, and the buttons run its commands. Three paths go around plain binding: the grid's
 * selection is copied into SelectedSearchResults, the slider's value goes through the SetVolume
 * command, and changes to Content are pushed into the browser with NavigateToString.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Solridex.InScribe.Controls;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.PriorTranscriptions;

/// <summary>
/// Searches the client's earlier transcriptions by the job's patient, author or document type, or
/// by a transcription ID; shows the chosen one's text, plays its dictation, and appends it to the
/// job. Every button runs a command of the view model, which the main window sets.
/// </summary>
public class PriorTranscriptionsWindow : Window
{
  public PriorTranscriptionsWindow()
  {
    var results = DialogLayout.BoundGrid(nameof(PriorTranscriptionsViewModel.SearchResults), null,
      ("Transcription ID", nameof(TranscriptionViewModel.TranscriptionId)),
      ("Date Dictated", nameof(TranscriptionViewModel.DateDictated)),
      ("Patient", nameof(TranscriptionViewModel.Patient) + "." + nameof(PatientViewModel.FullName)),
      ("Author", nameof(TranscriptionViewModel.Author) + "." + nameof(AuthorViewModel.DisplayName)),
      ("Document Type", nameof(TranscriptionViewModel.DocumentType) + "." + nameof(DocumentTypeViewModel.Title)),
      ("Location", nameof(TranscriptionViewModel.Location) + "." + nameof(LocationViewModel.Name)),
      ("Receipt Code", nameof(TranscriptionViewModel.ReceiptCode)),
      ("Archived", nameof(TranscriptionViewModel.IsArchived)));
    // Extended mode lets Ctrl and Shift pick several rows at once.
    results.SelectionMode = DataGridSelectionMode.Extended;
    results.SelectionChanged += (s, e) =>
    {
      // On each selection change, a new collection holding the currently selected rows replaces
      // SelectedSearchResults. Nothing happens while DataContext is not the view model.
      if (DataContext is PriorTranscriptionsViewModel viewModel)
        viewModel.SelectedSearchResults = new ObservableCollection<TranscriptionViewModel>(results.SelectedItems.Cast<TranscriptionViewModel>());
    };

    // An emptied box is no ID search.
    var transcriptionId = new TextBox { MinWidth = 80 };
    // Each keystroke writes to ByTranscriptionId at once. Pressing Enter runs the default Search
    // button without moving focus, so the search still sees the text just typed.
    transcriptionId.SetBinding(TextBox.TextProperty, new Binding(nameof(PriorTranscriptionsViewModel.ByTranscriptionId)) { TargetNullValue = string.Empty, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
    var correct = DialogLayout.CommandButton("Correct", nameof(PriorTranscriptionsViewModel.CorrectCommand));
    // CanCorrect is bound to the button's enabled state separately from its command.
    correct.SetBinding(IsEnabledProperty, new Binding(nameof(PriorTranscriptionsViewModel.CanCorrect)));
    // Snapping keeps the volume to steps of 0.1 between 0.1 and 1.0. For example, a drag to 0.47
    // settles on 0.5.
    var volume = new Slider { Minimum = 0.1, Maximum = 1.0, TickFrequency = 0.1, IsSnapToTickEnabled = true, Width = 100 };
    // The binding is one-way, so the slider shows DictationVolume but never writes it back;
    // changes reach the view model only through SetVolume below.
    volume.SetBinding(System.Windows.Controls.Primitives.RangeBase.ValueProperty, new Binding(nameof(PriorTranscriptionsViewModel.DictationVolume)) { Mode = BindingMode.OneWay });
    // ValueChanged fires for user drags and for values the binding pushes from DictationVolume, so
    // both kinds pass their new value to SetVolume. Run skips the call when there is no view model
    // or command.
    volume.ValueChanged += (s, e) => Run((DataContext as PriorTranscriptionsViewModel)?.SetVolume, e.NewValue);

    // The text of the transcription viewed is shown as the page it is.
    var browser = new TranscriptionBrowserControl { Height = 300 };
    // NavigateToString is a method, not a bindable property, so each Content change notification
    // hands the new markup to the browser.
    DialogLayout.FollowDataContext(this, (s, e) =>
    {
      if (e.PropertyName == nameof(PriorTranscriptionsViewModel.Content))
        browser.NavigateToString(((PriorTranscriptionsViewModel)s).Content);
    });

    // Search is the default button, so Enter anywhere in the dialog runs the search.
    DialogLayout.Fill(this, "Prior Transcriptions",
      DialogLayout.Row(
        DialogLayout.BoundCheck("Patient", nameof(PriorTranscriptionsViewModel.ByPatient), nameof(PriorTranscriptionsViewModel.HasPatient)),
        DialogLayout.BoundCheck("Author", nameof(PriorTranscriptionsViewModel.ByAuthor), nameof(PriorTranscriptionsViewModel.HasAuthor)),
        DialogLayout.BoundCheck("Document type", nameof(PriorTranscriptionsViewModel.ByDocumentType), nameof(PriorTranscriptionsViewModel.HasDocumentType)),
        DialogLayout.Labeled("Transcription ID", transcriptionId),
        DialogLayout.CommandButton("Search", nameof(PriorTranscriptionsViewModel.SearchCommand), isDefault: true),
        DialogLayout.Busy(nameof(PriorTranscriptionsViewModel.IsSearching))),
      results,
      DialogLayout.Row(
        DialogLayout.BoundCheck("View with template", nameof(PriorTranscriptionsViewModel.ViewWithTemplate)),
        DialogLayout.BoundCheck("View in new window", nameof(PriorTranscriptionsViewModel.ViewInNewWindow)),
        DialogLayout.CommandButton("View", nameof(PriorTranscriptionsViewModel.ViewCommand)),
        DialogLayout.CommandButton("Append", nameof(PriorTranscriptionsViewModel.AppendCommand)),
        DialogLayout.CommandButton("Unappend", nameof(PriorTranscriptionsViewModel.UnappendCommand)),
        correct),
      DialogLayout.Row(
        DialogLayout.CommandButton("Load Dictation", nameof(PriorTranscriptionsViewModel.LoadDictationCommand)),
        DialogLayout.CommandButton("Play", nameof(PriorTranscriptionsViewModel.PlayCommand)),
        DialogLayout.CommandButton("Pause", nameof(PriorTranscriptionsViewModel.PauseCommand)),
        DialogLayout.CommandButton("Rewind", nameof(PriorTranscriptionsViewModel.RewindCommand)),
        DialogLayout.CommandButton("Forward", nameof(PriorTranscriptionsViewModel.ForwardCommand)),
        DialogLayout.CommandButton("Restart", nameof(PriorTranscriptionsViewModel.RestartCommand)),
        DialogLayout.CommandButton("Unload", nameof(PriorTranscriptionsViewModel.UnloadDictationCommand))),
      DialogLayout.Row(
        DialogLayout.Labeled("Position", DialogLayout.BoundText(nameof(PriorTranscriptionsViewModel.DictationPosition))),
        DialogLayout.Labeled("Duration", DialogLayout.BoundText(nameof(PriorTranscriptionsViewModel.DictationDuration))),
        DialogLayout.CommandButton("Softer", nameof(PriorTranscriptionsViewModel.SetVolumeSofter)),
        DialogLayout.Labeled("Volume", volume),
        DialogLayout.CommandButton("Louder", nameof(PriorTranscriptionsViewModel.SetVolumeLouder))),
      browser,
      DialogLayout.BoundText(nameof(PriorTranscriptionsViewModel.StatusMessage)),
      DialogLayout.Buttons(DialogLayout.Button("Close", (s, e) => Close(), isCancel: true)));
  }

  /// <summary>
  /// Runs a command only when it exists and its CanExecute accepts the same parameter, so an unset
  /// view model or a refused value does nothing.
  /// </summary>
  private static void Run(ICommand command, object parameter)
  {
    if (command != null && command.CanExecute(parameter))
      command.Execute(parameter);
  }
}
