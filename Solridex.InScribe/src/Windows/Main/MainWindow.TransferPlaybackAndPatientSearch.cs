/*
 * Handles a group of main-window commands. One switches to the next incomplete job and runs
 * background uploads and downloads. Others drive dictation playback. The search commands run a
 * two-stage patient-then-artifact search and apply the chosen records to the current job. Playback
 * handlers read user playback settings with defaults, compute a seek target in
 * MainWindowViewModel.DictationPosition and copy it to AudioPlayerSubsystem.Position, so the view
 * model and player hold the same position. Job and transfer handlers share the session
 * cancellation token, while the search handlers use the job token. Most handlers report failure
 * through OperationSubsystem and rethrow, letting OperationCanceledException pass through without
 * a status message.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Threading;

using Solridex.Audio;
using Solridex.Core;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Logic;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.WpfPatterns;
using HeaderConfigurationContainer = Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationContainer;

namespace Solridex.InScribe.Windows.Main
{
    public partial class MainWindow : RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
    {
        /// <summary>
        /// Switches from the current job to the next incomplete one, then schedules uploads and
        /// downloads on the dispatcher without waiting for them. A failure during job switching is
        /// held back and rethrown only after the transfers have been queued, so a failed activation
        /// does not stop the queue refresh.
        /// </summary>
        private async Task OnDownloadNextJobAsync(
            Session session,
            Operation operation)
        {
            // The same session token is shared by job switching and the scheduled transfers, so
            // cancelling the session stops both.
            CancellationToken cancellationToken = GetSessionCancellationToken();
            Exception activateJobException = null;
            try
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Get Next Started...");
                Job currentJob = JobSubsystem.GetCurrentJob(); // Get Current Job
                Job nextJob = GetNextIncompleteJob(currentJob);
                // When GetNextIncompleteJob returns the current job itself, nothing changes. When
                // it returns null, the current job is deactivated and no job becomes active.
                // Deactivation always runs before activation.
                if (nextJob != currentJob)
                {
                    if (currentJob != null)
                    {
                        await JobSubsystem.DeactivateJobAsync(cancellationToken);
                    }
                    if (nextJob != null)
                    {
                        await JobSubsystem.ActivateJobAsync(nextJob, cancellationToken);
                    }
                }
                OperationSubsystem.UpdateOperationStatus(operation, "Get Next Completed");
            }
            catch (Exception ex)
            {
                // Held rather than thrown here, so the transfer scheduling below still runs.
                activateJobException = ex;
            }

            // The lambda is queued on the UI dispatcher and its operation is discarded, so this
            // method returns before the transfers finish. Every exception inside must be handled
            // in the lambda, because nothing observes it afterwards.
            _ = Dispatcher.InvokeAsync(async () =>
            {
                try
                {
                    // Both transfers are started before either is awaited, so they run
                    // concurrently.
                    Task<UploadResult> uploadTask = DoUploadsAsync(session, cancellationToken);
                    Task downloadTask = DoDownloadsAsync(session, cancellationToken);

                    // WhenAny only reports which task finished first. If cancellation was
                    // requested by then, the lambda ends silently through the
                    // OperationCanceledException catch, without awaiting the other task.
                    Task completedTask = await Task.WhenAny(uploadTask, downloadTask);
                    cancellationToken.ThrowIfCancellationRequested();

                    // Upload finished first: both tasks are awaited so that either one's exception
                    // surfaces. The download pass ran alongside the upload.
                    if (completedTask == uploadTask)
                    {
                        _ = await uploadTask;
                        await downloadTask;
                    }
                    else
                    {
                        // Download finished first, so it may have run before the uploads
                        // completed. After awaiting the upload, a second download pass starts, so
                        // a download always begins after every upload is done.
                        await downloadTask;
                        _ = await uploadTask;
                        await DoDownloadsAsync(session, cancellationToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    // Failures are only traced and shown as a general status. They are not
                    // rethrown, since the dispatcher operation is not awaited.
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Error in Download Next: {0}", ex);
                    OperationSubsystem.UpdateStatus("Update to Update Job Queue");
                }
            });

            if (activateJobException != null)
            {
                throw activateJobException;
            }
        }

        /// <summary>
        /// Uploads jobs and, when the current job is already done, first replaces it with the next
        /// incomplete job. Unlike the download-next path, the upload is awaited and its result
        /// becomes the operation's status message.
        /// </summary>
        private async Task OnUploadJobsAsync(
            Session session,
            Operation operation)
        {
            // Dismisses any open ribbon key tips before the work starts.
            KeyTipService.DismissKeyTips();
            CancellationToken cancellationToken = GetSessionCancellationToken();
            Exception activateJobException = null;
            try
            {
                Job currentJob = JobSubsystem.GetCurrentJob();
                // A null current job counts as not done, so with no active job nothing is
                // deactivated and the upload still runs.
                if (currentJob?.IsDone ?? false)
                {
                    await JobSubsystem.DeactivateJobAsync(cancellationToken);
                    // The next job is looked up after deactivation, still relative to the job that
                    // was current. A returned job that is already done is not activated, which
                    // leaves no active job.
                    Job nextJob = GetNextIncompleteJob(currentJob);
                    if ((nextJob != null) && !nextJob.IsDone)
                    {
                        await JobSubsystem.ActivateJobAsync(nextJob, cancellationToken);
                    }
                }
            }
            catch (Exception ex)
            {
                activateJobException = ex;
            }

            // The upload runs even when the job switch above failed. If the upload itself throws,
            // that exception propagates and the held activation exception is not rethrown.
            try
            {
                UploadResult uploadResult = await DoUploadsAsync(session, cancellationToken);
                string message = GetUploadResultStatusMessage(uploadResult);
                OperationSubsystem.UpdateOperationStatus(operation, message);
            }
            catch(OperationCanceledException)
            {
                // Cancellation passes through without replacing the operation's status.
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(operation, "Upload Jobs Failed.");
                throw;
            }

            // The activation failure surfaces only after a successful upload has set its status.
            if (activateJobException != null)
            {
                throw activateJobException;
            }
        }

        /// <summary>
        /// Restarts playback from the beginning, whatever the current position. The method runs
        /// synchronously and returns a completed task, so an exception escapes directly from the
        /// call, after the status message has been set, rather than through the returned task.
        /// </summary>
        private Task OnRestartDictationAsync(
            bool isMediaPlayerControllable)
        {
            try
            {
                User userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // Called before seeking and playing, in the same order as in OnPlayDictationAsync.
                AttachVoiceCursorOnPlay(userSettings.PlaybackSettings);
                // Zero is written to the view model first and then copied to the player, keeping
                // both positions equal.
                MainWindowViewModel.DictationPosition = TimeSpan.Zero;
                AudioPlayerSubsystem.Position = MainWindowViewModel.DictationPosition;
                // Called after the seek and immediately before Play, as in the play handler.
                PausePriorDictation();
                AudioPlayerSubsystem.Play();
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Restart Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Acts as a play/pause toggle unless SeparatePlayAndPause is set. When starting, it
        /// resumes slightly before the saved position.
        /// </summary>
        private Task OnPlayDictationAsync(
            bool isMediaPlayerControllable)
        {
            try
            {
                PlaybackSettings playbackSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().PlaybackSettings;
                // Any state other than Playing, including paused or stopped, starts playback with
                // a step back.
                if (AudioPlayerSubsystem.GetPlaybackState() != MediaPlayerState.Playing)
                {
                    AttachVoiceCursorOnPlay(playbackSettings);
                    TimeSpan seekPosition = MainWindowViewModel.DictationPosition;
                    // With DictationPosition at 7 s and PauseIntervalInSeconds at 3, playback
                    // restarts at 4 s. From 2 s the result would be −1 s, which is clamped to zero
                    // below. A null interval means no step back.
                    seekPosition = seekPosition.Subtract(TimeSpan.FromSeconds(playbackSettings.PauseIntervalInSeconds ?? 0));
                    if (seekPosition < TimeSpan.Zero)
                    {
                        seekPosition = TimeSpan.Zero;
                    }
                    // The clamped value is stored back in the view model before being copied to
                    // the player, so the stepped-back position is kept for the next play.
                    MainWindowViewModel.DictationPosition = seekPosition;
                    AudioPlayerSubsystem.Position = MainWindowViewModel.DictationPosition;
                    PausePriorDictation();
                    AudioPlayerSubsystem.Play();
                }
                else if (!(playbackSettings.SeparatePlayAndPause ?? false))
                {
                    // Reached only while playing and when SeparatePlayAndPause is false or null,
                    // which makes Play a toggle by default. With the setting true, a play request
                    // during playback does nothing.
                    AudioPlayerSubsystem.Pause();
                }
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Play Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Pause and Stop are forwarded straight to the player and only add a status message on
        /// failure. Neither handler touches DictationPosition.
        /// </summary>
        private Task OnPauseDictationAsync(
            bool isMediaPlayerControllable)
        {
            try
            {
                AudioPlayerSubsystem.Pause();
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Pause Dictation.");
                throw;
            }
        }

        private Task OnStopDictationAsync(
            bool isMediaPlayerControllable)
        {
            try
            {
                AudioPlayerSubsystem.Stop();
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Stop Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Steps back by RewindIntervalInSeconds from the view model's position, clamped at zero.
        /// From 10 s with an interval of 4, the position becomes 6 s; from 3 s it becomes 0. A null
        /// interval leaves the position unchanged. What happens to playback after the seek is left
        /// to CheckPlaybackAfterSeek.
        /// </summary>
        private Task OnRewindDictationAsync(
            bool isMediaPlayerControllable)
        {
            try
            {
                PlaybackSettings playbackSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().PlaybackSettings;
                AttachVoiceCursorOnRewindAndFastForward(playbackSettings);
                TimeSpan seekPosition = MainWindowViewModel.DictationPosition;
                seekPosition = seekPosition.Subtract(TimeSpan.FromSeconds(playbackSettings.RewindIntervalInSeconds ?? 0));
                if (seekPosition < TimeSpan.Zero)
                {
                    seekPosition = TimeSpan.Zero;
                }
                MainWindowViewModel.DictationPosition = seekPosition;
                AudioPlayerSubsystem.Position = MainWindowViewModel.DictationPosition;
                CheckPlaybackAfterSeek(playbackSettings);
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Rewind Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Steps forward by FastForwardIntervalInSeconds, clamped to DictationDuration rather than
        /// to zero. With a 60 s dictation at 58 s and an interval of 5, the position becomes 60 s.
        /// A null interval re-applies the current position.
        /// </summary>
        private Task OnFastForwardDictationAsync(
            bool isMediaPlayerControllable)
        {
            try
            {
                PlaybackSettings playbackSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().PlaybackSettings;
                AttachVoiceCursorOnRewindAndFastForward(playbackSettings);
                TimeSpan seekPosition = MainWindowViewModel.DictationPosition;
                seekPosition = seekPosition.Add(TimeSpan.FromSeconds(playbackSettings.FastForwardIntervalInSeconds ?? 0));
                if (seekPosition > MainWindowViewModel.DictationDuration)
                {
                    seekPosition = MainWindowViewModel.DictationDuration;
                }
                MainWindowViewModel.DictationPosition = seekPosition;
                AudioPlayerSubsystem.Position = MainWindowViewModel.DictationPosition;
                CheckPlaybackAfterSeek(playbackSettings);
                return Task.FromResult(0);
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateStatus("Unable to Fast Forward Dictation.");
                throw;
            }
        }

        /// <summary>
        /// Makes each TextBox in the list commit its pending text through the
        /// CommitTextOnGotAndLostFocus attached property. Elements of other types and null entries
        /// fail the pattern match and are skipped. The TryCommit result is ignored.
        /// </summary>
        private void CommitEditedTextBoxValues(
            List<UIElement> uIElements)
        {
            foreach (UIElement uIElement in uIElements)
            {
                if (uIElement is TextBox textBox)
                {
                    _ = WpfPatterns.AttachedProperties.CommitTextOnGotAndLostFocusAttachedProperty.TryCommit(textBox);
                }
            }
        }

        /// <summary>
        /// Looks up a patient by the typed ID and applies the chosen patient to the job. It then
        /// opens a second search for that patient's related artifacts, whose kind comes from
        /// ArtifactSearching.Target, and applies those as well. Each exit sets a status: not found,
        /// patient loaded, or appointment loaded. Going back from the artifact step hands control
        /// to RestartPatientSearchAsync.
        /// </summary>
        private async Task OnSearchPatientsByIDAsync(
            Session session,
            Job job,
            bool jobIsDone,
            Patient jobPatient,
            string patientId,
            UIElement patientIdTextBox,
            UIElement patientNameTextBox,
            HeaderConfigurationContainer headerConfiguration,
            Operation operation)
        {
            // Uses the job cancellation token, unlike the transfer handlers, which use the session
            // token.
            var cancellationToken = GetJobCancellationToken();
            try
            {
                var proxyClient = GetProxy();

                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                // Grid settings for both dialogs are looked up per header configuration by its Id.
                var headerConfigurationSettings = userSettings.GetHeaderConfigurationSettings(headerConfiguration.Id);

                var patientDataGridSettings = headerConfigurationSettings.PatientDataGridSettings;
                var artifactDataGridSettings = headerConfigurationSettings.ArtifactDataGridSettings;
                
                var removedPatientTranscriptionTag = headerConfiguration.Model.RemovedPatientTranscriptionTag;
                var removedArtifactsTranscriptionTag = headerConfiguration.Model.RemovedArtifactsTranscriptionTag;

                // Unlike the by-name path, which passes null criteria and sets
                // ShowWindowBeforeSearching, this search is given a single Patient Id criterion
                // holding the typed text.
                var idFieldData = new List<QueryParameterFieldData>()
                {
                    new QueryParameterFieldData {
                        Field = new PatientField { Property = PatientFieldProperty.Id }.ToField(),
                        Data = new TextData { Data = patientId },
                    },
                };

                // ShowSingleResult is added only when the pool and user search settings call for
                // it. Otherwise the options hold just the remove-all button.
                var patientSearchOptions = ArtifactSearchOptions.ShowRemoveAllButton;
                if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    patientSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                // The job's current patient Id, if any, is passed as the preselected row.
                var selectedPatient = await SearchForArtifactsAsync(
                    proxyClient,
                    patientSearchOptions,
                    headerConfiguration.Model.PatientSearching,
                    idFieldData,
                    GetArtifactSelections(job, "Patient"),
                    patientDataGridSettings,
                    job, session, cancellationToken);

                // When no match is found, the job's patient artifacts are cleared with
                // RemovedPatientTranscriptionTag and the command ends.
                if (selectedPatient.DidNotFindResult)
                {
                    RemoveArtifacts(
                        job,
                        headerConfiguration.Model.PatientSearching.Target,
                        removedPatientTranscriptionTag);
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                    return;
                }
                else if (selectedPatient.Rows == null)
                {
                    // Rows being null without DidNotFindResult reports the same not-found message
                    // but leaves the job's patient data untouched.
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                    return;
                }

                // The Ids of the chosen patient rows become the preselection for the artifact
                // search below. Select is lazy, so the sequence is read only when that search
                // enumerates it.
                var preselectedArtifactIds = selectedPatient.Rows.Select(i => i.Id);

                var patientApplyOptions = ArtifactApplyOptions.None;

                // ApplyDenormalizedAppointment is added only when the pool and user search
                // settings ask for the first patient visit to be applied along with the patient.
                if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;
                }

                // This asynchronous check depends on the job's document type and is repeated, with
                // the same arguments, for the artifact stage below.
                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(
                    job.DocumentType,
                    CachingSubsystem,
                    DatabaseSubsystem,
                    cancellationToken))
                {
                    patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                // The first applied entity is taken as the patient. An empty result makes First
                // throw, and a non-ClientPatient element makes the cast throw; both end in the
                // SearchPatientsUnableToSearch status.
                var patientEntity = (await ApplyArtifactSearchSelectionsAsync(
                    session,
                    job,
                    headerConfiguration.Model.PatientSearching.Target,
                    cancellationToken,
                    proxyClient,
                    selectedPatient.Rows,
                    patientApplyOptions)).Cast<ClientPatient>().First();

                // Runs after the patient has been applied and before the artifact dialog opens,
                // committing whatever the ID and name boxes hold at that point.
                CommitEditedTextBoxValues(new List<UIElement>() { patientIdTextBox, patientNameTextBox });

                // The artifact step always offers remove-all and go-back buttons and hides the
                // search button. Its criteria are built from the selected patient.
                var appointmentSearchOptions =
                    ArtifactSearchOptions.ShowRemoveAllButton
                    | ArtifactSearchOptions.ShowGoBackButton
                    | ArtifactSearchOptions.HideSearchButton;

                if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    appointmentSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                // Only an Order target gets AllowMultipleSelections. Other targets do not.
                if (headerConfiguration.Model.ArtifactSearching.Target == "Order")
                {
                    appointmentSearchOptions |= ArtifactSearchOptions.AllowMultipleSelections;
                }

                // The criteria use the applied patient's Code, not the text typed into the ID box.
                var selectedAppointment = await SearchForArtifactsAsync(
                    proxyClient,
                    appointmentSearchOptions,
                    headerConfiguration.Model.ArtifactSearching,
                    CreateFieldDataForArtifactSearchByPatient(patientEntity),
                    preselectedArtifactIds,
                    artifactDataGridSettings,
                    job, session, cancellationToken);

                if (selectedAppointment.DidUserGoBack)
                {
                    // Going back restarts the whole patient search with both stages' settings and
                    // removal tags. This method then returns without setting a status itself.
                    await RestartPatientSearchAsync(
                        userSettings.SearchSettings,
                        proxyClient,
                        headerConfiguration.Model.PatientSearching,
                        patientDataGridSettings,
                        headerConfiguration.Model.ArtifactSearching,
                        artifactDataGridSettings,
                        removedPatientTranscriptionTag,
                        removedArtifactsTranscriptionTag,
                        operation,
                        job, session, cancellationToken);
                    return;
                }
                else if (selectedAppointment.DidNotFindResult)
                {
                    // When no artifact matches, the job's artifacts for the configured target are
                    // removed with RemovedArtifactsTranscriptionTag. The patient stays applied, so
                    // the general status, not the operation's, reports the patient as loaded.
                    RemoveArtifacts(
                        job,
                        headerConfiguration.Model.ArtifactSearching.Target,
                        removedArtifactsTranscriptionTag);

                    OperationSubsystem.UpdateStatus(
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);

                    return;
                }
                else if (selectedAppointment.Rows == null)
                {
                    // Rows being null keeps the existing artifacts and reports the patient as
                    // loaded on the operation.
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);
                    return;
                }

                // This stage starts from None. ApplyDenormalizedAppointment is used only for the
                // patient stage.
                var appointmentApplyOptions = ArtifactApplyOptions.None;

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(
                    job.DocumentType,
                    CachingSubsystem,
                    DatabaseSubsystem,
                    cancellationToken))
                {
                    appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                // The returned entities are not read here; applying the rows to the job is the
                // outcome.
                await ApplyArtifactSearchSelectionsAsync(
                    session,
                    job,
                    headerConfiguration.Model.ArtifactSearching.Target,
                    cancellationToken,
                    proxyClient,
                    selectedAppointment.Rows,
                    appointmentApplyOptions);

                // Reached only when both stages applied a selection.
                OperationSubsystem.UpdateOperationStatus(
                    operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
            }
            catch(OperationCanceledException)
            {
                // Cancellation is rethrown without a status, so a cancelled search is not shown as
                // failed.
                throw;
            }
            catch (Exception)
            {
                // Any other failure, including the cast and First errors above, sets
                // SearchPatientsUnableToSearch and rethrows.
                OperationSubsystem.UpdateOperationStatus(
                    operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsUnableToSearch);
                throw;
            }
        }

        /// <summary>
        /// Runs the same two-stage flow as the by-ID search, except the patient step gets no
        /// criteria and sets ShowWindowBeforeSearching and ShowEmptyResults. From there on, the
        /// steps match OnSearchPatientsByIDAsync one for one, so a change to either flow needs
        /// mirroring in the other.
        /// </summary>
        private async Task OnSearchPatientsByNameAsync(
            Session session,
            Job job,
            bool jobIsDone,
            HeaderConfigurationContainer headerConfiguration,
            UIElement patientNameTextBox,
            UIElement patientIdTextBox,
            Operation operation)
        {
            var cancellationToken = GetJobCancellationToken();
            try
            {
                var proxyClient = GetProxy();

                var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
                var headerConfigurationSettings = userSettings.GetHeaderConfigurationSettings(headerConfiguration.Id);

                var patientDataGridSettings = headerConfigurationSettings.PatientDataGridSettings;
                var artifactDataGridSettings = headerConfigurationSettings.ArtifactDataGridSettings;

                var removedPatientTranscriptionTag = headerConfiguration.Model.RemovedPatientTranscriptionTag;
                var removedArtifactsTranscriptionTag = headerConfiguration.Model.RemovedArtifactsTranscriptionTag;

                // These extra flags are the only option difference from the by-ID path.
                // ShowSingleResult is still added below under the same settings check.
                var patientSearchOptions =
                    ArtifactSearchOptions.ShowWindowBeforeSearching
                    | ArtifactSearchOptions.ShowRemoveAllButton
                    | ArtifactSearchOptions.ShowEmptyResults;
                
                if (ArtifactSettingsSelector.ShouldShowSinglePatientArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    patientSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                // Null is passed in place of criteria, so nothing is pre-filled from this code.
                // The job's current patient is still preselected.
                var selectedPatient = await SearchForArtifactsAsync(
                    proxyClient,
                    patientSearchOptions,
                    headerConfiguration.Model.PatientSearching,
                    null,
                    GetArtifactSelections(job, "Patient"),
                    patientDataGridSettings,
                    job, session, cancellationToken);

                if (selectedPatient.DidNotFindResult)
                {
                    RemoveArtifacts(
                        job,
                        headerConfiguration.Model.PatientSearching.Target,
                        removedPatientTranscriptionTag);
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                    return;
                }
                else if (selectedPatient.Rows == null)
                {
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientNotFound);
                    return;
                }

                // The patient rows' Ids are used as the preselection for the artifact search,
                // exactly as in the by-ID path.
                var preselectedArtifactIds = selectedPatient.Rows.Select(i => i.Id);

                var patientApplyOptions = ArtifactApplyOptions.None;

                if (ArtifactSettingsSelector.ShouldApplyFirstPatientVisitArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    patientApplyOptions |= ArtifactApplyOptions.ApplyDenormalizedAppointment;
                }

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(
                    job.DocumentType,
                    CachingSubsystem,
                    DatabaseSubsystem,
                    cancellationToken))
                {
                    patientApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                var patientEntity = (await ApplyArtifactSearchSelectionsAsync(
                    session,
                    job,
                    headerConfiguration.Model.PatientSearching.Target,
                    cancellationToken,
                    proxyClient,
                    selectedPatient.Rows,
                    patientApplyOptions)).Cast<ClientPatient>().First();

                // Same commit step as the by-ID path, with the same two boxes in the list.
                CommitEditedTextBoxValues(new List<UIElement>() { patientIdTextBox, patientNameTextBox });

                var appointmentSearchOptions =
                    ArtifactSearchOptions.ShowRemoveAllButton
                    | ArtifactSearchOptions.ShowGoBackButton
                    | ArtifactSearchOptions.HideSearchButton;

                if (ArtifactSettingsSelector.ShouldShowSinglePatientRelatedArtifact(job.PoolSettings, userSettings.SearchSettings))
                {
                    appointmentSearchOptions |= ArtifactSearchOptions.ShowSingleResult;
                }

                if (headerConfiguration.Model.ArtifactSearching.Target == "Order")
                {
                    appointmentSearchOptions |= ArtifactSearchOptions.AllowMultipleSelections;
                }

                // The artifact criteria come from the applied patient's Code, regardless of what
                // was typed in the name box.
                var selectedAppointment = await SearchForArtifactsAsync(
                    proxyClient,
                    appointmentSearchOptions,
                    headerConfiguration.Model.ArtifactSearching,
                    CreateFieldDataForArtifactSearchByPatient(patientEntity),
                    preselectedArtifactIds,
                    artifactDataGridSettings,
                    job, session, cancellationToken);

                if (selectedAppointment.DidUserGoBack)
                {
                    // Going back restarts the patient search; the restart handles its own status.
                    await RestartPatientSearchAsync(
                        userSettings.SearchSettings,
                        proxyClient,
                        headerConfiguration.Model.PatientSearching,
                        patientDataGridSettings,
                        headerConfiguration.Model.ArtifactSearching,
                        artifactDataGridSettings,
                        removedPatientTranscriptionTag,
                        removedArtifactsTranscriptionTag,
                        operation,
                        job, session, cancellationToken);
                    return;
                }
                else if (selectedAppointment.DidNotFindResult)
                {
                    // The patient stays applied. Only the target's artifacts are removed, and a
                    // general status reports the patient as loaded.
                    RemoveArtifacts(
                        job,
                        headerConfiguration.Model.ArtifactSearching.Target,
                        removedArtifactsTranscriptionTag);

                    OperationSubsystem.UpdateStatus(
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);

                    return;
                }
                else if (selectedAppointment.Rows == null)
                {
                    OperationSubsystem.UpdateOperationStatus(
                        operation,
                        LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsPatientLoaded);
                    return;
                }

                var appointmentApplyOptions = ArtifactApplyOptions.None;

                if (await ArtifactSettingsSelector.ShouldApplyAllArtifactFieldsAsync(
                    job.DocumentType,
                    CachingSubsystem,
                    DatabaseSubsystem,
                    cancellationToken))
                {
                    appointmentApplyOptions |= ArtifactApplyOptions.UpdateAllArtifactFieldsOnApply;
                }

                await ApplyArtifactSearchSelectionsAsync(
                    session,
                    job,
                    headerConfiguration.Model.ArtifactSearching.Target,
                    cancellationToken,
                    proxyClient,
                    selectedAppointment.Rows,
                    appointmentApplyOptions);

                OperationSubsystem.UpdateOperationStatus(
                    operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchAppointmentsAppointmentLoaded);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                OperationSubsystem.UpdateOperationStatus(
                    operation,
                    LocalizationSubsystem.Current.MainWindow.CommandBindings.SearchPatientsUnableToSearch);
                throw;
            }
        }

        /// <summary>
        /// Builds the artifact search criteria: a single Patient Id field whose text is the
        /// patient's Code. A null patient throws NullReferenceException here.
        /// </summary>
        private static List<QueryParameterFieldData> CreateFieldDataForArtifactSearchByPatient(
            ClientPatient patientEntity)
        {
            var fieldData = new List<QueryParameterFieldData>
            {
                new QueryParameterFieldData {
                    Field = new PatientField { Property = PatientFieldProperty.Id }.ToField(),
                    Data = new TextData { Data = patientEntity.Code },
                },
            };
            return fieldData;
        }

        /// <summary>
        /// Returns the Ids of what the job already holds for the given artifact type, which the
        /// searches pass as preselected rows. A job with two orders yields a two-element list for
        /// "Order", and a job without a patient yields an empty sequence for "Patient". Unknown
        /// type names also give an empty sequence, so the result is never null.
        /// </summary>
        private static IEnumerable<Uri> GetArtifactSelections(
            Job job,
            string artifactType)
        {
            switch (artifactType)
            {
                case "Patient":
                    return (job.Patient != null) ? new List<Uri>(1) { job.Patient.Id } : Enumerable.Empty<Uri>();
                case "PatientVisit":
                    return (job.PatientVisit != null) ? new List<Uri>(1) { job.PatientVisit.Id } : Enumerable.Empty<Uri>();
                case "Order":
                    // A null PatientOrders collection falls back to an empty sequence. ToList
                    // materializes the Ids at the time of the call.
                    return job.PatientOrders?.Select(i => i.Id).ToList() ?? Enumerable.Empty<Uri>();
                default:
                    return Enumerable.Empty<Uri>();
            }
        }
    }
}
