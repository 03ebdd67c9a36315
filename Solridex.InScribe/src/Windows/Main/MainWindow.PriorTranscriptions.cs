/*
 * Builds the prior-transcriptions panel for a job and handles the jump command.
 * OnViewPriorTranscriptionsAsync creates a PriorTranscriptionsViewModel, derives enabling flows
 * from its properties through a Source, and assigns commands for searching, viewing, correcting,
 * appending, loading and playing prior dictations, most of the first group gated by those flows.
 * Each command reports its step to OperationSubsystem, rethrows cancellation and records other
 * failures instead of letting them escape. A dispatcher callback later fetches the job's dictation
 * and subscribes to job and patient changes, and the source is filled with the finished view model
 * last. OnJumpAsync prepares a jump under a fifteen-second timeout and reports completion, timeout
 * or error.
 */
using System;
using System.Collections.Generic;
using Solridex.BenchmarkKb;
using Solridex.Core.Json;
using Solridex.DataFlow;
using Solridex.Encryption;
using Solridex.Editor.TelerikEx;
using Solridex.WpfPatterns;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Media;
using System.Net.Mail;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Threading;
using System.Windows.Interop;
using Solridex.Editor.Common;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.ServiceProxy;
using static Solridex.InScribe.ServiceProxy.ProxyDelegates;
using Solridex.InScribe.Subsystems.AudioPlayer;
using System.Text.Json;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Shortcuts;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.PriorTranscriptions;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync;
using Nuance.Him.Environment.Client;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI;
using Task = System.Threading.Tasks.Task;

namespace Solridex.InScribe.Windows.Main;

