using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Solridex.InScribe.Subsystems.Activity
{
    /// <summary>
    /// Subsystem for tracking user's activity.
    /// </summary>
    public class ActivitySubsystem
    {
        /// <summary>
        /// Data used for logging.
        /// </summary>
        private TraceSource traceSource;

        /// <summary>
        /// The current Activity Timer.
        /// </summary>
        private ActivityTimer currentActivityTimer;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ActivitySubsystem()
        {
            // Logger name is the full type name, so trace output from this subsystem can be
            // filtered by class.
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
        }

        /// <summary>
        /// One-time initialization.
        /// </summary>
        public void Initialize()
        {
            // Initialize registers class handlers, which cannot be removed, so it must run only
            // once or each input is recorded twice.
            traceSource.TraceEvent(TraceEventType.Start, 0, "Initialize");

            try
            {
                // Class handlers on UIElement see the preview (tunneling) events for every element
                // in the process, so input anywhere in the window counts as activity, even when a
                // child control later marks the event handled.
                EventManager.RegisterClassHandler(typeof(UIElement), UIElement.PreviewKeyDownEvent, new KeyEventHandler(Control_PreviewKeyDown));
                // Only button presses count; mouse movement alone never records activity.
                EventManager.RegisterClassHandler(typeof(UIElement), UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(Control_PreviewMouseDown));
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Event handler for mouse down.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void Control_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Input arrives before PrepareTracking and after UnprepareTracking; a null timer
                // means nothing is recorded.
                if (currentActivityTimer != null)
                {
                    currentActivityTimer.RecordActivity();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so a tracking failure never disrupts input
                // handling in the UI.
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(Control_PreviewMouseDown)}: {ex}");
            }
        }

        /// <summary>
        /// Event handler for key down.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void Control_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (currentActivityTimer != null)
                {
                    currentActivityTimer.RecordActivity();
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {nameof(Control_PreviewKeyDown)}: {ex}");
            }
        }

        /// <summary>
        /// Prepare the subsystem to track user activity.
        /// </summary>
        public void PrepareTracking(ActivityTimerStats initialStats, bool isTrackingInitialIdleTime)
        {
            // Replaces any existing timer without stopping it; its unsaved running totals are
            // discarded unless StopTracking ran first.
            currentActivityTimer = new ActivityTimer(initialStats, isTrackingInitialIdleTime, new Clock());
        }

        /// <summary>
        /// Start tracking user activity.
        /// </summary>
        public void StartTracking()
        {
            // Does nothing when tracking was not prepared.
            currentActivityTimer?.Start();
        }

        /// <summary>
        /// Stop tracking user activity.  Stats retained for retrieval.
        /// </summary>
        public void StopTracking()
        {
            currentActivityTimer?.Stop();
        }

        /// <summary>
        /// Prepare the subsystem to not track user acvtivity.
        /// </summary>
        public void UnprepareTracking()
        {
            // Drops the stats as well, so GetActivityTimerStats returns null after this call.
            currentActivityTimer = null;
        }

        /// <summary>
        /// Return the current activity stats
        /// </summary>
        /// <returns>Activity stats</returns>
        public ActivityTimerStats GetActivityTimerStats()
        {
            // Null when tracking is not prepared.
            return currentActivityTimer?.GetCurrentActivity();
        }
    }
}
