/*
 * Keeps the main window's list panels sized to whichever one has focus, updates a job's location,
 * and creates new transcription jobs. It also runs a server round trip that fetches a
 * transcription's MT counts, and shows MT notes and saves what the user chose about them. The
 * resize methods write panel widths into MainWindowViewModel.WindowConfiguration and change
 * nothing unless the ResizeListPanelsOnFocus user setting is true. The notes code shares the
 * mtNotesWindow field, so at most one notes window is open at a time. Each note window's Hide
 * choice and last update time are written back to user settings by template id.
 */
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using Solridex.InScribe.Controls;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Windows.MTNotes;

namespace Solridex.InScribe.Windows.Main;

public partial class MainWindow
{
    private async Task MaximizeCommentTagsPanel(CommentTagsControl control)
    {
        // The Start event is paired with a Stop event in the finally block, so the trace stays
        // balanced even when a step throws.
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "MaximizeCommentTagsPanel");
        try
        {
            var session = this.SessionSubsystem.GetCurrentSession();
            // A null ResizeListPanelsOnFocus setting counts as false, so panels are resized only
            // when the user has turned this on.
            if (this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus.GetValueOrDefault())
            {
                MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = MAXIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                // Loaded priority runs after WPF has laid out the widths set above. The tags panel
                // is then pinned to the width commentTagsControl actually took, and the maximized
                // size moves to the comments panel.
                await Dispatcher.InvokeAsync(() =>
                {
                    MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = commentTagsControl.ActualWidth;
                    MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MAXIMIZED_LISTPANEL_SIZE;
                }, DispatcherPriority.Loaded);
            }
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    private async Task MaximizeAuthorizersPanelAsync(AdditionalAuthenticatorsControl control)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "MaximizeAuthorizersPanel");
        try
        {
            var session = this.SessionSubsystem.GetCurrentSession();
            // Same two-stage resize as the comment tags panel: the authorizers panel is maximized
            // first, so layout can measure it.
            if (this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus.GetValueOrDefault())
            {
                MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = MAXIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                await Dispatcher.InvokeAsync(() =>
                {
                    // This reads the rendered width of additionalAuthenticatorsControl after
                    // layout and keeps it as a fixed width. The comments panel then takes the
                    // maximized size.
                    MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = additionalAuthenticatorsControl.ActualWidth;
                    MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MAXIMIZED_LISTPANEL_SIZE;
                }, DispatcherPriority.Loaded);
            }
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// This runs synchronously and returns an already-completed task, so it matches the async
    /// signatures of the other resize handlers.
    /// </summary>
    private Task MaximizeCommentsPanelAsync(CommentsControl control)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "MaximizeCommentsPanel");
        try
        {
            var session = this.SessionSubsystem.GetCurrentSession();
            if (this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus.GetValueOrDefault())
            {
                MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                // Only the comments panel is set to the maximized size, and no second layout pass
                // is needed because no measured width is read back.
                MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MAXIMIZED_LISTPANEL_SIZE;
            }

            return Task.FromResult(0);
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Gives the same widths as MaximizeCommentsPanelAsync: all list panels minimized except the
    /// comments panel, which is maximized.
    /// </summary>
    private Task MaximizeDiscreteDataPanel(DiscreteDataControl control)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "MaximizeDiscreteDataPanel");
        try
        {
            var session = this.SessionSubsystem.GetCurrentSession();
            if (this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus.GetValueOrDefault())
            {
                MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
                MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MAXIMIZED_LISTPANEL_SIZE;
            }

            return Task.FromResult(0);
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Builds the record that describes a location change for a job. The old location comes from
    /// the caller, and the new one is job.Location as it stands at the time of the call.
    /// </summary>
    private LocationChangeInformation CreateLocationChangeInformation(Job job, Uri oldLocation)
    {
        // The content format is reported as unchanged: old and new are both the job's current
        // TranscriptionContentType, and ShouldUpdateContentFormat is false.
        var locationChangeInformation = new LocationChangeInformation
        {
            OldLocation = oldLocation,
            NewLocation = job.Location,
            OldContentFormat = job.TranscriptionContentType,
            NewContentFormat = job.TranscriptionContentType,
            ShouldUpdateContentFormat = false
        };
        // A required location is looked up only when the job has a document type and the client's
        // per-document-type locations can be read. Otherwise RequiredLocationForDocumentType is
        // left unset.
        if (job.DocumentType != null
            && DatabaseSubsystem.TryGetClientDocumentTypeLocationsForClient(job.Client!, out var locations))
        {
            // When several entries match the document type, the first one wins.
            var location = locations.FirstOrDefault(i => i.DocumentType == job.DocumentType);
            if (location != null)
            {
                locationChangeInformation.RequiredLocationForDocumentType = location.Location;
            }
        }

        return locationChangeInformation;
    }

    /// <summary>
    /// Keeps the job model and its row in AvailableJobs in step. The view model row is rebuilt from
    /// the subsystems rather than patched field by field.
    /// </summary>
    private void ApplyLocationToJob(Uri location, Job job)
    {
        // apply the changes to the model
        job.Location = location;

        // and to the view model
        var viewModelJob = this.MainWindowViewModel.AvailableJobs.Where(i => i.LocalId == job.LocalId)
            .FirstOrDefault();
        // A job not in AvailableJobs still gets its new location on the model, but no view model
        // is refreshed.
        if (viewModelJob != null)
        {
            ViewModelFactory.RefreshAvailableJobViewModel(viewModelJob, this.JobSubsystem, this.DatabaseSubsystem,
                this.TransferSubsystem, this.TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);
        }
    }

    /// <summary>
    /// Asks the server for a transcription preview of the job, reads its counts, deletes the
    /// preview, and then shows either the character count or the line count dialog.
    /// </summary>
    private async Task GetMTCountsAsync(Job currentJob, bool forceShow, Session session, CancellationToken cancellationToken)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "GetMTCountsAsync");
        try
        {
            var proxy = this.GetProxy();
            var userSettings = this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            // Both the company user and that user's settings must exist locally, since the preview
            // URL and the ShowFinalCounts flag come from them. If either is missing, the method
            // throws.
            if (!this.DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser)
                || !this.DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUser.Id, out var companyUserSettings))
            {
                throw new InvalidOperationException("Unable to access company user from local database");
            }

            var previewURL = companyUser.TranscriptionPreviewsURL;
            var transcriptionPreview = await this.RefreshTranscriptionPreviewAsync(previewURL, currentJob, proxy, session, cancellationToken);
            // A null preview ends the method quietly after a trace entry, with no dialog and no
            // exception.
            if (transcriptionPreview is null)
            {
                this.traceSource.TraceEvent(TraceEventType.Information, 0, "Transcription preview is null");
                return;
            }

            var countsURL = transcriptionPreview.TranscriptionPreviewCountsURL;
            var transcriptionCounts = await proxy.GetTranscriptionPreviewCountsAsync(countsURL, session.Token, cancellationToken);
            // The preview is deleted before the counts are checked, so it is removed even when the
            // server returns no counts. If fetching the counts throws, the delete is not reached.
            await proxy.DeleteTranscriptionPreviewAsync(transcriptionPreview.TranscriptionPreviewURL, session.Token, cancellationToken);

            if (transcriptionCounts is null)
            {
                throw new InvalidOperationException("Server did not return count data.");
            }

            var transcriptionCountsViewModel = ViewModelFactory.CreateTranscriptionCountsViewModel
                (transcriptionCounts, currentJob.AutoTextCharacters, currentJob.TemplateQTVisibleCharacters, currentJob.TemplateQTNonVisibleCharacters);
            // AlwaysShow starts from the user setting, where null counts as true. The dialog can
            // change it, and the caller stores the new value afterwards.
            var mtCountsViewModel = new MTCountsViewModel
            {
                TranscriptionCounts = transcriptionCountsViewModel,
                AlwaysShow = userSettings.ShowCharacterCountOnComplete.GetValueOrDefault(true)
            };
            // Final character counts are used only when the company allows them and the job is
            // done. Every other case falls through to the line count dialog.
            if (companyUserSettings.ShowFinalCounts && currentJob.IsDone)
            {
                this.MainWindowViewModel.TranscriptionCounts = transcriptionCountsViewModel;
                // forceShow opens the dialog even when the user has turned automatic display off.
                if (userSettings.ShowCharacterCountOnComplete.GetValueOrDefault(true) || forceShow)
                {
                    await this.AskForMTCharacterCountAsync(mtCountsViewModel, cancellationToken);
                    // The user's choice in the dialog becomes the new ShowCharacterCountOnComplete
                    // value and is handed to UpdateInScribeUserSettings.
                    userSettings.ShowCharacterCountOnComplete = mtCountsViewModel.AlwaysShow;
                    this.SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
                }
            }
            else
            {
                await this.AskForMTLineCountAsync(mtCountsViewModel, cancellationToken);
            }
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Shows the MT notes for a template, either in the open notes window or in a new window. It
    /// respects the stored Hide choice unless something forces the notes to show.
    /// </summary>
    private async Task ShowMTNotesAsync(MTNotesEntry mtNotesEntry, bool overrideHidden, bool modal, CancellationToken cancellationToken)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "ShowMTNotesAsync");
        try
        {
            var templateId = mtNotesEntry.TemplateId;
            var canDismiss = mtNotesEntry.CanDismiss;
            // A missing update time becomes DateTimeOffset.MinValue, which is never later than any
            // stored LastUpdate.
            var lastMTNotesUpdate = mtNotesEntry.LastMTNotesUpdate.GetValueOrDefault(DateTimeOffset.MinValue);
            var mtNotes = mtNotesEntry.MTNotes;
            var noteSettings = this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults().MTNotesSettings
                .FirstOrDefault(i => i.Id == templateId);
            // A template with no stored settings gets a temporary default (not hidden, MinValue
            // update) that is not added to user settings here. Saving it is left to
            // UpdateMTNoteSettingAsync.
            if (noteSettings == null)
            {
                noteSettings = new MTNoteSettings
                {
                    Id = templateId,
                    LastUpdate = DateTimeOffset.MinValue,
                    IsHidden = false
                };
            }

            // Notes stay suppressed only when every condition fails: no override, hidden,
            // dismissable, no window open, and no newer update. For example, notes hidden with a
            // stored update on day 1 show again once the notes report an update on day 2.
            if (overrideHidden
                || !noteSettings.IsHidden.GetValueOrDefault()
                || !canDismiss.GetValueOrDefault()
                || this.mtNotesWindow != null
                || noteSettings.LastUpdate.GetValueOrDefault(DateTimeOffset.MinValue).LocalDateTime < lastMTNotesUpdate)
            {
                var mtNotesViewModel = new Windows.MTNotes.MTNotesViewModel
                {
                    Notes = mtNotes,
                    CanDismiss = canDismiss,
                    IsHidden = noteSettings.IsHidden.GetValueOrDefault(),
                    TemplateId = templateId,
                    LastMTNotesUpdate = lastMTNotesUpdate
                };

                // if the window already exists, just update the contents
                if (this.mtNotesWindow != null)
                {
                    // The settings of the note being replaced are saved first, so its Hide choice
                    // is not lost when the view model is swapped.
                    await this.UpdateMTNoteSettingAsync(this.mtNotesWindow.MTNotesViewModel);
                    this.mtNotesWindow.MTNotesViewModel = mtNotesViewModel;
                    // Restoring the window state brings back a minimized window before it is shown
                    // and activated.
                    this.mtNotesWindow.WindowState = WindowState.Normal;
                    this.mtNotesWindow.Show();
                    this.mtNotesWindow.Activate();
                    return;
                }

                // The new window is owned by this window, centred on it, and uses its language.
                var window = new MTNotesWindow
                {
                    MTNotesViewModel = mtNotesViewModel,
                    Owner = this,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Language = this.Language
                };
                // The open window is held until it closes, and then its Hide choice is stored.
                this.mtNotesWindow = window;
                // Clearing the field before saving lets a later call open a fresh window even
                // while the save is still running.
                window.Closed += async (s, e) => { this.mtNotesWindow = null; await this.UpdateMTNoteSettingAsync(window.MTNotesViewModel); };

                // In modal mode the caller waits until the window closes. Otherwise the dialog is
                // queued on the dispatcher and not awaited, so this method returns at once.
                if (modal)
                {
                    await window.ShowDialogAsync();
                }
                else
                {
                    Dispatcher.InvokeAsync(async () => await window.ShowDialogAsync());
                }
            }
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Stores one notes window's Hide choice and last update time under its template id, then
    /// persists the settings.
    /// </summary>
    private async Task UpdateMTNoteSettingAsync(MTNotesViewModel mtNotesViewModel)
    {
        var templateId = mtNotesViewModel.TemplateId;
        var lastUpdate = mtNotesViewModel.LastMTNotesUpdate;
        // A null IsHidden is saved as not hidden.
        var hidden = mtNotesViewModel.IsHidden.GetValueOrDefault();
        var userSettings = this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
        var mtNotesSettings = userSettings.MTNotesSettings;
        var mtNoteSettings = mtNotesSettings.FirstOrDefault(i => i.Id == templateId);
        // The first save for a template adds a new entry to the settings list, so each template id
        // ends up with one stored entry.
        if (mtNoteSettings == null)
        {
            mtNoteSettings = new MTNoteSettings
            {
                Id = templateId
            };
            mtNotesSettings.Add(mtNoteSettings);
        }

        mtNoteSettings.IsHidden = hidden;
        mtNoteSettings.LastUpdate = lastUpdate;
        // The modified settings are handed back to the settings subsystem before SaveAsync writes
        // them out.
        this.SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
        await this.SettingsSubsystem.SaveAsync();
    }

    /// <summary>
    /// Creates numberOfReports new jobs that share the same client, author, document type,
    /// location, header configuration, pool defaults, associates and signatures. Each job is
    /// registered with the job subsystem, and the created jobs are returned in order.
    /// </summary>
    private async Task<List<Job>> CreateNewTranscriptionsAsync(Uri clientId, Uri? authorId, Uri documentTypeId,
        Uri? locationId, int priority, Uri clientURL, Subsystems.Database.Entities.HeaderConfigurationContainer? configurationContainerEntity,
        ClientPoolSettings? poolDefaults, IEnumerable<ClientAssociate>? associates,
        IEnumerable<ClientUser>? signatures, int numberOfReports, Session session,
        CancellationToken cancellationToken)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "CreateNewTranscriptionsAsync");
        try
        {
            // Every pool flag stays null when poolDefaults is null, so new jobs then carry no pool
            // overrides of their own.
            bool? qaIsOptional = null;
            int? qaPercent = null;
            bool? canCorrect = null;
            bool? canChooseQALevel = null;
            bool? canDeliverToClient = null;
            bool? canViewPrior = null;
            bool? canPrint = null;
            bool? markPriorAsQT = null;
            bool? canInvalidate = null;
            Uri? defaultWorkflowOverride = null;
            bool? alwaysLoadFirstPatientVisitArtifact = null;
            bool? alwaysShowSinglePatientArtifactFromAuthorListing = null;
            bool? alwaysShowSinglePatientRelatedArtifact = null;
            bool? alwaysSearchForPatientRelatedArtifactsOnLoad = null;
            bool? alwaysShowSinglePatientArtifact = null;
            if (poolDefaults != null)
            {
                qaIsOptional = poolDefaults.QAIsOptional;
                qaPercent = poolDefaults.QAPercent;
                canCorrect = poolDefaults.CanCorrect;
                canChooseQALevel = poolDefaults.CanChooseQALevel;
                canDeliverToClient = poolDefaults.CanDeliverToClient;
                canViewPrior = poolDefaults.CanViewPrior;
                canPrint = poolDefaults.CanPrint;
                markPriorAsQT = poolDefaults.MarkPriorAsQT;
                canInvalidate = poolDefaults.CanInvalidate;
                defaultWorkflowOverride = poolDefaults.DefaultWorkflowOverride;
                alwaysLoadFirstPatientVisitArtifact = poolDefaults.AlwaysLoadFirstPatientVisitArtifact;
                alwaysShowSinglePatientArtifactFromAuthorListing = poolDefaults.AlwaysShowSinglePatientArtifactFromAuthorListing;
                alwaysShowSinglePatientRelatedArtifact = poolDefaults.AlwaysShowSinglePatientRelatedArtifact;
                alwaysSearchForPatientRelatedArtifactsOnLoad = poolDefaults.AlwaysSearchForPatientRelatedArtifactsOnLoad;
                alwaysShowSinglePatientArtifact = poolDefaults.AlwaysShowSinglePatientArtifact;
            }

            // With no header configuration container, both the header id and its URL stay null on
            // every job.
            Uri? headerConfigurationId = null;
            Uri? headerConfigurationURL = null;
            if (configurationContainerEntity != null)
            {
                headerConfigurationId = configurationContainerEntity.Id;
                headerConfigurationURL = configurationContainerEntity.ConfigurationURL;
            }

            // create the requested number
            var createdJobs = new List<Job>();
            // A count of zero or less skips the loop and returns an empty list.
            for (var i = 0; i < numberOfReports; ++i)
            {
                // Each job gets its own PoolSettings object and its own associate and
                // authenticator lists, because they are built inside the loop. DateDictated is
                // taken separately for each job.
                var job = new Job
                {
                    TranscriptionContentType = null,
                    DictationMediaType = null,
                    CorrectionDictationMediaType = null,
                    Client = clientId,
                    ClientURL = clientURL,
                    Author = authorId,
                    DocumentType = documentTypeId,
                    Location = locationId,
                    HeaderConfiguration = headerConfigurationId,
                    HeaderConfigurationURL = headerConfigurationURL,
                    DateDictated = DateTime.Now,
                    Priority = priority,
                    AutoTextCharacters = 0,
                    TemplateQTVisibleCharacters = 0,
                    TemplateQTNonVisibleCharacters = 0,
                    PoolSettings = new Subsystems.Job.PoolSettings
                    {
                        QAIsOptional = qaIsOptional,
                        QAPercent = qaPercent,
                        CanCorrect = canCorrect,
                        CanChooseQALevel = canChooseQALevel,
                        CanDeliverToClient = canDeliverToClient,
                        CanViewPrior = canViewPrior,
                        CanPrint = canPrint,
                        MarkPriorAsQT = markPriorAsQT,
                        CanInvalidate = canInvalidate,
                        DefaultWorkflowOverride = defaultWorkflowOverride,
                        AlwaysLoadFirstPatientVisitArtifact = alwaysLoadFirstPatientVisitArtifact,
                        AlwaysShowSinglePatientArtifactFromAuthorListing = alwaysShowSinglePatientArtifactFromAuthorListing,
                        AlwaysShowSinglePatientRelatedArtifact = alwaysShowSinglePatientRelatedArtifact,
                        AlwaysSearchForPatientRelatedArtifactsOnLoad = alwaysSearchForPatientRelatedArtifactsOnLoad,
                        AlwaysShowSinglePatientArtifact = alwaysShowSinglePatientArtifact
                    },
                    IsModified = true,
                    Associates = associates?.Select(i => ModelFactory.CreateAssociate(i, AssociateCreationType.ClinicianAttached))
                        .ToList(),
                    Authenticators = signatures?.Select(i => ModelFactory.CreateAuthenticator(i)).ToList()
                };
                // The first associate is marked primary, so a job with associates always has one
                // primary associate.
                if (job.Associates?.Count > 0)
                {
                    job.Associates.FirstOrDefault()!.IsPrimary = true;
                }

                // Jobs are added one at a time. If a later add or save throws, the jobs already
                // added stay in the job subsystem, and the list is not returned.
                await this.JobSubsystem.AddJobAsync(job, cancellationToken);
                // Only jobs that CanKeepJobLocal allows are also saved to local storage for the
                // session.
                if (CanKeepJobLocal(job))
                {
                    await this.StorageSubsystem.SaveJobForSessionAsync(job, session);
                }

                createdJobs.Add(job);
            }

            return createdJobs;
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
}
