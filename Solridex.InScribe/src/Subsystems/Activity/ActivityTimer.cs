using System;

namespace Solridex.InScribe.Subsystems.Activity
{
    /// <summary>
    /// Tracks active and idle time
    /// </summary>
    public class ActivityTimer
    {
        /// <summary>
        /// The amount of seconds that should elapse in the idle state before it is considered in the "Idle" state.
        /// </summary>
        private const int timeBeforeIdleInSeconds = 60;

        /// <summary>
        /// Timer used to track active time.
        /// </summary>
        private Timer activeTimer;

        /// <summary>
        /// Timer used to track idle time at the start.
        /// </summary>
        private Timer initialIdleTimer;

        /// <summary>
        /// Timer used to track idle time.
        /// </summary>
        private Timer idleTimer;

        /// <summary>
        /// The total time that has been spent in the idle state.
        /// </summary>
        private TimeSpan totalIdleTime;

        /// <summary>
        /// The stats from the most recent stop.
        /// </summary>
        private ActivityTimerStats lastTimerStats;

        /// <summary>
        /// If we have started out in the idle state.
        /// </summary>
        private bool isTrackingInitialIdleTime;

        /// <summary>
        /// True if the timer has been started.
        /// </summary>
        private bool isRunning;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ActivityTimer(ActivityTimerStats initialTimerStats, bool isTrackingInitialIdleTime, IClock clock)
        {
            // All three timers share one clock so their readings are consistent with each other.
            activeTimer = new Timer(clock);
            initialIdleTimer = new Timer(clock);
            idleTimer = new Timer(clock);
            totalIdleTime = TimeSpan.Zero;
            // Stats carried in from earlier periods; a null argument starts from zero.
            lastTimerStats = initialTimerStats ?? new ActivityTimerStats();
            this.isTrackingInitialIdleTime = isTrackingInitialIdleTime;
        }

        /// <summary>
        /// Create timer stats from the current timers
        /// </summary>
        /// <returns></returns>
        private ActivityTimerStats CreateActivityTimersStats()
        {
            // Initial idle time counts only during the first period; Stop clears the flag, so
            // later periods add zero here.
            var idleTime = isTrackingInitialIdleTime ? initialIdleTimer.GetLapsedTime() : TimeSpan.Zero;

            // Current period's values plus the carried totals, e.g. 300s active now plus 1200s
            // carried gives 1500s active.
            return ActivityTimerStats.Add(new ActivityTimerStats(activeTimer.GetLapsedTime(), idleTime, totalIdleTime), lastTimerStats);
        }

        /// <summary>
        /// Stat the timers.
        /// </summary>
        public void Start()
        {
            if (isRunning)
            {
                return;
            }

            isRunning = true;
            activeTimer.Start();

            if (isTrackingInitialIdleTime)
            {
                initialIdleTimer.Start();
            }

            idleTimer.Start();
        }

        /// <summary>
        /// Stop the timers.
        /// </summary>
        public void Stop()
        {
            // Repeated Stop calls must not fold the same period into lastTimerStats twice.
            if (!isRunning)
            {
                return;
            }

            isRunning = false;
            // Closes the open idle gap before the timers stop, so a pause of 60s or more right
            // before Stop still counts as idle.
            UpdateIdleTimers();
            activeTimer.Stop();
            initialIdleTimer.Stop();
            idleTimer.Stop();
            // Snapshot taken before the per-period fields are reset below, so those values survive
            // into the carried totals.
            lastTimerStats = CreateActivityTimersStats();

            // The wait before the first action is only tracked once per tracker, so later Start
            // calls leave initialIdleTimer alone.
            isTrackingInitialIdleTime = false;
            totalIdleTime = TimeSpan.Zero;
        }

        /// <summary>
        /// Record elapsed time when the user was active/idle.
        /// </summary>
        private void UpdateIdleTimers()
        {
            // The first action ends the initial wait; that gap goes to initial idle time, not to
            // total idle time, so it is never counted twice.
            if (isTrackingInitialIdleTime && initialIdleTimer.IsRunning)
            {
                initialIdleTimer.Stop();
            }
            else
            {
                var idleTime = idleTimer.GetLapsedTime();
                // Gaps under 60s are treated as active, e.g. a 59s pause adds nothing and a 75s
                // pause adds 75s, not 15s.
                if (idleTime.TotalSeconds >= timeBeforeIdleInSeconds)
                {
                    totalIdleTime = totalIdleTime.Add(idleTime);
                }
            }

            // Every action starts a new gap measured from now.
            idleTimer.Restart();
        }

        /// <summary>
        /// Record user activity
        /// </summary>
        public void RecordActivity()
        {
            // Input while stopped is ignored so no idle time accrues between periods.
            if (!isRunning)
            {
                return;
            }

            UpdateIdleTimers();
        }

        /// <summary>
        /// Return the current activity timer stats
        /// </summary>
        public ActivityTimerStats GetCurrentActivity()
        {
            // While stopped, returns the snapshot from the last Stop (or the initial stats)
            // unchanged.
            if (!isRunning)
            {
                return lastTimerStats;
            }

            return CreateActivityTimersStats();
        }
    }
}
