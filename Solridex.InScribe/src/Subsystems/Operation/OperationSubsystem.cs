using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Solridex.InScribe.Subsystems.Operation
{
    /// <summary>
    /// Subsystem for managing operations and notifying sinks.
    /// </summary>
    public class OperationSubsystem
    {
        /// <summary>
        /// Runs one operation at a time. The semaphore holds a single slot, which is taken when an
        /// operation starts and released only when it completes successfully.
        /// </summary>
        private TraceSource traceSource;
        /// <summary>
        /// A HashSet, so the same sink is never registered twice. It is not synchronised, so
        /// listeners should be added and removed on the thread that runs operations.
        /// </summary>
        private HashSet<IOperationSubsystemSink> observers = new HashSet<IOperationSubsystemSink>();
        private bool isBusy;
        private SemaphoreSlim semaphore;

        private Operation? currentOperation;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationSubsystem"/> class.
        /// </summary>
        public OperationSubsystem()
        {
            this.traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);

            this.semaphore = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Gets a value indicating whether the subsystem is currently busy.
        /// </summary>
        public bool IsBusy => isBusy;

        /// <summary>
        /// Gets the current operation being performed, if any.
        /// </summary>
        public Operation? CurrentOperation => currentOperation;

        /// <summary>The operation being performed, or null (as CurrentOperation).</summary>
        public Operation? Operation => currentOperation;

        /// <summary>
        /// Adds a sink to the operation subsystem observer list.
        /// </summary>
        /// <param name="sink">The sink to be added.</param>
        public void AddListener(IOperationSubsystemSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"AddListener");

            try
            {
                // A duplicate is logged and ignored rather than thrown.
                if(observers.Contains(sink))
                {
                    traceSource.TraceEvent(
                        TraceEventType.Warning, 0, $"Unable to add listner, it is already in queue."
                    );

                    return;
                }

                observers.Add(sink);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Removes a sink from the operation subsystem observer list.
        /// </summary>
        /// <param name="sink">The sink to be removed.</param>
        public void RemoveListener(IOperationSubsystemSink sink)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"RemoveListener");

            try
            {
                // Removing a sink that is not registered only logs a warning.
                var removed = observers.Remove(sink);

                if (!removed)
                {
                    traceSource.TraceEvent(
                        TraceEventType.Warning,  0, $"Unable to remove listner, it is not in the queue."
                    );
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Initiates the declared operation on it's own task.  Starting operations
        /// which specify <see cref="Operation.ShouldWaitWhenBusy"/> are run
        /// after the active operation has finished, otherwise they're thrown
        /// out.
        /// </summary>
        /// <param name="operation">The operation to change state to.</param>
        /// <param name="cancellationToken">The cancellation token to use to stop waiting for operations.</param>
        /// <returns>The task backing the status change.</returns>
        public async Task StartOperationAsync(Operation operation, CancellationToken cancellationToken)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"StartOperationAsync: {operation.Description}");

            try
            {
                // The snapshot lets sinks add or remove listeners during notification without
                // breaking the enumeration.
                var currentObservers = observers.ToArray();

                // isBusy is read before awaiting. A waiting caller blocks on the semaphore until
                // CompleteOperationAsync releases it, or until the token cancels, which throws
                // OperationCanceledException.
                if (isBusy)
                {
                    if (operation.ShouldWaitWhenBusy)
                    {
                        await semaphore.WaitAsync(cancellationToken);
                    }
                    else
                    {
                        traceSource.TraceEvent(
                            TraceEventType.Warning, 0, $"Unable to start operation, an operation is in progress."
                        );

                        throw new InvalidOperationException("Busy");
                    }
                }
                else
                {
                    // For a caller that will not wait, a zero timeout turns this into a non-blocking
                    // try. If it fails while isBusy is false, the slot is held with no active
                    // operation, and an exception is thrown.
                    if (!await semaphore.WaitAsync(operation.ShouldWaitWhenBusy ? Timeout.InfiniteTimeSpan : TimeSpan.Zero, cancellationToken))
                    {
                        traceSource.TraceEvent(
                            TraceEventType.Error, 0, $"Operation Subsystem was not busy, but was unable to immediately enter the semaphore"
                        );

                        throw new InvalidOperationException("Failed to enter semaphore");
                    }
                }

                // These are set only after the slot is held, so a caller that was waiting takes
                // over as the current operation.
                isBusy = true;
                currentOperation = operation;

                try
                {
                    // All sinks are notified at the same time. A sink failure is logged and
                    // swallowed, and the operation stays started and holding the slot.
                    await Task.WhenAll(currentObservers.Select(i => i.StartingOperationAsync(this, operation)));
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, $"An error occurred while starting an operation: {ex}");
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Notifies subscribers a status has updated, and that it
        /// is safe to present that status to the user.
        /// </summary>
        /// <remarks>External entities cannot update the status while there
        /// is an operation in progress.</remarks>
        /// <param name="status">The new status.</param>
        public void UpdateStatus(string status)
        {
            // We cannot accept a status update if we're busy
            if (currentOperation != null)
            {
                // A non-null currentOperation means an operation is in progress, so general status
                // updates are dropped during it.
                traceSource.TraceEvent(
                    TraceEventType.Warning, 0, $"Received external status update during operation: {status}"
                );

                return;
            }

            var currentObservers = observers.ToArray();

            try
            {
                // The first sink that throws stops delivery to the sinks after it.
                foreach (var sink in currentObservers)
                {
                    sink.UpdatedStatus(this, status);
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"An error occurred while starting an operation: {ex}");
            }
        }

        /// <summary>
        /// Notifies subscribers a status related to the specified
        /// operation has updated, and that it is safe to presents
        /// that status to the user.
        /// </summary>
        /// <param name="operation">The operation to change state to.</param>
        /// <param name="status">The new status.</param>
        public void UpdateOperationStatus(Operation operation, string status)
        {
            // Reference comparison: updates from an operation that is stale or already completed
            // are ignored.
            if (currentOperation != operation)
            {
                traceSource.TraceEvent(
                    TraceEventType.Warning, 0, $"Received status update for inactive operation: {status}"
                );

                return;
            }

            var currentObservers = observers.ToArray();

            try
            {

                foreach (var sink in currentObservers)
                {
                    sink.UpdatedOperationStatus(this, operation, status);
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"An error occurred while starting an operation: {ex}");
            }
        }

        /// <summary>
        /// Completes the specified operation, allowing other operations to proceed.
        /// </summary>
        /// <remarks>The operation passed to complete must be the currently active operation,
        /// attempts to complete inactive operations will throw an exception.</remarks>
        /// <param name="operation"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        public async Task CompleteOperationAsync(Operation operation)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"CompleteOperationAsync: {operation.Description}");

            try
            {
                // Completing an operation twice, or completing one that is not current, throws
                // here.
                if (!isBusy || operation != currentOperation)
                {
                    throw new InvalidOperationException("Cannot complete an operation that is not currently active.");
                }

                var currentObservers = observers.ToArray();

                try
                {
                    // The state is cleared and the semaphore released once every sink's
                    // completion has run. If a sink throws, the error is logged and the operation
                    // still completes, so later starts are not held back.
                    await Task.WhenAll(currentObservers.Select(i => i.CompletingOperationAsync(this, operation)));
                }
                catch (Exception ex)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, $"An error occurred while completing the operation: {ex}");

                }
                finally
                {
                    currentOperation = null;
                    isBusy = false;
                    semaphore.Release();
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
