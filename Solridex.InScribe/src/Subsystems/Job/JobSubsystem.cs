using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// Owns the loaded jobs, the single active job and the recent-job timestamps. Every job
    /// operation except listener changes and the recent purge runs under operationSemaphore.
    /// </summary>
    public class JobSubsystem
    {
        /// <summary>
        /// Null whenever no job is active. Only ActivateJobAsync sets it, and only
        /// OnDeactivateJobAsync clears it.
        /// </summary>
        private Job currentJob;

        /// <summary>
        /// A set, so the same sink is held once. Equality follows the sink type's own Equals and
        /// GetHashCode.
        /// </summary>
        private HashSet<IJobSubsystemSink> observers = new HashSet<IJobSubsystemSink>();
        /// <summary>
        /// Keyed by Job.LocalId, so a LocalId appears at most once.
        /// </summary>
        private Dictionary<Guid, Job> jobDictionary = new Dictionary<Guid, Job>();
        /// <summary>
        /// Maps a removed job's RemoteId to the time it was removed. PurgeRecentJobs ages entries
        /// out by that time.
        /// </summary>
        private Dictionary<Uri, DateTimeOffset> recentJobCache = new Dictionary<Uri, DateTimeOffset>();

        private TraceSource traceSource;

        private CancellationTokenSource activeJobCancellationTokenSource;
        /// <summary>
        /// Created with a single slot, so only one operation holds it at a time. Activate,
        /// Deactivate, Complete and Uncomplete try it with a zero timeout and fail at once when
        /// busy. Add, Remove and Clear wait until it is free.
        /// </summary>
        private SemaphoreSlim operationSemaphore;

        public JobSubsystem()
        {
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName!);
            operationSemaphore = new SemaphoreSlim(1, 1);
        }

        public CancellationToken ActiveJobCancellationToken
        {
            get
            {
                // With no active job, an already-cancelled token is returned, so work started
                // against it stops straight away. Each activation gets a fresh source, which is
                // cancelled when that job is deactivated.
                if (activeJobCancellationTokenSource == null)
                    return new CancellationToken(true);
                return activeJobCancellationTokenSource.Token;
            }
        }

        /// <summary>
        /// Adds a listener for Job events.
        /// </summary>
        /// <param name="sink"></param>
        public void AddListener(IJobSubsystemSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(AddListener));

            try
            {
                // A repeat registration is ignored with a warning, not thrown.
                if (observers.Contains(sink) == true)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot add listener. It is already in queue.");
                    return;
                }
                observers.Add(sink);
            }
            finally { traceSource.TraceEvent(TraceEventType.Stop, 0); }
        }

        /// <summary>
        /// Removes a listener for Job events.
        /// </summary>
        /// <param name="sink"></param>
        public void RemoveListener(IJobSubsystemSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RemoveListener));

            try
            {
                // Removing an unknown sink only logs a warning.
                if (observers.Remove(sink) == false)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot remove listener. It does not exist in queue.");
                }
            }
            finally { traceSource.TraceEvent(TraceEventType.Stop, 0); }

        }

        /// <summary>
        /// Gets the currently active <see cref="Job"/> object.
        /// </summary>
        /// <returns>The currently active <see cref="Job"/> object. Will return null if not set.</returns>
        public Job GetCurrentJob()
        {
            return currentJob;
        }

        /// <summary>The currently active job, or null (as GetCurrentJob).</summary>
        public Job Job => currentJob;

        /// <summary>The local id of the currently active job, or null when none is active.</summary>
        public Guid? JobIdentifier => currentJob?.LocalId;

        /// <summary>
        /// Gets the list of loaded <see cref="Job"/> objects.
        /// </summary>
        /// <returns>The array of loaded <see cref="Job"/> objects.</returns>
        public Job[] GetLoadedJobs()
        {
            // A copy, so later adds and removes do not change the returned array.
            return jobDictionary.Values.ToArray();
        }

        /// <summary>
        /// Gets the list of <see cref="Job"/> objects marked as incomplete.
        /// </summary>
        /// <returns>The array of <see cref="Job"/> objects marked as incomplete.</returns>
        public Job[] GetIncompleteJobs()
        {
            // Filters on IsDone, which the complete and uncomplete methods set. This is separate
            // from HasTranscription, used below.
            return jobDictionary.Values.Where(i => i.IsDone == false).ToArray();
        }

        /// <summary>
        /// Gets the list of <see cref="Job"/>s that do not have a completed transcription.
        /// </summary>
        /// <returns>The array of <see cref="Job"/> objects with no completed transcription document.</returns>
        public Job[] GetUntranscribedJobs()
        {
            return jobDictionary.Values.Where(i => i.HasTranscription == false).ToArray();
        }

        /// <summary>
        /// Gets the list of recent <see cref="Uri"/> that identify an <see cref="Job"/>.
        /// </summary>
        /// <returns>The array of recent <see cref="Uri"/>.</returns>
        public List<Uri> GetRecentJobs()
        {
            return recentJobCache.Keys.ToList();
        }

        /// <summary>
        /// Gets the <see cref="Job"/> for the specified localId.
        /// </summary>
        /// <param name="localId">The <see cref="Job.LocalId"/> of the <see cref="Job"/>.</param>
        /// <param name="job">The output for the requested <see cref="Job"/>.</param>
        /// <returns>Returns true if the <see cref="Job"/> was found.</returns>
        public bool TryGetJob(Guid localId, out Job job)
        {
            return jobDictionary.TryGetValue(localId, out job);
        }

        /// <summary>
        /// Checks to see if the JobSubsystem contains the <see cref="Job"/> object.
        /// </summary>
        /// <param name="job">The <see cref="Job"/> to check in the queue for.</param>
        /// <returns>True if the <see cref="Job"/> exists in the queue, else false.</returns>
        public bool ContainsJob(Job job)
        {
            // job must not be null, because its LocalId is read directly.
            return jobDictionary.ContainsKey(job.LocalId);
        }
        
        /// <summary>
        /// Asynchronously adds a <see cref="Job"/> to the JobSubsystem.
        /// <para><remarks>
        /// Will throw InvalidOperationException if the <see cref="Job"/> already exists.
        /// </remarks></para>
        /// </summary>
        /// <param name="job">The <see cref="Job"/> to add to the JobSubsystem.</param>
        /// <param name="cancellationToken">Will cancel the async task if the token is cancelled.</param>
        public async Task AddJobAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(AddJobAsync));

            try
            {
                if (job == null)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot add a null job.");
                    throw new ArgumentNullException(nameof(job));
                }
                traceSource.TraceEvent(TraceEventType.Information, 0, "Adding job: {0}", job.LocalId);

                // Waits for the slot instead of failing when busy, so an add queues behind a
                // running activation.
                await operationSemaphore.WaitAsync(cancellationToken);
                try
                {
                    IJobSubsystemSink[] currentObservers;

                    try
                    {
                        if (jobDictionary.ContainsKey(job.LocalId) == true)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to add job, it already exists in queue.");
                            throw new InvalidOperationException("Job allready exists");
                        }

                        // Observers are copied while the slot is held, and every callback iterates
                        // that copy. Listeners added or removed during a callback therefore do not
                        // change who is notified for this operation.
                        currentObservers = observers.ToArray();

                        jobDictionary.Add(job.LocalId, job);
                    }
                    catch
                    {
                        throw;
                    }

                    try
                    {
                        // Listener failures are logged and swallowed, and the job stays added.
                        await Task.WhenAll(currentObservers.Select(i => i.AddingJobAsync(this, job)));
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while adding a job: {0}", ex);
                    }
                }
                finally
                {
                    operationSemaphore.Release();
                }
            }
            finally { traceSource.TraceEvent(TraceEventType.Stop, 0); }
        }

        /// <summary>
        /// Asynchronously removes a <see cref="Job"/> from the JobSubsystem.
        /// <remarks>
        /// Will throw InvalidOperationException if:
        /// 1.) The <see cref="Job"/> does not exist.
        /// 2.) The JobSubsystem is currently activating a <see cref="Job"/>.
        /// </remarks>
        /// </summary>
        /// <param name="job">The <see cref="Job"/> to remove from the JobSubsystem.</param>
        /// <param name="cancellationToken">Will cancel the async task if the token is cancelled.</param>
        public async Task RemoveJobAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(RemoveJobAsync));

            try
            {
                if (job == null)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to remove a null Job.");
                    throw new ArgumentNullException(nameof(job));
                }
                traceSource.TraceEvent(TraceEventType.Information, 0, "Removing job: {0}", job.LocalId);

                await operationSemaphore.WaitAsync(cancellationToken);
                try
                {
                    IJobSubsystemSink[] currentObservers;

                    try
                    {
                        currentObservers = observers.ToArray();

                        if (jobDictionary.ContainsKey(job.LocalId) == false)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to remove job, it does not exist in the queue.");
                            throw new InvalidOperationException("Job does not exist");
                        }

                        // The job leaves the dictionary before deactivation, so deactivation
                        // listeners already see it as not loaded.
                        jobDictionary.Remove(job.LocalId);

                        // Removing the active job deactivates it first, so listeners receive
                        // DeactivatingJobAsync before RemovingJobAsync. The helper is called
                        // directly because this method already holds the slot.
                        if (job == currentJob)
                        {
                            await OnDeactivateJobAsync(job, currentObservers, false, cancellationToken);
                        }

                        // Jobs without a RemoteId are never remembered as recent. Removing a job
                        // with the same RemoteId again overwrites the timestamp.
                        if (job.RemoteId != null)
                        {
                            recentJobCache[job.RemoteId] = DateTimeOffset.Now;
                        }
                    }
                    catch
                    {
                        throw;
                    }

                    try
                    {
                        // As with adding, listener failures are only logged and the removal
                        // stands.
                        await Task.WhenAll(currentObservers.Select(i => i.RemovingJobAsync(this, job)));
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "An error occured while removing the job: {0}", ex);
                    }
                }
                finally
                {
                    operationSemaphore.Release();
                }
            }
            finally { traceSource.TraceEvent(TraceEventType.Stop, 0); }
        }
        
        /// <summary>
        /// Asynchronously deactivates an active <see cref="Job"/> object.
        /// <remarks>
        /// Will throw an InvalidOperationException if:
        /// 1.) There is no currently active <see cref="Job"/>.
        /// 2.) The JobSubsystem is already busy activating or deactivating a <see cref="Job"/>.
        /// </remarks>
        /// </summary>
        /// <param name="cancellationToken">Will cancel the async task if the token is cancelled.</param>
        public async Task DeactivateJobAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(DeactivateJobAsync));

            try
            {
                // With a zero timeout, an operation already in flight makes this throw instead of
                // waiting. A token that is already cancelled makes WaitAsync throw
                // OperationCanceledException.
                if (await operationSemaphore.WaitAsync(TimeSpan.Zero, cancellationToken) == false)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot deactive job, an operation is already in progress.");
                    throw new InvalidOperationException("The JobSubsystem is busy");
                }
                try
                {
                    // Checked after taking the slot, so the finally still releases it when this
                    // throws.
                    if (currentJob == null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot deactivate a null job.");
                        throw new InvalidOperationException("Job is null");
                    }

                    IJobSubsystemSink[] currentObservers = observers.ToArray();

                    var job = currentJob;

                    traceSource.TraceEvent(TraceEventType.Information, 0, "Deactivating job: {0}", job.LocalId);

                    await OnDeactivateJobAsync(job, currentObservers, false, cancellationToken);
                }
                finally
                {
                    operationSemaphore.Release();
                }
            }
            finally { traceSource.TraceEvent(TraceEventType.Stop, 0); }
        }
        /// <summary>
        /// Callers must already hold operationSemaphore. currentJob is cleared before anything that
        /// can fail, so the job counts as inactive even when a listener throws. Those exceptions
        /// are logged and not rethrown.
        /// </summary>
        private async Task OnDeactivateJobAsync(Job job, IJobSubsystemSink[] currentObservers, bool isActivationFailure, CancellationToken cancellationToken)
        {
            currentJob = null;
            try
            {
                activeJobCancellationTokenSource.Cancel();
                activeJobCancellationTokenSource = null;

                IEnumerable<Task> tasks;
                // After a failed activation, listeners get ActivatingJobFailedAsync instead of
                // DeactivatingJobAsync, so they never see a deactivation for a job that never
                // became active.
                if (isActivationFailure == true)
                    tasks = currentObservers.Select(i => i.ActivatingJobFailedAsync(this, job, cancellationToken));
                else
                    tasks = currentObservers.Select(i => i.DeactivatingJobAsync(this, job));

                await Task.WhenAll(tasks);
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while deactivating a job: {0}", ex);
            }
        }

        /// <summary>
        /// Asynchrnously activates a <see cref="Job"/> object with a specific id as the active <see cref="Job"/>.
        /// <remarks>
        /// Will throw an InvalidOperationException if:
        /// 1.) The <see cref="Job"/> does not exist.
        /// 2.) There is already an active <see cref="Job"/>. Active <see cref="Job"/> objects must be deactivated first.
        /// 3.) The JobSubsystem is already busy activating or deactivating a <see cref="Job"/>.
        /// 4.) The JobSubsystem failed to activate the <see cref="Job"/>. Use <see cref="AddListener(IJobSubsystemSink)"/> to be notified before this exception is thrown.
        /// </remarks> 
        /// </summary>
        /// <param name="localId">The Guid of the <see cref="Job"/></param>
        /// <param name="cancellationToken">Will cancel the async task if the token is cancelled.</param>
        public Task ActivateJobAsync(Guid localId, CancellationToken cancellationToken)
        {
            // This overload is not async, so an unknown id throws at the call itself, not through
            // the returned task.
            if (jobDictionary.TryGetValue(localId, out Job job) == false)
            {
                traceSource.TraceEvent(TraceEventType.Warning, 0, "There is no Job with the provided LocalId: " + localId.ToString());
                throw new InvalidOperationException("There is no Job with the provided LocalId: " + localId.ToString());
            }

           return ActivateJobAsync(job, cancellationToken);
        }
        /// <summary>
        /// Asynchronously activates a <see cref="Job"/> object as the active <see cref="Job"/> object.
        /// <remarks>
        /// Will throw an InvalidOperationException if:
        /// 1.) The <see cref="Job"/> does not exist.
        /// 2.) There is already an active <see cref="Job"/>. Active <see cref="Job"/> objects must be deactivated first.
        /// 3.) The JobSubsystem is already busy activating or deactivating a <see cref="Job"/>.
        /// 4.) The JobSubsystem failed to activate the <see cref="Job"/>. Use <see cref="AddListener(IJobSubsystemSink)"/> to be notified before this exception is thrown.
        /// </remarks>
        /// </summary>
        /// <param name="job">The <see cref="Job"/> object to activate.</param>
        /// <param name="cancellationToken">Will cancel the async task if the token is cancelled.</param>
        public async Task ActivateJobAsync(Job job, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ActivateJobAsync));

            try
            {
                if (job == null)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to active a null Job");
                    throw new ArgumentNullException(nameof(job), "Job is null");
                }

                traceSource.TraceEvent(TraceEventType.Information, 0, "Activating job: {0}", job.LocalId);

                if (await operationSemaphore.WaitAsync(TimeSpan.Zero, cancellationToken) == false)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to active job, an operation is in already in progresss.");
                    throw new InvalidOperationException("The JobSubsystem is busy");
                }
                try
                {
                    // Only one job may be active at a time; the caller must deactivate the current
                    // one first.
                    if (currentJob != null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot active a job without deactivating the current job.");
                        throw new InvalidOperationException("Job is already active");
                    }

                    IJobSubsystemSink[] currentObservers;

                    try
                    {
                        currentObservers = observers.ToArray();

                        if (jobDictionary.ContainsKey(job.LocalId) == false)
                        {
                            throw new InvalidOperationException("Job does not exist in the queue");
                        }

                        // Set before ActivatingJobAsync runs, so listeners already get this job
                        // from GetCurrentJob.
                        currentJob = job;
                    }
                    catch
                    {
                        throw;
                    }

                    bool isError = false;
                    try
                    {
                        // A new source for each activation; OnDeactivateJobAsync cancels it and
                        // drops it.
                        activeJobCancellationTokenSource = new CancellationTokenSource();
                        await Task.WhenAll(currentObservers.Select(i => i.ActivatingJobAsync(this, job, cancellationToken)));
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while activating a job: {0}", ex);
                        isError = true;
                    }

                    // Any ActivatingJobAsync failure rolls the activation back. The job is
                    // deactivated with the failure notification, then the caller gets
                    // InvalidOperationException. The slot is still held until the finally.
                    if (isError == true)
                    {
                        await OnDeactivateJobAsync(job, currentObservers, true, cancellationToken);

                        throw new InvalidOperationException("JobSubsystem Failed to activate job.");
                    }

                    // This runs only after every ActivatingJobAsync call succeeded. Exceptions
                    // here are not caught, so they reach the caller while the job stays active.
                    await Task.WhenAll(currentObservers.Select(i => i.ActivatedJobAsync(this, job, cancellationToken)));
                }
                finally
                {
                    operationSemaphore.Release();
                }
            }
            finally { traceSource.TraceEvent(TraceEventType.Stop, 0); }
        }
        
        /// <summary>
        /// Asynchronously marks the current <see cref="Job"/> object as complete.
        /// <remarks>
        /// Will return false if:
        /// 1.) There is no current <see cref="Job"/> object.
        /// 2.) The JobSubsystem is busy activating or deactivating a <see cref="Job"/>
        /// 3.) The JobSubsystem failed to mark the <see cref="Job"/> as complete. Use <see cref="AddListener(IJobSubsystemSink)"/> to be notified before this value is returned.
        /// </remarks>
        /// </summary>
        /// <param name="cancellationToken">Will cancel the async task if the token is cancelled.</param>
        public async Task<bool> CompleteJobAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(CompleteJobAsync));

            try
            {
                if (await operationSemaphore.WaitAsync(TimeSpan.Zero, cancellationToken) == false)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot complete job, an operation is already in progress.");
                    return false;
                }
                try
                {
                    if (currentJob == null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot complete a null job.");
                        return false;
                    }

                    IJobSubsystemSink[] currentObservers;
                    Job job;

                    try
                    {
                        currentObservers = observers.ToArray();
                        job = currentJob;

                        traceSource.TraceEvent(TraceEventType.Information, 0, "Completeing job: {0}", job.LocalId);
                    }
                    catch
                    {
                        throw;
                    }

                    bool didSucceed = true;
                    try
                    {
                        // CompletingJobAsync runs one listener at a time. Any false result,
                        // exception or cancellation vetoes completion and returns false before
                        // IsDone changes.
                        foreach (var o in currentObservers)
                        {
                            try
                            {
                                if (cancellationToken.IsCancellationRequested == true)
                                {
                                    return false;
                                }
                                if (await o.CompletingJobAsync(this, job, cancellationToken) == false)
                                {
                                    return false;
                                }
                            }
                            catch
                            {
                                return false;
                            }
                        }

                        // Set before CompletedJobAsync so those listeners see the job as done.
                        job.IsDone = true;

                        foreach (var o in currentObservers)
                        {
                            // A CompletedJobAsync failure sets IsDone back to false and makes the
                            // result false, but the remaining listeners are still called and see
                            // IsDone false. Cancellation instead stops the loop.
                            try
                            {
                                if (cancellationToken.IsCancellationRequested == true)
                                {
                                    didSucceed = false;
                                    job.IsDone = false;
                                    break;
                                }
                                await o.CompletedJobAsync(this, job, cancellationToken);
                            }
                            catch (Exception ex)
                            {
                                traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while an observer was completing a job: {0}", ex);
                                didSucceed = false;
                                job.IsDone = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while completing a job: {0}", ex);
                        didSucceed = false;
                        job.IsDone = false;
                    }

                    return didSucceed;
                }
                finally
                {
                    operationSemaphore.Release();
                }
            }
            finally { traceSource.TraceEvent(TraceEventType.Stop, 0); }
        }

        /// <summary>
        /// Asynchronously marks the current <see cref="Job"/> object as not complete.
        /// <remarks>
        /// Will return false if:
        /// 1.) There is no current <see cref="Job"/> object.
        /// 2.) The JobSubsystem is busy activating or deactivating a <see cref="Job"/>
        /// 3.) The JobSubsystem failed to mark the <see cref="Job"/> as not complete. Use <see cref="AddListener(IJobSubsystemSink)"/> to be notified before this value is returned.
        /// </remarks>
        /// </summary>
        /// <param name="cancellationToken">Will cancel the async task if the token is cancelled.</param>
        public async Task<bool> UncompleteJobAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(UncompleteJobAsync));

            try
            {
                if (await operationSemaphore.WaitAsync(TimeSpan.Zero, cancellationToken) == false)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to uncomplete job, an operation is already in progress.");
                    return false;
                }

                try
                {
                    if (currentJob == null)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, "Cannot uncomplete a null job.");
                        return false;
                    }

                    IJobSubsystemSink[] currentObservers;
                    Job job;

                    try
                    {
                        currentObservers = observers.ToArray();
                        job = currentJob;

                        traceSource.TraceEvent(TraceEventType.Information, 0, "Uncompleting job: {0}", job.LocalId);
                    }
                    catch
                    {
                        throw;
                    }

                    bool didSucceed = true;

                    try
                    {
                        // Cleared before listeners run so they see the job as not done. Unlike
                        // completion, the listeners run concurrently. If any of them throws,
                        // IsDone is set to true and false is returned.
                        job.IsDone = false;
                        await Task.WhenAll(currentObservers.Select(i => i.UncompletedJobAsync(this, job)));
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceEvent(TraceEventType.Error, 0, "An error occurred while uncompleting a job: {0}", ex);
                        job.IsDone = true;
                        didSucceed = false;
                    }

                    return didSucceed;
                }
                finally
                {
                    operationSemaphore.Release();
                }
            }
            finally { traceSource.TraceEvent(TraceEventType.Stop, 0); }
        }
        
        /// <summary>
        /// Clears the list of recent jobs cached.
        /// </summary>
        /// <param name="purgeDate">An optional <see cref="DateTimeOffset"/> which will act as the upper limit for which the cached job will expire. Set to Null to purge all cached jobs.</param>
        public void PurgeRecentJobs(DateTimeOffset? purgeDate)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(PurgeRecentJobs));

            try
            {
                if (purgeDate.HasValue) //If no date, clear all recent jobs
                {
                    // Removal is inclusive. With purgeDate 10:00, an entry stamped exactly 10:00
                    // is removed and one stamped 10:01 stays. Keys are gathered into a list first
                    // so the dictionary is not changed while it is enumerated.
                    var keysToRemove = recentJobCache.Where(i => i.Value <= purgeDate).Select(i => i.Key).ToList();

                    foreach (var key in keysToRemove)
                    {
                        recentJobCache.Remove(key);
                    }
                }
                else
                {
                    recentJobCache.Clear();
                }
            }
            finally { traceSource.TraceEvent(TraceEventType.Stop, 0); }
        }

        /// <summary>
        /// Asynchronously removes all loaded <see cref="Job"/> objects.
        /// </summary>
        /// <param name="cancellationToken">Will cancel the async task if the token is cancelled.</param>
        public async Task ClearJobsAsync(CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, nameof(ClearJobsAsync));

            // Unlike activation, this waits for the slot, so it runs after any operation already
            // in progress.
            await operationSemaphore.WaitAsync(cancellationToken);
            try
            {
                var currentObservers = observers.ToArray();

                var job = currentJob;
                // The active job gets DeactivatingJobAsync, but no listener receives
                // RemovingJobAsync for the jobs being cleared.
                if (job != null)
                {
                    await OnDeactivateJobAsync(job, currentObservers, false, cancellationToken); //Did not want to checkt the SemaphoreSlim for deactivating active job
                }

                // Recent jobs are wiped too. Cleared jobs are not recorded as recent the way
                // RemoveJobAsync records them.
                jobDictionary.Clear();
                recentJobCache.Clear();
            }
            finally
            {
                operationSemaphore.Release();
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
