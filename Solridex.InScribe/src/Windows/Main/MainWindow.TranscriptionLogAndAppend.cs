/*
 * Handles several main-window commands: opening a transcription log window with search and CSV
 * export, showing MT notes for a job, linking a job to a prior transcription by its ID, running
 * spellcheck, and clearing a job's patient letter. The log and append handlers look up the company
 * user in the local database and call the server proxy with URLs stored on that entity. Handlers
 * that use a cancellation token take it from the session or job. OperationCanceledException is
 * rethrown without a status change, while other exceptions set a localized error status and are
 * rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.Encryption;
using Solridex.FootPedals;
using Solridex.Core;
using Solridex.DataFlow;
using Solridex.InScribe;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Reporting;
using Solridex.InScribe.Subsystems.Reporting.CSVReports;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.TrainingProxy;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.AppendTranscription;
using Solridex.InScribe.Windows.TranscriptionLog;
using Solridex.InScribe.XmlSerializers;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync.Model;
using Solridex.WpfPatterns.Commands;
using Microsoft.Win32;
using Microsoft.Extensions.Logging;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;



using HeaderConfigurationContainer = Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationContainer;
using ClientSettings = Solridex.InScribe.Subsystems.Database.Entities.ClientSettings;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : ISettingsSubsystemSink
    {
        #region Subsystems

        /// <summary>
        /// Fetches the client list from the server and stores it in the local database, then builds
        /// the log view model. It attaches search and save commands as closures and awaits the log
        /// window. The closures capture proxy, companyUserEntity, session and cancellationToken, so
        /// every later search or save from the window reuses them.
        /// </summary>
        private async Task OnShowTranscriptionLogAsync(Session session)
        {
            #region Initialization
            TranscriptionLogViewModel transcriptionLogViewModel;
            // Session-scoped token. Because the search lambda captures it, a cancelled session
            // also cancels any search started afterwards from the open window.
            CancellationToken cancellationToken = GetSessionCancellationToken();
            var sessionToken = session.Token;

            #endregion

            try
            {
                // Sets the "viewing log" status before any server call, so a failure below
                // replaces it with ViewLogError in the outer catch.
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewLogOperation);

                #region Proxy And Company User Settings

                IProxy proxy = GetProxy();
                // A missing company user throws, which reaches the general catch below and sets
                // the ViewLogError status before rethrowing.
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUserEntity))
                {
                    throw new InvalidOperationException("Company user is null");
                }

                //query for client records from server.
                IEnumerable<ClientContainer> results =
                    await proxy.GetClientsAsync(companyUserEntity.ClientsURL, session.Token, cancellationToken);

                //update the database with that result.
                IEnumerable<Subsystems.Database.Entities.Client> clients = DatabaseSubsystem.Update(results);

                //Create view models
                IEnumerable<ClientViewModel> clientViewModels = clients.Select(i => ViewModelFactory.CreateClientViewModel(i));

                SettingsSubsystem.GetInScribeUserSettingsWithDefaults();

                // These localized strings are the only date-type choices. The search and save
                // lambdas compare SelectedDateType against the Delivered string, and any other
                // value is treated as Transcribed.
                List<string> dateTypes = new List<string> { LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewLogDateDelivered, LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewLogDateTranscribed };

                // Read once when the window opens. The captured qualifiedTextPaymentEnabled flag
                // does not change for searches made while this window stays open.
                var companyUserSettings = await CachingSubsystem.GetCompanyUserSettingsAsync(companyUserEntity, cancellationToken);
                bool qualifiedTextPaymentEnabled = companyUserSettings.QualifiedTextPaymentEnabled;

                // The window starts with no client selected and both dates set to today, so an
                // immediate search covers only the current day.
                transcriptionLogViewModel = new TranscriptionLogViewModel
                {
                    Clients = new ObservableCollection<ClientViewModel>(clientViewModels),
                    SelectedClient = null,
                    StartDate = DateTime.Today,
                    EndDate = DateTime.Today,
                    DateTypes = new ObservableCollection<string>(dateTypes),
                    SelectedDateType = LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewLogDateDelivered
                };

                #endregion

                #region Search Button Method
                // Runs on every SearchCommand invocation. It reads the current filter values from
                // the view model, posts the search, then fills or resets every total. IsSearching
                // is true for the whole call and is cleared in finally, even on failure or
                // cancellation.
                Func<Task> searchFunction = async () =>
                {
                    transcriptionLogViewModel.IsSearching = true;

                    try
                    {
                        TranscriptionReportSearch searchCriteria = new TranscriptionReportSearch();

                        // A blank or whitespace-only client code leaves ClientCode at its default
                        // instead of sending an empty code.
                        if (!string.IsNullOrWhiteSpace(transcriptionLogViewModel.SelectedClientCode))
                        {
                            searchCriteria.ClientCode = transcriptionLogViewModel.SelectedClientCode;
                        }

                        // A null date falls back to today, and .Date drops any time part so the
                        // range starts at midnight.
                        DateTime validStartDate = transcriptionLogViewModel.StartDate.GetValueOrDefault(DateTime.Today).Date;
                        DateTime validEndDate = transcriptionLogViewModel.EndDate.GetValueOrDefault(DateTime.Today).Date;

                        // Makes the end inclusive. An end day at 00:00 becomes 23:59:59.999 of
                        // that same day, so equal start and end dates cover one full day.
                        validEndDate = validEndDate.AddDays(1).AddMilliseconds(-1);

                        // The DateTimeOffset(DateTime) constructor uses a zero offset for UTC
                        // kinds and the local offset for Local or Unspecified kinds.
                        // DateTime.Today is Local, so defaulted dates carry the machine's offset.
                        DateRangeConstruct dateRange = new DateRangeConstruct
                        {
                            Start = new DateTimeOffset(validStartDate),
                            End = new DateTimeOffset(validEndDate)
                        };

                        // Only one date field is set, so the server filters by either delivery or
                        // transcription date, never both.
                        if (transcriptionLogViewModel.SelectedDateType == LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewLogDateDelivered)
                        {
                            searchCriteria.DateDelivered = dateRange;
                        }
                        else
                        {
                            searchCriteria.DateTranscribed = dateRange;
                        }

                        List<TranscriptionReportEntryContainer> result = (await proxy.PostCompanyUserTranscriptionLogSearchAsync(searchCriteria, companyUserEntity.TranscriptionLogSearchURL, session.Token, cancellationToken)).ToList();

                        if (result != null && result.Count > 0)
                        {
                            List<TranscriptionLogEntryViewModel> trans = result.Select(i => ViewModelFactory.CreateTranscriptionLogEntryViewModel(i)).ToList();

                            // This counts records, not lines. It feeds TotalRecords.
                            int allLines = trans.Count;
                            // Counts entries with any nonzero DocumentPrice. For example, prices
                            // 0, 12.5 and 0 give one flat-rate record.
                            int flatRate = trans.Count(i => i.DocumentPrice != 0);

                            // Entries whose IsStat is not true count as standard work. Their Lines
                            // and ShadowScribeLines go to standard and ShadowScribe totals, while
                            // stat entries feed the typed and edited totals below instead.
                            int standardLines = trans
                                .Where(x => x.IsStat != true)
                                .Sum(i => i.Lines);

                            int shadowScribeLines =
                                trans
                                .Where(x => x.IsStat != true)
                                .Sum(i => i.ShadowScribeLines);

                            // Qualified lines are summed over all entries, stat or not.
                            int qualifiedLines = trans.Sum(i => i.QTLines);

                            decimal totalFlatPrice = trans.Sum(i => i.DocumentPrice);

                            int typedLines = trans
                                .Where(x => x.IsStat == true)
                                .Sum(i => i.Lines);

                            int editedLines = trans
                                .Where(x => x.IsStat == true)
                                .Sum(i => i.ShadowScribeLines);

                            // Shown when the company setting is on, or when any entry has both a
                            // positive TemplateRate and positive QTLines. One such entry is enough
                            // even with the setting off.
                            bool showQualifiedLines = qualifiedTextPaymentEnabled || trans.Any(x => x.TemplateRate > 0 && x.QTLines > 0);

                            // Example: standard 10, typed 3, ShadowScribe 5, edited 2, qualified 4
                            // gives 24 total lines.
                            int totalLines = standardLines + typedLines + shadowScribeLines + editedLines + qualifiedLines;

                            // Sorted by TranscriptionId, where a null id sorts as 0.
                            transcriptionLogViewModel.SearchResults = new ObservableCollection<TranscriptionLogEntryViewModel>(trans.OrderBy(i => i.TranscriptionId.GetValueOrDefault()));
                            // Preselects the first sorted row, so the window always shows a
                            // selection when results exist.
                            transcriptionLogViewModel.SelectedSearchResult = transcriptionLogViewModel.SearchResults.FirstOrDefault();
                            transcriptionLogViewModel.StandardLines = standardLines;
                            transcriptionLogViewModel.QualifiedLines = qualifiedLines;
                            transcriptionLogViewModel.ShowQualifiedLines = showQualifiedLines;
                            transcriptionLogViewModel.ShadowScribeLines = shadowScribeLines;
                            transcriptionLogViewModel.TypedStatLines = typedLines;
                            transcriptionLogViewModel.EditedStatLines = editedLines;
                            transcriptionLogViewModel.TotalLines = totalLines;
                            transcriptionLogViewModel.TotalFlatRatePrice = totalFlatPrice;
                            transcriptionLogViewModel.TotalRecords = allLines;
                            transcriptionLogViewModel.FlatRateRecords = flatRate;
                            transcriptionLogViewModel.StatusMessage = "Transcriptions Found.";
                        }
                        else
                        {
                            // Every total is reset so values from a previous search don't stay
                            // visible next to an empty result.
                            transcriptionLogViewModel.SearchResults = new ObservableCollection<TranscriptionLogEntryViewModel>();
                            transcriptionLogViewModel.SelectedSearchResult = null;
                            transcriptionLogViewModel.StandardLines = 0;
                            transcriptionLogViewModel.ShadowScribeLines = 0;
                            transcriptionLogViewModel.TypedStatLines = 0;
                            transcriptionLogViewModel.EditedStatLines = 0;
                            transcriptionLogViewModel.QualifiedLines = 0;
                            transcriptionLogViewModel.ShowQualifiedLines = false;
                            transcriptionLogViewModel.TotalLines = 0;
                            transcriptionLogViewModel.TotalFlatRatePrice = 0m;
                            transcriptionLogViewModel.TotalRecords = 0;
                            transcriptionLogViewModel.FlatRateRecords = 0;
                            transcriptionLogViewModel.StatusMessage = "No Transcriptions Found.";
                        }

                        // Set only after a result was applied. A failed or cancelled search leaves
                        // IsSearchComplete as it was.
                        transcriptionLogViewModel.IsSearchComplete = true;
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancellation is logged and swallowed here, so the window stays open with
                        // its status cleared.
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "SearchTranscriptionLog was cancelled.");
                        transcriptionLogViewModel.StatusMessage = null;
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "SearchTranscriptionLog Failed: {0}", ex);
                        transcriptionLogViewModel.StatusMessage = "Unable to Search Transcription Log.";
                    }
                    finally
                    {
                        transcriptionLogViewModel.IsSearching = false;
                    }
                };

                // Each invocation starts a new search from the view model's current filter values.
                // The command parameter is ignored.
                transcriptionLogViewModel.SearchCommand = new ActionCommand(i => searchFunction());
                #endregion

                #region Search Save Method
                // Exports whatever SearchResults currently holds as a CSV report through the
                // reporting subsystem's save dialog. Failures set an error status and do not
                // propagate.
                Func<Task> saveFunction = async () =>
                {
                    traceSource.TraceEvent(TraceEventType.Start, 0, "saveFunction");
                    try
                    {
                        // ToList snapshots the collection. The Select stays deferred and runs only
                        // when the report enumerates the entries.
                        IEnumerable<TranscriptionLogEntity> entries = transcriptionLogViewModel.SearchResults.ToList().Select(i => ReportingModelFactory.CreateTranscriptionLogEntity(i));
                        
                        ReportingLabelsEntity labels = ReportingModelFactory.CreateReportingLabelsEntity(LocalizationSubsystem.Current);
                        
                        string reportTitle = "Transcription Log";
                        
                        // Based on the QualifiedLines total, not ShowQualifiedLines, so the export
                        // includes the qualified column only when the sum is above zero.
                        bool qualifiedLinesExist = transcriptionLogViewModel.QualifiedLines > 0;
                        
                        string startDateString = (transcriptionLogViewModel.StartDate ?? DateTime.Today).Date.ToString("yyyy-MM-dd");
                        DateTime end = (transcriptionLogViewModel.EndDate ?? DateTime.Today).Date;
                        // Mirrors the search's inclusive end. Only the date is formatted below, so
                        // the file name still shows the chosen end day.
                        end = end.AddDays(1).AddMilliseconds(-1);
                        
                        string endDateString = end.ToString("yyyy-MM-dd");
                        
                        // Uses fixed English words, not the localized labels, so file names don't
                        // vary with the UI language.
                        string dateType = (transcriptionLogViewModel.SelectedDateType == LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewLogDateDelivered) ? "Delivered" : "Transcribed";
                        
                        // Produces a name such as
                        // <user>_TranscriptionLog_<start>_to_<end>_Delivered.csv, with both dates
                        // in yyyy-MM-dd form.
                        string defaultFileName = $"{MainWindowViewModel.SessionUserName}_TranscriptionLog_{startDateString}_to_{endDateString}_{dateType}.csv";
                    
                        TranscriptionLogReport report = new TranscriptionLogReport(entries, labels, reportTitle, qualifiedLinesExist);
                    
                        // Only an OK result sets the success message. Any other dialog result
                        // leaves the status unchanged.
                        System.Windows.Forms.DialogResult result = await ReportingSubsystem.SaveReportAsync(report, defaultFileName);
                    
                        if (result == System.Windows.Forms.DialogResult.OK)
                        {
                            transcriptionLogViewModel.StatusMessage = "Transcription Log saved successfully.";
                        }
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in saveFunction: {0}", ex);
                        transcriptionLogViewModel.StatusMessage = "Unable to save Transcription Log.";
                    }
                    finally
                    {
                        traceSource.TraceEvent(TraceEventType.Stop, 0);
                    }
                };

                transcriptionLogViewModel.SaveCommand = new ActionCommand(i => saveFunction());
                #endregion

                // Awaits the window, so the "updated" status is set only after the window returns.
                await ShowTranscriptionLogAsync(transcriptionLogViewModel, cancellationToken);
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewLogUpdated);
            }
            catch (OperationCanceledException)
            {
                // Rethrown without a status change, so cancellation is not reported as an error.
                throw;
            }
            catch (Exception)
            {
                // Any other failure, including the missing company user, marks the operation as
                // failed and propagates.
                OperationSubsystem.UpdateStatus(LocalizationSubsystem.Current.MainWindow.CommandBindings.ViewLogError);
                throw;
            }
        }

        /// <summary>
        /// Called when <see cref="ShowMTNotesCommand"/>'s ICommand.Invoke method is called.
        /// </summary>
        private async Task OnShowMTNotesAsync(Subsystems.Job.Job job, MTNotesEntry mtNotesEntry, Operation operation)
        {
            // Job-scoped token, so closing or switching the job can cancel the notes dialog.
            CancellationToken cancellationToken = GetJobCancellationToken();

            try
            {
                // A job without notes gets the "no notes" status and opens no dialog.
                if (mtNotesEntry != null)
                {
                    await ShowMTNotesAsync(mtNotesEntry, true, false, cancellationToken);
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.NotesUpdated);
                }
                else
                {
                    OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.NotesNone);
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                // Sets the notes error status and rethrows for non-cancellation failures.
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.NotesError);
                throw;
            }
        }

        /// <summary>
        /// Links the job to an earlier transcription the user enters by ID. If the job is already
        /// linked, the user may unlink it; the handler does not prompt for a new ID in that run. A
        /// new ID must belong to the job's client, exist, and match the job's patient code. If the
        /// client setting asks for it, the artifact search target of both header configurations is
        /// also compared. The prior transcription is then applied to the job, and its artifacts are
        /// dropped if the user accepts a mismatch.
        /// </summary>
        private async Task OnAppendByTIDAsync(Session session, Job job, bool isJobDone, Operation operation)
        {
            #region Initialization

            CancellationToken cancellationToken = GetJobCancellationToken();
            var sessionToken = session.Token;
            #endregion

            try
            {
                // Needed for the transcription search URL below. Its absence throws and ends with
                // AppendTranscriptionFailed.
                if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser))
                {
                    throw new InvalidOperationException("Company user is null");
                }

                // Yes unlinks and returns. No reports cancellation. To link a different
                // transcription, the handler must be run again after unlinking.
                if (job.AppendTranscriptionID.HasValue)
                {
                    if (MessageBox.Show(string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionAlreadyLinkedMessage, job.AppendTranscriptionID),
                            LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionAlreadyLinkedCaption,
                            MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // Only the ID is cleared here. The job data applied by an earlier append
                        // is not touched by this handler.
                        job.AppendTranscriptionID = null;
                        OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionRemoved);
                        return;
                    }

                    OperationSubsystem.UpdateOperationStatus(operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionCancelled);
                    return;
                }

                AppendTranscriptionViewModel viewModel = new AppendTranscriptionViewModel { TranscriptionID = null };
                // A null result means the user dismissed the dialog.
                int? appendTranscriptionID = await AskForAppendTranscriptionAsync(viewModel, cancellationToken);
                
                if (appendTranscriptionID == null)
                {
                    OperationSubsystem.UpdateOperationStatus(operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionCancelled);
                    return;
                }

                IProxy proxy = GetProxy();

                // Scoped to the job's client, so an ID from another client finds nothing and is
                // reported as invalid.
                TranscriptionSearch transcriptionSearch = new TranscriptionSearch
                {
                    Client = job.Client,
                    TID = appendTranscriptionID
                };

                IEnumerable<TranscriptionContainer> transcriptions = await proxy.PostCompanyUserTranscriptionSearchAsync(transcriptionSearch, companyUser.TranscriptionsSearchURL, session.Token, cancellationToken);

                // Covers both an empty result and a first result with no Content.
                if (transcriptions.FirstOrDefault()?.Content is null)
                {
                    MessageBox.Show(string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionInvalidNumberMessage, appendTranscriptionID),
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionInvalidNumberCaption,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    OperationSubsystem.UpdateOperationStatus(operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionCancelled);
                    return;
                }

                var appendTranscription = transcriptions.First().Content;

                // Codes are trimmed and compared case-sensitively, and two null codes count as a
                // match. For example, " A12 " matches "A12", but "a12" does not.
                string jobPatientCode = job.Patient?.Code?.Trim();
                string appendPatientCode = appendTranscription.Patient?.Code?.Trim();

                if (jobPatientCode != appendPatientCode)
                {
                    string caption = LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionPatientMismatchCaption;

                    MessageBox.Show(string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionPatientMismatchMessage, appendTranscriptionID),
                        caption,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    OperationSubsystem.UpdateOperationStatus(operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionCancelled);
                    return;
                }

                // Built from the first search result, the same container whose Content passed the
                // checks above.
                TranscriptionViewModel transcriptionViewModel =
                    ViewModelFactory.CreateTranscriptionViewModel(transcriptions.First(), MainWindowViewModel.ShowDocumentTypesByDescription.GetValueOrDefault());

                #region Artifacts

                // Stays true unless the user accepts a document-type artifact mismatch below.
                bool keepArtifacts = true;

                // Fails before any change to the job if the client is missing locally.
                if (null == job.Client || !DatabaseSubsystem.TryGetClient(job.Client, out var client))
                {
                    throw new InvalidOperationException("Client entity not found.");
                }

                // The return value is ignored; a missing clientSettings is treated as the
                // document-type check being off.
                DatabaseSubsystem.TryGetClientSettingsForClient(client.Id, out ClientSettings clientSettings);

                // A null clientSettings or a false setting skips the artifact check, so
                // keepArtifacts stays true.
                if ((clientSettings?.MatchDocumentTypeOnAppend).GetValueOrDefault())
                {
                    // && binds tighter than ||, so this is true when the job has at least one
                    // patient order or has a patient visit.
                    bool hasArtifacts = job.PatientOrders != null && job.PatientOrders.Count() > 0 || job.PatientVisit != null ? true : false;

                    if (hasArtifacts)
                    {
                        // The return value is ignored. oldHeaderConfigurationEntity may be null,
                        // and the check method compares null targets as equal.
                        DatabaseSubsystem.TryGetHeaderConfigurationContainer(job.HeaderConfiguration, out HeaderConfigurationContainer oldHeaderConfigurationEntity);

                        var docTypesDoAllMatch = await CheckDocumentTypeSupportWithArtifacts(session, job, transcriptionViewModel, oldHeaderConfigurationEntity, cancellationToken, proxy);

                        if (!docTypesDoAllMatch)
                        {
                            LocalizedStrings localizedStrings = LocalizationSubsystem.Current;
                            ClientLabelsViewModel clientLabelsViewModel = MainWindowViewModel.Labels;
                            // An empty label is used when the job has no header configuration.
                            string attachedArtifactsName = oldHeaderConfigurationEntity == null ? string.Empty : GetAttachedArtifactsTargetLabel(oldHeaderConfigurationEntity.Model.ArtifactSearching.Target, clientLabelsViewModel, localizedStrings);
                            if (MessageBox.Show(string.Format(LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionAppointmentOrderMismatchMessage, attachedArtifactsName),
                                    LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionWarningCaption,
                                    MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                            {
                                // Cancel returns without linking and without any status update.
                                return;
                            }

                            // OK goes ahead but tells the apply step below to drop the job's
                            // artifacts.
                            keepArtifacts = false;
                        }
                    }
                }

                #endregion

                // The link is recorded before the transcription's data is copied onto the job.
                job.AppendTranscriptionID = appendTranscriptionID;
                ModelPersistence.ApplyPriorTranscriptionViewModelModelToJob(
                    transcriptionViewModel, job, keepArtifacts, (clientSettings?.MatchDocumentTypeOnAppend).GetValueOrDefault());

                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionComplete);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.AppendTranscriptionFailed);
                throw;
            }
        }

        /// <summary>
        /// Finds the header configuration that the appended transcription's author, document type
        /// and location resolve to for the job's client. It returns false only when that
        /// configuration's ArtifactSearching.Target differs from the current job's. A null
        /// configuration on either side is compared through the null-conditional chain, so two
        /// nulls count as a match.
        /// </summary>
        private async Task<bool> CheckDocumentTypeSupportWithArtifacts(Session session, Job job, TranscriptionViewModel transViewModel, HeaderConfigurationContainer currentJobHeaderConfigurationEntity, CancellationToken cancellationToken, IProxy proxy)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "CheckDocumentTypeSupportWithArtifacts");

            try
            {
                // Dereferences Author, DocumentType and Location on the transcription view model,
                // so all three must be non-null.
                HeaderConfigurationContainer appendTranscriptionHeaderConfig = await FindHeaderConfigurationAsync(job.Client, transViewModel.Author.Id, transViewModel.DocumentType.Id, transViewModel.Location.Id, proxy, session, cancellationToken);
                if (appendTranscriptionHeaderConfig?.Model.ArtifactSearching.Target != currentJobHeaderConfigurationEntity?.Model.ArtifactSearching.Target)
                {
                    return false;
                }
            }
            finally
            {
                // The stop event is traced even when the lookup throws. The exception still
                // propagates to the caller's catch.
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }

            return true;
        }

        /// <summary>
        /// Called when <see cref="ToolRibbonViewModel.SpellcheckCommand"/>'s ICommand.Invoke method is called.
        /// </summary>
        private async Task OnSpellcheckAsync(Job job, bool isJobDone, Operation operation)
        {
            try
            {
                // Pauses playback only when media controls are usable, so audio doesn't keep
                // running during the spellcheck dialog.
                if (AudioPlayerSubsystem.CanUseMediaControls)
                {
                    AudioPlayerSubsystem.Pause();
                }

                await SpellcheckFactory.SpellCheckAsync(editorControl, this);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                // This fixed English status is used instead of a localized string, and the
                // exception is rethrown.
                OperationSubsystem.UpdateStatus("Unable to Execute Spellcheck.");
                throw;
            }
        }

        /// <summary>
        /// Runs synchronously. The patient letter is removed from the job immediately, and no
        /// status is reported.
        /// </summary>
        private Task OnClearPatientLetterAsync(Job job, bool isJobDone, Operation operation)
        {
            job.PatientLetter = null;
            // Returns an already-completed task to fit the async handler signature.
            return Task.FromResult(0);
        }

        #endregion
    }
}
