/*
 * Main-window handlers for the job subsystem's lifecycle notifications: activating, deactivating,
 * completing, completed, uncompleted, adding, removing and failed activation. Activation fills the
 * window's containers with the job and resolves a content type and document template. It then
 * loads the editor from the job's stored document, from the template, or as a blank document that
 * is written back into the job. After that it resolves a header configuration and refreshes
 * demographics, comment tags and QA ratings. Completion validates the job, may spellcheck and
 * check time codes, and may show QA and workflow-override dialogs before it sets the job's
 * workflow override. Adding and removing keep the available-jobs list in step, and both
 * deactivation and failed activation end by clearing the current job.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Solridex.Core;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Dictionary;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using HeaderConfigurationContainer = Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationContainer;
using Solridex.InScribe.Windows.TimeCodeValidation;
using Solridex.InScribe.Windows.WorkflowOverride;

namespace Solridex.InScribe.Windows.Main;

public partial class MainWindow
{
    /// <summary>
    /// Loads a job into the window. Any exception is traced, reported in the status as "Unable to
    /// load Job." and rethrown. A missing header configuration ends the load in the same way.
    /// </summary>
    async Task IJobSubsystemSink.ActivatingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
    {
        // Covers the whole activation. Its timing is recorded only at the end of the try block, so
        // a failed activation records no "Completed" timing.
        var activatingJobTimer = new Solridex.InScribe.Subsystems.Analytics.Timer();
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "ActivatingJobAsync");
        try
        {
            OperationSubsystem operationSubsystem = this.OperationSubsystem;
            var currentOperation = operationSubsystem.CurrentOperation;
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "Setting Current Job");
            // Set before anything else, because the STT draft steps further down read the job back
            // through MainWindowViewModel.CurrentJob.
            this.MainWindowViewModel.CurrentJob = job;
            this.__jobContainer.Fill(job);
            this.__ccControlContainer.Fill(this.trancriptionCCsControl);
            this.__additionalAuthenticatorsControlContainer.Fill(this.additionalAuthenticatorsControl);
            this.__commentTagsControlContainer.Fill(this.commentTagsControl);
            this.__commentsControlContainer.Fill(this.commentsControl);
            this.__discreteDataControlContainer.Fill(this.discreteDataControl);
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "Done Setting Current Job");
            SessionSubsystem sessionSubsystem1 = this.SessionSubsystem;
            Session session = sessionSubsystem1.GetCurrentSession();
            IProxy proxy = this.GetProxy();
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "Editor Loading");
            ScrollAvailableJobIntoView(job);
            
            // A job without a content type gets the user's preferred one, looked up by client,
            // author, document type and client URL. The type is stored on the job so that
            // GetEditorContentType below has a value to convert.
            if (job.TranscriptionContentType == null)
            {
                Uri userPreferredContentType = await GetClientUserPreferredContentTypeAsync(job.Client, job.Author, job.DocumentType, job.ClientURL, proxy, session, cancellationToken);
                job.TranscriptionContentType = userPreferredContentType;
            }
            
            var contentFormat = job.TranscriptionContentType.GetEditorContentType();
            
            var getDocumentTemplateTimer = new Solridex.InScribe.Subsystems.Analytics.Timer();
            
            // Looked up by client, author, document type, location and content type. A null
            // template means no CDA options, no MT notes and no template content, so a job without
            // a document then starts blank.
            ClientUserDocumentTemplate documentTemplate = await GetClientUserDocumentTemplateAsync(job.Client, job.Author, job.DocumentType, job.Location, job.TranscriptionContentType, proxy, session, cancellationToken);
            if (documentTemplate != null)
            {
                // CDA options are fetched only when the template names an options URL and the
                // editor format is CDA. A null options container leaves the editor's CDA options
                // as they were.
                if (documentTemplate.CDAOptionsURL != null && contentFormat == ContentFormat.CDA)
                {
                    CDAOptionsContainer cdaOptionsContainer = await proxy.GetCDAOptions(documentTemplate.CDAOptionsURL, session.Token, cancellationToken);
                    if (cdaOptionsContainer != null)
                    {
                        Solridex.Editor.Common.CDA.CDAOptions cdaOptions = cdaOptionsContainer.Content.CreateCDAOptions();
                        editorControl.SetCdaOptions(cdaOptions);
                    }
                }
                // The job's MT notes entry is replaced only when the template carries non-blank
                // notes.
                if (!string.IsNullOrWhiteSpace(documentTemplate.MTNotes))
                    job.MTNotesEntry = documentTemplate.CreateMTNotesEntry();
            }
            AnalyticsSubsystem.TrackAggregateTiming(getDocumentTemplateTimer, "Main window", "IJobSubsystemSink.ActivatingJob", "Loaded document template");
            
            // Created with byte-order-mark emission enabled and passed to every load and save of
            // the main editor here. The STT draft below uses Encoding.UTF8 instead.
            var utf8Encoding = new UTF8Encoding(true);
            // A job that already holds a document has it written to memory and loaded into the
            // editor, so the template content is ignored for that job.
            if (job.HasDocument)
            {
                this.traceSource.TraceEvent(TraceEventType.Information, 0, "Loading Transcription Content: {0}", job.LocalId);
                using (var memoryStream = new MemoryStream())
                {
                    await job.SaveDocumentAsync(memoryStream);
                    // Rewinds so the editor reads from the first byte rather than from wherever
                    // the write left the position.
                    memoryStream.Seek(0L, SeekOrigin.Begin);
                    this.traceSource.TraceEvent(TraceEventType.Information, 0, "Transcription Content Length: {0}, {1}", job.LocalId, memoryStream.Length);
					
                    var loadDocumentTimer = new Solridex.InScribe.Subsystems.Analytics.Timer();
                    await this.editorControl.LoadDocumentAsync(memoryStream, contentFormat, utf8Encoding);
                    this.editorControl.Focus();
                    AnalyticsSubsystem.TrackAggregateTiming(loadDocumentTimer, "Editor", "LoadDocumentAsync", "Load document on job activation");
                }
            }
            else
            {
                StringMediaContent stringMediaContent;
                // With no stored document, template content is fetched only when the template has
                // an edit-media URL. Otherwise the content is treated as absent.
                if (documentTemplate != null && documentTemplate.EditMediaURL != null)
                {
                    Uri editMediaURL = documentTemplate.EditMediaURL;
                    var token = session.Token;
                    var cancellationToken1 = cancellationToken;
                    stringMediaContent = await proxy.GetDocumentTemplateContentAsync(editMediaURL, token, cancellationToken1);
                }
                else
                    stringMediaContent = null;
                StringMediaContent stringMediaContent1 = stringMediaContent;
                // Null content and an empty content string both lead to a new blank document in
                // the resolved content format.
                if (stringMediaContent1 == null || string.IsNullOrEmpty(stringMediaContent1.ContentString))
                {
                    this.traceSource.TraceEvent(TraceEventType.Information, 0, "Creating New Document: {0}", job.LocalId);
                    await this.editorControl.CreateNewDocumentAsync(contentFormat);
                    this.editorControl.Focus();
                }
                else
                {
                    this.traceSource.TraceEvent(TraceEventType.Information, 0, "Loading Document Template: {0}", job.LocalId);
                    byte[] bytes = utf8Encoding.GetBytes(stringMediaContent1.ContentString);
                    using (var memoryStream = new MemoryStream(bytes))
                    {
                        var loadDocumentTimer = new Solridex.InScribe.Subsystems.Analytics.Timer();
                        
                        await this.editorControl.LoadDocumentAsync(memoryStream, contentFormat, utf8Encoding);
                        this.editorControl.Focus();
                        AnalyticsSubsystem.TrackAggregateTiming(loadDocumentTimer, "Editor", "LoadDocumentAsync", "Load document for new transcription with document template");
                    }
                }
                // Whichever way the editor was filled, its content is saved back into the job, so
                // the job carries the same starting content as the editor.
                using (var memoryStream = new MemoryStream())
                {
                    await this.editorControl.SaveDocumentAsync(memoryStream, utf8Encoding);
                    memoryStream.Seek(0L, SeekOrigin.Begin);
                    await job.LoadDocumentAsync(memoryStream);
                }
            }
            // The STT draft goes into its own editor as RTF, and only when the current job's draft
            // has non-null content.
            if (MainWindowViewModel.CurrentJob?.STTDraft?.Content != null)
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(MainWindowViewModel.CurrentJob?.STTDraft.Content);
                using (var memoryStream = new MemoryStream(byteArray))
                {
                    memoryStream.Seek(0L, SeekOrigin.Begin);
                    this.traceSource.TraceEvent(TraceEventType.Information, 0, "STT DRAFT Content Length: {0}, {1}", job.LocalId, memoryStream.Length);
                    
                    await this.STTDraftEditor.LoadDocumentAsync(memoryStream, ContentFormat.RTF, System.Text.Encoding.UTF8);
                }
            }
            this.ResetHighlightingTermsForCurrentJob();
            // Copied from the editor only after the document has been loaded or created.
            this.MainWindowViewModel.IsASR = this.editorControl.IsASR;
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "Editor Loaded");
            this.MainWindowViewModel.IsCorrectionPlayback = false;
            LoadAdditionalAuthenticators(job);
            LoadAssociates(job);
            LoadDiscreteDataFields(job);
            LoadQAFeedbackRatings(job);

            // Uses the same non-null content check as the draft load above. A draft without
            // content is cleared from the current job and its tab is hidden.
            if (job.STTDraft != null && job.STTDraft.Content != null)
            {
                this.MainWindowViewModel.ShowSTTDraftsTab = true;
                this.MainWindowViewModel.CurrentJob.STTDraft = job.STTDraft;
            }
            else
            {
                this.MainWindowViewModel.ShowSTTDraftsTab = false;
                this.MainWindowViewModel.CurrentJob.STTDraft = null;
                
            }

            // A job that already carries both a header configuration id and URL gets it from the
            // caching subsystem, and that case counts as preselected in the tracked ratio.
            // Otherwise a configuration is searched for by client, author, document type and
            // location.
            var headerConfigUri = job.HeaderConfiguration;
            var headerConfigUrl = job.HeaderConfigurationURL;
            bool hasAttachedHeaderConfiguration = false;
            HeaderConfigurationContainer headerConfigurationContainer;
            if (headerConfigUri != null && headerConfigUrl != null)
            {
                hasAttachedHeaderConfiguration = true;
                headerConfigurationContainer = await CachingSubsystem.GetHeaderConfigurationContainerAsync(headerConfigUri, headerConfigUrl, cancellationToken);
            }
            else
            {
                headerConfigurationContainer = await this.FindHeaderConfigurationAsync(job.Client, job.Author, job.DocumentType, job.Location, proxy, session, cancellationToken);
            }
            AnalyticsSubsystem.TrackAggregateRatio(hasAttachedHeaderConfiguration, "Main window", "Header configuration preselected %", "MainWindow activating job header configuration preselected %");
            // With no configuration the container is emptied and activation fails through the
            // catch block below.
            if (headerConfigurationContainer == null)
            {
                this.__headerConfigurationContainer.Empty();
                throw new InvalidOperationException("Header Configuration not found.");
            }
            this.__headerConfigurationContainer.Fill(headerConfigurationContainer);
            // The resolved id and URL are written back onto the job. A later activation of this
            // job then has both values and takes the cached, preselected path, as long as the
            // configuration URL is not null.
            job.HeaderConfiguration = headerConfigurationContainer.Id;
            job.HeaderConfigurationURL = headerConfigurationContainer.ConfigurationURL;
            
            // The header controls and orders are built from the configuration before the
            // demographics refresh starts.
            BuildHeaderConfigurationControls(headerConfigurationContainer, this.MainWindowViewModel.Labels, this.MainWindowViewModel.LocalizedStrings);
            BuildOrders(headerConfigurationContainer);
            
            // Started without awaiting, so it runs while the QA program is stored and the editing
            // flags are set. It is awaited further down.
            Task refreshDemographicsListsTask = this.RefreshDemographicsListsAsync(job, cancellationToken);
            Task refreshRatingsTreeTask = null;
            // A ratings tree is built only when the job has QA rating settings with a program.
            // Otherwise the task stays null and is skipped when awaiting.
            if (job.QARatingSettings != null && job.QARatingSettings.Program != null)
            {
                // The job's QA program, with its categories and ratings, goes in the database first, where the tree is built from.
                await GetDocumentTypeProgramAsync(session, await CachingSubsystem.GetClientAsync(job.Client, job.ClientURL, cancellationToken), job.DocumentType, cancellationToken);
                refreshRatingsTreeTask = RefreshRatingsTreeAsync(job.QARatingSettings.Program, cancellationToken);
            }
            // A locked job that is not done keeps editing enabled in the view model, but its
            // editor is read-only.
            this.MainWindowViewModel.IsEditingEnabled = !job.IsDone;
            this.editorControl.IsReadOnly = job.IsLocked || job.IsDone;
            CompanyClientRelationship ccr;
            // Copying prior transcription as QT is enabled only when a company-client relationship
            // exists and its flag is true. A null flag counts as false.
            if (this.DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client, out ccr))
            {
                this.MainWindowViewModel.IsCopyPriorTranscriptionAsQTEnabled = ccr.MarkTextFromPriorTranscriptionAsQT ?? false;
            }
            else
            {
                this.MainWindowViewModel.IsCopyPriorTranscriptionAsQTEnabled = false;
            }

            if (refreshDemographicsListsTask != null)
                await refreshDemographicsListsTask;
            // Comment tags refresh only after demographics finish, and the ratings tree is awaited
            // last. An exception from any of these tasks reaches the catch block.
            await RefreshCommentTagsAsync(job, cancellationToken);
            if (refreshRatingsTreeTask != null)
                await refreshRatingsTreeTask;
            
            // Run at the end, after the job and its header configuration have been updated.
            ViewModelFactory.RefreshAvailableJobViewModels(this.MainWindowViewModel.AvailableJobs, this.JobSubsystem, this.DatabaseSubsystem, this.TransferSubsystem, this.TrainingSubsystem, MainWindowViewModel.ShowDocumentTypesByDescription);
            
            AnalyticsSubsystem.TrackAggregateTiming(activatingJobTimer, "Main window", "IJobSubsystemSink.ActivatingJob", "Completed");
        }
        catch (Exception ex)
        {
            this.traceSource.TraceEvent(TraceEventType.Error, 0, "ActivatingJobAsync failed: {0}", ex);
            this.OperationSubsystem.UpdateStatus("Unable to load Job.");
            throw;
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0, "ActivatingJobAsync");
        }
    }
    
    /// <summary>
    /// Activity tracking stops before the job is saved and is unprepared after it. There is no
    /// catch, so if the save throws, the remaining steps are skipped and the exception reaches the
    /// caller.
    /// </summary>
    async Task IJobSubsystemSink.DeactivatingJobAsync(JobSubsystem subsystem, Job job)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "DeactivatingJobAsync");
        try
        {
            ActivitySubsystem.StopTracking();
            await this.SaveJobToDiskAsync(job);
            ActivitySubsystem.UnprepareTracking();
            ResetHighlightingTermsForCurrentJob();
            await ClearCurrentJobAsync();
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    
    /// <summary>
    /// Returns true when the patient's full name contains '*', '_' or '?', or when the editor text
    /// contains any of '*', '_', '?', '[' or ']'. Brackets count only in the dictated text. For
    /// example, a patient name "J?" returns true without the editor being searched.
    /// </summary>
    private bool HasQuestionableData(Job job)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "HasQuestionableData");
        try
        {
	
            char[] patientQuestionableCharacters = new char[3] { '*', '_', '?' };
            char[] dictationQuestionableCharacters = new char[5] { '*', '_', '?', '[', ']' };

            if (job.Patient != null && job.Patient.FullName != null && job.Patient.FullName.Any(i => patientQuestionableCharacters.Any(j => i == j)))
                return true;
            
            // Each character is searched on its own and the loop stops at the first hit, so there
            // are at most five editor searches.
            foreach (char c in dictationQuestionableCharacters)
            {
                if (this.editorControl.ContainsText(c.ToString()))
                    return true;
            }
            return false;
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    
    /// <summary>
    /// Returns true to let completion go ahead. It returns false when validation fails, when the
    /// user cancels a dialog or declines to continue past invalid time codes, or when any exception
    /// occurs. Exceptions are traced as warnings and turned into false rather than rethrown.
    /// </summary>
    async Task<bool> IJobSubsystemSink.CompletingJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
    {
        bool isOk = true;
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "CompletingJobAsync");
        try
        {
            SessionSubsystem sessionSubsystem = this.SessionSubsystem;
            DatabaseSubsystem databaseSubsystem = this.DatabaseSubsystem;
            IProxy proxy = this.GetProxy();
            Session currentSession = sessionSubsystem.GetCurrentSession();
            // A null MaximizeEditor counts as false, so focus jumps to the first demographics
            // control unless the editor is explicitly maximized.
            if (!this.MainWindowViewModel.WindowConfiguration.MaximizeEditor.GetValueOrDefault())
            {
                UIElement target = this.demographicsControl.Children.Cast<UIElement>().FirstOrDefault<UIElement>();
                if (target != null)
                    await OnJumpToDemographicsFieldAsync(this.demographicsControl, target, this.MainWindowViewModel.WindowConfiguration);
            }
            await SaveJobToDiskAsync(job);
            // Prepare Ask for QA
            Uri unselectedOverrideLevel = new Uri("http://atom.solridex.com/QALevelStatus/Default");
            User userSettings = this.SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            CompanyUserSettings companyUserSettings;
            // Missing company user settings or a missing client relationship throws here. The
            // catch block below turns that into a false result.
            if (!this.DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(currentSession.Identity, out companyUserSettings))
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Company user settings not found.");
                throw new InvalidOperationException("Company User Settings Not found.");
            }
            CompanyClientRelationship clientRelationship;
            if (!this.DatabaseSubsystem.TryGetCompanyClientRelationshipForClient(job.Client, out clientRelationship))
            {
                this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Company Client relationship not found.");
                throw new InvalidOperationException("Company Client Relationship not found.");
            }
            // A failed validation stops completion before spellcheck, and the job is not saved
            // again.
            if (!await this.ValidateJobForCompletionAsync(job, userSettings, cancellationToken))
                return false;
            // Spellcheck runs unless it is explicitly disabled, so a null setting still runs it.
            if (!userSettings.SpellcheckSettings.DisableSpellCheck.GetValueOrDefault())
                await SpellcheckFactory.SpellCheckAsync(this.editorControl, this);
            // Time codes are checked only when millisecond timestamps are on, media controls are
            // usable and the content type's absolute URI is the CDA content type. A job without a
            // dictation length is validated against a zero duration.
            if (this.MainWindowViewModel.UseMSecTimestamp && this.MainWindowViewModel.CanUseMediaControls && job.TranscriptionContentType != (Uri) null && job.TranscriptionContentType.AbsoluteUri == "http://atom.solridex.com/ContentType/CDA")
            {
                TimeSpan exactDuration = TimeSpan.Zero;
                if (job.DictationLength.HasValue)
                    exactDuration = job.DictationLength.Value;
                TimeCodeValidationWindow dialog = new Solridex.InScribe.Windows.TimeCodeValidation.TimeCodeValidationWindow();
                dialog.Owner = (Window) this;
                dialog.TimeCodeValidationViewModel = new TimeCodeValidationViewModel();
                TimeCodeValidationViewModel ccmTimeCodeValidationViewModel = dialog.TimeCodeValidationViewModel;
                await editorControl.ValidateTimeCodeAsync((ITimecodeValidationConsumer) dialog, exactDuration, cancellationToken);
                // Cancelling the validation dialog stops completion. Invalid codes ask whether to
                // continue, and "No" also stops it.
                if (ccmTimeCodeValidationViewModel.IsCancelled)
                    return false;
                if (dialog.HasInvalidTimeCodes)
                {
                    if(MessageBox.Show("Document has invalid time codes. Do you want to continue?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                        return false;
                }
                else
                    MessageBox.Show("Time Code Validation is complete.", "Time code validation complete", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            // Saved again after the spellcheck and time-code steps.
            await SaveJobToDiskAsync(job);
            bool askForQA = false;
            bool questionableData = HasQuestionableData(job);
            bool isMarked = job.IsMarkedForClientReview || job.IsMarkedForQA;
            bool hasComments = !string.IsNullOrWhiteSpace(job.Comments);
            bool hasCommentTags = job.Tags != null && job.Tags.Count() > 0;

            // A null setting behaves as Always. InQuestion prompts only on questionable data.
            // InQuestionAndUnmarked also requires the job to be marked for neither QA nor client
            // review. For example, questionable text on a job marked for client review gives no
            // prompt under that setting.
            switch (userSettings.PromptSettings.MarkForQA.GetValueOrDefault(QAPromptBehavior.Always))
            {
                case QAPromptBehavior.Always:
                    askForQA = true;
                    break;
                case QAPromptBehavior.InQuestion:
                    askForQA = questionableData;
                    break;
                case QAPromptBehavior.InQuestionAndUnmarked:
                    askForQA = questionableData && !isMarked;
                    break;
                case QAPromptBehavior.Never:
                    askForQA = false;
                    break;
            }

            // When enabled, comments or comment tags force the prompt even under Never.
            if (userSettings.PromptSettings.MarkForQAForCommentsOrCommentTags.GetValueOrDefault(false))
                askForQA = askForQA || hasComments || hasCommentTags;

            if (askForQA)
            {
                

                // Zero when the relationship has no status levels.
                int QALevels = clientRelationship.StatusLevels.GetValueOrDefault(0);
                bool qaIsOptional = job.PoolSettings.QAIsOptional.GetValueOrDefault();
                bool canOverrideWorkflow = job.PoolSettings.CanChooseQALevel.GetValueOrDefault();
                // A null or zero correction transcription id counts as having no correction.
                bool hasCorrection = job.CorrectionTranscriptionID.GetValueOrDefault() != 0;
                bool markForQAOverrideAllowed = (qaIsOptional || canOverrideWorkflow) && !hasCorrection;
                Uri defaultOverrideLevel = job.PoolSettings.DefaultWorkflowOverride;
                bool canDeliverToClient = job.PoolSettings.CanDeliverToClient.GetValueOrDefault();
                bool? canDeliverToOutsourceQA = clientRelationship.QABeforeRelease;

                // QA can only be ticked in the dialog when the pool makes QA optional or lets the
                // user choose a level, and no correction transcription is attached. When it can be
                // ticked, questionable text pre-checks it even if the job was not marked; when it
                // cannot, the job's own mark stays.
                CompleteTranscriptionViewModel completeViewModel = new CompleteTranscriptionViewModel() { IsDone = false, HasQuestionableData = questionableData, HasComments = hasComments, CanMarkForQA = markForQAOverrideAllowed, IsMarkedForQA = markForQAOverrideAllowed ? job.IsMarkedForQA | questionableData : job.IsMarkedForQA, IsMarkedForReview = job.IsMarkedForClientReview };
                // Accepting the dialog copies both marks back onto the job. Declining returns
                // false, leaving the workflow override as it was and the job unsaved after the
                // dialog.
                if (await this.AskForCompleteTranscriptionAsync(completeViewModel, cancellationToken))
                {
                    job.IsMarkedForClientReview = completeViewModel.IsMarkedForReview;
                    job.IsMarkedForQA = completeViewModel.IsMarkedForQA;
                }
                else
                    return false;

                // The workflow override dialog appears only for a job marked for QA in a pool that
                // lets the user choose a level. A null selection, or any other path through this
                // branch, sets the default level.
                if (job.IsMarkedForQA && canOverrideWorkflow)
                {
                    var workflowOverrideViewModel = new WorkflowOverrideViewModel() { IsDone = false, OverrideLevel = (Uri) defaultOverrideLevel, QALevels = (int?) QALevels, CurrentLevel = (int?) companyUserSettings.QALevel.GetValueOrDefault(0), CanDeliverToClient = (bool?) canDeliverToClient, CanDeliverToOutsourceQA = canDeliverToOutsourceQA };
                    Uri selectedOverriveLevel = await this.AskForWorkflowOverrideAsync(workflowOverrideViewModel, cancellationToken);
                    if (selectedOverriveLevel != null)
                        job.WorkflowOverride = selectedOverriveLevel;
                    else
                        job.WorkflowOverride = unselectedOverrideLevel;
                }
                else
                {
                    job.WorkflowOverride = unselectedOverrideLevel;
                }
            }
            else if (job.IsMarkedForQA)
            {
                job.WorkflowOverride = job.WorkflowOverride ?? unselectedOverrideLevel;
            }
            else
            {
                // With no prompt and no QA mark, any earlier override is replaced with the
                // default.
                job.WorkflowOverride = unselectedOverrideLevel;
            }
            // Persists the marks and the workflow override chosen above.
            await SaveJobToDiskAsync(job);
        }
        catch (Exception ex)
        {
            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Failed to complete job: {0}", ex);
            isOk = false;
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
        return isOk;
    }
    
    
    /// <summary>
    /// Stops activity tracking, saves the job and makes it read-only. Final counts are fetched only
    /// when company user settings exist and have ShowFinalCounts set. Exceptions are traced and
    /// rethrown.
    /// </summary>
    async Task IJobSubsystemSink.CompletedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "CompletedJobAsync");
        try
        {
            ActivitySubsystem.StopTracking();
            await SaveJobToDiskAsync(job);
            this.MainWindowViewModel.IsEditingEnabled = false;
            this.editorControl.IsReadOnly = true;
            DatabaseSubsystem databaseSubsystem = this.DatabaseSubsystem;
            Session session = this.SessionSubsystem.GetCurrentSession();
            CompanyUserSettings companyUserSettings;
            if (databaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(session.Identity, out companyUserSettings) && companyUserSettings.ShowFinalCounts)
                await this.GetMTCountsAsync(job, false, session, cancellationToken);
        }
        catch (Exception ex)
        {
            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Failed to handle completed job: {0}", ex);
            throw;
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    
    /// <summary>
    /// Undoes the completed state: tracking restarts, editing is enabled, the editor stays
    /// read-only only if the job is locked, and the counts shown on completion are cleared.
    /// </summary>
    async Task IJobSubsystemSink.UncompletedJobAsync(JobSubsystem jobSubsystem, Job job)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "UncompletedJobAsync");
        try
        {
            ActivitySubsystem.StartTracking();
            await SaveJobToDiskAsync(job);
            this.MainWindowViewModel.IsEditingEnabled = true;
            this.editorControl.IsReadOnly = job.IsLocked;
            this.MainWindowViewModel.TranscriptionCounts = null;
        }
        catch (Exception ex)
        {
            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Failed to handle uncompleted job: {0}", ex);
            throw;
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    
    /// <summary>
    /// Runs synchronously and returns an already completed task. A job whose LocalId is already in
    /// the list is logged and ignored, and a missing queue date is set to the current time.
    /// </summary>
    Task IJobSubsystemSink.AddingJobAsync(JobSubsystem subsystem, Job job)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "AddingJobAsync");
        try
        {
            if (this.MainWindowViewModel.AvailableJobs.Any<AvailableJobViewModel>((Func<AvailableJobViewModel, bool>) (i => i.LocalId == job.LocalId)))
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, "Attempted to add a job that already exists: {0}", job.LocalId);
                return Task.FromResult<int>(0);
            }
            if (!job.DateQueued.HasValue)
                job.DateQueued = new DateTimeOffset?(DateTimeOffset.Now);
            var availableJob = ViewModelFactory.CreateAvailableJobViewModel(job, subsystem, this.DatabaseSubsystem, this.TransferSubsystem, this.TrainingSubsystem, this.MainWindowViewModel.ShowDocumentTypesByDescription);
            
            // A job without a parent, or any job added while no job is current, is appended to the
            // end of the list.
            if (!job.ParentLocalId.HasValue || this.MainWindowViewModel.CurrentJob == null)
            {
                this.MainWindowViewModel.AvailableJobs.Add(availableJob);
            }
            else
            {
                Guid previousLocalId = job.ParentLocalId.Value;
                // A child is inserted directly after its parent, or appended when the parent is
                // not listed. For example, with [A, B, C] a child X of B gives [A, B, X, C]. A
                // second child Y of B then gives [A, B, Y, X, C].
                int index = this.MainWindowViewModel.AvailableJobs.FindIndex(i => i.LocalId == previousLocalId);
                if (index < 0)
                {
                    this.MainWindowViewModel.AvailableJobs.Add(availableJob);
                }
                else
                {
                    this.MainWindowViewModel.AvailableJobs.Insert(index + 1, availableJob);
                }
            }
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
        return Task.FromResult<int>(0);
    }
    
    /// <summary>
    /// Removes the list entry with the job's LocalId. A job that is not listed is a no-op.
    /// </summary>
    Task IJobSubsystemSink.RemovingJobAsync(JobSubsystem subsystem, Job job)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "RemovingJobAsync");
        try
        {
            var availableJob = this.MainWindowViewModel.AvailableJobs.FirstOrDefault(i => i.LocalId == job.LocalId);
            if (availableJob != null)
                this.MainWindowViewModel.AvailableJobs.Remove(availableJob);
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
        return Task.FromResult<int>(0);
    }

    /// <summary>
    /// Only clears the current job. There is no catch, so an exception from clearing reaches the
    /// caller after the stop trace.
    /// </summary>
    async Task IJobSubsystemSink.ActivatingJobFailedAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "ActivatingJobFailedAsync");
        try
        {
            await ClearCurrentJobAsync();
        }
        finally
        {
            this.traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
}
