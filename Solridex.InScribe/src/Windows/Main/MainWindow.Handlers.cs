/*
 * Command handlers for the main window, grouped by area: application, transcription, shortcut
 * files, dictation playback, prior dictation, editor, focus jumps, discrete data and QA ratings,
 * and patient, associates and authenticators. Each handler takes the flow values its command is
 * gated on. It acts through the job, settings, audio player and database subsystems and the
 * service proxy, and reports the outcome with OperationSubsystem.UpdateOperationStatus on the
 * Operation it is given. Handlers that call the server use a session or job cancellation token.
 * Several of them set a localized failure status and rethrow, letting OperationCanceledException
 * pass without a status. Each change to the discrete data, associate or authenticator collections
 * is followed by a Sync call that copies the collection back onto the Job.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using Microsoft.Win32;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Localization;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.FootPedals;
using Solridex.InScribe.Windows.Pool;
using Solridex.InScribe.Windows.PriorTranscriptions;

namespace Solridex.InScribe.Windows.Main;

/// <summary>
/// The command handlers bound in InitializeCommandBindings: each takes the values of the flows its
/// command is gated on (and the Operation or command parameter where the binding passes one).
/// </summary>
public partial class MainWindow
{
  /// <summary>
  /// Step shared by playback speed, main volume and prior dictation volume. It is a decimal, so
  /// repeated steps stay exact: 1.0 + 0.1 + 0.1 is exactly 1.2.
  /// </summary>
  private const decimal PLAYBACK_STEP = 0.1m;
  /// <summary>
  /// Fallback zoom step, used only when no offered zoom level lies beyond the current one.
  /// </summary>
  private const double ZOOM_STEP = 0.1d;

  /// <summary>Whether the player skips the silences in the dictation's latent information.</summary>
  private bool skipSilences;

  #region Application

  private async Task OnExitAsync()
  {
    // When ResolveIncompleteJobsAsync returns false the exit is abandoned, and the window stays
    // open with its jobs as they were.
    if (!await ResolveIncompleteJobsAsync())
    {
      return;
    }
    // Closing goes through the window's own closing logic, which saves and ends the session.
    await Dispatcher.InvokeAsync(Close);
  }

  /// <summary>
  /// The about text can be copied, and submitting diagnostics opens the support ticket form for
  /// the signed-in user.
  /// </summary>
  private async Task OnAboutInScribeAsync(Session session, Operation operation)
  {
    // The session token is used, so the dialog is tied to the session rather than to an open job.
    var cancellationToken = GetSessionCancellationToken();
    var aboutViewModel = new AboutViewModel { TranscriptionContent = ApplicationVersion };
    // The boolean result of the lookup is not checked; whatever companyUser holds afterwards is
    // handed to the diagnostics command.
    DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser);
    aboutViewModel.CopyToClipboardCommand = CreateCopyToClipboardCommand(aboutViewModel);
    aboutViewModel.SubmitDiagnosticsCommand = CreateSubmitDiagnosticsCommand(aboutViewModel, session, companyUser, operation, cancellationToken);
    await AskForAboutInScribeAsync(aboutViewModel, cancellationToken);
  }

  /// <summary>
  /// The session and operation arguments are not read; each call builds a fresh support view model.
  /// </summary>
  private Task OnSupportAsync(Session session, Operation operation) =>
    AskForSupportAsync(new SupportViewModel(), GetSessionCancellationToken());

  /// <summary>
  /// Each website handler reads one URL from the company user settings through
  /// GetWebsiteFromSettings, falling back to the InScribe website address. It then opens the URL
  /// through OpenWebsite's scheme check.
  /// </summary>
  private Task OnKnowledgeBaseAsync(Session session) =>
    OpenWebsite(GetWebsiteFromSettings(session, static cus => cus.KnowledgeBaseURL, SettingsSubsystem.GetInScribeWebsiteAddress()));

  private Task OnInScribeWebsiteAsync(Session session) =>
    OpenWebsite(GetWebsiteFromSettings(session, static cus => cus.SoftwareURL, SettingsSubsystem.GetInScribeWebsiteAddress()));

  private Task OnOpenBenchMarkKBWebsite(Session session) =>
    OpenWebsite(GetWebsiteFromSettings(session, static cus => cus.BenchmarkKBInformationURL, SettingsSubsystem.GetInScribeWebsiteAddress()));

  /// <summary>
  /// Opens an address with the shell, only for schemes on the allow list (as training install does).
  /// </summary>
  private Task OpenWebsite(Uri address)
  {
    // A null address throws before anything starts, and so does a scheme not equal, by ordinal
    // string comparison, to an entry in allowedUriProtocol. Uri.Scheme is lowercase for parsed
    // absolute URIs, so only lowercase entries can match.
    if (address == null || !AllowedWebsiteSchemes.allowedUriProtocol.Any(i => i.Equals(address.Scheme)))
    {
      throw new InvalidOperationException("Unapproved Uri Protocol attempted to launch.");
    }
    // The launch is synchronous, so a launch failure is thrown from this call itself rather than
    // carried in the returned task.
    StartProcessWithUseShellExecute(address.ToString());
    return Task.CompletedTask;
  }

  private async Task OnStopDownloadsAsync(Session session)
  {
    // The flag is flipped rather than set, so one command both stops and resumes downloads. The
    // await on a completed task only keeps the async form.
    MainWindowViewModel.DownloadsStopped = !MainWindowViewModel.DownloadsStopped;
    await Task.CompletedTask;
  }

  /// <summary>
  /// Lists the connected pedals; the one chosen gets its buttons mapped.
  /// </summary>
  private async Task OnConfigureFootPedalAsync(Session session, Operation operation)
  {
    var cancellationToken = GetSessionCancellationToken();
    // The pedals are copied into a new collection when the dialog opens, so a pedal connected
    // while it is open is not listed until the command runs again.
    var selectFootPedalViewModel = new SelectFootPedalViewModel
    {
      FootPedals = new System.Collections.ObjectModel.ObservableCollection<FootPedalViewModel>(FootPedalSubsystem.FootPedals.Select(ViewModelFactory.CreateFootPedalViewModel)),
    };
    var footPedal = await AskForFootPedalAsync(selectFootPedalViewModel, cancellationToken);
    // A null pedal skips ConfigureFootPedalAsync through the short-circuit. Both that case and a
    // false result from configuring report the cancelled status.
    var configured = footPedal != null && await ConfigureFootPedalAsync(footPedal, cancellationToken);
    OperationSubsystem.UpdateOperationStatus(operation, configured ? "Foot pedal configured." : "Foot pedal configuration cancelled.");
  }

  private async Task OnSelectTrainingLessonsAsync(Session session, bool isTrainingMode, Operation operation)
  {
    // isTrainingMode and operation are not read.
    var cancellationToken = GetSessionCancellationToken();
    var jobs = await SelectTrainingLessonsAsync(cancellationToken);
    // A null or empty selection leaves the current job active. Only the first selected lesson is
    // activated.
    var firstJob = jobs?.FirstOrDefault();
    if (firstJob != null)
    {
      // Any current job is deactivated before the lesson is activated, the same
      // deactivate-then-activate order used by the other job switches here.
      if (JobSubsystem.GetCurrentJob() != null)
      {
        await JobSubsystem.DeactivateJobAsync(cancellationToken);
      }
      await JobSubsystem.ActivateJobAsync(firstJob, cancellationToken);
    }
  }

  #endregion

  #region Transcription

  private async Task OnSaveAsync(Session session, Job job, bool isJobDone, Operation operation)
  {
    // Saving the job locally is the whole command; session and isJobDone only gate it.
    await SaveJobToDiskAsync(job);
    OperationSubsystem.UpdateOperationStatus(operation, "Saved.");
  }

  private async Task OnLoadJobFromDiskAsync(Job job, bool isJobDone, Operation operation)
  {
    var dialog = new OpenFileDialog { Filter = "Rich Text (*.rtf)|*.rtf|All files (*.*)|*.*" };
    // ShowDialog returns bool?, so a false or null result is treated as a cancelled load.
    if (dialog.ShowDialog(this) != true)
    {
      OperationSubsystem.UpdateOperationStatus(operation, "Load cancelled.");
      return;
    }
    using (var stream = File.OpenRead(dialog.FileName))
    {
      // The file is read as RTF with a UTF-8 encoding that emits a byte order mark, the same
      // encoding passed at every editor load and save in these handlers.
      await editorControl.LoadDocumentAsync(stream, Solridex.Editor.Common.ContentFormat.RTF, new System.Text.UTF8Encoding(true));
    }
    // The job is saved only after the load succeeds, so a failed read leaves the saved job
    // untouched.
    await SaveJobToDiskAsync(job);
    OperationSubsystem.UpdateOperationStatus(operation, "Job content loaded from disk.");
  }

  private async Task OnPreviewTranscriptionAsync(Session session, Job job, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    try
    {
      // The job is saved before the server is asked for a preview.
      await SaveJobToDiskAsync(job);
      // Without the company user there is no previews URL to call. The throw is caught below,
      // which sets the failed status and rethrows.
      if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser))
      {
        throw new InvalidOperationException("Unable to access company user from local database");
      }
      var proxy = GetProxy();
      var cancellationToken = GetJobCancellationToken();
      var preview = await RefreshTranscriptionPreviewAsync(companyUser.TranscriptionPreviewsURL, job, proxy, session, cancellationToken);
      // When no preview URL comes back nothing is opened, but the status still reports completion.
      if (preview?.TranscriptionPreviewURL != null)
      {
        StartProcessWithUseShellExecute(preview.TranscriptionPreviewURL.ToString());
      }
      OperationSubsystem.UpdateOperationStatus(operation, strings.PreviewTranscriptionComplete);
    }
    catch (OperationCanceledException)
    {
      // Cancellation is rethrown before the general catch, so a cancelled preview gets no failure
      // status. The same pattern recurs in the handlers below.
      throw;
    }
    catch (Exception)
    {
      OperationSubsystem.UpdateOperationStatus(operation, strings.PreviewTranscriptionFailed);
      throw;
    }
  }

  private Task OnLockTranscriptionAsync(Job job)
  {
    job.IsLocked = !job.IsLocked;
    // The editor stays read-only while the job is either locked or done, so unlocking a done job
    // still leaves it read-only.
    editorControl.IsReadOnly = job.IsLocked || job.IsDone;
    return Task.CompletedTask;
  }

  private async Task OnCompleteTranscriptionAsync(Session session, Job job, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    // The job token is taken before either branch, so both completing and uncompleting are
    // cancelled with the job.
    var cancellationToken = GetJobCancellationToken();
    try
    {
      // A done job is taken back to editing; an open one is completed (the sink asks and validates).
      if (job.IsDone)
      {
        // UncompleteJobAsync and CompleteJobAsync take no job argument; the job parameter is read
        // here only to choose the branch.
        var undone = await JobSubsystem.UncompleteJobAsync(cancellationToken);
        OperationSubsystem.UpdateOperationStatus(operation, undone ? strings.CompleteJobUndoSuccess : strings.CompleteJobUndoFailed);
        return;
      }
      // A false result from completing reports CompleteJobFailed without throwing.
      var completed = await JobSubsystem.CompleteJobAsync(cancellationToken);
      OperationSubsystem.UpdateOperationStatus(operation, completed ? strings.CompleteJobSuccess : strings.CompleteJobFailed);
    }
    catch (OperationCanceledException)
    {
      throw;
    }
    catch (Exception)
    {
      // One catch covers both branches, so an exception while undoing also reports
      // CompleteJobFailed.
      OperationSubsystem.UpdateOperationStatus(operation, strings.CompleteJobFailed);
      throw;
    }
  }

  private async Task OnInvalidateTranscriptionAsync(Session session, Job job, bool isJobDone, bool canInvalidate, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    // No is the default button. Anything but an explicit Yes returns without touching the job or
    // setting a status.
    if (MessageBox.Show(strings.InvalidateMessage, strings.InvalidateCaption, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
    {
      return;
    }
    // The session token is used because these steps span deactivating this job and activating
    // another.
    var cancellationToken = GetSessionCancellationToken();
    try
    {
      // The next job is looked up before anything changes. If it is null, the window is left with
      // no active job after invalidation.
      var nextJob = GetNextActiveJob(job);
      await JobSubsystem.DeactivateJobAsync(cancellationToken);
      // Invalidation runs only after deactivation. If it throws, no next job is activated and the
      // job stays inactive.
      await InvalidateJobAsync(job, cancellationToken);
      if (nextJob is not null)
      {
        await JobSubsystem.ActivateJobAsync(nextJob, cancellationToken);
      }
      OperationSubsystem.UpdateOperationStatus(operation, strings.InvalidateCompleted);
    }
    catch (OperationCanceledException)
    {
      throw;
    }
    catch (Exception)
    {
      OperationSubsystem.UpdateOperationStatus(operation, strings.InvalidateUnable);
      throw;
    }
  }

  /// <summary>
  /// Returns the job to the pool: the work item is checked in on the server and the local copy is
  /// removed, then the next active job is opened.
  /// </summary>
  private async Task OnRepoolTranscriptionAsync(Session session, Job job, int transcriptionId, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    if (MessageBox.Show(strings.RepoolMessage, strings.RepoolCaption, MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) != MessageBoxResult.Yes)
    {
      return;
    }
    var cancellationToken = GetSessionCancellationToken();
    try
    {
      // Order: pick the next job, deactivate this one, check the work item in on the server by
      // job.RemoteId, remove the local job, then activate the next. If the check-in throws, the
      // removal and activation are skipped and the job remains local but inactive.
      var nextJob = GetNextActiveJob(job);
      await JobSubsystem.DeactivateJobAsync(cancellationToken);
      await GetProxy().CheckInWorkItemAsync(job.RemoteId, session.Token, cancellationToken);
      await JobSubsystem.RemoveJobAsync(job, cancellationToken);
      if (nextJob is not null)
      {
        await JobSubsystem.ActivateJobAsync(nextJob, cancellationToken);
      }
      OperationSubsystem.UpdateOperationStatus(operation, strings.RepoolCompleted);
    }
    catch (OperationCanceledException)
    {
      throw;
    }
    catch (Exception)
    {
      OperationSubsystem.UpdateOperationStatus(operation, strings.RepoolFailed);
      throw;
    }
  }

  private async Task OnFindExistingTranscriptionAsync(Session session, Job job, bool isJobDone, int transcriptionId, Operation operation)
  {
    // The job's existing transcription is the prior one with its own id.
    var proxy = GetProxy();
    // The content comes from the job's TranscriptionURL; transcriptionId and isJobDone are not
    // read.
    var content = await proxy.GetTranscriptionContentAsync(job.TranscriptionURL, session.Token, GetJobCancellationToken());
    // A null response or null content string leaves the editor unchanged and reports that none was
    // found.
    if (content?.ContentString == null)
    {
      OperationSubsystem.UpdateOperationStatus(operation, "No existing transcription found.");
      return;
    }
    // The RTF string is encoded as UTF-8 bytes so the editor can read it as a stream with the
    // encoding it is told to use.
    using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(content.ContentString)))
    {
      await editorControl.LoadDocumentAsync(stream, Solridex.Editor.Common.ContentFormat.RTF, new System.Text.UTF8Encoding(true));
    }
    OperationSubsystem.UpdateOperationStatus(operation, "Existing transcription loaded.");
  }

  private async Task OnReprocessInstaNoteJobAsync(Session session, Job job, Operation operation)
  {
    // Without a reprocess URL the command does nothing, not even a status update.
    if (job.ReprocessInstaNoteJobURL == null)
    {
      return;
    }
    // IsReprocessing stays true for the whole call and is cleared in finally, whether the call
    // succeeds, fails or is cancelled.
    MainWindowViewModel.IsReprocessing = true;
    try
    {
      var proxy = GetProxy();
      var cancellationToken = GetJobCancellationToken();
      // The job's current demographics and its speech-to-text draft are sent for a new document.
      var reprocessJobInfo = new Solridex.ShadowSync.Model.InstaNoteReprocessJobInfo
      {
        Author = job.Author,
        DocumentType = job.DocumentType,
        Location = job.Location,
        STTDraftContent = job.STTDraft?.Content,
        DraftFormatID = job.STTDraft?.DraftFormatID,
      };
      // Two requests: the post returns a reprocess record whose ReprocessedURL is then fetched. A
      // null post result skips the fetch and leaves document null.
      var reprocess = await proxy.PostReprocessInstaNoteJobAsync(job.ReprocessInstaNoteJobURL, reprocessJobInfo, session.Token, cancellationToken);
      var document = reprocess == null ? null : await proxy.GetReprocessedInstaNoteDocumentAsync(reprocess.ReprocessedURL, session.Token, cancellationToken);
      // When no document content arrives, the editor keeps its text and no status is set.
      if (document?.ContentString != null)
      {
        using var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(document.ContentString));
        await editorControl.LoadDocumentAsync(stream, Solridex.Editor.Common.ContentFormat.RTF, new System.Text.UTF8Encoding(true));
        OperationSubsystem.UpdateOperationStatus(operation, "InstaNote job reprocessed.");
      }
    }
    finally
    {
      MainWindowViewModel.IsReprocessing = false;
    }
  }

  /// <summary>
  /// The medical terms twin of OnHighlightPHITerms: fetched once per job, then toggled.
  /// </summary>
  private async Task OnHighlightMedicalTerms(Session session, Job job, Operation operation)
  {
    // The command returns at once when highlighting is not allowed or the job has no medical terms
    // URL.
    if (MainWindowViewModel.CanHighlightMedicalWords == false || job.FilterMedicalTermsURL == null)
    {
      return;
    }
    // One key serves both as the cache key in job.HighlightTerms and as the highlighter group name
    // in the editor, so clearing, adding and visibility all act on the same words.
    const string highlightTermType = "Medical";
    // The command's enabled flag is off while the call runs. The finally block restores it on
    // every path, early returns included.
    MainWindowViewModel.IsHighlightMedicalWordsEnabled = false;
    MainWindowViewModel.IsReprocessing = true;
    try
    {
      // A fetch happens only when no words are cached for this job. A missing key, a null list or
      // an empty list all trigger one, so an empty answer is requested again on the next call.
      if (!job.HighlightTerms.TryGetValue(highlightTermType, out var words) || words == null || words.Count == 0)
      {
        string draftContent;
        using (var stream = new MemoryStream())
        {
          // The text sent is the editor's current content, written to memory as RTF and read back
          // as a string.
          await editorControl.SaveDocumentAsync(stream, Solridex.Editor.Common.ContentFormat.RTF, new System.Text.UTF8Encoding(true));
          // The stream is rewound because the save leaves it at its end; without this the reader
          // would return an empty string.
          stream.Seek(0, SeekOrigin.Begin);
          using var reader = new StreamReader(stream);
          draftContent = reader.ReadToEnd();
        }
        // A blank document returns with no status, and the highlighted flag is left as it was.
        if (string.IsNullOrWhiteSpace(draftContent))
        {
          return;
        }
        var proxy = GetProxy();
        var cancellationToken = GetJobCancellationToken();
        var info = new Solridex.ShadowSync.Model.InstaNoteHighlightTermsInfo { Client = job.Client, DraftContent = draftContent };
        var posted = await proxy.PostFilterMedicalTermsAsync(job.FilterMedicalTermsURL, info, session.Token, cancellationToken);
        // The post returns MedicalTermsURL, which a second request fetches for the word list. A
        // null post result skips that request.
        var result = posted == null ? null : await proxy.GetFilterMedicalTermsDocumentAsync(posted.MedicalTermsURL, session.Token, cancellationToken);
        if (result == null)
        {
          OperationSubsystem.UpdateOperationStatus(operation, "Medical Terms retrieval failed. Please try after some time");
          return;
        }
        // The fetched list is cached on the job under the term type and used for this call too.
        job.HighlightTerms[highlightTermType] = words = result.Content.Words;
      }
      // The group is cleared before words are added, so words from an earlier run do not
      // accumulate.
      editorControl.ClearHighlighterWords(highlightTermType);
      words?.ForEach(word => editorControl.AddHighlighterWord(highlightTermType, word));
      // The flag toggles on each call, so words are fetched once and later calls only show or hide
      // them. A null flag stays null when negated and is passed as false, hidden.
      MainWindowViewModel.IsMedicalTermsHighlighted = !MainWindowViewModel.IsMedicalTermsHighlighted;
      editorControl.SetHighlighterVisibility(highlightTermType, MainWindowViewModel.IsMedicalTermsHighlighted.GetValueOrDefault());
    }
    finally
    {
      MainWindowViewModel.IsHighlightMedicalWordsEnabled = true;
      MainWindowViewModel.IsReprocessing = false;
    }
  }

  /// <summary>
  /// availableJobs and operation are not read; a step of 1 selects the following loaded job and -1
  /// the preceding one.
  /// </summary>
  private async Task OnSelectNextJobAsync(System.Collections.ObjectModel.ObservableCollection<AvailableJobViewModel> availableJobs, Job job, Operation operation) =>
    await SelectAdjacentJobAsync(job, 1);

  private async Task OnSelectPreviousJobAsync(System.Collections.ObjectModel.ObservableCollection<AvailableJobViewModel> availableJobs, Job job, Operation operation) =>
    await SelectAdjacentJobAsync(job, -1);

  /// <summary>
  /// Moves to the loaded job before or after the current one, wrapping at either end.
  /// </summary>
  private async Task SelectAdjacentJobAsync(Job job, int step)
  {
    var jobs = JobSubsystem.GetLoadedJobs();
    // IndexOf gives -1 when the job is not among the loaded jobs, and the guard below stops there.
    int index = Array.IndexOf(jobs, job);
    // With fewer than two loaded jobs there is no other job to move to.
    if (jobs.Length < 2 || index < 0)
    {
      return;
    }
    // Adding jobs.Length before the modulo keeps the index non-negative. With 3 jobs, index 0 and
    // step -1 give (0 - 1 + 3) % 3 = 2, the last job; index 2 and step 1 give (2 + 1 + 3) % 3 = 0,
    // the first.
    var nextJob = jobs[(index + step + jobs.Length) % jobs.Length];
    var cancellationToken = GetSessionCancellationToken();
    await JobSubsystem.DeactivateJobAsync(cancellationToken);
    await JobSubsystem.ActivateJobAsync(nextJob, cancellationToken);
  }

  private async Task OnGetCharacterCountAsync(Session session, Job job, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    try
    {
      // The job is saved before GetMTCountsAsync is called with true and the job token. A failure
      // sets CharacterCountFailed and rethrows.
      await SaveJobToDiskAsync(job);
      await GetMTCountsAsync(job, true, session, GetJobCancellationToken());
      OperationSubsystem.UpdateOperationStatus(operation, strings.CharacterCountSuccess);
    }
    catch (OperationCanceledException)
    {
      throw;
    }
    catch (Exception)
    {
      OperationSubsystem.UpdateOperationStatus(operation, strings.CharacterCountFailed);
      throw;
    }
  }

  private Task OnShowDictationDetailsAsync(Session session, Job job)
  {
    // Only one details window is kept: any open one is closed before a new one is built for this
    // job.
    dictationDetailsWindow?.Close();
    dictationDetailsWindow = new DictationDetailsWindow { Owner = this, DataContext = job, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
    // The field is cleared whenever the window closes, so a window the user already closed is not
    // closed again.
    dictationDetailsWindow.Closed += (_, _) => dictationDetailsWindow = null;
    dictationDetailsWindow.Show();
    return Task.CompletedTask;
  }

  private async Task OnShowPoolAsync(Session session, bool canViewPool)
  {
    // An open pool window is brought forward instead of opening a second. The field is set only
    // while an earlier call is still awaiting its window.
    if (poolWindow != null)
    {
      poolWindow.Activate();
      return;
    }
    // A failed company user lookup throws before any window is shown.
    if (!DatabaseSubsystem.TryGetCompanyUser(session.Identity, out var companyUser))
    {
      throw new InvalidOperationException("Unable to access company user from local database");
    }
    // Settings are read once, so every refresh uses the ShowDocumentTypesByDescription value from
    // when the pool opened.
    var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
    var poolViewModel = new PoolViewModel();
    // Refresh shared by the first load and the refresh command. It replaces PoolItems with a new
    // collection each time and keeps IsUpdating true while it runs.
    async Task refreshAsync()
    {
      poolViewModel.IsUpdating = true;
      try
      {
        // A null response is treated as an empty pool.
        var items = await GetProxy().GetCompanyUserTranscriptionPoolAsync(companyUser.TranscriptionPoolURL, session.Token, GetSessionCancellationToken());
        poolViewModel.PoolItems = new System.Collections.ObjectModel.ObservableCollection<PoolItemViewModel>(
          (items ?? Enumerable.Empty<Solridex.InScribe.ServiceProxy.Containers.WorkItemContainer>())
            .Select(i => ViewModelFactory.CreatePoolItemViewModel(i.Content, DatabaseSubsystem, userSettings.ShowDocumentTypesByDescription, false)));
        poolViewModel.StatusMessage = null;
      }
      catch (Exception ex) when (ex is not OperationCanceledException)
      {
        poolViewModel.StatusMessage = "Unable to refresh the pool.";
      }
      finally
      {
        poolViewModel.IsUpdating = false;
      }
    }
    poolViewModel.RefreshPoolCommand = new ActionCommand(async _ => await refreshAsync());
    // Printing uses the items currently shown, or an empty list before the pool has loaded.
    poolViewModel.PrintPoolCommand = new ActionCommand(_ => ReportingSubsystem.PrintReport(new Subsystems.Reporting.FlowDocumentReports.TranscriptionPoolReport(
      (poolViewModel.PoolItems ?? Enumerable.Empty<PoolItemViewModel>()).Select(ReportingModelFactory.CreateTranscriptionPoolEntity).ToList(),
      ReportingModelFactory.CreateReportingLabelsEntity(LocalizationSubsystem.Current), "Transcription Pool")));
    poolWindow = new PoolWindow { Owner = this, DataContext = poolViewModel, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language };
    try
    {
      // The window is shown before the first refresh, so it appears at once and can show its
      // updating state while items load.
      poolWindow.Show();
      await refreshAsync();
      // The handler waits until the view model reports it is done or the session token is
      // cancelled. The finally block then closes the window and clears the field on every exit
      // path.
      await poolWindow.WhenDataContextIsDoneAsync(GetSessionCancellationToken());
    }
    finally
    {
      poolWindow?.Close();
      poolWindow = null;
    }
  }

  private async Task OnShowShortcutKeyListAsync(Session session, ShortcutSettingsViewModel shortcutSettings)
  {
    // The shortcutSettings flow value is not read; the list is built from the current user
    // settings with defaults.
    var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
    await ShowShortcutKeyListAsync(CreateShortcutKeyListViewModel(userSettings), GetSessionCancellationToken());
  }

  #endregion

  #region Shortcut files

  private void OnExportShortcutsCommand()
  {
    var dialog = new SaveFileDialog { Filter = "Shortcut files (*.xml)|*.xml", DefaultExt = ".xml" };
    if (dialog.ShowDialog(this) != true)
    {
      return;
    }
    // When the user has no shortcut settings, a new empty ShortcutSettings is written instead.
    var shortcutSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ShortcutSettings ?? new ShortcutSettings();
    // Using declarations dispose in reverse order at the end of the method, the writer before the
    // stream, so the writer flushes into a stream that is still open.
    using var stream = File.Create(dialog.FileName);
    using var xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Async = true });
    Solridex.Core.IXmlSerializer<ShortcutSettings> serializer = new SettingsXmlObjectSerializer();
    xmlWriter.WriteStartElement("ShortcutSettings", SettingsXmlObjectSerializer.NAMESPACE_Settings);
    // The async serializer is waited on synchronously, so the UI thread is held until the XML is
    // written.
    serializer.SerializeAsync(shortcutSettings, xmlWriter).GetAwaiter().GetResult();
  }

  private async void OnImportShortcutsCommand()
  {
    // As an async void method its exceptions cannot reach a caller, so every failure is handled
    // here: it is traced and shown in a message box.
    try
    {
      var dialog = new OpenFileDialog { Filter = "Shortcut files (*.xml)|*.xml" };
      if (dialog.ShowDialog(this) != true)
      {
        return;
      }
      ShortcutSettings shortcutSettings;
      using (var stream = File.OpenRead(dialog.FileName))
      using (var xmlReader = XmlReader.Create(stream, new XmlReaderSettings { Async = true }))
      {
        Solridex.Core.IXmlSerializer<ShortcutSettings> serializer = new SettingsXmlObjectSerializer();
        // MoveToContent skips the XML declaration and whitespace so the reader sits on the root
        // element when deserializing starts.
        xmlReader.MoveToContent();
        shortcutSettings = await serializer.DeserializeAsync(xmlReader);
      }
      // Update runs before SaveAsync, so a save failure is reported after the imported settings
      // are already applied in memory.
      SettingsSubsystem.Update(shortcutSettings);
      await SettingsSubsystem.SaveAsync();
    }
    catch (Exception ex)
    {
      traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to import shortcuts: {0}", ex);
      MessageBox.Show("Unable to import shortcuts.", "Import Shortcuts", MessageBoxButton.OK, MessageBoxImage.Error);
    }
  }

  #endregion

  #region Dictation playback

  private Task OnMarkDictationIndexAsync(Job job, bool isJobDone, bool isMediaPlayerControllable, Operation operation)
  {
    // The index is taken from the position the view model shows, not read from the player.
    job.DictationIndex = MainWindowViewModel.DictationPosition;
    OperationSubsystem.UpdateOperationStatus(operation, "Dictation index marked.");
    return Task.CompletedTask;
  }

  private Task OnJumpToDictationIndexAsync(Job job, TimeSpan dictationIndex, bool isMediaPlayerControllable, Operation operation)
  {
    // Both the shown position and the player are set, so the two agree at once.
    MainWindowViewModel.DictationPosition = dictationIndex;
    AudioPlayerSubsystem.Position = dictationIndex;
    return Task.CompletedTask;
  }

  private Task OnClearDictationIndexAsync(Job job, bool isJobDone, TimeSpan dictationIndex, Operation operation)
  {
    // The dictationIndex flow value only gates the command; the job's index becomes null.
    job.DictationIndex = null;
    OperationSubsystem.UpdateOperationStatus(operation, "Dictation index cleared.");
    return Task.CompletedTask;
  }

  /// <summary>The speed shown and the player's rate take the new value.</summary>
  private void SetDictationSpeed(decimal speed) =>
    AudioPlayerSubsystem.PlaybackRate = (double)(MainWindowViewModel.DictationSpeed = speed);

  /// <summary>The volume shown and the player's take the new value.</summary>
  private void SetDictationVolume(decimal volume) =>
    AudioPlayerSubsystem.Volume = (double)(MainWindowViewModel.DictationVolume = volume);

  /// <summary>
  /// The parameter is the new rate; it is kept within the 0.5 to 2.0 range the faster and slower
  /// commands respect.
  /// </summary>
  private Task OnSetPlaybackRateAsync(Session session, object? parameter)
  {
    // A null parameter is ignored. Other values are converted with the invariant culture, so the
    // string "1.5" reads the same under any locale, then clamped: 3 becomes 2.0 and 0.2 becomes
    // 0.5.
    if (parameter != null)
    {
      SetDictationSpeed(Math.Clamp(Convert.ToDecimal(parameter, System.Globalization.CultureInfo.InvariantCulture), 0.5m, 2.0m));
    }
    return Task.CompletedTask;
  }

  private Task OnResetPlaybackRateAsync(Session session)
  {
    // Reset to normal speed, 1.0.
    SetDictationSpeed(1.0m);
    return Task.CompletedTask;
  }

  private Task OnIncreasePlaybackRateAsync(decimal dictationSpeed)
  {
    // Steps up from the flowed speed with a cap of 2.0: 1.95 + 0.1 = 2.05 becomes 2.0.
    SetDictationSpeed(Math.Min(dictationSpeed + PLAYBACK_STEP, 2.0m));
    return Task.CompletedTask;
  }

  private Task OnDecreasePlaybackRateAsync(decimal dictationSpeed)
  {
    // Steps down with a floor of 0.5: 0.55 - 0.1 = 0.45 becomes 0.5.
    SetDictationSpeed(Math.Max(dictationSpeed - PLAYBACK_STEP, 0.5m));
    return Task.CompletedTask;
  }

  private Task OnSetVolumeAsync(Session session, Job job, bool isMediaPlayerControllable, object? parameter)
  {
    if (parameter != null)
    {
      // Volume is clamped to 0.1 through 1.0, so the set command cannot reach zero: 0 becomes 0.1.
      SetDictationVolume(Math.Clamp(Convert.ToDecimal(parameter, System.Globalization.CultureInfo.InvariantCulture), 0.1m, 1.0m));
    }
    return Task.CompletedTask;
  }

  private Task OnIncreaseVolumeAsync(decimal dictationVolume)
  {
    // Volume reuses the playback step, capped at 1.0: 0.95 + 0.1 becomes 1.0.
    SetDictationVolume(Math.Min(dictationVolume + PLAYBACK_STEP, 1.0m));
    return Task.CompletedTask;
  }

  private Task OnDecreaseVolumeAsync(decimal dictationVolume)
  {
    // Floor 0.1: 0.15 - 0.1 = 0.05 becomes 0.1.
    SetDictationVolume(Math.Max(dictationVolume - PLAYBACK_STEP, 0.1m));
    return Task.CompletedTask;
  }

  /// <summary>
  /// Switches the player between the job's dictation and its correction dictation, keeping the
  /// playback position at the start of the newly loaded one.
  /// </summary>
  private async Task OnToggleCorrectionPlaybackAsync(Job job, bool isJobDone, bool correctionsAvailable, Operation operation)
  {
    // The flag is flipped first because its new value chooses which dictation is loaded. The
    // player is stopped before the new stream replaces the old one.
    MainWindowViewModel.IsCorrectionPlayback = !MainWindowViewModel.IsCorrectionPlayback;
    AudioPlayerSubsystem.Stop();
    await LoadDictationAsync(job, MainWindowViewModel.IsCorrectionPlayback);
    MainWindowViewModel.DictationPosition = TimeSpan.Zero;
  }

  /// <summary>
  /// The position slider moved by the user (to a value other than the one playback shows there)
  /// moves the player to it; its value is in minutes, as the slider shows the position.
  /// </summary>
  private void PositionSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
  {
    if (e.NewValue != MainWindowViewModel.DictationPosition.TotalMinutes)
    {
      // The slider value is in minutes: 1.5 moves the player to 1 minute 30 seconds.
      AudioPlayerSubsystem.Position = TimeSpan.FromMinutes(e.NewValue);
    }
  }

  /// <summary>Loads the job's dictation, or its correction dictation, into the player.</summary>
  private async Task LoadDictationAsync(Job job, bool correction)
  {
    // The stream is disposed when this method returns, which is after LoadAsync has completed.
    using var stream = new MemoryStream();
    if (correction)
    {
      await job.SaveCorrectionDictationAsync(stream);
    }
    else
    {
      await job.SaveDictationAsync(stream);
    }
    // The save leaves the stream at its end, so it is rewound before the player reads it.
    stream.Seek(0, SeekOrigin.Begin);
    // The media type follows the chosen dictation, while the same DictationLatents are passed for
    // both.
    await AudioPlayerSubsystem.LoadAsync(stream, correction ? job.CorrectionDictationMediaType : job.DictationMediaType, job.DictationLatents);
  }

  private Task OnMoveVoiceToEditCursorAsync(bool isASR, Operation operation)
  {
    // With no voice cursor fragment at the caret the playback position is left alone; isASR and
    // operation are not read.
    var fragment = editorControl.GetVoiceCursorFragmentAtCaret();
    if (fragment != null)
    {
      MovePlaybackToCursor(fragment);
    }
    return Task.CompletedTask;
  }

  private Task OnAttachVoiceCursorToEditCursorAsync(bool isASR)
  {
    // Each call flips whether the voice cursor follows the edit cursor.
    editorControl.IsVoiceCursorAttached = !editorControl.IsVoiceCursorAttached;
    return Task.CompletedTask;
  }

  private Task OnSkipSilencesAsync(bool hasLatentInformation)
  {
    // The field holds the toggle state, and the player is given the new value on each call.
    skipSilences = !skipSilences;
    AudioPlayerSubsystem.SkipSilences(skipSilences);
    return Task.CompletedTask;
  }

  #endregion

  #region Prior dictation

  /// <summary>
  /// Null when the prior transcriptions window is closed or its data context is of another type, so
  /// each prior dictation handler checks it first.
  /// </summary>
  private PriorTranscriptionsViewModel? PriorTranscriptionsViewModel => priorTranscriptionsWindow?.DataContext as PriorTranscriptionsViewModel;

  /// <summary>
  /// Links the selected prior transcription to the current job as the one it appends to.
  /// </summary>
  private void OnAppendPriorDictationAsync()
  {
    var viewModel = PriorTranscriptionsViewModel;
    // Only the first selected result is used. A closed window, an empty selection or no current
    // job leaves everything unchanged.
    var selected = viewModel?.SelectedSearchResults?.FirstOrDefault();
    var job = JobSubsystem.GetCurrentJob();
    if (selected == null || job == null)
    {
      return;
    }
    job.AppendTranscriptionID = selected.TranscriptionId;
    // viewModel is non-null here, since selected could only be found through it.
    viewModel.IsJobAppended = true;
  }

  private void OnUnappendPriorDictationAsync()
  {
    var job = JobSubsystem.GetCurrentJob();
    if (job == null)
    {
      return;
    }
    // The job's link is cleared even when the prior transcriptions window is closed; the view
    // model flag is updated only when it is open.
    job.AppendTranscriptionID = null;
    if (PriorTranscriptionsViewModel is { } viewModel)
    {
      viewModel.IsJobAppended = false;
    }
  }

  private Task OnSetPriorDictationVolumeAsync(object? parameter)
  {
    if (PriorTranscriptionsViewModel is { } viewModel && parameter != null)
    {
      // Same 0.1 to 1.0 clamp as the main volume, applied only to the prior dictation view model.
      viewModel.DictationVolume = Math.Clamp(Convert.ToDecimal(parameter, System.Globalization.CultureInfo.InvariantCulture), 0.1m, 1.0m);
    }
    return Task.CompletedTask;
  }

  private void OnIncreasePriorDictationVolumeAsync(decimal dictationVolume)
  {
    if (PriorTranscriptionsViewModel is { } viewModel)
    {
      // Steps from the flowed value, with the same cap and floor as the main player's volume.
      viewModel.DictationVolume = Math.Min(dictationVolume + PLAYBACK_STEP, 1.0m);
    }
  }

  private void OnDecreasePriorDictationVolumeAsync(decimal dictationVolume)
  {
    if (PriorTranscriptionsViewModel is { } viewModel)
    {
      viewModel.DictationVolume = Math.Max(dictationVolume - PLAYBACK_STEP, 0.1m);
    }
  }

  #endregion

  #region Editor

  /// <summary>
  /// Find and Replace open the same window; the job values only gate the commands.
  /// </summary>
  private async Task OnFindAsync(Job job) => await ShowFindReplaceAsync();

  private async Task OnReplaceAsync(Job job, bool isJobDone) => await ShowFindReplaceAsync();

  private Task ShowFindReplaceAsync()
  {
    // Each call opens a new modeless window over the editor, and no reference is kept, so several
    // can be open at once.
    new Solridex.InScribe.Windows.FindReplaceWindow(editorControl) { Owner = this, WindowStartupLocation = WindowStartupLocation.CenterOwner, Language = Language }.Show();
    return Task.CompletedTask;
  }

  /// <summary>
  /// Opens the operating system's character map; a failure is reported with the localized message.
  /// </summary>
  private Task OnShowCharacterMapAsync()
  {
    try
    {
      // charmap.exe is started by name through the shell. A launch failure is traced and shown,
      // not rethrown.
      StartProcessWithUseShellExecute("charmap.exe");
    }
    catch (Exception ex)
    {
      traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to show character map: {0}", ex);
      var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
      MessageBox.Show(strings.CharacterMapFailedMessage, strings.CharacterMapFailedCaption, MessageBoxButton.OK, MessageBoxImage.Error);
    }
    return Task.CompletedTask;
  }

  /// <summary>
  /// Steps to the next lower offered zoom level (or by ZOOM_STEP when none is offered below).
  /// </summary>
  private Task OnDecreaseZoomLevelAsync(double zoomLevel) =>
    SetZoomLevelAsync(MainWindowViewModel.ZoomLevels?.Select(i => i.Value).Where(i => i < zoomLevel).DefaultIfEmpty(zoomLevel - ZOOM_STEP).Max() ?? zoomLevel - ZOOM_STEP);

  /// <summary>
  /// Picks the smallest offered level above the current one. With levels 0.75, 1.0 and 1.25 at 1.0
  /// this gives 1.25; at 1.25 nothing is higher, so 1.25 + 0.1 = 1.35. A null ZoomLevels list also
  /// falls back to the step.
  /// </summary>
  private Task OnIncreaseZoomLevelAsync(double zoomLevel) =>
    SetZoomLevelAsync(MainWindowViewModel.ZoomLevels?.Select(i => i.Value).Where(i => i > zoomLevel).DefaultIfEmpty(zoomLevel + ZOOM_STEP).Min() ?? zoomLevel + ZOOM_STEP);

  /// <summary>
  /// A null parameter does nothing. Otherwise the value is parsed with the invariant culture and
  /// goes through the same rounding as the other zoom changes.
  /// </summary>
  private Task OnSetEditorZoomLevelAsync(Session session, object? parameter) =>
    parameter == null ? Task.CompletedTask : SetZoomLevelAsync(Convert.ToDouble(parameter, System.Globalization.CultureInfo.InvariantCulture));

  /// <summary>
  /// Makes the current zoom level the user's default (the level each job opens with).
  /// </summary>
  private async Task OnSetDefaultZoomLevelAsync(Job job)
  {
    var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
    // The editor's current zoom is stored, not anything from the job, which only gates the
    // command.
    userSettings.EditorZoomLevel = MainWindowViewModel.ZoomLevel;
    SettingsSubsystem.UpdateInScribeUserSettings(userSettings);
    await SettingsSubsystem.SaveAsync();
  }

  private Task SetZoomLevelAsync(double zoomLevel)
  {
    // Rounding to two places removes double drift from stepping: 1.0 + 0.1 + 0.1 is
    // 1.2000000000000002 before rounding and 1.2 after.
    zoomLevel = Math.Round(zoomLevel, 2);
    // The view model and the editor both take the rounded value, so the shown zoom and the applied
    // zoom match.
    MainWindowViewModel.ZoomLevel = zoomLevel;
    editorControl.ZoomLevel = zoomLevel;
    return Task.CompletedTask;
  }

  private Task OnMaximizeEditorAsync(MainWindowViewModel mainWindowViewModel)
  {
    var windowConfiguration = mainWindowViewModel.WindowConfiguration;
    // A null MaximizeEditor counts as false, so the first toggle maximizes the editor.
    windowConfiguration.MaximizeEditor = !windowConfiguration.MaximizeEditor.GetValueOrDefault();
    return Task.CompletedTask;
  }

  private Task OnResetPanelSizesAsync(MainWindowViewModel mainWindowViewModel)
  {
    ResetListPanelWidthsToDefault();
    return Task.CompletedTask;
  }

  #endregion

  #region Jumps and focus

  private Task OnJumpToEditorAsync(Job job)
  {
    editorControl.Focus();
    return Task.CompletedTask;
  }

  private async Task OnJumpToFirstDataCommandAsync(Job job, bool isJobDone)
  {
    // The editor is focused before JumpToFirstFieldAsync runs with the job token.
    editorControl.Focus();
    await JumpToFirstFieldAsync(GetJobCancellationToken());
  }

  /// <summary>
  /// Shows the demographics panel (leaving a maximized editor) and focuses the field group's first
  /// focusable element; text is selected so typing replaces it.
  /// </summary>
  private async Task OnJumpToDemographicsFieldAsync(UIElement demographicsPanel, UIElement fieldGroup, WindowConfigurationViewModel windowConfiguration)
  {
    // A maximized editor is restored first so the demographics panel can be shown.
    if (windowConfiguration.MaximizeEditor.GetValueOrDefault())
    {
      windowConfiguration.MaximizeEditor = false;
    }
    if (Demographics_TabItem != null)
    {
      Demographics_TabItem.IsSelected = true;
    }
    // The focus step is queued on the dispatcher and awaited, so the method ends only after focus
    // has been tried.
    await Dispatcher.InvokeAsync(() =>
    {
      // A focusable field group takes focus itself. Otherwise its first focusable, enabled and
      // visible descendant does, or nothing when there is none.
      var target = fieldGroup.Focusable ? fieldGroup : FindFocusable(fieldGroup);
      target?.Focus();
      if (target is TextBox textBox)
      {
        textBox.SelectAll();
      }
    });
  }

  private static UIElement? FindFocusable(DependencyObject parent)
  {
    // Depth-first search in child order: each child is tested before its own children, so an outer
    // element wins over elements inside it, and earlier siblings win over later ones.
    for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
    {
      var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
      if (child is UIElement { Focusable: true, IsEnabled: true, IsVisible: true } element)
      {
        return element;
      }
      if (FindFocusable(child) is { } found)
      {
        return found;
      }
    }
    return null;
  }

  private Task OnJumpToAssociatesFieldAsync(TranscriptionCCsControl control)
  {
    // Each list field jump delegates to the control's FocusTextBox.
    control.FocusTextBox();
    return Task.CompletedTask;
  }

  private Task OnJumpToSignaturesFieldAsync(AdditionalAuthenticatorsControl control)
  {
    control.FocusTextBox();
    return Task.CompletedTask;
  }

  private Task OnJumpToCommentTagsFieldAsync(CommentTagsControl control)
  {
    control.FocusTextBox();
    return Task.CompletedTask;
  }

  private Task OnJumpToCommentsFieldAsync(CommentsControl control)
  {
    control.FocusTextBox();
    return Task.CompletedTask;
  }

  private Task OnJumpToQARatingsFieldAsync(bool showRatingsTab)
  {
    // The showRatingsTab flow value gates the command and is not read; the tab is selected before
    // the ratings tree is focused.
    Ratings_TabItem.IsSelected = true;
    ratingsControl.treeRatings.Focus();
    return Task.CompletedTask;
  }

  private Task OnJumpToSTTDraftAsync(bool showSTTDraftsTab)
  {
    // The tab is selected first, then the draft editor is focused.
    STTDraft_TabItem.IsSelected = true;
    STTDraftEditor.Focus();
    return Task.CompletedTask;
  }

  /// <summary>
  /// Like the other list panels: with ResizeListPanelsOnFocus on, the associates panel takes the
  /// space (-1d) and the other list panels shrink.
  /// </summary>
  private Task OnFocusAssociatesAsync(TranscriptionCCsControl control)
  {
    // A null ResizeListPanelsOnFocus counts as off, and then the panel widths are left unchanged.
    if (SettingsSubsystem.GetInScribeUserSettingsWithDefaults().ResizeListPanelsOnFocus.GetValueOrDefault())
    {
      MainWindowViewModel.WindowConfiguration.AuthorizersPanelWidth = MINIMIZED_LISTPANEL_SIZE;
      MainWindowViewModel.WindowConfiguration.AssociatesPanelWidth = MAXIMIZED_LISTPANEL_SIZE;
      MainWindowViewModel.WindowConfiguration.CommentTagsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
      MainWindowViewModel.WindowConfiguration.CommentsPanelWidth = MINIMIZED_LISTPANEL_SIZE;
    }
    return Task.CompletedTask;
  }

  // The other list panels on focus: each takes the space through its Maximize...Panel method
  // (MainWindow.Pins.cs) when ResizeListPanelsOnFocus is on.
  private Task OnFocusCommentsAsync(CommentsControl control) => MaximizeCommentsPanelAsync(control);

  private Task OnFocusCommentTagsAsync(CommentTagsControl control) => MaximizeCommentTagsPanel(control);

  private Task OnFocusDiscreteDataAsync(DiscreteDataControl control) => MaximizeDiscreteDataPanel(control);

  private Task OnFocusAuthenticatorsAsync(AdditionalAuthenticatorsControl control) => MaximizeAuthorizersPanelAsync(control);

  #endregion

  #region Comments, discrete data, QA ratings

  private Task OnShowCommentsAsync()
  {
    // Comments share the panel with discrete data (OnShowDiscreteDataAsync sets it true).
    MainWindowViewModel.WindowConfiguration.ShowDiscreteData = false;
    return Task.CompletedTask;
  }

  private Task OnEditDiscreteDataAsync(Job job, bool isJobDone, FieldViewModel field, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    var editWordViewModel = new EditWordViewModel { Word = field.Value };
    // The dialog is not awaited here. Its task is continued on the current synchronization
    // context, so the field and the job are updated on the UI thread once it ends.
    var value = AskForWordAsync(editWordViewModel, this, GetJobCancellationToken());
    return value.ContinueWith(t =>
    {
      // A null result means the edit was cancelled and the field keeps its value. If the dialog
      // task faults, reading Result rethrows inside the continuation and the returned task faults.
      if (t.Result == null)
      {
        OperationSubsystem.UpdateOperationStatus(operation, strings.DiscreteDataCancelled);
        return;
      }
      field.Value = t.Result;
      // After each change the job gets a new copy of every row.
      SyncDiscreteData(job);
      OperationSubsystem.UpdateOperationStatus(operation, strings.DiscreteDataUpdated);
    }, TaskScheduler.FromCurrentSynchronizationContext());
  }

  private Task OnDeleteDiscreteDataAsync(Job job, bool isJobDone, FieldViewModel field, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    // No is the default button; the row is removed and the job synced only on Yes.
    if (MessageBox.Show(strings.DiscreteDataDeleteMessage, strings.DiscreteDataDeleteCaption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
    {
      MainWindowViewModel.CurrentJobDiscreteDataFields.Remove(field);
      SyncDiscreteData(job);
    }
    return Task.CompletedTask;
  }

  /// <summary>
  /// Copies the discrete data rows shown in the panel back to the job.
  /// </summary>
  private void SyncDiscreteData(Job job)
  {
    // Each row is copied into a new Field holding just the name and value, so later edits to the
    // rows reach the job only at the next sync.
    job.DiscreteDataFields = MainWindowViewModel.CurrentJobDiscreteDataFields
      .Select(i => new Field { Name = i.Name, Value = i.Value })
      .ToList();
  }

  /// <summary>
  /// Adds a feedback rating of the chosen type under it, selects it and marks the editor
  /// selection with a bookmark the rating keeps as its error marker.
  /// </summary>
  private Task OnAddQARatingAsync(Job job, bool jobIsDone, QARatingViewModel rating, Operation operation)
  {
    // A new GUID in "N" format, 32 hex digits with no dashes, names the bookmark, so each rating
    // marks its own place in the text.
    var errorMarker = Guid.NewGuid().ToString("N");
    editorControl.AddBookmark(errorMarker);
    var feedbackRating = new QAFeedbackRatingViewModel
    {
      Parent = rating,
      Name = rating.Name,
      RatingId = rating.Id,
      CategoryId = rating.Parent?.Id,
      DictationTime = MainWindowViewModel.DictationPosition,
      ErrorMarker = errorMarker,
    };
    // When rating.Items is null, the feedback rating is still added to the job's flat list of
    // feedback ratings.
    rating.Items?.Add(feedbackRating);
    MainWindowViewModel.CurrentJobQAFeedbackRatings.Add(feedbackRating);
    feedbackRating.IsSelected = true;
    MainWindowViewModel.SelectedQARating = feedbackRating;
    // The ratings are written to the job after the new one is selected.
    SyncQARatings(job);
    return Task.CompletedTask;
  }

  private Task OnSelectQARatingAsync(Job job, bool jobIsDone, QAFeedbackRatingViewModel rating, Operation operation)
  {
    // Selecting an existing rating shows the text it marks.
    editorControl.GoToBookmark(rating.ErrorMarker);
    // Focus returns to the editor, where the bookmarked text is shown.
    editorControl.Focus();
    return Task.CompletedTask;
  }

  #endregion

  #region Patient, author, associates, authenticators

  private async Task OnEditPatientAsync(Session session, Job job, bool isJobDone, bool canUpload, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    try
    {
      var patientDetailsViewModel = CreatePatientDetailsViewModel(job);
      // A true result applies the edited details to the job; false reports cancelled and leaves
      // the job unchanged.
      if (await GetPatientDetailsAsync(patientDetailsViewModel, this, GetJobCancellationToken()))
      {
        MainWindow.ModelPersistence.ApplyEditPatientViewModelToJob(patientDetailsViewModel, job);
        OperationSubsystem.UpdateOperationStatus(operation, strings.EditPatientUpdated);
      }
      else
      {
        OperationSubsystem.UpdateOperationStatus(operation, strings.EditPatientCancelled);
      }
    }
    catch (OperationCanceledException)
    {
      throw;
    }
    catch (Exception)
    {
      OperationSubsystem.UpdateOperationStatus(operation, strings.EditPatientUnable);
      throw;
    }
  }

  /// <summary>
  /// Inserts the job author's name at the caret, the author counterpart of InsertAssociate.
  /// </summary>
  private Task OnInsertAuthorAsync(Session session, Job job, bool isJobDone, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    // The job's Author is matched by Id against the loaded authors. No list or no match reports
    // the unable status and inserts nothing.
    var author = MainWindowViewModel.Authors?.FirstOrDefault(i => i.Id == job.Author);
    if (author == null)
    {
      OperationSubsystem.UpdateOperationStatus(operation, strings.InsertAuthorUnable);
      return Task.CompletedTask;
    }
    editorControl.InsertText(author.FullName);
    OperationSubsystem.UpdateOperationStatus(operation, strings.InsertAuthorCompleted);
    return Task.CompletedTask;
  }

  private async Task OnCreatePatientAssociateAsync(Job job, bool isJobDone, Solridex.InScribe.Subsystems.Job.Patient patient, bool isPatientAssociatesMode, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    // Yes is the default button here, unlike the delete and invalidate prompts. The associate gets
    // only the patient's first and last names.
    if (MessageBox.Show(strings.CCAddPatientMessage, strings.CCAddPatientMessageCaption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) != MessageBoxResult.Yes)
    {
      OperationSubsystem.UpdateOperationStatus(operation, strings.AddAssociateCancelled);
      return;
    }
    var associate = new AssociateViewModel
    {
      FirstName = patient.FirstName,
      LastName = patient.LastName,
      AssociateCreationType = AssociateCreationType.Patient,
    };
    MainWindowViewModel.CurrentJobAssociates.Add(associate);
    SyncAssociates(job);
    OperationSubsystem.UpdateOperationStatus(operation, strings.AddAssociateAdded);
    // Awaiting a completed task only keeps the async form.
    await Task.CompletedTask;
  }

  private async Task OnSearchAssociateByFullNameAsync(Session session, Job job, bool isJobDone, string associateName, Operation operation)
  {
    var strings = LocalizationSubsystem.Current.MainWindow.CommandBindings;
    try
    {
      var cancellationToken = GetJobCancellationToken();
      var userSettings = SettingsSubsystem.GetInScribeUserSettingsWithDefaults();
      // A job with no client, or a client missing from the local database, throws, and the catch
      // below sets the search-failed status.
      if (job.Client == null || !DatabaseSubsystem.TryGetClient(job.Client, out var clientEntity))
      {
        throw new InvalidOperationException("Client entity not found.");
      }
      // The typed name is the full name only; SearchAssociatesAsync hands Benchmark KB its last word as the last name.
      var criteria = CreateAssociateSearchCriteriaViewModel(null, null, null, associateName, null, null, null, null,
        userSettings.AssociateSettings?.PunctuateGreeting ?? false, 0, 100);
      // The search runs with the job token, so it is cancelled with the job.
      var searchViewModel = CreateAssociateSearchViewModel(criteria, session, clientEntity, userSettings, cancellationToken);
      await SearchAssociatesAsync(searchViewModel, session, clientEntity, userSettings, true, cancellationToken);
      // One match is taken as is; several open the search window; none shows nothing.
      var associate = await AskForAssociateAsync(searchViewModel, false, false, this, cancellationToken);
      // A null associate reports not found, and AvailableAssociateName keeps its value.
      if (associate == null)
      {
        OperationSubsystem.UpdateOperationStatus(operation, strings.SearchAssociateNotFound);
        return;
      }
      MainWindowViewModel.CurrentJobAssociates.Add(associate);
      // The typed name is cleared only after an associate has been added.
      MainWindowViewModel.AvailableAssociateName = null;
      SyncAssociates(job);
      OperationSubsystem.UpdateOperationStatus(operation, strings.SearchAssociateFound);
    }
    catch (OperationCanceledException)
    {
      throw;
    }
    catch (Exception)
    {
      OperationSubsystem.UpdateOperationStatus(operation, strings.SearchAssociateUnableToSearch);
      throw;
    }
  }

  private Task OnAddAuthenticatorAsync(Job job, bool isJobDone, Operation operation)
  {
    // A blank authenticator is added, selected and synced to the job, then its text box is
    // focused.
    var authenticator = new AuthenticatorViewModel();
    MainWindowViewModel.CurrentJobAuthenticators.Add(authenticator);
    MainWindowViewModel.SelectedAuthenticator = authenticator;
    SyncAdditionalAuthenticators(job);
    additionalAuthenticatorsControl.FocusTextBox();
    return Task.CompletedTask;
  }

  private Task OnDeleteAuthenticatorAsync(Job job, bool isJobDone, AuthenticatorViewModel authenticator, Operation operation)
  {
    // Removing an authenticator that is not in the list changes nothing there, but the job is
    // still synced.
    MainWindowViewModel.CurrentJobAuthenticators.Remove(authenticator);
    SyncAdditionalAuthenticators(job);
    return Task.CompletedTask;
  }

  /// <summary>
  /// The position flow value only gates the command; step -1 moves up and 1 moves down.
  /// </summary>
  private Task OnMoveAuthenticatorUpAsync(Job job, bool isJobDone, AuthenticatorViewModel authenticator, Solridex.DataFlow.Flows.CollectionPosition position, Operation operation) =>
    MoveAuthenticator(job, authenticator, -1);

  private Task OnMoveAuthenticatorDownAsync(Job job, bool isJobDone, AuthenticatorViewModel authenticator, Solridex.DataFlow.Flows.CollectionPosition position, Operation operation) =>
    MoveAuthenticator(job, authenticator, 1);

  /// <summary>
  /// Moves the selected authenticator one place, keeps it selected and writes the order to the job.
  /// </summary>
  private Task MoveAuthenticator(Job job, AuthenticatorViewModel authenticator, int step)
  {
    var authenticators = MainWindowViewModel.CurrentJobAuthenticators;
    int index = authenticators.IndexOf(authenticator);
    int newIndex = index + step;
    // The move is skipped when the authenticator is not found or would leave the list. With 3
    // items, moving index 0 up gives -1 and moving index 2 down gives 3, and both are ignored.
    if (index < 0 || newIndex < 0 || newIndex >= authenticators.Count)
    {
      return Task.CompletedTask;
    }
    // ObservableCollection.Move raises a single move notification rather than a remove and an
    // insert. Selection is set again afterwards.
    authenticators.Move(index, newIndex);
    MainWindowViewModel.SelectedAuthenticator = authenticator;
    SyncAdditionalAuthenticators(job);
    return Task.CompletedTask;
  }

  #endregion
}
