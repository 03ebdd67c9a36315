using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Threading;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.Common.Fields;
using Solridex.Editor.TelerikEx;
using Solridex.Editor.TelerikEx.AutoText;
using Solridex.InScribe.Controls;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Activity;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Field = Solridex.InScribe.Subsystems.Job.Field;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Extensions;
using Solridex.Editor.Common.VoiceCursor;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Shortcuts;
using Solridex.InScribe.Subsystems.Spellcheck;
using Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports;
using Solridex.InScribe.Windows.Shortcuts;
using Solridex.InScribe.Windows.FootPedals;
using Solridex.InScribe.Windows.PriorTranscriptions;
using Solridex.InScribe.Windows.TranscriptionLog;
using Solridex.InScribe.Windows.Training;
using Solridex.Audio;
using CompanyUserSettings = Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings;
using HeaderConfigurationContainer = Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationContainer;

namespace Solridex.InScribe.Windows.Main;

/// <summary>
/// The rest of the main window: its view model, the flow containers the command bindings read,
/// the subsystem sinks not written in the other pieces, and small helpers the pieces share.
/// </summary>
public partial class MainWindow
{
    /// <summary>Event ids of the trace lines written by the editor, pedal and hot key sinks.</summary>
    private enum LogEvent
    {
        UIEvent = 1,
        DataExchange = 2,
        Error = 3,
    }

    /// <summary>The backup state offered when the user makes a backup of the personal files.</summary>
    private enum InScribeBackupStatus
    {
        Empty,
        Current,
        OutOfDate,
        Unknown,
    }

    /// <summary>Only these schemes are opened by the shell from a website setting.</summary>
    private static class AllowedWebsiteSchemes
    {
        public static readonly string[] allowedUriProtocol = { Uri.UriSchemeHttp, Uri.UriSchemeHttps };
    }

    /// <summary>A backup older than this is reported as out of date.</summary>
    private static readonly TimeSpan backupOutOfDateAge = TimeSpan.FromDays(30);

    /// <summary>A session token this close to its expiry is refreshed; the timer checks at this interval.</summary>
    private static readonly TimeSpan refreshExpirationInterval = TimeSpan.FromMinutes(5);
    private static readonly TimeSpan refreshTokenInterval = TimeSpan.FromMinutes(1);

    private readonly CancellationTokenSource appCancellationTokenSource = new CancellationTokenSource();

    /// <summary>Cancelled when the window closes; linked into work that outlives one session.</summary>
    public CancellationToken AppCancellationToken => appCancellationTokenSource.Token;

    public MainWindowViewModel MainWindowViewModel { get; } = new MainWindowViewModel();

    #region Flow containers

    // Filled by the job, session and header activation, read by the command bindings.
    private readonly Source<Job> __jobContainer = new Source<Job>();
    private readonly Source<Session> __sessionContainer = new Source<Session>();
    private readonly Source<HeaderConfigurationContainer> __headerConfigurationContainer = new Source<HeaderConfigurationContainer>();
    private readonly Source<AudioPlayerSubsystem> _AudioPlayerSubsystemContainer = new Source<AudioPlayerSubsystem>();
    private readonly Source<OperationSubsystem> _OperationSubsystemContainer = new Source<OperationSubsystem>();
    private readonly Source<JumpSubsystem> _JumpSubsystemContainer = new Source<JumpSubsystem>();

    private readonly Source<TranscriptionCCsControl> __ccControlContainer = new Source<TranscriptionCCsControl>();
    private readonly Source<AdditionalAuthenticatorsControl> __additionalAuthenticatorsControlContainer = new Source<AdditionalAuthenticatorsControl>();
    private readonly Source<CommentTagsControl> __commentTagsControlContainer = new Source<CommentTagsControl>();
    private readonly Source<CommentsControl> __commentsControlContainer = new Source<CommentsControl>();
    private readonly Source<DiscreteDataControl> __discreteDataControlContainer = new Source<DiscreteDataControl>();

    // The header configuration builds one control per demographic; each fills its container.
    private readonly Source<UIElement> __demographicsControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __patientIdControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __patientNameControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __patientGenderControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __patientBirthdateControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __appointmentDateControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __orderNumberControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __authorControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __documentTypeControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __locationControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __patientLetterControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __userField1ControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __userField2ControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __userField3ControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __userField4ControlContainer = new Source<UIElement>();
    private readonly Source<UIElement> __userField5ControlContainer = new Source<UIElement>();

    /// <summary>Jump targets of the demographic controls, keyed by their shortcut characters.</summary>
    private readonly List<JumpTarget> demographicsControlJumpTargets = new List<JumpTarget>();

    #endregion

    #region Proxy

    public IProxy GetProxy() => __privateProxy;

    private void SetProxy(IProxy proxy) => __privateProxy = proxy;

    void IConnectionSettingsSubsystemSink.ProxyChanged(IProxy proxy) => SetProxy(proxy);

    #endregion

    #region Flow selectors

