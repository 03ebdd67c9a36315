/*
 * Moves jobs between the server and this client: it checks out work items, downloads their
 * transcript, dictation audio and optional extras into jobs, and uploads finished transcriptions.
 * Registered listeners steer each download batch: any of them can veto more fetching, they supply
 * work item IDs to exclude, and they are told when a batch starts, as each job downloads and
 * progresses, and when the batch ends. The proxy comes from the connection settings subsystem and
 * the session and checkout URL from the session subsystem. Jobs being uploaded are tracked so
 * grounded job flows can pause them.
 */
using Solridex.DataFlow;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using static Solridex.InScribe.ServiceProxy.ProxyDelegates;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Storage;
using Solridex.ShadowSync.Model;
using CompanyUser = Solridex.InScribe.Subsystems.Database.Entities.CompanyUser;
using CompanyUserSettings = Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Transfer
{
  public class TransferSubsystem : IConnectionSettingsSubsystemSink, ISessionSubsystemSink
  {
    private TraceSource traceSource;
    private ConnectionSettingsSubsystem connectionSettingsSubsystem;
    private SessionSubsystem sessionSubsystem;
    private StorageSubsystem storageSubsystem;
    private DatabaseSubsystem databaseSubsystem;
    private Session.Session session;
    /// <summary>
    /// Set only in StartedSessionAsync from the company user record and used as the checkout
    /// endpoint; it is not cleared when the session closes.
    /// </summary>
    private Uri sessionCheckoutWorkItemsURL;
    /// <summary>
    /// A set, so each sink is held at most once; AddListener and RemoveListener change it under
    /// lockObject.
    /// </summary>
    private HashSet<ITransferSubsystemSink> observers = new HashSet<ITransferSubsystemSink>();
    private TaskScheduler taskScheduler;
    /// <summary>
    /// One slot, so only one download batch runs at a time and a second DownloadMoreJobsAsync call
    /// waits for the first.
    /// </summary>
    private SemaphoreSlim downloadMoreJobsSemaphore = new SemaphoreSlim(1, 1);
    private IProxy __privateProxy; // getter is GetProxy();
    private object lockObject = new object();
    /// <summary>
    /// Jobs currently inside UploadJobAsync; added at its start and removed in its finally block.
    /// </summary>
    private HashSet<Job.Job> uploadingJobs = new HashSet<Job.Job>();
    /// <summary>
    /// Each GroundedJobFlow adds itself here in its constructor and removes itself when disposed;
    /// UploadJobAsync notifies every member.
    /// </summary>
    private HashSet<GroundedJobFlow> _groundedJobFlows = new HashSet<GroundedJobFlow>();

    public delegate void TransferProgressDelegate(int transferredBytes, int totalBytes);

    public void Initialize(ConnectionSettingsSubsystem connectionSettingsSubsystem,
                            SessionSubsystem sessionSubsystem,
                            DatabaseSubsystem databaseSubsystem,
                            StorageSubsystem storageSubsystem)
    {
      // Created first because AddListener and the other traced members write to it.
      this.traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);

      this.databaseSubsystem = databaseSubsystem;
      this.storageSubsystem = storageSubsystem;

      this.connectionSettingsSubsystem = connectionSettingsSubsystem;
      this.connectionSettingsSubsystem.AddListener(this);

      this.sessionSubsystem = sessionSubsystem;
      this.sessionSubsystem.AddListener(this);

      // FromCurrentSynchronizationContext throws InvalidOperationException when the calling thread
      // has no synchronization context, so Initialize needs such a thread.
      this.taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();

      // Reads the current proxy directly so one is set before any ProxyChanged call arrives.
      IProxy proxy = connectionSettingsSubsystem.GetProxy();
      SetProxy(proxy);
    }

    public void AddListener(ITransferSubsystemSink sink)
    {
      this.traceSource.TraceEvent(TraceEventType.Start, 0, "AddListener");

      try
      {
        lock (this.lockObject)
        {
          // Adding a sink twice is logged as a warning and leaves the set unchanged.
          if (this.observers.Contains(sink))
          {
            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot add listener. It is already in queue.");
            return;
          }

          this.observers.Add(sink);
        }
      }
      finally
      {
        this.traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    public void RemoveListener(ITransferSubsystemSink sink)
    {
      this.traceSource.TraceEvent(TraceEventType.Start, 0, "RemoveListener");

      try
      {
        lock (this.lockObject)
        {
          // Removing an unknown sink is only logged; it does not throw.
          if (!this.observers.Remove(sink))
          {
            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot remove listener. It does not exist in queue.");
          }
        }
      }
      finally
      {
        this.traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    public async Task DownloadMoreJobsAsync(bool useWAVFile, CancellationToken cancellationToken)
    {
      this.traceSource.TraceEvent(TraceEventType.Start, 0, "DownloadMoreJobsAsync");

      try
      {
        // This first check, with a count of zero, runs before the semaphore wait, so a veto
        // returns at once without blocking or sending StartingDownloadsAsync.
        bool shouldFetchMoreJobs = this.observers
          .All(i => i.ShouldFetchMoreJobs(0));

        if (!shouldFetchMoreJobs)
        {
          this.traceSource.TraceEvent(TraceEventType.Information,
                                      0,
                                      "A listener denied the request for additional jobs.");
          return;
        }

        IProxy serviceProxy = this.GetProxy();

        List<Job.Job> downloadedJobs = new List<Job.Job>();
        List<WorkItemContainer> failedWorkItems = new List<WorkItemContainer>();

        // If the token is cancelled during this wait, the exception leaves before the inner try,
        // so the semaphore, which was never taken, is not released.
        await this.downloadMoreJobsSemaphore.WaitAsync(cancellationToken);

        try
        {
          await Task.WhenAll(this.observers.Select(i => i.StartingDownloadsAsync()));

          try
          {
            // The loop runs while every observer accepts the number of jobs downloaded so far.
            // Example: an observer that returns true only below 3 stops the batch after three
            // successful jobs. Failed downloads are not counted, so they use none of that quota.
            while (this.observers.All(i => i.ShouldFetchMoreJobs(downloadedJobs.Count)))
            {
              cancellationToken.ThrowIfCancellationRequested();

              // The exclusion list is rebuilt each round from the observers' local items plus the
              // items that failed in this batch, so checkout skips items already held locally and
              // items that just failed.
              List<Uri> localWorkItemIds = new List<Uri>();

              foreach (ITransferSubsystemSink observer in this.observers)
              {
                foreach (Uri id in observer.GetLocalWorkItems())
                {
                  localWorkItemIds.Add(id);
                }
              }

              foreach (WorkItemContainer failedWorkItem in failedWorkItems)
              {
                localWorkItemIds.Add(failedWorkItem.Id);
              }

              Checkout checkout = ModelFactory.CreateCheckout(localWorkItemIds);

              WorkItemContainer workItem = await serviceProxy.CheckoutWorkItemAsync(checkout,
                                                                                    this.sessionCheckoutWorkItemsURL,
                                                                                    this.session.Token,
                                                                                    cancellationToken);
              // Null means the server has nothing left to check out; the batch ends normally.
              if (workItem == null)
              {
                this.traceSource.TraceEvent(TraceEventType.Information, 0, "No more jobs to checkout");
                break;
              }

              try
              {
                Job.Job job = ModelFactory.CreateJobFromWorkItem(workItem);

                await Task.WhenAll(this.observers.Select(i => i.DownloadingJobAsync(job)));

                // Built per job and captures it, so every observer's progress update names the job
                // being fetched.
                TransferProgressDelegate transferProgressDelegate = (transferredBytes, totalBytes) =>
                {
                  foreach (ITransferSubsystemSink j in this.observers)
                  {
                    j.DownloadProgressUpdate(job, transferredBytes, totalBytes);
                  }
                };

                bool isDownloadSuccessful = await this.DownloadJobAsync(job,
                                                                        useWAVFile,
                                                                        transferProgressDelegate,
                                                                        cancellationToken);
                if (!isDownloadSuccessful)
                {
                  // The failed item is excluded from later checkouts in this batch and checked
                  // back in so the server can hand it out again; the loop moves on without
                  // counting it.
                  failedWorkItems.Add(workItem);
                  await serviceProxy.CheckInWorkItemAsync(workItem.EditMediaURL,
                                                          this.session.Token,
                                                          cancellationToken);
                  continue;
                }

                downloadedJobs.Add(job);

                await Task.WhenAll(this.observers.Select(i => i.DownloadedJobAsync(job)));
              }
              catch (Exception e)
              {
                // Any exception after checkout, cancellation included, checks the item back in
                // with CancellationToken.None so the check-in is not cancelled by the same token,
                // then rethrows.
                this.traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception after checkout: {e}");
                await serviceProxy.CheckInWorkItemAsync(workItem.EditMediaURL,
                                                        this.session.Token,
                                                        CancellationToken.None);
                throw;
              }
            }
          }
          finally
          {
            // Runs on success, error or cancellation with the jobs that succeeded so far, and
            // completes before the semaphore is released.
            await Task.WhenAll(this.observers
                .Select(i => i.FinishedDownloadsAsync(downloadedJobs)));
          }
        }
        finally
        {
          this.downloadMoreJobsSemaphore.Release();
        }
      }
      finally
      {
        this.traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }

    /// <summary>
    /// Returns false only when the main dictation file or a listed correction file can't be
    /// fetched. The transcript, latent timing data and STT draft are optional.
    /// </summary>
    public async Task<bool> DownloadJobAsync(Job.Job job, bool useWAVFile,
      TransferSubsystem.TransferProgressDelegate transferProgressDelegate, CancellationToken cancellationToken)
    {
      this.traceSource.TraceEvent(TraceEventType.Start, 0, "DownloadJobAsync");

      try
      {
        // Wraps the caller's progress delegate so an exception thrown while reporting is logged
        // rather than failing the download.
        ProgressReportDelegate proxyTransferProgressDelegate =
          (transferredBytes, totalBytes) =>
        {
          try
          {
            transferProgressDelegate(transferredBytes, totalBytes);
          }
          catch (Exception e)
          {
            traceSource.TraceEvent(TraceEventType.Error, 0, $"Failed to report download progress: {e}");
          }
        };

        IProxy serviceProxy = this.GetProxy();

        // The transcript is optional: a null result is only logged and the job gets no document.
        StringMediaContent transcriptionContentString =
          await serviceProxy.GetTranscriptionContentAsync(job.TranscriptionURL,
                                                          this.session.Token,
                                                          cancellationToken);

        if (transcriptionContentString != null)
        {
          if (transcriptionContentString.ContentString == null)
            traceSource.TraceEvent(TraceEventType.Information, 0, $"Downloaded Transcription Content String is null: {job.LocalId}");
          else if (String.IsNullOrWhiteSpace(transcriptionContentString.ContentString))
            traceSource.TraceEvent(TraceEventType.Information, 0, $"Downloaded Transcription Content String is empty: {job.LocalId}");
          else
            traceSource.TraceEvent(TraceEventType.Information, 0, $"Downloaded Transcription Content String available: {job.LocalId}");


          // Maps the returned media type to a content type URI and falls back to the default when
          // the media type is not recognised.
          job.TranscriptionContentType = ServiceProxyContentTypesExtensions
                                           .GetTranscriptionContentTypeUri(transcriptionContentString.MediaType)
                                         ?? ServiceProxyContentTypesExtensions.GetDefaultTranscriptionContentType();

          // Null content becomes an empty string, so a present but empty transcript still loads an
          // empty document.
          byte[] bytes = Encoding.UTF8.GetBytes(transcriptionContentString.ContentString ?? String.Empty);

          using (MemoryStream stream = new MemoryStream(bytes))
          {
            await job.LoadDocumentAsync(stream);
          }
        }
        else
        {
          traceSource.TraceEvent(TraceEventType.Information, 0, $"Downloaded Transcription Content is null: {job.LocalId}");
        }

        // The dictation file is mandatory; a null result ends the download with false before any
        // correction or optional data is fetched.
        DictationContent dictationFile =
          await serviceProxy.GetDictationFileAsync(job.DictationURL,
                                                   useWAVFile,
                                                   proxyTransferProgressDelegate,
                                                   this.session.Token,
                                                   cancellationToken);

        if (dictationFile == null)
        {
          string fileType = useWAVFile ? "WAV" : "MPEG";

          this.traceSource.TraceEvent(TraceEventType.Information,
                                      0,
                                      $"Unable to retrieve the {fileType} dictation file");

          return false;
        }

        job.DictationMediaType = dictationFile.MediaType;

        using (MemoryStream stream = new MemoryStream(dictationFile.ContentBytes))
        {
          await job.LoadDictationAsync(stream);
        }

        // GetValueOrDefault turns a null ID into 0, so the note is added only for a set, non-zero
        // ID. Example: Comments "Urgent. " and ID 42 give "Urgent. Corrections made as dictated in
        // TID 42".
        if (job.CorrectionTranscriptionID.GetValueOrDefault() != 0)
        {
          string metadata =
            $"Corrections made as dictated in TID {job.CorrectionTranscriptionID}";

          job.Comments = job.Comments is not null
                         ? $"{job.Comments}{metadata}"
                         : metadata;
        }

        // Uses the overload without the WAV flag; a correction file that cannot be fetched fails
        // the whole download, like the main file.
        if (job.CorrectionDictationURL != null)
        {
          DictationContent correctionFile =
            await serviceProxy.GetDictationFileAsync(job.CorrectionDictationURL,
                                                     proxyTransferProgressDelegate,
                                                     this.session.Token,
                                                     cancellationToken);

          // The correction file result is checked for null, like the main dictation file above.
          if (correctionFile == null)
          {
            this.traceSource.TraceEvent(TraceEventType.Information,
                                        0,
                                        "Unable to retrieve the correction dictation file");

            return false;
          }

          job.CorrectionDictationMediaType = correctionFile.MediaType;

          using (MemoryStream stream = new MemoryStream(correctionFile.ContentBytes))
          {
            await job.LoadCorrectionDictationAsync(stream);
          }
        }

        // Latent data is optional: any exception is logged as a warning, and a null result leaves
        // HasLatentInformation unchanged.
        if (job.LatentInformationURL != null)
        {
          try
          {
            DictationLatentContainer latents =
              await serviceProxy.GetLatentInformationAsync(job.LatentInformationURL,
                                                           this.session.Token,
                                                           cancellationToken);

            if (latents != null)
            {
              this.traceSource.TraceEvent(TraceEventType.Information,
                                          0,
                                          "Downloaded job has latent information");

              job.HasLatentInformation = true;
              job.DictationLatents = new List<DictationLatentInfo>();

              foreach (LatentInformation latent in latents.Content.Latents)
              {
                job.DictationLatents.Add(new DictationLatentInfo
                {
                  LatentId = latent.LatentID,
                  Start = latent.Start,
                  End = latent.End,
                  SpeedUpFactor = latent.SpeedupFactor
                });
              }
            }
          }
          catch (Exception)
          {
            this.traceSource.TraceEvent(TraceEventType.Warning,
                                        0,
                                        "Latent information not found");
          }
        }

        // The draft is fetched only when settings exist for this identity and allow viewing; the
        // property pattern is false for null settings.
        this.databaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(this.session.Identity,
                                                                       out CompanyUserSettings
                                                                        settings);
        if (settings is { CanViewSTTDraft: true })
        {
          try
          {
            STTDraftContainer sttDraftContainer =
              await serviceProxy.GetSTTDraftAsync(job.STTDraftURL,
                                                  this.session.Token,
                                                  cancellationToken);

            if (sttDraftContainer != null)
            {
              this.traceSource.TraceEvent(TraceEventType.Information,
                                          0,
                                          "Downloaded job has STT Draft");

              job.STTDraft = new SpeechToTextDraft
              {
                Content = sttDraftContainer.Content.STTDraftHTMLContent,
                DraftFormatID = sttDraftContainer.Content.DraftFormatID
              };
            }
          }
          catch (InvalidOperationException ex) when (ex.Message.Contains("NotFound"))
          {
            this.traceSource.TraceEvent(TraceEventType.Warning,
                                        0,
                                        "STT Draft not found");
          }
          catch (Exception)
          {
            this.traceSource.TraceEvent(TraceEventType.Warning,
                                        0,
                                        "Failed to download STT Draft");
          }
        }

        // Reaching here means the dictation and any correction file were loaded; the other parts
        // may be absent.
        return true;
      }
      finally
      {
        this.traceSource.TraceEvent(TraceEventType.Stop, 0);
      }
    }
    /// <summary>
    /// Uploads the job. Returns false if the upload fails or is cancelled.
    /// </summary>
    public async Task<bool> UploadJobAsync(Job.Job uploadJob, CancellationToken cancellationToken)
    {
      this.traceSource.TraceEvent(TraceEventType.Start, 0, "UploadJobAsync");

      try
      {
        // Added before anything can throw so grounded flows treat the job as uploading; the
        // finally block removes it on every path.
        this.uploadingJobs.Add(uploadJob);

        // Works on a copy, so a flow that adds or removes itself during a callback does not change
        // the set being walked.
        this._groundedJobFlows.ToList().ForEach(i => i.OnJobStartUploading(uploadJob));

        if (!this.databaseSubsystem.TryGetCompanyUser(this.session.Identity,
                                                      out CompanyUser user))
        {
          // Caught by the general handler below, so a missing company user makes the method return
          // false.
          throw new InvalidOperationException("Company user is null");
        }

        IProxy proxy = this.GetProxy();

        WorkItem workItem = ModelFactory.CreateWorkItem(uploadJob);
        workItem.IsCompleted = true;

        string fileContent;

        // The document is saved to memory and decoded as UTF-8 text, which matches the charset
        // declared on the media type below.
        using (MemoryStream stream = new MemoryStream())
        {
          await uploadJob.SaveDocumentAsync(stream);
          stream.Seek(0, SeekOrigin.Begin);
          fileContent = Encoding.UTF8.GetString(stream.ToArray());
        }

        // The job's content type maps to a media type, with the default used when there is no
        // mapping.
        MediaTypeHeaderValue mediaType =
          new MediaTypeHeaderValue(ServiceProxyContentTypesExtensions
                                     .GetTranscriptionMediaType(uploadJob.TranscriptionContentType)
                                   ?? ServiceProxyContentTypesExtensions.GetDefaultTranscriptionMediaType());

        mediaType.CharSet = Encoding.UTF8.WebName;

        // Uploads to the company user's incoming packages URL with the session token.
        await proxy.UploadTranscriptionPackageAsync(workItem,
                                                    fileContent,
                                                    mediaType,
                                                    user.IncomingPackagesURL,
                                                    this.session.Token,
                                                    cancellationToken);

        return true;
      }
      catch (OperationCanceledException)
      { }
      catch(Exception e)
      {
        this.traceSource.TraceEvent(TraceEventType.Error, 0, $"Error in Upload Job Async: {{0}}", e);
      }
      finally
      {
        this.uploadingJobs.Remove(uploadJob);

        // Sent after the job leaves uploadingJobs, so a flow that checks IsUploadingJob sees the
        // job as no longer uploading.
        this._groundedJobFlows.ToList().ForEach(i => i.OnJobStopUploading(uploadJob));

        this.traceSource.TraceEvent(TraceEventType.Stop, 0);
      }

      return false;
    }

    public bool IsUploadingJob(Job.Job job)
    {
      return this.uploadingJobs.Contains(job);
    }

    public IEnumerable<Job.Job> GetUploadJobs()
    {
      return this.uploadingJobs.ToArray();
    }

    /// <summary>
    /// Passes the source flow's current job downstream, but reports Stopped while that job is being
    /// uploaded and resumes it when the upload ends. hasJob and job hold the source's last value,
    /// and state is the last signal sent, so Stopped is not sent twice in a row.
    /// </summary>
    private class GroundedJobFlow :
      Flow<Job.Job>,
      IFlowMeter<Job.Job>
    {
      private TransferSubsystem transferSubsystem;
      private IFlow<Job.Job> sourceJobFlow;

      private bool hasJob;
      private Job.Job job;
      private FlowState state;

      /// <summary>
      /// Attaches to the source and registers with the subsystem; disposing undoes both, so the
      /// caller must dispose the flow.
      /// </summary>
      public GroundedJobFlow(TransferSubsystem transferSubsystem, IFlow<Job.Job> sourceJobFlow)
      {
        this.transferSubsystem = transferSubsystem;
        this.sourceJobFlow = sourceJobFlow;

        sourceJobFlow.Attach(this);

        transferSubsystem._groundedJobFlows.Add(this);
      }

      protected override void Disposing()
      {
        transferSubsystem._groundedJobFlows.Remove(this);
        transferSubsystem = null;

        sourceJobFlow.Detach(this);
        sourceJobFlow = null;

        base.Disposing();
      }

      public void OnJobStartUploading(Job.Job job)
      {
        if (!hasJob)
        {
          return;
        }

        // Jobs are matched by LocalId, so uploads of other jobs are ignored.
        if (!this.job.LocalId.Equals(job.LocalId))
        {
          return;
        }

        if (state != FlowState.Stopped)
        {
          state = FlowState.Stopped;
          OnStopped();
        }
      }

      public void OnJobStopUploading(Job.Job job)
      {
        if (!hasJob)
        {
          return;
        }

        if (!this.job.LocalId.Equals(job.LocalId))
        {
          return;
        }

        // Resumes without a state check and passes the uploaded instance, which shares its LocalId
        // with the held job.
        state = FlowState.Flowing;
        OnFlowing(job);
      }

      void IFlowMeter<Job.Job>.Flowing(Job.Job value)
      {
        // The value is kept even while it is uploading, so OnJobStopUploading can match it later
        // and resume it.
        hasJob = true;
        job = value;

        if (!transferSubsystem.IsUploadingJob(value))
        {
          state = FlowState.Flowing;
          OnFlowing(value);
          return;
        }

        if (state != FlowState.Stopped)
        {
          state = FlowState.Stopped;
          OnStopped();
        }
      }

      void IFlowMeter<Job.Job>.Stopped()
      {
        // Forgetting the job makes later upload notifications do nothing until the source flows
        // again.
        hasJob = false;
        job = null;

        if (state != FlowState.Stopped)
        {
          state = FlowState.Stopped;
          OnStopped();
        }
      }
    }

    /// <summary>
    /// The caller owns the returned flow and must dispose it to detach it from the source and the
    /// subsystem.
    /// </summary>
    public IFlow<Job.Job> CreateGroundedJobFlow(IFlow<Job.Job> sourceJobFlow)
    {
      return new GroundedJobFlow(this, sourceJobFlow);
    }

    private IProxy GetProxy()
    {
      return this.__privateProxy;
    }

    private void SetProxy(IProxy proxy)
    {
      this.__privateProxy = proxy;
    }

    void IConnectionSettingsSubsystemSink.ProxyChanged(IProxy proxy)
    {
      // Stores whatever proxy arrives, null included.
      this.SetProxy(proxy);
    }

    Task ISessionSubsystemSink.StartedSessionAsync(SessionSubsystem subsystem, Session.Session session)
    {
      // The session is stored only when the company user is found; otherwise the earlier session
      // and checkout URL stay in place.
      if (!this.databaseSubsystem.TryGetCompanyUser(session.Identity, out CompanyUser companyUser))
      {
        this.traceSource.TraceEvent(TraceEventType.Error,
                                    0,
                                    "Session was started, but unable to fetch user from database");
      }
      else
      {
        this.session = session;
        this.sessionCheckoutWorkItemsURL = companyUser.CheckoutWorkItemsURL;
      }

      return Task.FromResult(0);
    }

    Task ISessionSubsystemSink.CloseSessionAsync(SessionSubsystem subsystem, Session.Session session)
    {
      // Clears only the session; the checkout URL and the proxy are kept.
      this.session = null;
      return Task.FromResult(0);
    }

    Task ISessionSubsystemSink.StartingSessionAsync(SessionSubsystem subsystem, Session.Session session)
    {
      return Task.FromResult(0);
    }
  }
}
