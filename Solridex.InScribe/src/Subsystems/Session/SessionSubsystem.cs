/*
 * Tracks at most one active session and notifies registered listeners as it starts and ends.
 * SetSessionAsync and ClearSessionAsync share the operationInProgress flag, so a second call made
 * while one is still awaiting listeners returns false instead of running. A session must be
 * cleared before another can be set. Setting calls StartingSessionAsync on the listeners, makes
 * the session current with a fresh cancellation source, then calls StartedSessionAsync; clearing
 * cancels that source and calls CloseSessionAsync. TryExclusiveLock separately takes a per-user
 * file lock and stores its handle on the session.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Session;

public class SessionSubsystem : INotifyPropertyChanged {
    /// <summary>
    /// A set, so each listener instance is held once, and no notification order is defined.
    /// </summary>
    HashSet<ISessionSubsystemSink> observers = [];

    bool operationInProgress = false;
    Session? currentSession = null;
    TraceSource traceSource;

    CancellationTokenSource? activeSessionCancellationTokenSource;

    public SessionSubsystem ()
    {
        traceSource = InScribeLoggerFactory.GetLogger (GetType ().FullName!);
    }

    public bool IsSessionActive => currentSession != null;

    /// <summary>
    /// With no active session this yields an already-canceled token, so work started outside a
    /// session sees cancellation at once.
    /// </summary>
    public CancellationToken ActiveSessionCancellationToken => activeSessionCancellationTokenSource?.Token ?? new CancellationToken (true);

    /// <summary>
    /// Adds a listener for changes to the current session.
    /// Trying to add a listener instance that was already added is a noop.
    /// </summary>
    /// <param name="sink"></param>
    public void AddListener (ISessionSubsystemSink sink)
    {
        traceSource.TraceEvent (TraceEventType.Start, 0, nameof (AddListener));
        try {
            if (observers.Contains (sink)) {
                traceSource.TraceEvent (TraceEventType.Warning, 0, "Unable to add listener it is already in queue.");
                return;
            }
            observers.Add (sink);
        }
        finally {
            traceSource.TraceEvent (TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Removes a listener from the queue.
    /// Trying to remove a listener that hasn't beed added is a noop.
    /// </summary>
    /// <param name="sink"></param>
    public void RemoveListener (ISessionSubsystemSink sink)
    {
        traceSource.TraceEvent (TraceEventType.Start, 0, nameof (RemoveListener));
        try {
            if (!observers.Remove (sink)) {
                traceSource.TraceEvent (
                    TraceEventType.Warning,
                    0,
                    $"Unable to remove listener, it is not in the queue."
                );
            }
        }
        finally {
            traceSource.TraceEvent (TraceEventType.Stop, 0);
        }
    }

    public async Task<bool> ClearSessionAsync ()
    {
        traceSource.TraceEvent (TraceEventType.Start, 0, nameof (ClearSessionAsync));
        try {
            if (operationInProgress) {
                traceSource.TraceEvent (TraceEventType.Warning, 0, "Unable to clear session, an operation in progress.");
                return false;
            }
            operationInProgress = true;
            // Listeners are copied before any await, so adding or removing one during the
            // notifications does not affect this round.
            var currentObservers = observers.ToArray ();
            try {
                var currentSessionValue = currentSession;
                // The field is nulled before the check and before listeners run, so the session
                // counts as inactive even if a CloseSessionAsync call later throws.
                currentSession = null;
                if (currentSessionValue == null) {
                    traceSource.TraceEvent (TraceEventType.Warning, 0, "Unable to clear session, there is non active.");
                    return false;
                }

                // Canceling here signals holders of ActiveSessionCancellationToken before
                // listeners close the session; SetSessionAsync creates the source before it makes
                // a session current.
                activeSessionCancellationTokenSource!.Cancel ();
                activeSessionCancellationTokenSource = null;

                // All listeners close concurrently; if any throws, the catch logs it and returns
                // false, but the session stays cleared.
                await (Task.WhenAll (currentObservers.Select (i => i.CloseSessionAsync (this, currentSessionValue))));
                return true;
            }
            catch (Exception ex) {
                traceSource.TraceEvent (TraceEventType.Error, 0, "Error occurred while clearing sesssion: {0}", ex);
                return false;
            }
            finally {
                operationInProgress = false;
            }
        }
        finally {
            traceSource.TraceEvent (TraceEventType.Stop, 0);
        }
    }

    public async Task<bool> SetSessionAsync (Session session)
    {
        traceSource.TraceEvent (TraceEventType.Start, 0, nameof (SetSessionAsync));
        try {
            // Thrown before operationInProgress is set, so the flag is not left set; the outer
            // finally still logs Stop.
            if (session is null)
                throw new ArgumentNullException (nameof (session), "Use ClearSessionAsync to destroy the active session");
            if (operationInProgress) {
                traceSource.TraceEvent (TraceEventType.Warning, 0, "Unable to set session, an operation in progress.");
                return false;
            }
            operationInProgress = true;
            var currentObservers = observers.ToArray ();
            try {
                if (currentSession != null) {
                    traceSource.TraceEvent (TraceEventType.Warning, 0, "Unable to set session, current session has not been deactivated.");
                    return false;
                }

                // Listeners are notified before the session becomes current; if any
                // StartingSessionAsync throws, no session is set and false is returned.
                await Task.WhenAll (currentObservers.Select (i => i.StartingSessionAsync (this, session)));

                activeSessionCancellationTokenSource = new ();

                currentSession = session;

                // By now the session is current, so an exception from a StartedSessionAsync call
                // returns false while the session stays active.
                await Task.WhenAll (currentObservers.Select (i => i.StartedSessionAsync (this, session)));
                return true;
            }
            catch (Exception ex) {
                traceSource.TraceEvent (TraceEventType.Error, 0, "An error occurred while setting sesssion: {0}", ex);
                return false;
            }
            finally {
                operationInProgress = false;
            }
        }
        finally {
            traceSource.TraceEvent (TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Returns the cucrrent session; may return null.
    /// </summary>
    /// <returns></returns>
    public Session? GetCurrentSession ()
    {
        return currentSession;
    }

    /// <summary>The current session, or null (as GetCurrentSession).</summary>
    public Session? Session => currentSession;

    public event PropertyChangedEventHandler? PropertyChanged;
    void OnPropertyChanged (string? propertyName)
    {
        PropertyChanged?.Invoke (this, new PropertyChangedEventArgs (propertyName));
    }

    public bool TryExclusiveLock (Session session)
    {
        try {
            // Create a directory for the lock file within the temp folder
            var tempDir = Path.Combine (Path.GetTempPath (), "Solridex", "Exclusive Sessions");
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory (tempDir);
            var fileName = $"Session_{session.UserName}_{session.CompanyCode}";
            // The path depends only on the user and company names, so two sessions of the same
            // user and company compete for one file; the FileStream opened next with
            // FileShare.None fails for the second one, and the outer catch turns that into false.
            var filePath = Path.Combine (tempDir, fileName);

            // Open the file with exclusive access
            var fileStream = new FileStream (filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);

            // Delete the file after opening it (optional, as it's already locked)
            try {
                // A failed delete is only logged; the lock is unaffected because the stream stays
                // open.
                File.Delete (filePath);
            }
            catch (Exception ex) {
                traceSource.TraceEvent (TraceEventType.Error, 0, "An error occurred while deleting lock file: {0}", ex);
            }

            // The session now owns the stream; disposing the session closes it and frees the lock.
            session.ExclusiveFileHandle = fileStream;

            return true;
        }
        catch (Exception ex) {
            traceSource.TraceEvent (TraceEventType.Error, 0, "An error occurred while obtaining session lock: {0}", ex);
            return false;
        }
    }
}