    /// <summary>The company user settings of the session's user, or null when none are stored.</summary>
    private CompanyUserSettings CompanyUserSettingsFunc(Session session)
    {
        if (DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser)
            && DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUser.Id, out CompanyUserSettings companyUserSettings))
        {
            return companyUserSettings;
        }
        return null;
    }

    /// <summary>A client with problem list categories can have its problem list inserted.</summary>
    private bool IsTemplateClient(Uri clientId) =>
        DatabaseSubsystem.TryGetClient(clientId, out var client) && client.ProblemListCateogiresURL != null;

    private bool CanDecreaseZoomLevel(double zoomLevel) => MainWindowViewModel.ZoomLevels.Any(i => i.Value < zoomLevel);

    private bool CanIncreaseZoomLevel(double zoomLevel) => MainWindowViewModel.ZoomLevels.Any(i => i.Value > zoomLevel);

    #endregion

    #region Helpers

    /// <summary>Command parameters arrive as a Uri or as its string form.</summary>
    private static Uri ConvertRoutedEventParameterToUri(object parameter) =>
        parameter as Uri ?? new Uri(parameter.ToString(), UriKind.RelativeOrAbsolute);

    private MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image) =>
        MessageBox.Show(this, message, caption, button, image);

    /// <summary>Opens a folder or address with the shell's handler for it.</summary>
    private static void StartProcessWithUseShellExecute(string fileName) =>
        Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true })?.Dispose();

    private InScribeBackupStatus GetInScribeBackupStatus()
    {
        try
        {
            var lastBackupFile = BackupSubsystem.LastBackupFile;
            if (string.IsNullOrEmpty(lastBackupFile) || !File.Exists(lastBackupFile))
            {
                return InScribeBackupStatus.Empty;
            }
            return DateTime.Now - File.GetLastWriteTime(lastBackupFile) <= backupOutOfDateAge
                ? InScribeBackupStatus.Current
                : InScribeBackupStatus.OutOfDate;
        }
        catch (Exception ex)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "Backup status unknown: {0}", ex);
            return InScribeBackupStatus.Unknown;
        }
    }

    /// <summary>The next loaded job after the given one that is not done, wrapping round; null when there is none.</summary>
    private Job GetNextIncompleteJob(Job job)
    {
        var jobs = JobSubsystem.GetLoadedJobs();
        int index = Array.IndexOf(jobs, job);
        return jobs.Skip(index + 1).Concat(jobs.Take(Math.Max(index, 0))).FirstOrDefault(i => !i.IsDone);
    }

    /// <summary>The job to open after the given one leaves: the next incomplete job, else any other loaded job.</summary>
    private Job GetNextActiveJob(Job job) =>
        GetNextIncompleteJob(job) ?? JobSubsystem.GetLoadedJobs().FirstOrDefault(i => i != job);

    /// <summary>The current job's value for a demographic field reference; empty when the job has none.</summary>
    private string GetDemographicsFieldValue(DemographicsFieldReference reference)
    {
        var job = JobSubsystem.GetCurrentJob();
        var patient = job?.Patient;
        return reference switch
        {
            DemographicsFieldReference.PatientID => patient?.Code,
            DemographicsFieldReference.PatientName => patient?.FullName,
            DemographicsFieldReference.PatientNameFirst => patient?.FirstName,
            DemographicsFieldReference.PatientNameLast => patient?.LastName,
            DemographicsFieldReference.PatientGender => patient?.Gender,
            DemographicsFieldReference.PatientBirthdate => patient?.Birthdate?.ToShortDateString(),
            DemographicsFieldReference.EncounterDate => patient?.AppointmentDate?.ToShortDateString(),
            DemographicsFieldReference.DictatedDate => job?.DateDictated?.ToShortDateString(),
            DemographicsFieldReference.DictatedTime => job?.DateDictated?.ToShortTimeString(),
            DemographicsFieldReference.OrderNumber => job?.OrderNumber,
            DemographicsFieldReference.UserField1 => job?.UserField1,
            DemographicsFieldReference.UserField2 => job?.UserField2,
            DemographicsFieldReference.UserField3 => job?.UserField3,
            DemographicsFieldReference.UserField4 => job?.UserField4,
            DemographicsFieldReference.UserField5 => job?.UserField5,
            _ => null,
        } ?? string.Empty;
    }

    private static string GetUploadResultStatusMessage(UploadResult uploadResult) =>
        uploadResult.Status == UploadResultStatus.Completed ? "Upload Jobs Completed." : "Upload Jobs Failed.";

    #endregion

    #region Transfers

    /// <summary>
    /// Uploads every finished job. A call made while an upload runs waits for that upload instead
    /// of starting a second one. An uploaded job leaves as one the service no longer lists: closed
    /// if it is open, removed from the job list, and archived where it may be kept locally.
    /// </summary>
    private async Task<UploadResult> DoUploadsAsync(Session session, CancellationToken cancellationToken)
    {
        if (__uploadTaskCompletionSource != null)
        {
            return await __uploadTaskCompletionSource.Task;
        }
        var completionSource = __uploadTaskCompletionSource = new TaskCompletionSource<UploadResult>();
        var result = new UploadResult { Status = UploadResultStatus.Completed };
        try
        {
            foreach (var job in JobSubsystem.GetLoadedJobs().Where(i => i.IsDone && !TransferSubsystem.IsUploadingJob(i)).ToList())
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (!await TransferSubsystem.UploadJobAsync(job, cancellationToken))
                {
                    result.Status = UploadResultStatus.Failed;
                    continue;
                }
                if (ReferenceEquals(JobSubsystem.GetCurrentJob(), job))
                {
                    await JobSubsystem.DeactivateJobAsync(cancellationToken);
                }
                await JobSubsystem.RemoveJobAsync(job, cancellationToken);
                if (CanKeepJobLocal(job))
                {
                    await StorageSubsystem.ArchiveActiveJobAsync(job, session);
                }
            }
            completionSource.SetResult(result);
            return result;
        }
        catch (Exception ex)
        {
            completionSource.SetException(ex);
            throw;
        }
        finally
        {
            __uploadTaskCompletionSource = null;
        }
    }

    /// <summary>Fetches more jobs for the session's queue; ShouldFetchMoreJobs sets how many.</summary>
    private Task DoDownloadsAsync(Session session, CancellationToken cancellationToken) =>
        TransferSubsystem.DownloadMoreJobsAsync(false, cancellationToken);

    #endregion

    #region Timers

    /// <summary>
    /// Checks for new dictations at the user's interval while auto check is on. Every call stops
    /// the timer first, so turning the setting off takes effect at once.
    /// </summary>
    private void ResetDownloadJobsTimer(User user, CompanyUserSettings companyUserSettings)
    {
        if (downloadJobsTimer == null)
        {
            downloadJobsTimer = new DispatcherTimer();
            downloadJobsTimer.Tick += downloadJobsTimer_Tick;
        }
        downloadJobsTimer.Stop();
        var interval = user.AutoCheckForNewDictationsDuration.GetValueOrDefault(TimeSpan.Zero);
        if (user.AutoCheckForNewDictations.GetValueOrDefault() && interval != TimeSpan.Zero)
        {
            downloadJobsTimer.Interval = interval;
            downloadJobsTimer.Start();
        }
    }

    private async void downloadJobsTimer_Tick(object sender, EventArgs e)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, nameof(downloadJobsTimer_Tick));
        try
        {
            // Skipped, not queued, while the user is busy or no one is signed in.
            var session = SessionSubsystem.GetCurrentSession();
            if (OperationSubsystem.IsBusy || session == null)
            {
                return;
            }
            await DoDownloadsAsync(session, GetSessionCancellationToken());
        }
        catch (Exception ex)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "Exception in downloadJobsTimer_Tick: {0}", ex);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    private void ResetFeedbackCountTimer()
    {
        if (feedbackCountTimer == null)
        {
            feedbackCountTimer = new DispatcherTimer();
            feedbackCountTimer.Tick += async (s, e) =>
            {
                try
                {
                    await FeedbackCountTimerTickAsync();
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Exception in feedback count tick: {0}", ex);
                }
            };
        }
        feedbackCountTimer.Stop();
        feedbackCountTimer.Interval = TimeSpan.FromMinutes(5);
        feedbackCountTimer.Start();
    }

    private void ResetRecentJobTimer()
    {
        if (recentJobTimer == null)
        {
            recentJobTimer = new DispatcherTimer();
            // Recent jobs older than a week are purged once a day.
            recentJobTimer.Tick += (s, e) => JobSubsystem.PurgeRecentJobs(DateTimeOffset.Now.AddDays(-7));
        }
        recentJobTimer.Stop();
        recentJobTimer.Interval = TimeSpan.FromDays(1);
        recentJobTimer.Start();
    }

    #endregion

    #region Window helpers

    /// <summary>Selects a ribbon tab and gives it keyboard focus, as a click on its header would.</summary>
    private void ActivateRibbonTab(RibbonTab ribbonTab)
    {
        ribbonTab.IsSelected = true;
        ribbonTab.Focus();
    }

    /// <summary>Closes the named ribbon drop-down (its group's menu) if it is open.</summary>
    private void CloseRibbonGroups(string name)
    {
        if (FindName(name) is RibbonMenuButton menuButton)
        {
            menuButton.IsDropDownOpen = false;
        }
    }

    /// <summary>Puts the list panels back to their unfocused, shared widths.</summary>
    private void ResetListPanelWidthsToDefault()
    {
        var windowConfiguration = MainWindowViewModel.WindowConfiguration;
        windowConfiguration.AuthorizersPanelWidth = null;
        windowConfiguration.AssociatesPanelWidth = null;
        windowConfiguration.CommentTagsPanelWidth = null;
        windowConfiguration.CommentsPanelWidth = null;
    }

    private static bool HasTwoMonitors() => System.Windows.Forms.Screen.AllScreens.Length > 1;

    /// <summary>The company user's own address for a site when it has one, else the program's default.</summary>
    private Uri GetWebsiteFromSettings(Session session, Func<CompanyUserSettings, Uri> selectAddress, Uri defaultAddress)
    {
        var companyUserSettings = session == null ? null : CompanyUserSettingsFunc(session);
        return (companyUserSettings == null ? null : selectAddress(companyUserSettings)) ?? defaultAddress;
    }

    #endregion

    #region Job lists

    /// <summary>Writes the screen's QA feedback ratings back to the job.</summary>
    private void SyncQARatings(Job job)
    {
        job.QAFeedbackRatings = MainWindowViewModel.CurrentJobQAFeedbackRatings
            .Select(i => new QAFeedbackRating
            {
                RatingId = i.RatingId,
                CategoryId = i.CategoryId,
                Notes = i.Notes,
                DictationTime = i.DictationTime,
                ErrorMarker = i.ErrorMarker,
            })
            .ToList();
    }

    /// <summary>Shows the job's QA feedback ratings in place of the previous job's.</summary>
    private void LoadQAFeedbackRatings(Job job)
    {
        MainWindowViewModel.CurrentJobQAFeedbackRatings.Clear();
        foreach (var rating in job.QAFeedbackRatings ?? new List<QAFeedbackRating>())
        {
            MainWindowViewModel.CurrentJobQAFeedbackRatings.Add(ViewModelFactory.CreateQAFeedbackRatingViewModel(rating));
        }
    }

    /// <summary>Shows the job's discrete data fields in place of the previous job's.</summary>
    private void LoadDiscreteDataFields(Job job)
    {
        MainWindowViewModel.CurrentJobDiscreteDataFields.Clear();
        foreach (var field in job.DiscreteDataFields ?? new List<Field>())
        {
            MainWindowViewModel.CurrentJobDiscreteDataFields.Add(ViewModelFactory.CreateFieldViewModel(field));
        }
    }

    #endregion

    #region Feedback count

    /// <summary>
    /// Asks the server how much QA feedback arrived since the user last viewed it, and shows the
    /// count. Without a session, user or counts address nothing is asked.
    /// </summary>
    private async Task FeedbackCountTimerTickAsync()
    {
        var session = SessionSubsystem.GetCurrentSession();
        if (session == null || session.IsTrainingMode
            || !DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser)
            || companyUser.QAFeedbackCountsURL == null)
        {
            return;
        }
        var view = SettingsSubsystem.GetTranscriptionistFeedbackView(session.Identity);
        var counts = new Solridex.ShadowSync.Model.FeedbackCounts { LastChecked = view.FeedbackLastViewed };
        var container = await GetProxy().PostCompanyUserQAFeedbackCountsAsync(counts, companyUser.QAFeedbackCountsURL, session.Token, GetSessionCancellationToken());
        MainWindowViewModel.FeedbackCount = container?.Content?.FeedbackCount.GetValueOrDefault() ?? 0;
    }

    #endregion

    #region IAudioPlayerSubsystemSink

    Task IAudioPlayerSubsystemSink.AudioPlayerLoaded(bool canUseMediaControls, TimeSpan? duration)
    {
        MainWindowViewModel.CanUseMediaControls = canUseMediaControls;
        MainWindowViewModel.DictationDuration = duration.GetValueOrDefault(TimeSpan.Zero);
        MainWindowViewModel.DictationPosition = TimeSpan.Zero;
        return Task.CompletedTask;
    }

    Task IAudioPlayerSubsystemSink.AudioPlayerLoadFailed()
    {
        MainWindowViewModel.CanUseMediaControls = false;
        OperationSubsystem.UpdateStatus("Unable to load the dictation.");
        return Task.CompletedTask;
    }

    Task IAudioPlayerSubsystemSink.AudioPlayerAudioEmpty()
    {
        MainWindowViewModel.CanUseMediaControls = false;
        OperationSubsystem.UpdateStatus("The dictation has no audio.");
        return Task.CompletedTask;
    }

    Task IAudioPlayerSubsystemSink.AudioPlayerFormatInvalid()
    {
        MainWindowViewModel.CanUseMediaControls = false;
        OperationSubsystem.UpdateStatus("The dictation's audio format is not supported.");
        return Task.CompletedTask;
    }

    Task IAudioPlayerSubsystemSink.AudioPlayerUnloadedAsync()
    {
        MainWindowViewModel.CanUseMediaControls = false;
        MainWindowViewModel.DictationDuration = TimeSpan.Zero;
        MainWindowViewModel.DictationPosition = TimeSpan.Zero;
        voiceCursorPosition = null;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Follows playback: the position shown, the furthest point played of the current job, and the
    /// voice cursor when it is attached.
    /// </summary>
    Task IAudioPlayerSubsystemSink.AudioPlayerPositionChangedAsync(TimeSpan position)
    {
        MainWindowViewModel.DictationPosition = position;
        var job = JobSubsystem.GetCurrentJob();
        if (job != null && position > job.DictationMaxPlaybackPosition.GetValueOrDefault(TimeSpan.Zero))
        {
            job.DictationMaxPlaybackPosition = position;
        }
        if (editorControl.IsVoiceCursorAttached && voiceCursorPosition != position)
        {
            voiceCursorPosition = position;
            editorControl.MoveVoiceCursor(position);
        }
        return Task.CompletedTask;
    }

    Task IAudioPlayerSubsystemSink.AudioPlayerDurationChangedAsync(TimeSpan duration)
    {
        MainWindowViewModel.DictationDuration = duration;
        return Task.CompletedTask;
    }

    #endregion

    #region ITransferSubsystemSink

    /// <summary>The jobs already held here are not checked out again.</summary>
    IEnumerable<Uri> ITransferSubsystemSink.GetLocalWorkItems() =>
        JobSubsystem.GetLoadedJobs().Where(i => i.RemoteId != null).Select(i => i.RemoteId).ToList();

    /// <summary>
    /// More jobs are fetched while the user has not stopped downloads and the loaded and the
    /// incomplete jobs stay under the company user's limits; without a signed-in user nothing is
    /// fetched. The jobs of the running batch are not loaded yet, so their count is added.
    /// </summary>
    bool ITransferSubsystemSink.ShouldFetchMoreJobs(int countDownloadedJobs)
    {
        var session = SessionSubsystem.GetCurrentSession();
        var settings = session == null ? null : CompanyUserSettingsFunc(session);
        return settings != null
            && !MainWindowViewModel.DownloadsStopped
            && JobSubsystem.GetLoadedJobs().Length + countDownloadedJobs < settings.MaximumLocalWorkItemCount
            && JobSubsystem.GetIncompleteJobs().Length + countDownloadedJobs < settings.MaximumIncompleteLocalWorkItemCount;
    }

    Task ITransferSubsystemSink.StartingDownloadsAsync()
    {
        OperationSubsystem.UpdateStatus("Checking for new dictations...");
        return Task.CompletedTask;
    }

    /// <summary>The jobs of the batch join the job list when it ends.</summary>
    async Task ITransferSubsystemSink.FinishedDownloadsAsync(List<Job> downloadedJobs)
    {
        foreach (var job in downloadedJobs)
        {
            await JobSubsystem.AddJobAsync(job, GetSessionCancellationToken());
        }
        OperationSubsystem.UpdateStatus(downloadedJobs.Count == 0 ? "No new dictations." : $"{downloadedJobs.Count} new dictation(s) downloaded.");
    }

    Task ITransferSubsystemSink.DownloadingJobAsync(Job job)
    {
        OperationSubsystem.UpdateStatus("Downloading dictation...");
        return Task.CompletedTask;
    }

    /// <summary>
    /// Each downloaded job's client (with the company's relationship with it) is put in the
    /// database, where opening the job looks for it, and the job is saved for the session at once
    /// where that relationship lets work be kept locally, so a job checked out is not lost if the
    /// batch fails before it ends.
    /// </summary>
    async Task ITransferSubsystemSink.DownloadedJobAsync(Job job)
    {
        OperationSubsystem.UpdateStatus("Dictation downloaded.");
        await CachingSubsystem.GetClientAsync(job.Client, job.ClientURL, GetSessionCancellationToken());
        if (CanKeepJobLocal(job))
        {
            await StorageSubsystem.SaveJobForSessionAsync(job, SessionSubsystem.GetCurrentSession());
        }
    }

    void ITransferSubsystemSink.DownloadProgressUpdate(Job job, int transferredBytes, int totalBytes)
    {
        if (totalBytes > 0)
        {
            Dispatcher.InvokeAsync(() => OperationSubsystem.UpdateStatus($"Downloading dictation... {transferredBytes * 100L / totalBytes}%"));
        }
    }

    #endregion

    #region IJobSubsystemSink

    /// <summary>
    /// The job's activation finishes with the job tied to the session, its dictation in the
    /// player (at the user's or its author's volume and speed), its activity tracked on from the
    /// times it holds (while it is not done), its MT notes shown as the user's note settings say,
    /// the editor focused and its list row shown.
    /// </summary>
    async Task IJobSubsystemSink.ActivatedJobAsync(JobSubsystem subsystem, Job job, CancellationToken cancellationToken)
    {
        job.Session = SessionSubsystem.GetCurrentSession();
        ScrollAvailableJobIntoView(job);
        ApplyPlaybackSettings(job);
        await LoadDictationAsync(job, false);
        ActivitySubsystem.PrepareTracking(
            new ActivityTimerStats(job.TotalActiveTime ?? TimeSpan.Zero, job.InitialIdleTime ?? TimeSpan.Zero, job.TotalIdleTime ?? TimeSpan.Zero),
            job.InitialIdleTime == null);
        if (!job.IsDone)
        {
            ActivitySubsystem.StartTracking();
        }
        if (job.MTNotesEntry != null)
        {
            await ShowMTNotesAsync(job.MTNotesEntry, false, false, cancellationToken);
        }
        editorControl.Focus();
    }

    /// <summary>A job is queued for upload only when it is done and not already uploading.</summary>
    Task<bool> IJobSubsystemSink.QueuingJobAsync(JobSubsystem jobSubsystem, Job uploadJob, CancellationToken cancellationToken) =>
        Task.FromResult(uploadJob.IsDone && !TransferSubsystem.IsUploadingJob(uploadJob));

    #endregion

    #region IJumpSubsystemSink

    /// <summary>The areas SelectTargetAsync knows, each under its key.</summary>
    IEnumerable<JumpTarget> IJumpSubsystemSink.GetJumpTargets()
    {
        var demographics = new JumpTarget('D', "Demographics Tab", Demographics_TabItem);
        demographics.ChildTargets.AddRange(demographicsControlJumpTargets);
        ordersPanelJumpTarget ??= new JumpTarget('O', "Orders Tab", Orders_TabItem);
        var jobs = new JumpTarget('J', "Jobs", jobsDataGridControl);
        for (int i = 0; i < 9 && i < MainWindowViewModel.AvailableJobs.Count; i++)
        {
            char keyChar = (char)('1' + i);
            jobs.ChildTargets.Add(new JumpTarget(keyChar, keyChar.ToString(), jobsDataGridControl));
        }
        return new[]
        {
            new JumpTarget('E', "Editor", editorControl),
            demographics,
            ordersPanelJumpTarget,
            new JumpTarget('G', "Orders Grid", OrdersGrid),
            new JumpTarget('C', "CC", trancriptionCCsControl),
            new JumpTarget('A', "Authenticators", additionalAuthenticatorsControl),
            new JumpTarget('T', "Tags", commentTagsControl),
            new JumpTarget('R', "Ratings Tab", Ratings_TabItem),
            new JumpTarget('S', "STT Draft", STTDraft_TabItem),
            new JumpTarget('I', "Discrete Data", discreteDataControl),
            new JumpTarget('M', "Comments", commentsControl),
            jobs,
        };
    }

    #endregion

    #region IAutoTextListener

    /// <summary>
    /// A word typed in the editor that names one of the user's auto text files is replaced by the
    /// file's content.
    /// </summary>
    void IAutoTextListener.OnAutoText(IEditor sender, AutoTextWord autoTextWord)
    {
        try
        {
            var file = AutoTextSubsystem.GetFile(autoTextWord.Word, CancellationToken.None);
            if (file == null)
            {
                return;
            }
            using var stream = new MemoryStream();
            AutoTextSubsystem.LoadContent(file, stream, CancellationToken.None);
            stream.Position = 0;
            autoTextWord.Replacement = new HtmlAutoTextReplacement(stream, System.Text.Encoding.UTF8);
        }
        catch (Exception ex)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "Auto text {0} not expanded: {1}", autoTextWord.Word, ex);
        }
    }

    /// <summary>After an expansion the job holds unsaved text.</summary>
    void IAutoTextListener.OnAutoTextComplete(IEditor editor)
    {
        var job = JobSubsystem.GetCurrentJob();
        if (job != null)
        {
            job.IsModified = true;
        }
    }

    #endregion

    #region FieldVisitor

    /// <summary>
    /// Fills the editor's current template field: the value it proposes goes through the field
    /// functions and, by the replacement behaviour, a prompt, then is inserted at the caret.
    /// </summary>
    private partial class FieldVisitor
    {
        private readonly FieldReplacementBehavior fieldReplacementBehavior;
        private readonly MainWindow mainWindow;
        private readonly MainWindowViewModel mainWindowViewModel;
        private readonly TelerikEditor editor;
        private IEnumerable<string> choices;
        private bool canChooseOther;

        public FieldVisitor(FieldReplacementBehavior fieldReplacementBehavior, MainWindow mainWindow, TelerikEditor editor)
        {
            this.fieldReplacementBehavior = fieldReplacementBehavior;
            this.mainWindow = mainWindow;
            this.mainWindowViewModel = mainWindow.MainWindowViewModel;
            this.editor = editor;
        }

        public Task<bool> VisitAsync(UnknownField field, CancellationToken cancellationToken) =>
            ProcessFieldAsync(string.Empty, field, cancellationToken);

        /// <summary>A demographic field proposes the current job's value for it.</summary>
        public Task<bool> VisitAsync(DemographicsField field, CancellationToken cancellationToken) =>
            ProcessFieldAsync(mainWindow.GetDemographicsFieldValue(field.Reference), field, cancellationToken);

        /// <summary>
        /// A dictation template field is replaced by the job's dictation template of that code,
        /// which processes its own fields as the user's settings say; progression stops after it,
        /// whether or not a template was found.
        /// </summary>
        public async Task<bool> VisitAsync(DictationTemplateField field, CancellationToken cancellationToken)
        {
            var job = mainWindow.JobSubsystem.GetCurrentJob();
            var session = mainWindow.SessionSubsystem.GetCurrentSession();
            var proxy = mainWindow.GetProxy();
            var templates = await mainWindow.SearchClientUserDictationTemplatesAsync(job.Client, job.Author, job.DocumentType, job.Location, job.TranscriptionContentType, proxy, session.Token, cancellationToken);
            var template = templates?.FirstOrDefault(i => string.Equals(i.Code, field.Name, StringComparison.OrdinalIgnoreCase));
            if (template != null)
            {
                await mainWindow.InsertDictationTemplateAsync(template, job, proxy, session, cancellationToken);
            }
            return false;
        }

        public Task<bool> VisitAsync(DictationTimeMarkerField field, CancellationToken cancellationToken) =>
            ProcessFieldAsync(field.UseMSecTimestamp ? field.Marker.ToString(@"hh\:mm\:ss\.fff") : field.Marker.ToString(@"hh\:mm\:ss"), field, cancellationToken);

        /// <summary>A choice field offers its values in the list dialog, where another value may be typed.</summary>
        public Task<bool> VisitAsync(ChoiceField field, CancellationToken cancellationToken)
        {
            choices = field.Values;
            canChooseOther = true;
            return ProcessFieldAsync(string.Empty, field, cancellationToken);
        }

        public Task<bool> VisitAsync(CurrentDateField field, CancellationToken cancellationToken) =>
            ProcessFieldAsync(DateTime.Now.ToShortDateString(), field, cancellationToken);
    }

    #endregion
}