public partial class MainWindow : IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
{
    /// <summary>
    /// Runs synchronously and returns an already completed task: it only wires the view model, its
    /// flows and commands, and queues one dispatcher callback; the real work happens later when the
    /// user invokes the commands. Cancellation is rethrown untouched, while any other exception
    /// during wiring marks the operation with ViewPriorError and is rethrown.
    /// </summary>
    private Task OnViewPriorTranscriptionsAsync(
		Session session,
		Subsystems.Job.Job job,
		bool jobIsDone,
		bool userCanViewPriors,
		bool poolCanViewPriors,
		Operation operation)
	{
		// This source's token is what the two search proxy calls below receive, so cancelling it
		// stops an in-flight search without touching the job or session tokens.
		var operationCancellationTokenSource = new CancellationTokenSource();
		var operationCancellationToken = operationCancellationTokenSource.Token;

		// The job and session tokens are captured once here, so every closure below keeps using
		// the tokens of the job that was current when the panel was built.
		var jobCancellationToken = this.GetJobCancellationToken();
		var sessionCancellationToken = this.GetSessionCancellationToken();
		// A separate player clone is used so that prior-dictation playback through the commands
		// below has its own state, apart from the main job's audio player.
		var priorTranscriptionAudioPlayerSubsystem = this.AudioPlayerSubsystem.Clone(this.AnalyticsSubsystem); // FootPedalSubsystem, PhiSubsystem, and SettingsSubsystem intentionally left null

		var sessionToken = session.Token;
		// The load token is linked to both the job token and this local source: it is cancelled
		// when the job ends or when this source is cancelled. The source itself is handed to the
		// unload command, and the linked token to loading and to the correction save.
		var loadDictationCancellationTokenSource = new CancellationTokenSource();
		var loadDictationCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(jobCancellationToken, loadDictationCancellationTokenSource.Token).Token;

		try
		{
			var proxy = this.GetProxy();

			// Correction is allowed only when the job has pool settings and a client, a
			// company-client relationship is found for that client, the relationship enables
			// retrieve-and-correct, the pool allows correction, the job has a transcription ID,
			// and no correction transcription exists yet. For example a job whose
			// CorrectionTranscriptionID is 42 gets false, while null or 0 passes that last test.
			var hasCorrect = false;

			if (job is
				{
					PoolSettings: not null,
					Client: not null,
				} &&
				this.DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client, out var companyClientRelationship))
			{
				hasCorrect = companyClientRelationship.EnableRetrieveAndCorrect == true &&
							 job.PoolSettings.CanCorrect == true &&
							 job.TranscriptionID.HasValue &&
							 job.CorrectionTranscriptionID.GetValueOrDefault() == 0;
			}

			// Wrapping the properties in delegates makes each call read their current value, so
			// the job-change handler below can refresh the flags later from the same functions.
			var hasPatientFunction = new Func<bool>(() => HasPatient);
			var hasAuthorFunction = new Func<bool>(() => HasAuthor);
			var hasDocumentTypeFunction = new Func<bool>(() => HasDocumentType);

			// Saved preferences only pre-select a criterion that the job can actually supply: with
			// ByPatient saved as true but no patient on the job, ByPatient starts false. A null
			// setting counts as false through GetValueOrDefault.
			var userSettings = this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
			var priorTranscriptionsSettings = userSettings.PriorTranscriptionsSettings;

			var priorTranscriptionsViewModel = new PriorTranscriptionsViewModel()
			{
				Labels = this.MainWindowViewModel.Labels,

				ByPatient = hasPatientFunction() && priorTranscriptionsSettings.ByPatient.GetValueOrDefault(),
				ByAuthor = hasAuthorFunction() && priorTranscriptionsSettings.ByAuthor.GetValueOrDefault(),
				ByDocumentType = hasDocumentTypeFunction() && priorTranscriptionsSettings.ByDocumentType.GetValueOrDefault(),

				CanCorrect = hasCorrect,
				HasPatient = hasPatientFunction(),
				HasAuthor = hasAuthorFunction(),
				HasDocumentType = hasDocumentTypeFunction(),
				IsJobAppended = job.AppendTranscriptionID.HasValue,
				IsFilteredByPatient = false,
				IsContentReadyToView = true,
				IsSearching = false,
				ViewWithTemplate = priorTranscriptionsSettings.ViewWithTemplate.GetValueOrDefault(),
				ViewInNewWindow = priorTranscriptionsSettings.ViewInNewWindow.GetValueOrDefault(),
			};

			// The flows below are all derived from this source before it holds a view model; they
			// start producing only once Fill is called at the end of the method. Each one pairs a
			// property name string with a lambda reading that same property.
			var priorTranscriptionsViewModelSource = new Source<PriorTranscriptionsViewModel>();
			
			// IsSearching uses a default of false, so the search and view gates treat the panel as
			// idle until the property reports otherwise.
			var isSearching = priorTranscriptionsViewModelSource.PropertyValueOrDefault(
				"IsSearching",
				i => i.IsSearching,
				false);

			var isPatientAvailable = priorTranscriptionsViewModelSource.Property(
				"HasPatient",
				i => i.HasPatient);

			var isAuthorAvailable = priorTranscriptionsViewModelSource.Property(
				"HasAuthor",
				i => i.HasAuthor);

			var isDocTypeAvailable = priorTranscriptionsViewModelSource.Property(
				"HasDocumentType",
				i => i.HasDocumentType);

			// True only for a positive ID; a null ByTranscriptionId compares as false, so 0 and
			// null both leave this criterion off.
			var byTranscriptionId = priorTranscriptionsViewModelSource.Property(
				"ByTranscriptionId",
				i => i.ByTranscriptionId > 0);

			var byPatient = priorTranscriptionsViewModelSource.Property(
				"ByPatient",
				i => i.ByPatient);

			var byAuthor = priorTranscriptionsViewModelSource.Property(
				"ByAuthor",
				i => i.ByAuthor);

			var byDocumentType = priorTranscriptionsViewModelSource.Property(
				"ByDocumentType",
				i => i.ByDocumentType);

			var canCorrect = priorTranscriptionsViewModelSource.Property(
				"CanCorrect",
				i => i.CanCorrect);

			var isFilteredByPatient = priorTranscriptionsViewModelSource.PropertyValueOrDefault(
				"IsFilteredByPatient",
				i => i.IsFilteredByPatient);

			var isJobAppended = priorTranscriptionsViewModelSource.PropertyValueOrDefault(
				"IsJobAppended",
				i => i.IsJobAppended);

            // CollectionChanged makes these flows fire on additions and removals in the
            // collection, not only when the collection property itself is replaced.
            var searchResultsFlow = priorTranscriptionsViewModelSource.PropertyNotNull(
				"SearchResults",
				i => i.SearchResults)
				.CollectionChanged();

			var selecteddSearchResultsFlow = priorTranscriptionsViewModelSource.PropertyNotNull(
				"SelectedSearchResults",
				i => i.SelectedSearchResults)
				.CollectionChanged();

			// Passes a value only when exactly one row is selected and yields that row, so correct
			// and append stay disabled with zero or several selections. Viewing instead uses the
			// plain selection flow.
			var selectedPriorTranscriptionFlow = priorTranscriptionsViewModelSource.PropertyNotNull(
				"SelectedSearchResults",
				i => i.SelectedSearchResults)
				.CollectionChanged()
				.Filter(i => i.Count == 1)
				.Select(i => i.FirstOrDefault());

			// Both derived flows follow the single selected row; IsArchived defaults to false when
			// the row does not report it.
			var isArchivedFlow = selectedPriorTranscriptionFlow.PropertyValueOrDefault(
						"IsArchived",
						i => i.IsArchived,
						false);

			var dictationURLFlow = selectedPriorTranscriptionFlow.PropertyNotNull(
						"DictationURL",
						i => i.DictationURL);

			// A criterion is searchable only when the job supplies the data and the user has
			// ticked it.
			var isPatientSearchable = FlowFactory.AllTrue(isPatientAvailable, byPatient);
			var isDocTypeSearchable = FlowFactory.AllTrue(isDocTypeAvailable, byDocumentType);
			var isAuthorSearchable = FlowFactory.AllTrue(isAuthorAvailable, byAuthor);
			
			// Search is enabled when at least one criterion is searchable or a positive
			// transcription ID is set, and no search is running. Example: HasAuthor and ByAuthor
			// true, everything else false, IsSearching false gives enabled; the same state with
			// IsSearching true gives disabled.
			var isSearchEnabledFlow = FlowFactory.Join(
				FlowFactory.AnyTrue(isPatientSearchable, isAuthorSearchable, isDocTypeSearchable, byTranscriptionId).IsTrue(),
				isSearching.IsFalse());

			// Append requires the list to be filtered by patient, the job not to be appended
			// already, and exactly one selected row.
			var appendEnabledFlow = FlowFactory.Join(
				isFilteredByPatient.IsTrue(),
				isJobAppended.IsFalse(),
				selectedPriorTranscriptionFlow);

			// Correct requires one selected row, the job-level CanCorrect rule above, and a row
			// that is not archived.
			var correctEnabledFlow = FlowFactory.Join(
				selectedPriorTranscriptionFlow,
				canCorrect.IsTrue(),
				isArchivedFlow.IsFalse());

			// View needs at least one selected row and no running search; with several rows
			// selected, the view function opens only the first one.
			var viewEnabledFlow = FlowFactory.Join(
					selecteddSearchResultsFlow,
					isSearching.IsFalse())
				.Filter(i => i.Item1.Count > 0);

			// Unappend depends only on whether the job is already appended, not on any selection.
			var unappendEnabledFlow = isJobAppended
				.IsTrue();

			// Louder is enabled below 1.0 and softer above 0.1, so at exactly 1.0 only softer
			// remains and at exactly 0.1 only louder remains.
			var volumeLouderFlow = priorTranscriptionsViewModelSource.Property(
					"DictationVolume",
					i => i.DictationVolume)
				.Filter(i => i < 1.0m);

			var volumeSofterFlow = priorTranscriptionsViewModelSource.Property(
					"DictationVolume",
					i => i.DictationVolume)
				.Filter(i => i > 0.1m);

			// The cloned player is registered with the session subsystem so it receives session
			// notifications like the main player.
			this.SessionSubsystem.AddListener(priorTranscriptionAudioPlayerSubsystem);
			
			// Chooses one server-side filter, runs a first dictation search, then unless the job
			// is appended fetches the same-job tapes and filters those locally by the same
			// criterion. The list shown to the user is rebuilt only from the second call's
			// results; the first call's results are only counted in the log.
			Func<Task> searchFunction = async () =>
			{
				var stopwatch = new Stopwatch();
				stopwatch.Start();
				// The context is left on the early return below and right after the first search;
				// the log entries between carry the job, session and chosen criteria.
				AddApplicationContext(KeyValuePair2.Create(KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
					KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier),
					KeyValuePair.Create("SearchById", (object)priorTranscriptionsViewModel.ByTranscriptionId.GetValueOrDefault()),
					KeyValuePair.Create("SearchByPatient", (object)priorTranscriptionsViewModel.ByPatient),
					KeyValuePair.Create("SearchByAuthor", (object)priorTranscriptionsViewModel.ByAuthor),
					KeyValuePair.Create("SearchByDocType", (object)priorTranscriptionsViewModel.ByDocumentType)));
				var editor = this.EditorControl.ThreadSafePerform(() => this.EditorControl.Editor);

				// Criteria are tried in fixed priority: a positive transcription ID wins, then
				// patient, then author, then document type. Example: ByTranscriptionId 0 with
				// ByPatient and ByAuthor both true and a patient present searches by patient only.
				// None of the filters is for correction, for print, or includes the same job tape.
				SearchFilter searchFilter;
				if (priorTranscriptionsViewModel.ByTranscriptionId is > 0)
				{
					searchFilter = new SearchFilterByPayloadTranscriptionId(
						payloadTranscriptionId: priorTranscriptionsViewModel.ByTranscriptionId.GetValueOrDefault(),
						forCorrection: false,
						forPrint: false,
						includeSameJobTape: false);
				}
				else if (priorTranscriptionsViewModel.ByPatient && hasPatientFunction())
				{
					searchFilter = new SearchFilterByPatient(
						patientFirstName: job.PatientFirstName,
						patientLastName: job.PatientLastName,
						forCorrection: false,
						forPrint: false,
						includeSameJobTape: false);
				}
				else if (priorTranscriptionsViewModel.ByAuthor && hasAuthorFunction())
				{
					searchFilter = new SearchFilterByDictator(
						dictatorFirstName: job.DictatorFirstName,
						dictatorMiddleName: job.DictatorMiddleName,
						dictatorLastName: job.DictatorLastName,
						forCorrection: false,
						forPrint: false,
						includeSameJobTape: false);
				}
				else if (priorTranscriptionsViewModel.ByDocumentType && hasDocumentTypeFunction())
				{
					searchFilter = new SearchFilterByDocumentType(
						documentDescription: job.DocTypeText,
						forCorrection: false,
						forPrint: false,
						includeSameJobTape: false);
				}
				else
				{
					// No usable criterion means no search at all; the context entered above is
					// still left.
					LeaveApplicationContext();
					return;
				}

				// Refreshed from the job before searching, so the appended flag reflects the job's
				// state at the moment of the search.
				priorTranscriptionsViewModel.IsJobAppended = job.AppendTranscriptionID.HasValue;

				// search
				var searchStopwatchLabel = this.PerformanceSubsystem.Start(PerformanceTypes.PriorTranscriptionsSearch);
				EventLogger.Log(LoggingLevel.Debug, "Invoking GetDictations");
				// The filter built above is passed in, and the count capped at LimitedSearchResults.
				var searchResults = await proxy.GetDictationsAsync(
					operationSubsystem: this.OperationSubsystem,
					cancellationToken: operationCancellationTokenSource.Token,
					progressReportDelegate: (completed, total) => 
					{
						EventLogger.Log(LoggingLevel.Debug, "Search progress: {0}/{1}", completed, total);
						EventLogger.ProgressReport(completed, total);
					},
					searchFilter: searchFilter,
					maxCount: (int)LimitedSearchResults);
				// Stopping the label here means the measured time covers only the GetDictations
				// call.
				this.PerformanceSubsystem.Stop(searchStopwatchLabel);

				EventLogger.Log(LoggingLevel.Debug, "GetDictations returned {0} result(s)", searchResults.Count);

				LeaveApplicationContext();

				// full search
				if (this.IsJobAppended())
				{
					// do not perform full search if this job has been previously appended. i.e. do not search needlessly.
				}
				else
				{
					// The same performance type is reused, so this second measurement is logged as
					// a separate prior-transcription search.
					var fullSearchStopwatchLabel = this.PerformanceSubsystem.Start(PerformanceTypes.PriorTranscriptionsSearch);
					EventLogger.Log(LoggingLevel.Debug, "Invoking GetSameJobTapesAsync: CurrentJobDictationFileName: {0}", (object)this.SessionSubsystem.CurrentJobDictationFileName!);
					var projectedSearchResults = await proxy.GetSameJobTapesAsync(this.OperationSubsystem, operationCancellationTokenSource.Token);
					this.PerformanceSubsystem.Stop(fullSearchStopwatchLabel);
					EventLogger.Log(LoggingLevel.Debug, "GetSameJobTapesAsync returned {0} result(s)", projectedSearchResults.Count);

					// Marked ready before the local filtering, while the result list is still
					// unchanged.
					priorTranscriptionsViewModel.IsContentReadyToView = true;

					// Filter the list to render lazily
					IList query1 = projectedSearchResults;
					// The local filter mirrors the server filter priority, but each name branch
					// also requires the job's names to be non-null, so a job with a null middle
					// name skips the author branch and falls through to the next one.
					if (priorTranscriptionsViewModel.ByTranscriptionId is > 0)
					{
						EventLogger.Log(LoggingLevel.Debug, "Queueing final query for selective tape only");
						var asTape = projectedSearchResults.Cast<TranscriptionViewModel>().Select(t => new
						{
							Tape = t,
							TranscriptionId = t.InScribeTranscription?.Transcription.PayloadTranscriptionId,
						});

						// ByTranscriptionId is positive in this branch, so tapes without a payload
						// transcription ID, which project to null, never match.
						query1 = asTape.Where(o => o.TranscriptionId == priorTranscriptionsViewModel.ByTranscriptionId).ToArray();
					}
					else if (priorTranscriptionsViewModel.ByPatient && hasPatientFunction() && job.PatientFirstName is { } patientFirstName && job.PatientLastName is { } patientLastName)
					{
						EventLogger.Log(LoggingLevel.Debug, "Queueing final query for same patient only");
						var asTape = projectedSearchResults.Cast<TranscriptionViewModel>().Select(t => new
						{
							Tape = t,
							TranscriptionId = t.InScribeTranscription?.Transcription.PayloadTranscriptionId,
							PatientFirstName = t.DictationPayload?.Data.Document.Patient?.First?.Text,
							PatientLastName = t.DictationPayload?.Data.Document.Patient?.Last?.Text,
						});

						// String equality here is exact and case-sensitive: "Ann" does not match
						// "ANN", and a tape with no patient name projects to null and is dropped.
						query1 = asTape.Where(o => o.PatientFirstName == patientFirstName
												   && o.PatientLastName == patientLastName).ToArray();
					}
					else if (priorTranscriptionsViewModel.ByAuthor && hasAuthorFunction() && job.DictatorFirstName is { } dictatorFirstName && job.DictatorMiddleName is { } dictatorMiddleName && job.DictatorLastName is { } dictatorLastName)
					{
						EventLogger.Log(LoggingLevel.Debug, "Queueing final query for same author only");
						var asTape = projectedSearchResults.Cast<TranscriptionViewModel>().Select(t => new
						{
							Tape = t,
							TranscriptionId = t.InScribeTranscription?.Transcription.PayloadTranscriptionId,
							DictatorFirstName = t.DictationPayload?.Data.Dictator?.First?.Text,
							DictatorMiddleName = t.DictationPayload?.Data.Dictator?.Middle?.Text,
							DictatorLastName = t.DictationPayload?.Data.Dictator?.Last?.Text,
						});

						// All three dictator names must match exactly, middle name included, so a
						// tape whose dictator has no middle name never matches here.
						query1 = asTape.Where(o => o.DictatorFirstName == dictatorFirstName
												   && o.DictatorMiddleName == dictatorMiddleName
												   && o.DictatorLastName == dictatorLastName).ToArray();
					}
					else if (priorTranscriptionsViewModel.ByDocumentType && hasDocumentTypeFunction() && job.DocTypeText is { } docTypeDescription)
					{
						EventLogger.Log(LoggingLevel.Debug, "Queueing final query for same document type only");
						var asTape = projectedSearchResults.Cast<TranscriptionViewModel>().Select(t => new
						{
							Tape = t,
							TranscriptionId = t.InScribeTranscription?.Transcription.PayloadTranscriptionId,
							DocTypeText = t.DictationPayload?.Data.Document.Type,
						});

						query1 = asTape.Where(o => o.DocTypeText == docTypeDescription).ToArray();
					}

					// The branches project into different anonymous types, so each element is read
					// through dynamic to pull out its Tape and cast it back to
					// TranscriptionViewModel.
					var uniqueTapes = query1
						.Cast<dynamic>()
						.Select(o => (TranscriptionViewModel)o.Tape)
						.ToArray();

					EventLogger.Log(LoggingLevel.Debug, "After filters {0} result(s)", uniqueTapes.Length);

					// With nothing left after filtering, the method returns without touching
					// SearchResults, so whatever list was shown before stays in place.
					if (uniqueTapes.Any() is false)
					{
						return;
					}

					EventLogger.Log(LoggingLevel.Debug, "Queueing final result update");
					Debug.Assert(priorTranscriptionsViewModel.SearchResults is not null);
					// Clearing and re-adding item by item raises collection change notifications,
					// which feed the search-results and selection flows.
					priorTranscriptionsViewModel.SearchResults.Clear();
					foreach (var uniqueTape in uniqueTapes)
					{
						priorTranscriptionsViewModel.SearchResults.Add(uniqueTape);
					}
				}
			};
			// The enabling flow keeps this command off while a search runs; the flags set below
			// make that gate close for the duration of this search.
			priorTranscriptionsViewModel.SearchCommand = CommandFactory.Create(
				isSearchEnabledFlow,
				async isSearchEnabled =>
				{
					OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsSearch);

					// For an appended job the search is skipped entirely, and IsSearching and
					// IsContentReadyToView are left unchanged.
					if (priorTranscriptionsViewModel.IsJobAppended == true)
					{
						// if the current job has been appended previously, do not perform a "full search". The search will
						// already return results with the searchFilter.
						LeaveApplicationContext();
						return;
					}

					// Setting IsSearching closes both the search and view gates until it is reset
					// after the search.
					priorTranscriptionsViewModel.IsContentReadyToView = false;
					priorTranscriptionsViewModel.IsSearching = true;

					try
					{
						await searchFunction();
					}
					catch (OperationCanceledException)
					{
						// Cancellation propagates directly, so the two flag resets after the try
						// do not run on that path.
						throw;
					}
					catch (Exception ex)
					{
						Debug.Assert(priorTranscriptionsViewModel.SearchResults is not null);
						// Any other failure empties the result list before the error is recorded,
						// so stale rows are not offered for viewing.
						priorTranscriptionsViewModel.SearchResults.Clear();
						RecordException(ex, LoggingLevel.Error, "Failure occurred searching for prior transcriptions.");
					}


					// Reached after success or a recorded failure, re-opening the search and view
					// gates.
					priorTranscriptionsViewModel.IsContentReadyToView = true;
					priorTranscriptionsViewModel.IsSearching = false;
				});

			// This function loads the selected prior transcription from the view model
			// and opens it in a new window. If the user has selected to 
			// View With Template, it also asks for which template (InScribe or Plain Text). 
			Func<Task> viewSelectedTranscriptionFunctionAsync = async () =>
            {
                // Only the first selected row is used, even when the view gate allowed several
                // selections.
                TranscriptionViewModel? priorTranscription = priorTranscriptionsViewModel.SelectedSearchResults?.FirstOrDefault();
                if (priorTranscription is null)
                {
                    EventLogger.Log(LoggingLevel.Warn, "No prior transcription to view was selected.");
                    return;
                }

                // Template text is requested only when the setting is on, the row has a payload
                // transcription ID, and the dialog answer is true; a null answer counts as no. In
                // every other case the row's existing text is shown as is.
                if (priorTranscriptionsViewModel.ViewWithTemplate.GetValueOrDefault())
                {
                    int? payloadTranscriptionId = priorTranscription.InScribeTranscription?.Transcription.PayloadTranscriptionId;
                    if (payloadTranscriptionId is { } someTranscriptionId)
                    {
                        if (AskViewWithTemplateDialog(this).GetValueOrDefault())
                        {
                            // Generate the text from the payload and dictation data at the user's request.
                            priorTranscription.Text = await this.ProxyAdapter.GetTranscriptionTextAsync(
                                transcriptionId: someTranscriptionId,
                                jobId: this.JobSubsystem.JobIdentifier,
                                sessionId: this.SessionSubsystem.SessionIdentifier,
                                cancellationToken: jobCancellationToken,
                                useTemplate: true);
                            
                            priorTranscription.TextStringFormat = TextStringFormats.RichTextFormat; // Templates are always Rich Text
                        }
                    }
                }

                // A new window leaves the main editor's proof state untouched, while the in-place
                // path below switches it to prior transcriptions.
                if (priorTranscriptionsViewModel.ViewInNewWindow.GetValueOrDefault())
                {
                    EventLogger.Log(LoggingLevel.Debug, "Opening new window to view prior transcription.");
                    // Open the selected transcription in a new window
                    var priorTranscriptionWindow = new PriorTranscription()
                    {
                        DataContext = priorTranscription,
                        CloseAction = (_, _) => this.PriorTranscriptions.Remove(priorTranscription),
                        ParentFullPath = this.InitializationSubsystem.ParentFullPath,
                        WindowCategory = IWindow.WindowCategories.Main,
                    };

                    // The row is kept in PriorTranscriptions while its window is open; the
                    // window's CloseAction removes it again.
                    this.PriorTranscriptions.Add(priorTranscription);

                    // Attach Training Mode event handlers
                    // N.B. control must be asked about training mode state because state is lost on window transition.
                    if (this.TrainingModeControl.IsStarted == true)
                    {
                        var controlHandlers = this.TrainingModeControl.GetEventHandlers();
                        if (controlHandlers is not null)
                        {
                            // The null-conditional call skips attaching when the window has no
                            // prior-transcription editor.
                            priorTranscriptionWindow.IfPriorTranscriptionEditor()?.AttachTrainingMode(controlHandlers) ;
                        }
                    }

                    // Shown with restoreState false, so the window does not restore saved
                    // placement state.
                    priorTranscriptionWindow.Show(restoreState: false);

                    // Launch the secondary display authority for this window only on station with two screens.
                    if (this.PhiPlugin.PrimaryAuthorityStatus is PrimaryAuthorityStatus.Active && this.HasTwoMonitors())
                    {
                        priorTranscriptionWindow.SwitchToSecondaryAuthority();

                        priorTranscriptionWindow.Closed += (_, _) =>
                        {
                            UndoSecondaryAuthority();
                        };
                    }

                    return;
                }

                // Otherwise, use the found transcription inplace.
                EventLogger.Log(LoggingLevel.Debug, "Using existing window to view prior transcription.");
                // The proof state is switched before the helper loads the selection into the main
                // window.
                this.SetProofStateAndRefreshUi(ProofStates.PriorTranscriptions);
                // The current synchronization context is used when one exists, otherwise the
                // dispatcher context, so the helper always has a context to continue on.
                var helper = new PriorTranscriptionWindowManagementHelper(
                    mainWindow: this,
                    proxyAdapter: this.ProxyAdapter,
                    proofStatesManager: this.PhiPlugin,
                    synchronizationContext: this.DispatcherSynchronizationContext,
                    currentSynchronizationContext: SynchronizationContext.Current is not null ? SynchronizationContext.Current : this.DispatcherSynchronizationContext);

                EventLogger.Log(LoggingLevel.Debug, "Loading selected prior transcription",
                    ("JobId", this.JobIdentifier),
                    ("SessionId", this.SessionSubsystem.SessionIdentifier),
                    ("PayloadTranscriptionId", priorTranscription.InScribeTranscription?.Transcription.PayloadTranscriptionId),
                    ("TranscriptionId", priorTranscription.InScribeTranscription?.Transcription.Id),
                    ("AudioId", priorTranscription.InScribeTranscription?.TranscriptionAudio?.Id));

                // The helper reports failure by returning an exception rather than throwing it; a
                // non-null result is logged and shown to the user. The completion entry below is
                // logged in both cases.
                if (await helper.ApplySelectedPriorTranscriptionAsync().ConfigureAwait(true) is { } ex)
                {
                    EventLogger.Log(LoggingLevel.Warn, "Problem loading prior transcription", exception: ex,
                        summaryText: ex.Message,
                        summaryTextResourceName: nameof(EventLogLabels.PriorTranscriptionReplacementFailedSummaryText),
                        ("JobId", this.JobIdentifier),
                        ("SessionId", this.SessionSubsystem.SessionIdentifier),
                        ("PayloadTranscriptionId", priorTranscription.InScribeTranscription?.Transcription.PayloadTranscriptionId),
                        ("TranscriptionId", priorTranscription.InScribeTranscription?.Transcription.Id),
                        ("AudioId", priorTranscription.InScribeTranscription?.TranscriptionAudio?.Id));
                    this.ShowMessageBox(message: ex.Message, caption: "Load Prior Transcription", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                EventLogger.Log(LoggingLevel.Verbose, "Completed loading selected prior transcription",
                    ("JobId", this.JobIdentifier),
                    ("SessionId", this.SessionSubsystem.SessionIdentifier),
                    ("PayloadTranscriptionId", priorTranscription.InScribeTranscription?.Transcription.PayloadTranscriptionId),
                    ("TranscriptionId", priorTranscription.InScribeTranscription?.Transcription.Id),
                    ("AudioId", priorTranscription.InScribeTranscription?.TranscriptionAudio?.Id));
            };

			// View failures other than cancellation are only recorded here, with no message box
			// beyond the one the view function shows for a load problem.
			priorTranscriptionsViewModel.ViewCommand = CommandFactory.Create(
				viewEnabledFlow,
				async viewEnabled =>
				{
					OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsView);

					try
					{
						await viewSelectedTranscriptionFunctionAsync();
					}
					catch (OperationCanceledException)
					{
						throw;
					}
					catch (Exception ex)
					{
						RecordException(ex, LoggingLevel.Error, "Failure occurred viewing prior transcription.");
					}
				});

			// This function loads the selected prior transcription from the view model
			// and opens it in the current window for the purpose of creating a correction.
			Func<Task> correctFunction = async () =>
            {
                // Correcting runs in a fixed order: take write access to the dictation, take
                // primary authority, lock the Phi subsystem and save the proof state, load the
                // selection, save non-empty correction text, then apply the selection to the
                // correction editor. Only full success keeps the authority once the lock is
                // released.
                TranscriptionViewModel? priorTranscription = priorTranscriptionsViewModel.SelectedSearchResults?.FirstOrDefault();
                if (priorTranscription is null)
                {
                    EventLogger.Log(LoggingLevel.Warn, "No prior transcription to correct was selected.");
                    return;
                }

                var success = false;
                var mainWindow = this;
                var authority = this.PhiSubsystem.PrimaryAuthorityName;

                // Write access is requested with the take-over class and the job token; a failed
                // request is logged and the method returns before any authority or lock change.
                var arbitrationClient = mainWindow.GetDictationArbitrationClient();
                var arbitrationClass = DictationArbitrationClient.TakeOverClass;

                EventLogger.Log(LoggingLevel.Verbose, "Sending prior transcriptions dictation arbitration request to server");
                var arbitrationRequest = await ArbitrateAccessToDictation.AcquireWriteAccessAsync(
                    operationSubsystem: this.OperationSubsystem,
                    client: arbitrationClient,
                    arbitrationClass: arbitrationClass,
                    additionalInformation: this.GetDictationArbitrationAdditionalInformationSafe(),
                    cancellationToken: jobCancellationToken);
                if (arbitrationRequest.Failed)
                {
                    EventLogger.Log(LoggingLevel.Error, "Failed sending prior transcriptions dictation arbitration request to server");
                    EventLogger.Log(LoggingLevel.Error, "IDictationArbitrator.AcquireWriteAccessAsync failed", exception: arbitrationRequest.FailureException);
                    EventLogger.Log(LoggingLevel.Error, "Arbitration request failed: {0}", argument: arbitrationRequest.FailureReason);

                    arbitrationRequest.EnsureResult();

                    return;
                }

                EventLogger.Log(LoggingLevel.Verbose, "Sent prior transcriptions dictation arbitration request to server");
                EventLogger.Log(LoggingLevel.Verbose, "Switching primary authority to the first monitor for correction editing");
                PrimaryAuthorityStatus? authorityStatus;
                try
                {
                    // The request names to clear depend on the append state: Right when
                    // IsJobAppended is false, StaggeredRead otherwise. The wait is bounded by the
                    // VIP command entry timeout.
                    authorityStatus = mainWindow.AcquirePrimaryAuthority(timeout: mainWindow.BeginVipCommandEntryTimeoutMilliseconds, mustPropagate: false, requestNamesToClear: priorTranscriptionsViewModel.IsJobAppended is false ? PhiConstants.Right : PhiConstants.StaggeredRead);

                    // Any status other than active or unresponsive is treated as busy, and editing
                    // proceeds with no authority.
                    if (authorityStatus is not (PrimaryAuthorityStatus.Active or PrimaryAuthorityStatus.Unresponsive))
                    {
                        EventLogger.Log(LoggingLevel.Warn, "Display authority busy. Correction editing switched to no authority.");
                        this.SwitchToNoAuthority();
                    }
                }
                catch (Exception ex)
                {
                    RecordException(ex, LoggingLevel.Error, "Could not switch primary authority to the first monitor for correction editing");
                    // After a failed switch the plugin's current status is used instead, so the
                    // cleanup in the finally block below still has a status to decide on.
                    authorityStatus = mainWindow.PhiPlugin.PrimaryAuthorityStatus;
                    EventLogger.Log(LoggingLevel.Warn, "PhiSubsystem.TakeOverPrimaryAuthority exception: Using current display authority for correction editing");
                }

                int transcriptionId;
                // The lock is released in the finally block on every exit from this try, including
                // the early return and thrown exceptions.
                this.PhiSubsystem.Lock();
                try
                {
                    EventLogger.Log(LoggingLevel.Verbose, "Saving prior transcriptions proof state");
                    // Saved so it can be restored when applying to the correction editor fails or
                    // an exception escapes.
                    this.SaveProofState();

                    var helper = new PriorTranscriptionWindowManagementHelper(
                        mainWindow: this,
                        proxyAdapter: mainWindow.ProxyAdapter,
                        proofStatesManager: mainWindow.PhiPlugin,
                        synchronizationContext: mainWindow.DispatcherSynchronizationContext,
                        currentSynchronizationContext: SynchronizationContext.Current is not null ? SynchronizationContext.Current : mainWindow.DispatcherSynchronizationContext);

                    EventLogger.Log(LoggingLevel.Verbose, "Retrieving selected prior transcription");
                    if (await helper.ApplySelectedPriorTranscriptionAsync().ConfigureAwait(true) is { } applyException)
                    {
                        EventLogger.Log(LoggingLevel.Warn, "Problem loading prior transcription", exception: applyException,
                            summaryText: applyException.Message,
                            summaryTextResourceName: nameof(EventLogLabels.PriorTranscriptionDownloadWarningResourceSummaryText),
                            ("JobId", this.JobIdentifier),
                            ("SessionId", this.SessionSubsystem.SessionIdentifier),
                            ("PayloadTranscriptionId", priorTranscription.InScribeTranscription?.Transcription.PayloadTranscriptionId),
                            ("TranscriptionId", priorTranscription.InScribeTranscription?.Transcription.Id),
                            ("AudioId", priorTranscription.InScribeTranscription?.TranscriptionAudio?.Id));
                        helper.DiscardSelectedPriorTranscription();
                        // TaskCanceledException derives from OperationCanceledException, so the
                        // catch below restores the proof state and rethrows it, and the command
                        // wrapper rethrows it instead of recording it as an error.
                        throw new TaskCanceledException(message: applyException.Message, innerException: applyException);
                    }

                    // The correction editor's contents are saved through the replace delegate
                    // before being overwritten, unless the check reports the editor empty.
                    var isEditorCorrectionTextEmpty = GetIsCorrectionEditorTextEmpty();
                    if (isEditorCorrectionTextEmpty is not true)
                    {
                        EventLogger.Log(LoggingLevel.Verbose, "Awaiting save transcription for correction");
                        // The save uses the linked load token, so it is also cancelled when the
                        // job token is cancelled.
                        transcriptionId = await this.SaveTranscriptionAsync(plainTextEditor: this.CorrectionPlainTextControl,
                            plainTextEditorManager: this.CorrectionPlainTextManager,
                            proxyDelegate: this.ReplaceTranscriptionDelegate,
                            proxyOperation: TranscriptionProxyOperations.Replace,
                            cancellationToken: loadDictationCancellationToken,
                            payloadMimeType: PayloadMimeTypes.CorrectionTranscription,
                            editorAutoCorrection: this.CorrectionEditor.AutoText,
                            isCorrecting: true).ConfigureAwait(true);

                        EventLogger.Log(LoggingLevel.Verbose, "Overwrote contents of the correction editor");
                    }

                    EventLogger.Log(LoggingLevel.Verbose, "Applying prior transcriptions correction",
                        ("JobId", this.JobIdentifier),
                        ("SessionId", this.SessionSubsystem.SessionIdentifier),
                        ("PayloadTranscriptionId", priorTranscription.InScribeTranscription?.Transcription.PayloadTranscriptionId),
                        ("TranscriptionId", priorTranscription.InScribeTranscription?.Transcription.Id),
                        ("AudioId", priorTranscription.InScribeTranscription?.TranscriptionAudio?.Id));

                    // A failure here shows a message box, restores the proof state and returns;
                    // success stays false, so the finally block gives the authority back.
                    if (await helper.ApplySelectedPriorTranscriptionToCorrectionAsync().ConfigureAwait(true) is { } ex2)
                    {
                        EventLogger.Log(LoggingLevel.Error, "Could not apply prior transcription to the correction window", exception: ex2,
                            summaryText: ex2.Message,
                            summaryTextResourceName: nameof(EventLogLabels.PriorTranscriptionReplacementFailedSummaryText),
                            ("JobId", this.JobIdentifier),
                            ("SessionId", this.SessionSubsystem.SessionIdentifier),
                            ("PayloadTranscriptionId", priorTranscription.InScribeTranscription?.Transcription.PayloadTranscriptionId),
                            ("TranscriptionId", priorTranscription.InScribeTranscription?.Transcription.Id),
                            ("AudioId", priorTranscription.InScribeTranscription?.TranscriptionAudio?.Id));

                        this.ShowMessageBox(message: ex2.Message, caption: "Correct prior transcription", MessageBoxButton.OK, MessageBoxImage.Error);

                        this.RestoreProofState();

                        return;
                    }

					// Set only after both apply steps succeeded; the finally block reads it to
					// decide whether to keep the authority.
					success = true;

					EventLogger.Log(LoggingLevel.Verbose, "Applied prior transcriptions correction",
						("JobId", this.JobIdentifier),
						("SessionId", this.SessionSubsystem.SessionIdentifier),
                        ("PayloadTranscriptionId", priorTranscription.InScribeTranscription?.Transcription.PayloadTranscriptionId),
                        ("TranscriptionId", priorTranscription.InScribeTranscription?.Transcription.Id),
                        ("AudioId", priorTranscription.InScribeTranscription?.TranscriptionAudio?.Id));
				}
				catch (Exception e)
				{
					// Marks the operation with the correction error status before restoring the
					// proof state and rethrowing.
					OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsCorrectError);
					this.RestoreProofState();
					throw;
				}
                finally
                {
                    this.PhiSubsystem.Unlock();
                    // On any unsuccessful exit the authority taken above is undone: an active or
                    // unresponsive status relinquishes the authority name saved at the start, with
                    // propagation, and any other status switches to no authority.
                    if (success == false)
                    {
                        EventLogger.Log(LoggingLevel.Verbose, "Switching primary authority to the second monitor");
                        if (authorityStatus is PrimaryAuthorityStatus.Active or PrimaryAuthorityStatus.Unresponsive)
                        {
                            this.RelinquishPrimaryAuthority(authority: authority, mustPropagate: true);
                        }
                        else
                        {
                            this.SwitchToNoAuthority();
                        }
                    }
                }
            };

			// Correct is gated by correctEnabledFlow, so it needs one unarchived selected row and
			// a job that passes the CanCorrect rule.
			priorTranscriptionsViewModel.CorrectCommand = CommandFactory.Create(
				correctEnabledFlow,
				async correctEnabled =>
				{
					OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsCorrect);

					// The context entered here is left in the finally block whether correction
					// succeeds, is cancelled or fails.
					AddApplicationContext(KeyValuePair2.Create(
						KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
						KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

					try
					{
						await correctFunction();
					}
					catch (OperationCanceledException)
					{
						throw;
					}
					catch (Exception ex)
					{
						RecordException(ex, LoggingLevel.Error, "Failure occurred with prior transcription.");
					}
					finally
					{
						LeaveApplicationContext();
					}
				});

			// This function loads the selected prior transcription from the view model
			// and then appends it to the current transcription.
			var appendFunction = new Action(() =>
            {
                OnAppendPriorDictationAsync();
            });

			// Enabled only while the list is filtered by patient, the job is not appended and one
			// row is selected.
			priorTranscriptionsViewModel.AppendCommand = CommandFactory.Create(
				appendEnabledFlow,
				appendEnabled =>
				{
					OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsAppend);

					AddApplicationContext(KeyValuePair2.Create(
						KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
						KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

					try
					{
						appendFunction();
					}
					catch (OperationCanceledException)
					{
						throw;
					}
					catch (Exception ex)
					{
						RecordException(ex, LoggingLevel.Error, "Failure occurred with prior transcription.");
					}
					finally
					{
						LeaveApplicationContext();
					}
				});

			// This function un-appends the prior transcription from the job.
			var unappendFunction = new Action(() =>
            {
                OnUnappendPriorDictationAsync();
            });

			// Enabled whenever the job is appended, regardless of the current selection.
			priorTranscriptionsViewModel.UnappendCommand = CommandFactory.Create(
				unappendEnabledFlow,
				unappendEnabled =>
				{
					OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsUnappend);

					AddApplicationContext(KeyValuePair2.Create(
						KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
						KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

					try
					{
						unappendFunction();
					}
					catch (OperationCanceledException)
					{
						throw;
					}
					catch (Exception ex)
					{
						RecordException(ex, LoggingLevel.Error, "Failure occurred with prior transcription.");
					}
					finally
					{
						LeaveApplicationContext();
					}
				});

			// Create the Dictation progress report delegate
			var progressReportDelegate = new ProgressReportDelegate(
                (completed, total) => this.Dispatcher.Invoke(DispatcherPriority.Send, priorTranscriptionAudioPlayerSubsystem.OnProgressReport, completed, total));

			// This function loads the dictation for the selected prior transcription.
			var loadDictationFunctionAsync = new Action(() =>
            {
                LoadPriorTranscriptionDictationAsync(loadDictationCancellationToken, sessionCancellationToken, progressReportDelegate, priorTranscriptionAudioPlayerSubsystem);
            });

			// The dictation and playback commands are plain ActionCommands with no enabling flow,
			// so their availability is not tied to the selection.
			priorTranscriptionsViewModel.LoadDictationCommand = new ActionCommand((_) =>
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsLoadDictation);

                AddApplicationContext(KeyValuePair2.Create(
                    KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
                    KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

                try
                {
                    loadDictationFunctionAsync();
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // The audio is probably out of sync with the transcription and cannot be played back at this time.
                    RecordException(ex, LoggingLevel.Error,
                        "Failure occurred while loading audio for a prior transcription.",
                        summaryText: ex.Message,
                        summaryTextResourceName: nameof(EventLogLabels.PriorTranscriptionDownloadWarningResourceSummaryText));
                    // Unlike the playback commands, a load failure is also shown to the user in a
                    // message box.
                    ShowMessageBox(message: ex.Message, caption: "Load Prior Transcription", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    LeaveApplicationContext();
                }
            });


			// This function unloads the dictation for the selected prior transcription.
			var unLoadDictationFunctionAsync = new Action(() =>
            {
                // Unload receives the load token source itself along with the job and session
                // tokens.
                UnloadPriorTranscriptionDictationAsync(loadDictationCancellationTokenSource, jobCancellationToken, sessionCancellationToken, priorTranscriptionAudioPlayerSubsystem);
            });

			priorTranscriptionsViewModel.UnloadDictationCommand = new ActionCommand((_) =>
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsUnloadDictation);

                AddApplicationContext(KeyValuePair2.Create(
                    KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
                    KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

                try
                {
                    unLoadDictationFunctionAsync();
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // The audio is probably out of sync with the transcription and cannot be played back at this time.
                    RecordException(ex, LoggingLevel.Error, "Failure occurred unloading dictation for a prior transcription.");
                }
                finally
                {
                    LeaveApplicationContext();
                }
            });

			// This function plays back the dictation for the selected prior transcription.
			var playDictationFunction = new Action(() =>
            {
                // Playback, pause, rewind, forward and restart all act on the cloned player only,
                // never on the main job's audio.
                priorTranscriptionAudioPlayerSubsystem.OnPlayerPlayCurrentInternal();
            });

			priorTranscriptionsViewModel.PlayCommand = new ActionCommand((_) =>
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsPlayDictation);

                AddApplicationContext(KeyValuePair2.Create(
                    KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
                    KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

                try
                {
                    playDictationFunction();
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    RecordException(ex, LoggingLevel.Error, "Failure occurred playing dictation for prior transcription.");
                }
                finally
                {
                    LeaveApplicationContext();
                }
            });

			// This function pauses playback of the dictation of the selected prior transcription.
			var pauseDictationFunction = new Action(() =>
            {
                priorTranscriptionAudioPlayerSubsystem.OnPlayerPauseInternal();
            });

			priorTranscriptionsViewModel.PauseCommand = new ActionCommand((_) =>
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsPauseDictation);

                AddApplicationContext(KeyValuePair2.Create(
                    KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
                    KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

                try
                {
                    pauseDictationFunction();
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    RecordException(ex, LoggingLevel.Error, "Failure occurred pausing dictation for prior transcription.");
                }
                finally
                {
                    LeaveApplicationContext();
                }
            });


			// This function fast-rewinds the dictation of the selected prior transcription.
			var rewindDictationFunction = new Action(() =>
            {
                priorTranscriptionAudioPlayerSubsystem.OnFastReverseAsyncInternal();
            });

			priorTranscriptionsViewModel.RewindCommand = new ActionCommand((_) =>
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsRewind);

                AddApplicationContext(KeyValuePair2.Create(
                    KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
                    KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

                try
                {
                    rewindDictationFunction();
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    RecordException(ex, LoggingLevel.Error, "Failure occurred fast-reversing dictation for prior transcription.");
                }
                finally
                {
                    LeaveApplicationContext();
                }
            });


			// This function fast-forwards the dictation of the selected prior transcription.
			var forwardDictationFunction = new Action(() =>
            {
                priorTranscriptionAudioPlayerSubsystem.OnFastForwardAsyncInternal();
            });

			priorTranscriptionsViewModel.ForwardCommand = new ActionCommand((e) =>
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsForward);

                AddApplicationContext(KeyValuePair2.Create(
                    KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
                    KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

                try
                {
                    forwardDictationFunction();
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    RecordException(ex, LoggingLevel.Error, "Failure occurred fast-forwarding dictation for prior transcription.");
                }
                finally
                {
                    LeaveApplicationContext();
                }
            });


			// This function restarts the dictation of the selected prior transcription.
			var startDictationFunction = new Action(() =>
            {
                priorTranscriptionAudioPlayerSubsystem.StartInternal();
            });

			priorTranscriptionsViewModel.RestartCommand = new ActionCommand((_) =>
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.PriorTranscriptionsRestart);

                AddApplicationContext(KeyValuePair2.Create(
                    KeyValuePair.Create("JobId", (object)this.JobSubsystem.JobIdentifier),
                    KeyValuePair.Create("SessionId", (object)this.SessionSubsystem.SessionIdentifier)));

                try
                {
                    startDictationFunction();
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    RecordException(ex, LoggingLevel.Error, "Failure occurred restarting dictation for prior transcription.");
                }
                finally
                {
                    LeaveApplicationContext();
                }
            });


			// SetVolume takes its value as a command parameter, while louder and softer are gated
			// by the 1.0 and 0.1 limits above.
			priorTranscriptionsViewModel.SetVolume = CreateCommandWithParameter("SetPriorDictationVolume", OnSetPriorDictationVolumeAsync);

			priorTranscriptionsViewModel.SetVolumeLouder = CommandFactory.Create(volumeLouderFlow, OnIncreasePriorDictationVolumeAsync);

			priorTranscriptionsViewModel.SetVolumeSofter = CommandFactory.Create(volumeSofterFlow, OnDecreasePriorDictationVolumeAsync);


            // Only PoolSettings changes recompute the flags; every other job property change is
            // ignored. The sender is ignored too, and the captured job is read instead.
            var jobChanged = new System.ComponentModel.PropertyChangedEventHandler((__, e) =>
            {
                if (e.PropertyName != nameof(job.PoolSettings))
                {
                    return;
                }

                // Same CanCorrect rule as at startup, except that a null client now throws
                // InvalidOperationException instead of leaving correction off, and null pool
                // settings are tolerated through the null-conditional.
                var hasCorrect = false;
                
                // if we got a job but cant find the company client relationship we just jump out. We cant support this type of job and should not for jobs launched from Inscribe.
                if(this.DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client ?? throw new InvalidOperationException("client was null"), out var companyClientRelationship))
                {
                    hasCorrect = companyClientRelationship.EnableRetrieveAndCorrect == true &&
                                    job.PoolSettings?.CanCorrect == true &&
                                    job.TranscriptionID.HasValue &&
                                    job.CorrectionTranscriptionID.GetValueOrDefault() == 0;
                }
                

                // Refreshing these properties updates the flows built above, so the search,
                // correct and append gates follow the job.
                priorTranscriptionsViewModel.CanCorrect = hasCorrect;
                priorTranscriptionsViewModel.HasPatient = hasPatientFunction();
                priorTranscriptionsViewModel.HasAuthor = hasAuthorFunction();
                priorTranscriptionsViewModel.HasDocumentType = hasDocumentTypeFunction();
                priorTranscriptionsViewModel.IsJobAppended = job.AppendTranscriptionID.HasValue;
            });

			// Need a handler for when patient has been saved and cleared
			var jobPatientChanged = new System.ComponentModel.PropertyChangedEventHandler((_, _) => 
			{
                // update canCorrect
                if (this.JobSubsystem.JobObject is { } jobObject)
				{
					jobChanged(jobObject, new System.ComponentModel.PropertyChangedEventArgs(nameof(job.PoolSettings)));
				}
			});

			// Queued on the dispatcher and not awaited; passing the job token means the callback
			// does not run if the job is cancelled before it is dispatched. It needs
			// job.TranscriptionID to have a value, since Value throws on null.
			this.Dispatcher.InvokeAsync(async () =>
            {
                var dictation = await proxy.GetDictationAsync(this.OperationSubsystem, jobCancellationToken, job.TranscriptionID!.Value).ConfigureAwait(true);
                // Without a dictation the callback returns before ByTranscriptionId is set or the
                // change handlers are attached, so the panel then never refreshes from later job
                // changes.
                if (dictation is null)
                {
                    return;
                }

                // An unappended job stores 0 here through the default of the null-coalescing
                // fallback.
                dictation.AppendedTranscriptionId = job.AppendTranscriptionID ?? default;

                var dictationPayload = Dictation.LoadDictationPayload(dictation) ?? throw new InvalidOperationException();

                // Cloture data is computed from the payload only when the dictation does not
                // already carry it.
                dictation.ClotureData ??= Dictation.GetClotureData(dictationPayload);

                // For an appended job this sets a positive ID, which turns on the by-ID criterion
                // and makes the next search filter by that transcription. Otherwise it is 0, which
                // leaves that criterion off.
                priorTranscriptionsViewModel.ByTranscriptionId = job.AppendTranscriptionID ?? default;

                // The handlers are attached only after the dictation is fetched, so job changes
                // made before this point do not reach the view model.
                job.PropertyChanged += jobChanged;
                job.Patient.PropertyChanged += jobPatientChanged;
            }, DispatcherPriority.Normal, jobCancellationToken);

			// Reported as completed as soon as wiring is done, before the queued dictation fetch
			// has run.
			OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewPriorCompleted);

			// Filled last, so the flows start from a view model whose commands and initial flags
			// are already set.
			priorTranscriptionsViewModelSource.Fill(priorTranscriptionsViewModel);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewPriorError);

            throw;
        }

        return Task.FromResult(0);
    }

	/// <summary>
	/// Prepares a jump with a fixed fifteen-second limit and reports JumpCompleted, JumpTimeOut or
	/// JumpError on the operation.
	/// </summary>
	private async Task OnJumpAsync(
		OperationSubsystem operationSubsystem,
		JumpSubsystem jumpSubsystem,
		Operation operation)
	{
		this.traceSource.TraceEvent(TraceEventType.Start, 0, "InScribeCommands_Jump_Executed");
		var jobCancellationToken = GetJobCancellationToken();

		try
		{
			// Close key tips so that they are not dimmed by the MessageBox.
			System.Windows.Controls.KeyTipService.DismissKeyTips();

			// The limit is fifteen seconds from this point; the source is disposed when the method
			// exits.
			using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(15));
			await jumpSubsystem.PrepareForJumpAsync(cts.Token);
			// Checked after the await: if preparation returns normally once the limit has passed,
			// the timeout status is reported. If preparation throws OperationCanceledException
			// instead, it is rethrown below with no status update.
			if (cts.IsCancellationRequested)
			{
				OperationSubsystem.UpdateOperationStatus(
					operation,
					LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpTimeOut);
				return;
			}

			OperationSubsystem.UpdateOperationStatus(
				operation,
				LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpCompleted);
		}
		catch (OperationCanceledException)
		{
			throw;
		}
		catch (Exception)
		{
			// Any failure other than cancellation marks the operation with JumpError before it is
			// rethrown.
			OperationSubsystem.UpdateOperationStatus(
				operation,
				LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpError);

			throw;
		}

	}

}