/// <summary>
/// The members the pieces expect that MainWindow.PriorTranscriptions.cs held (it stays out of the build, see the
/// csproj), playback and job helpers, the dialogs and the shortcut list helpers.
/// </summary>
public partial class MainWindow
{
    #region Jump and prior transcriptions (MainWindow.PriorTranscriptions.cs)

    /// <summary>
    /// Gets the job subsystem ready for a jump, allowing it 15 seconds.
    /// </summary>
    private async Task OnJumpAsync(
        OperationSubsystem operationSubsystem,
        JumpSubsystem jumpSubsystem,
        Operation operation)
    {
        this.traceSource.TraceEvent(TraceEventType.Start, 0, "InScribeCommands_Jump_Executed");
        try
        {
            // Close key tips so that they are not dimmed by the MessageBox.
            System.Windows.Controls.KeyTipService.DismissKeyTips();

            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(15));
            await jumpSubsystem.PrepareForJumpAsync(cts.Token);
            // Runs when the time limit passed but preparation returned without throwing; the
            // timeout status is shown instead of completed.
            if (cts.IsCancellationRequested)
            {
                OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpTimeOut);
                return;
            }

            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpCompleted);
        }
        catch (OperationCanceledException)
        {
            // A cancellation, including one raised by the 15-second limit, goes to the caller
            // without an error status.
            throw;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateOperationStatus(operation, LocalizationSubsystem.Current.MainWindow.CommandBindings.JumpError);
            throw;
        }
    }

    /// <summary>
    /// Opens the prior transcriptions window for the job (in place of one already open), its search
    /// options from the job and the user's PriorTranscriptionsSettings, and wires the view model's
    /// commands as MainWindow.PriorTranscriptions.cs does with the names the project holds: the search goes to the
    /// company user's transcriptions search, View shows the chosen transcription's text, the
    /// dictation plays on a clone of the audio player, and Append links the chosen transcription
    /// to the job. Correcting, viewing in a new window and the same-job-tape search are left out
    /// with the names they need (see README).
    /// </summary>
    private Task OnViewPriorTranscriptionsAsync(
        Session session,
        Job job,
        bool jobIsDone,
        bool userCanViewPriors,
        bool poolCanViewPriors,
        Operation operation)
    {
        var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
        try
        {
            var jobCancellationToken = GetJobCancellationToken();
            var proxy = GetProxy();
            if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser))
            {
                throw new InvalidOperationException("Company user is null");
            }
            var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
            var priorTranscriptionsSettings = userSettings.PriorTranscriptionsSettings ??= new PriorTranscriptionsSettings();
            var viewModel = ViewModelFactory.CreatePriorTranscriptionsViewModel(job, priorTranscriptionsSettings, MainWindowViewModel.Labels, MainWindowViewModel.DictationVolume);

            // The cloned player serves only the prior transcription's audio, so playing, pausing or
            // seeking it leaves the job's player where it was; it hears the session close itself.
            var priorTranscriptionAudioPlayerSubsystem = AudioPlayerSubsystem.Clone(AnalyticsSubsystem);
            SessionSubsystem.AddListener(priorTranscriptionAudioPlayerSubsystem);
            priorTranscriptionAudioPlayerSubsystem.AddListener(new PriorDictationSink(viewModel));
            // The window's volume (its slider, Softer and Louder) is the cloned player's.
            priorTranscriptionAudioPlayerSubsystem.Volume = (double)viewModel.DictationVolume;
            viewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(viewModel.DictationVolume))
                    priorTranscriptionAudioPlayerSubsystem.Volume = (double)viewModel.DictationVolume;
            };

            var source = new Source<PriorTranscriptionsViewModel>();
            var isSearching = source.PropertyValueOrDefault("IsSearching", i => i.IsSearching, false);
            var isFilteredByPatient = source.PropertyValueOrDefault("IsFilteredByPatient", i => i.IsFilteredByPatient);
            var isJobAppended = source.PropertyValueOrDefault("IsJobAppended", i => i.IsJobAppended);
            var selectedSearchResultsFlow = source.PropertyNotNull("SelectedSearchResults", i => i.SelectedSearchResults).CollectionChanged();
            // Append only passes on a single selected result.
            var selectedPriorTranscriptionFlow = selectedSearchResultsFlow.Filter(i => i.Count == 1).Select(i => i.FirstOrDefault());
            var dictationVolume = source.Property("DictationVolume", i => i.DictationVolume);

            // A field is searchable only when the job has it and the user ticked it; a search needs
            // one of them (or a transcription ID) and no search already running.
            var isSearchEnabledFlow = FlowFactory.Join(
                FlowFactory.AnyTrue(
                    FlowFactory.AllTrue(source.Property("HasPatient", i => i.HasPatient), source.Property("ByPatient", i => i.ByPatient)),
                    FlowFactory.AllTrue(source.Property("HasAuthor", i => i.HasAuthor), source.Property("ByAuthor", i => i.ByAuthor)),
                    FlowFactory.AllTrue(source.Property("HasDocumentType", i => i.HasDocumentType), source.Property("ByDocumentType", i => i.ByDocumentType)),
                    source.Property("ByTranscriptionId", i => i.ByTranscriptionId > 0)).IsTrue(),
                isSearching.IsFalse());
            var viewEnabledFlow = FlowFactory.Join(selectedSearchResultsFlow, isSearching.IsFalse()).Filter(i => i.Item1.Count > 0);
            var appendEnabledFlow = FlowFactory.Join(isFilteredByPatient.IsTrue(), isJobAppended.IsFalse(), selectedPriorTranscriptionFlow);

            // Each command shows its operation; a failure is logged and leaves the window open.
            Action<T> Run<T>(string status, Func<Task> action) => async _ =>
            {
                OperationSubsystem.UpdateOperationStatus(operation, status);
                try
                {
                    await action();
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Prior transcriptions: {0} failed: {1}", status, ex);
                }
            };

            viewModel.SearchCommand = CommandFactory.Create(isSearchEnabledFlow, Run<Tuple<bool, bool>>(strings.PriorTranscriptionsSearch, async () =>
            {
                var search = ModelFactory.CreatePriorTranscriptionsSearch(viewModel, job);
                if (search == null)
                {
                    return;
                }
                // Refreshed first: the job can be appended or unappended while the window is open.
                viewModel.IsJobAppended = job.AppendTranscriptionID.HasValue;
                viewModel.IsContentReadyToView = false;
                viewModel.IsSearching = true;
                try
                {
                    var found = await proxy.PostCompanyUserTranscriptionSearchAsync(search, companyUser.TranscriptionsSearchURL, session.Token, jobCancellationToken);
                    viewModel.SearchResults = new System.Collections.ObjectModel.ObservableCollection<TranscriptionViewModel>(
                        found.Select(i => ViewModelFactory.CreateTranscriptionViewModel(i, MainWindowViewModel.ShowDocumentTypesByDescription.GetValueOrDefault())));
                    viewModel.IsFilteredByPatient = search.Patient != null;
                }
                catch (Exception)
                {
                    // A failed search empties the list so it never shows stale results.
                    viewModel.SearchResults?.Clear();
                    throw;
                }
                finally
                {
                    viewModel.IsContentReadyToView = true;
                    viewModel.IsSearching = false;
                }
            }));

            // The first selected result is viewed: with View With Template its document (the text
            // in its template), else its content.
            viewModel.ViewCommand = CommandFactory.Create(viewEnabledFlow, Run<Tuple<System.Collections.ObjectModel.ObservableCollection<TranscriptionViewModel>, bool>>(strings.PriorTranscriptionsView, async () =>
            {
                var priorTranscription = viewModel.SelectedSearchResults?.FirstOrDefault();
                if (priorTranscription == null)
                {
                    return;
                }
                if (viewModel.ViewWithTemplate && priorTranscription.DocumentVersionFormatURL is { } documentVersionFormatURL)
                {
                    var documentVersionFormat = await proxy.GetTranscriptionDocumentVersionFormatAsync(documentVersionFormatURL, session.Token, jobCancellationToken);
                    viewModel.Content = documentVersionFormat?.TranscriptionDocumentVersionFormatFileURL == null ? null
                        : (await proxy.GetTranscriptionDocumentVersionFormatFileAsync(documentVersionFormat.TranscriptionDocumentVersionFormatFileURL, session.Token, jobCancellationToken))?.ContentString;
                }
                else
                {
                    viewModel.Content = priorTranscription.ContentVersionFormatURL == null ? null
                        : await RefreshContentVersionFormatContentAsync(priorTranscription.ContentVersionFormatURL, proxy, session, jobCancellationToken);
                }
                viewModel.StatusMessage = viewModel.Content == null ? "The transcription has no text to view." : null;
            }));

            viewModel.AppendCommand = CommandFactory.Create(appendEnabledFlow, Run<Tuple<bool, bool, TranscriptionViewModel>>(strings.PriorTranscriptionsAppend, () =>
            {
                OnAppendPriorDictationAsync();
                return Task.CompletedTask;
            }));
            viewModel.UnappendCommand = CommandFactory.Create(isJobAppended.IsTrue(), Run<bool>(strings.PriorTranscriptionsUnappend, () =>
            {
                OnUnappendPriorDictationAsync();
                return Task.CompletedTask;
            }));

            // The chosen transcription's dictation is downloaded and loaded on the cloned player.
            viewModel.LoadDictationCommand = new ActionCommand(Run<object>(strings.PriorTranscriptionsLoadDictation, async () =>
            {
                var priorTranscription = viewModel.SelectedSearchResults?.FirstOrDefault();
                if (priorTranscription?.DictationURL == null)
                {
                    return;
                }
                var dictation = await proxy.GetDictationFileAsync(priorTranscription.DictationURL, priorTranscriptionAudioPlayerSubsystem.OnProgressReport, session.Token, jobCancellationToken);
                viewModel.CurrentDictationRow = priorTranscription;
                await priorTranscriptionAudioPlayerSubsystem.LoadAsync(new MemoryStream(dictation?.ContentBytes ?? Array.Empty<byte>()), dictation?.MediaType, null);
            }));
            viewModel.UnloadDictationCommand = new ActionCommand(Run<object>(strings.PriorTranscriptionsUnloadDictation, priorTranscriptionAudioPlayerSubsystem.UnloadAsync));
            viewModel.PlayCommand = new ActionCommand(Run<object>(strings.PriorTranscriptionsPlayDictation, () =>
            {
                priorTranscriptionAudioPlayerSubsystem.OnPlayerPlayCurrentInternal();
                return Task.CompletedTask;
            }));
            viewModel.PauseCommand = new ActionCommand(Run<object>(strings.PriorTranscriptionsPauseDictation, () =>
            {
                priorTranscriptionAudioPlayerSubsystem.OnPlayerPauseInternal();
                return Task.CompletedTask;
            }));
            viewModel.RewindCommand = new ActionCommand(Run<object>(strings.PriorTranscriptionsRewind, priorTranscriptionAudioPlayerSubsystem.OnFastReverseAsyncInternal));
            viewModel.ForwardCommand = new ActionCommand(Run<object>(strings.PriorTranscriptionsForward, priorTranscriptionAudioPlayerSubsystem.OnFastForwardAsyncInternal));
            viewModel.RestartCommand = new ActionCommand(Run<object>(strings.PriorTranscriptionsRestart, () =>
            {
                priorTranscriptionAudioPlayerSubsystem.StartInternal();
                return Task.CompletedTask;
            }));

            viewModel.SetVolume = CreateCommandWithParameter("SetPriorDictationVolume", OnSetPriorDictationVolumeAsync);
            viewModel.SetVolumeLouder = CommandFactory.Create(dictationVolume.Filter(i => i < 1.0m), OnIncreasePriorDictationVolumeAsync);
            viewModel.SetVolumeSofter = CommandFactory.Create(dictationVolume.Filter(i => i > 0.1m), OnDecreasePriorDictationVolumeAsync);

            priorTranscriptionsWindow?.Close();
            var window = new PriorTranscriptionsWindow { Owner = this, DataContext = viewModel, Language = Language };
            window.SetWindowState(priorTranscriptionsSettings);
            // Closing keeps the window's place in the settings and lets go of the prior dictation.
            window.Closed += async (s, e) =>
            {
                if (priorTranscriptionsWindow == window)
                {
                    priorTranscriptionsWindow = null;
                }
                window.UpdateWindowState(priorTranscriptionsSettings);
                SessionSubsystem.RemoveListener(priorTranscriptionAudioPlayerSubsystem);
                try
                {
                    await priorTranscriptionAudioPlayerSubsystem.UnloadAsync();
                    await SettingsSubsystem.SaveAsync();
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Closing the prior transcriptions failed: {0}", ex);
                }
            };
            priorTranscriptionsWindow = window;

            // Filling the source makes the flows above emit, which first enables the commands.
            source.Fill(viewModel);
            window.Show();
            OperationSubsystem.UpdateOperationStatus(operation, strings.ViewPriorCompleted);
            return Task.CompletedTask;
        }
        catch (Exception)
        {
            OperationSubsystem.UpdateOperationStatus(operation, strings.ViewPriorError);
            throw;
        }
    }

    /// <summary>
    /// Shows the prior dictation's position and duration in the prior transcriptions window, as this
    /// window's own IAudioPlayerSubsystemSink does for the job's dictation.
    /// </summary>
    private sealed class PriorDictationSink(PriorTranscriptionsViewModel viewModel) : IAudioPlayerSubsystemSink
    {
        public Task AudioPlayerLoaded(bool canUseMediaControls, TimeSpan? duration)
        {
            viewModel.DictationDuration = duration.GetValueOrDefault(TimeSpan.Zero);
            viewModel.DictationPosition = TimeSpan.Zero;
            return Task.CompletedTask;
        }

        public Task AudioPlayerLoadFailed() => Task.CompletedTask;

        public Task AudioPlayerAudioEmpty() => Task.CompletedTask;

        public Task AudioPlayerFormatInvalid() => Task.CompletedTask;

        public Task AudioPlayerUnloadedAsync()
        {
            viewModel.DictationDuration = TimeSpan.Zero;
            viewModel.DictationPosition = TimeSpan.Zero;
            return Task.CompletedTask;
        }

        public Task AudioPlayerPositionChangedAsync(TimeSpan position)
        {
            viewModel.DictationPosition = position;
            return Task.CompletedTask;
        }

        public Task AudioPlayerDurationChangedAsync(TimeSpan duration)
        {
            viewModel.DictationDuration = duration;
            return Task.CompletedTask;
        }
    }

    #endregion

    #region Playback

    private void AttachVoiceCursorOnPlay(PlaybackSettings playbackSettings)
    {
        if (playbackSettings.AttachVoiceCursorOnPlay == true)
            editorControl.IsVoiceCursorAttached = true;
    }

    private void AttachVoiceCursorOnRewindAndFastForward(PlaybackSettings playbackSettings)
    {
        if (playbackSettings.AttachVoiceCursorOnRewindAndFastForward == true)
            editorControl.IsVoiceCursorAttached = true;
    }

    /// <summary>Playback stops after a seek unless the user chose to continue it.</summary>
    private void CheckPlaybackAfterSeek(PlaybackSettings playbackSettings)
    {
        if (playbackSettings.ContinuePlaybackAfterRewindOrForward != true && AudioPlayerSubsystem.GetPlaybackState() == MediaPlayerState.Playing)
            AudioPlayerSubsystem.Pause();
    }

    /// <summary>Moves playback to the start of the recognised fragment.</summary>
    private void MovePlaybackToCursor(VoiceCursorFragment voiceCursorFragment)
    {
        MainWindowViewModel.DictationPosition = TimeSpan.FromMilliseconds(voiceCursorFragment.StartMillis);
        AudioPlayerSubsystem.Position = MainWindowViewModel.DictationPosition;
    }

    /// <summary>Pauses a prior transcription's dictation, so two recordings never sound at once.</summary>
    private void PausePriorDictation()
    {
        var pause = PriorTranscriptionsViewModel?.PauseCommand;
        if (pause != null && pause.CanExecute(null))
            pause.Execute(null);
    }

    /// <summary>
    /// The player, output device and rewind and forward steps follow the user's playback settings
    /// (the steps as the view model took them from the settings just before).
    /// </summary>
    private Task UpdateMediaPlayerSettingsAsync(Subsystems.Settings.Entities.Settings settings)
    {
        var playbackSettings = settings.InScribeUser?.PlaybackSettings;
        if (playbackSettings?.AudioPlayerType is { } audioPlayerType)
            AudioPlayerSubsystem.CurrentAudioPlayer = audioPlayerType;
        if (playbackSettings?.WavePlayerType is { } wavePlayerType)
            AudioPlayerSubsystem.CurrentWavePlayer = wavePlayerType;
        AudioPlayerSubsystem.RewindIntervalInSeconds = MainWindowViewModel.RewindIntervalInSeconds;
        AudioPlayerSubsystem.FastForwardIntervalInSeconds = MainWindowViewModel.FastForwardIntervalInSeconds;
        return Task.CompletedTask;
    }

    /// <summary>
    /// A job's dictation plays at the user's volume and speed, or at those remembered for its
    /// author where the user keeps them by author. Applied as the job opens, before its dictation
    /// loads, and not on a settings save, which leaves the volume and speed set meanwhile.
    /// </summary>
    private void ApplyPlaybackSettings(Job job)
    {
        var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
        var playbackSettings = userSettings.PlaybackSettings;
        var authorSettings = playbackSettings?.RememberVolumeAndRateByAuthor == true
            ? userSettings.PlaybackSettingsForAuthors?.FirstOrDefault(i => i.Author == job.Author)
            : null;
        SetDictationVolume(authorSettings?.Volume ?? playbackSettings?.Volume ?? 1.0m);
        SetDictationSpeed(authorSettings?.Rate ?? playbackSettings?.Rate ?? 1.0m);
    }

    /// <summary>Remembers the current volume and rate for the current job's author.</summary>
    private async Task SavePlaybackSettingsAsync()
    {
        var author = JobSubsystem.GetCurrentJob()?.Author;
        if (author == null)
            return;
        var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
        userSettings.PlaybackSettingsForAuthors ??= new List<AuthorPlaybackSettings>();
        var authorSettings = userSettings.PlaybackSettingsForAuthors.FirstOrDefault(i => i.Author == author);
        if (authorSettings == null)
        {
            authorSettings = new AuthorPlaybackSettings { Author = author };
            userSettings.PlaybackSettingsForAuthors.Add(authorSettings);
        }
        authorSettings.Volume = MainWindowViewModel.DictationVolume;
        authorSettings.Rate = MainWindowViewModel.DictationSpeed;
        SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
        await SettingsSubsystem.SaveAsync();
    }

    #endregion

    #region Jobs and settings

    /// <summary>Empties what the window shows of the job that was left.</summary>
    private async Task ClearCurrentJobAsync()
    {
        MainWindowViewModel.CurrentJob = null;
        __jobContainer.Empty();
        __headerConfigurationContainer.Empty();
        __ccControlContainer.Empty();
        __additionalAuthenticatorsControlContainer.Empty();
        __commentTagsControlContainer.Empty();
        MainWindowViewModel.CurrentCommentTags = new();
        __commentsControlContainer.Empty();
        __discreteDataControlContainer.Empty();
        await AudioPlayerSubsystem.UnloadAsync();
    }

    /// <summary>
    /// An invalidated job is marked so at the service (its work item put back with IsInvalidated;
    /// a job made here has none) and dropped from the job list.
    /// </summary>
    private async Task InvalidateJobAsync(Job job, CancellationToken cancellationToken)
    {
        if (job.EditMediaURL != null)
        {
            var workItem = ModelFactory.CreateWorkItem(job);
            workItem.IsInvalidated = true;
            await GetProxy().PutWorkItemAsync(workItem, job.EditMediaURL, SessionSubsystem.GetCurrentSession().Token, cancellationToken);
        }
        await JobSubsystem.RemoveJobAsync(job, cancellationToken);
    }

    /// <summary>
    /// A job cannot be completed without an author and a document type. The user's prompt
    /// settings then ask before completing a job whose appointment date is after its dictation
    /// date, and one whose dictation stopped playing more than the set seconds before its end.
    /// </summary>
    private Task<bool> ValidateJobForCompletionAsync(Job job, User userSettings, CancellationToken cancellationToken)
    {
        if (job.Author == null || job.DocumentType == null)
        {
            MessageBox.Show(this, "The transcription needs an author and a document type before it can be completed.", Title, MessageBoxButton.OK, MessageBoxImage.Warning);
            return Task.FromResult(false);
        }
        var prompts = userSettings.PromptSettings;
        bool Confirm(string message) =>
            MessageBox.Show(this, message, Title, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes;
        if (prompts.AppointmentDateAfterDictationDate == true && job.AppointmentDate > job.DateDictated
            && !Confirm("The appointment date is after the dictation date. Complete the transcription anyway?"))
            return Task.FromResult(false);
        if (prompts.DictationNotFinishedPlaying == true && job.DictationLength is { } length
            && job.DictationMaxPlaybackPosition.GetValueOrDefault() < length - TimeSpan.FromSeconds(prompts.DictationNotFinishedPlayingTimeInSeconds.GetValueOrDefault())
            && !Confirm("The dictation has not been played to its end. Complete the transcription anyway?"))
            return Task.FromResult(false);
        return Task.FromResult(true);
    }

    /// <summary>The highlighted medical and PHI terms belong to one job; they are cleared on a job change.</summary>
    private void ResetHighlightingTermsForCurrentJob()
    {
        editorControl.ClearHighlighterWords("Medical");
        editorControl.ClearHighlighterWords("PHI");
    }

    /// <summary>Shows the user's settings in the window: zoom, spell check as you type and the highlight colours.</summary>
    private Task ApplyUserSettingsToWindowAsync(User userSettings, bool includeToolbarSettings, bool includeSpellcheckSettings, CancellationToken cancellationToken)
    {
        var zoomLevel = userSettings.EditorZoomLevel.GetValueOrDefault(1.0);
        MainWindowViewModel.ZoomLevel = zoomLevel;
        editorControl.ZoomLevel = zoomLevel;
        if (includeSpellcheckSettings)
            MainWindowViewModel.EnableSpellcheckAsYouType = userSettings.SpellcheckSettings?.SpellcheckAsYouType;
        if (userSettings.MedicalTermsHighlightColor is { } medical)
            editorControl.SetHighlighterColor("Medical", medical);
        if (userSettings.PHITermsHighlightColor is { } phi)
            editorControl.SetHighlighterColor("PHI", phi);
        return Task.CompletedTask;
    }

    /// <summary>The service is reached when it answers for the session's user.</summary>
    private async Task<bool> CheckConnectionAsync(CancellationToken cancellationToken)
    {
        try
        {
            var session = SessionSubsystem.GetCurrentSession();
            return await GetProxy().GetCompanyUserAsync(session.Identity, session.Token, cancellationToken) != null;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            traceSource.TraceEvent(TraceEventType.Warning, 0, "The service could not be reached: {0}", ex);
            return false;
        }
    }

    /// <summary>Gives the keyboard focus back to the main window after another program took it.</summary>
    private void FocusBackToEditor()
    {
        Activate();
        editorControl.Focus();
    }

    /// <summary>Offers to configure a foot pedal that was plugged in for the first time.</summary>
    private async Task UnconfiguredDeviceConnectedAsync(FootPedalViewModel footPedal, CancellationToken cancellationToken)
    {
        if (!await AskForUnconfiguredFootPedalActionAsync(new UnconfiguredFootPedalViewModel(), cancellationToken))
            return;
        await ConfigureFootPedalAsync(footPedal, cancellationToken);
    }

    /// <summary>Maps the pedal's buttons and keeps the mapping and the toggle-for-play choice in the settings; false when cancelled.</summary>
    private async Task<bool> ConfigureFootPedalAsync(FootPedalViewModel footPedal, CancellationToken cancellationToken)
    {
        var user = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
        var viewModel = new FootPedalConfigurationViewModel { FootPedal = footPedal, UseToggleForPlay = user.UseToggleForFootPedalPlay.GetValueOrDefault() };
        var settings = await AskForFootPedalConfigurationAsync(viewModel, this, cancellationToken);
        if (settings == null)
            return false;
        SettingsSubsystem.GetConfiguredFootPedal(settings.Id).DeviceButtonMappings = settings.DeviceButtonMappings;
        // The play pedal toggles or plays while held as the box says; the saved settings reach the main window's view model.
        user.UseToggleForFootPedalPlay = viewModel.UseToggleForPlay;
        await SettingsSubsystem.SaveAsync();
        return true;
    }

    /// <summary>Shows how many jobs wait in the transcriptionist pool.</summary>
    private async Task RefreshTranscriptionistPoolCountAsync(IProxy proxy, Session session)
    {
        if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser) || companyUser.TranscriptionPoolCountsURL == null)
            return;
        var counts = await proxy.GetCompanyUserPoolCountsAsync(companyUser.TranscriptionPoolCountsURL, session.Token, GetSessionCancellationToken());
        MainWindowViewModel.PoolCount = counts?.Content?.PoolCount.GetValueOrDefault() ?? 0;
    }

    /// <summary>
    /// Saves what the account dialog edits (the flow brings the typed email, first and last name; the
    /// middle name and phones are read from the open dialog): the names as the user's name and the
    /// email and phones as its contact information. The stored user takes them too, and the dialog
    /// closes once both are saved.
    /// </summary>
    private async void ModifyAccountAsync(Tuple<string, string, string, bool> inputs)
    {
        var viewModel = OwnedWindows.OfType<ModifyAccountWindow>().FirstOrDefault()?.ModifyAccountViewModel;
        try
        {
            var session = SessionSubsystem.GetCurrentSession();
            if (viewModel == null || session == null || !DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser) || companyUser.ContactInfoURL == null)
                return;
            viewModel.IsModifyingAccount = true;
            var middleName = string.IsNullOrWhiteSpace(viewModel.MiddleName) ? null : viewModel.MiddleName.Trim();
            var name = new Solridex.ShadowSync.Model.NameConstruct { First = inputs.Item2, Middle = middleName, Last = inputs.Item3, FullName = string.Join(" ", new[] { inputs.Item2, middleName, inputs.Item3 }.Where(i => i != null)) };
            var user = new Solridex.ShadowSync.Model.CompanyUser { UserName = companyUser.UserName, UserId = companyUser.UserId, Name = name };
            await GetProxy().PutCompanyUserAsync(user, companyUser.Id, session.Token, GetSessionCancellationToken());
            var contactInfo = new Solridex.ShadowSync.Model.CompanyUserContactInfo { Email = inputs.Item1, Phone1 = viewModel.Phone1?.Trim(), Phone2 = viewModel.Phone2?.Trim() };
            await GetProxy().PutCompanyUserContactInfoAsync(contactInfo, companyUser.ContactInfoURL, session.Token, GetSessionCancellationToken());
            (companyUser.FirstName, companyUser.MiddleName, companyUser.LastName) = (name.First, name.Middle, name.Last);
            (companyUser.Email, companyUser.Phone1, companyUser.Phone2) = (contactInfo.Email, contactInfo.Phone1, contactInfo.Phone2);
            OperationSubsystem.UpdateStatus("Account updated.");
            viewModel.IsDone = true;
        }
        catch (Exception exception)
        {
            traceSource.TraceEvent(TraceEventType.Error, 0, "ModifyAccount Failed: {0}", exception);
            OperationSubsystem.UpdateStatus("Unable to update the account.");
        }
        finally
        {
            if (viewModel != null)
                viewModel.IsModifyingAccount = false;
        }
    }

    /// <summary>Sends the email verification link again.</summary>
    private async void ResendVerificationAsync(Tuple<bool, string> inputs)
    {
        try
        {
            var session = SessionSubsystem.GetCurrentSession();
            if (session == null
                || !DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser)
                || !DatabaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUser.Id, out CompanyUserSettings companyUserSettings)
                || companyUserSettings.EmailVerificationStatusURL == null)
                return;
            await GetProxy().SendEmailVerificationAsync(companyUserSettings.EmailVerificationStatusURL, session.Token, GetSessionCancellationToken());
            ShowEmailSent(companyUserSettings);
        }
        catch (Exception exception)
        {
            traceSource.TraceEvent(TraceEventType.Error, 0, "ResendVerification Failed: {0}", exception);
        }
    }

    #endregion

    /// <summary>
    /// Lets the user pick lessons of a training program and gives back their jobs, adding the job
    /// of each picked lesson that is not loaded yet (its client put in the database first, as a
    /// downloaded job's is, where opening the job looks for it); null when no program was chosen.
    /// </summary>
    private async Task<List<Job>> SelectTrainingLessonsAsync(CancellationToken cancellationToken)
    {
        var trainingProxy = TrainingSubsystem.GetProxy();
        await TrainingSubsystem.RefreshProgramsAsync();
        var programs = trainingProxy.GetPrograms();
        var viewModel = new TrainingWizardViewModel
        {
            TrainingPrograms = new System.Collections.ObjectModel.ObservableCollection<TrainingProgramViewModel>(programs.Select(ViewModelFactory.CreateTrainingProgramViewModel)),
        };
        var lessons = await AskForTrainingLessonsAsync(viewModel, cancellationToken);
        if (lessons == null)
            return null;
        var lessonFiles = lessons.Select(i => i.FilePath).ToList();
        // Read again: the wizard's Refresh may have loaded programs installed while it was open.
        var pickedLessons = trainingProxy.GetPrograms().SelectMany(i => i.Lessons ?? Enumerable.Empty<TrainingProxy.Entities.Lesson>())
            .Where(i => lessonFiles.Contains(i.FilePath))
            .ToList();
        var lessonIds = pickedLessons.Select(i => i.Id).ToList();
        foreach (var lesson in pickedLessons.Where(i => !JobSubsystem.GetLoadedJobs().Any(j => j.TrainingLesson == i.Id)))
        {
            var job = await StorageSubsystem.GetTrainingJobForUserAsync(lesson);
            await CachingSubsystem.GetClientAsync(job.Client, job.ClientURL, cancellationToken);
            await JobSubsystem.AddJobAsync(job, cancellationToken);
        }
        return JobSubsystem.GetLoadedJobs().Where(i => i.TrainingLesson != null && lessonIds.Contains(i.TrainingLesson)).ToList();
    }

    #region Dialogs

    private async Task<AutoTextFileViewModel> ShowAutoTextAsync(AutoTextViewModel autoTextViewModel, CancellationToken cancellationToken)
    {
        await new AutoTextWindow { Owner = this, DataContext = autoTextViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language }
            .ShowDialogAsync(autoTextViewModel, cancellationToken);
        return autoTextViewModel.Result;
    }

    private async Task<bool> ShowProblemListAsync(ProblemListViewModel problemListViewModel, CancellationToken cancellationToken)
    {
        await new ProblemListWindow { Owner = this, DataContext = problemListViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language }
            .ShowDialogAsync(problemListViewModel, cancellationToken);
        return problemListViewModel.Result;
    }

    private Task ShowQAFeedbackAsync(QAFeedbackViewModel qaFeedbackViewModel, CancellationToken cancellationToken) =>
        new QAFeedbackWindow { Owner = this, DataContext = qaFeedbackViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language }
            .ShowDialogAsync(qaFeedbackViewModel, cancellationToken);

    private Task ShowTranscriptionLogAsync(TranscriptionLogViewModel transcriptionLogViewModel, CancellationToken cancellationToken) =>
        new TranscriptionLogWindow { Owner = this, DataContext = transcriptionLogViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language }
            .ShowDialogAsync(transcriptionLogViewModel, cancellationToken);

    /// <summary>The dictation template list, shown beside the main window while the job lasts.</summary>
    private TemplateListPopup TemplatesPopup => templatesPopup ??= new TemplateListPopup(this);
    private TemplateListPopup templatesPopup;

    private sealed class TemplateListPopup
    {
        private readonly MainWindow owner;

        public TemplateListPopup(MainWindow owner) => this.owner = owner;

        /// <summary>The template list the next Show opens; the template command sets it.</summary>
        public TemplateListViewModel TemplateListViewModel { get; set; }

        /// <summary>
        /// Lists the templates in the dictation template window, where the user's window settings
        /// place it, until the user closes the list or the job goes away.
        /// </summary>
        public Task Show(CancellationToken cancellationToken) =>
            owner.ShowDictationTemplatesAsync(TemplateListViewModel, owner.SettingsSubsystem.GetInScribeUserSettingsWithDefaults().DicationTemplateSettings, cancellationToken);
    }

    #endregion

    #region Fields

    /// <summary>Selects the next template field (wrapping round) and fills it by the user's fill behaviour.</summary>
    private async Task JumpToNextFieldAsync(CancellationToken cancellationToken)
    {
        var field = await editorControl.SelectNextFieldAsync(cancellationToken);
        if (field == null)
            return;
        var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
        var fieldVisitor = new FieldVisitor(userSettings.AutomaticallyFillTemplateFields.GetValueOrDefault(FieldReplacementBehavior.Prompt), this, editorControl);
        await field.ApplyVisitorAsync(fieldVisitor, cancellationToken);
    }

    private Task JumpToFirstFieldAsync(CancellationToken cancellationToken)
    {
        editorControl.Document.Selection.Clear();
        editorControl.Document.CaretPosition.MoveToFirstPositionInDocument();
        return JumpToNextFieldAsync(cancellationToken);
    }

    #endregion

    #region Members the pieces read

    /// <summary>The user's settings as the open options dialog edits them, else as saved.</summary>
    public UserSettingsViewModel UserSettingsViewModel =>
        OwnedWindows.OfType<Options.OptionsWindow>().FirstOrDefault()?.OptionsViewModel?.User
        ?? ViewModelFactory.CreateUserSettingsViewModel(SettingsSubsystem.GetInScribeUserSettingsWithDefaults(), ActionSubsystem);

    public SpellCheckSubsystem SpellCheckSubsystem => spellCheckSubsystem ??= new SpellCheckSubsystem(SettingsSubsystem, DictionarySubsystem);
    private SpellCheckSubsystem spellCheckSubsystem;

    #endregion

    #region Shortcut list

    private static void SetShortcutCategoriesExpanded(ShortcutKeyListViewModel shortcuts, ShortcutSettingsViewModel settings, bool isExpanded)
    {
        settings.NavigationSectionExpanded = isExpanded;
        settings.EditingSectionExpanded = isExpanded;
        settings.FormattingSectionExpanded = isExpanded;
        settings.PlaybackSectionExpanded = isExpanded;
        settings.AdditionalOptionsSectionExpanded = isExpanded;
        settings.JumpSectionExpanded = isExpanded;
    }

    /// <summary>Prints the groups and shortcuts the window shows.</summary>
    private void PrintShortcutKeyList(ShortcutKeyListWindow window, ShortcutKeyListViewModel shortcuts)
    {
        if (window != null)
            ReportingSubsystem.PrintReport(new ShortcutReport(CreateShortcutReportEntities(window), window.Title));
    }

    private static void ResetShortcutFavorites(ShortcutKeyListViewModel shortcuts, ShortcutSettingsViewModel settings)
    {
        settings.SelectedShortcuts = new List<string>();
        foreach (var shortcut in settings.AllShortcuts?.Values ?? Enumerable.Empty<ShortcutViewModel>())
            shortcut.IsSelected = false;
    }

    private static void DecreaseShortcutTextSize(ShortcutKeyListViewModel shortcuts, ShortcutSettingsViewModel settings, double? textSize) =>
        settings.FontSize = Math.Max(textSize.GetValueOrDefault(ShortcutFactory.DEFAULT_FONT_SIZE) - 1, ShortcutFactory.MIN_FONT_SIZE);

    private static void IncreaseShortcutTextSize(ShortcutKeyListViewModel shortcuts, ShortcutSettingsViewModel settings, double? textSize) =>
        settings.FontSize = Math.Min(textSize.GetValueOrDefault(ShortcutFactory.DEFAULT_FONT_SIZE) + 1, ShortcutFactory.MAX_FONT_SIZE);

    private static void ResetShortcutTextSize(ShortcutKeyListViewModel shortcuts, ShortcutSettingsViewModel settings) =>
        settings.FontSize = ShortcutFactory.DEFAULT_FONT_SIZE;

    private static void ClearShortcutFilter(ShortcutKeyListViewModel shortcuts) => shortcuts.Filter = null;

    #endregion
}
