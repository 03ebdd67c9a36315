using System;

namespace Solridex.InScribe.Subsystems.Activity
{
    /// <summary>
    /// Measures the lapsed time between start and stop in whole seconds.
    /// </summary>
    public class Timer
    {
        /// <summary>
        /// See IsRunning property for description
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Clock used to get the system time.
        /// </summary>
        private IClock clock;

        /// <summary>
        /// The time that is started.
        /// </summary>
        private DateTime? startTime;

        /// <summary>
        /// The time that is ended, or null if the timer is running.
        /// </summary>
        private DateTime? endTime;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Timer(IClock clock)
        {
            this.clock = clock;
            IsRunning = false;
        }

        /// <summary>
        /// Starts the timer and resets any state.
        /// </summary>
        public void Start()
        {
            // Starting twice keeps the original start time.
            if (IsRunning)
            {
                return;
            }

            IsRunning = true;
            startTime = clock.Now;
            endTime = null;
        }

        /// <summary>
        /// Stops the timer and saves the lapsed time.
        /// </summary>
        public void Stop()
        {
            if (!IsRunning)
            {
                return;
            }

            IsRunning = false;
            endTime = clock.Now;
        }

        /// <summary>
        /// Restart the timer from its current state, retaining previous state.
        /// </summary>
        public void Restart()
        {
            if (IsRunning)
            {
                // Set the start time back to now and retain previous state.
                startTime = clock.Now;
                return;
            }

            // A stopped timer is started fresh, which clears its end time.
            Start();
        }

        /// <summary>
        /// Truncates the time span to the whole seconds
        /// </summary>
        /// <param name="ts">The time span that needs to be converted</param>
        /// <returns>TimeSpan object once converted</returns>
        private TimeSpan TruncateTimeToSeconds(TimeSpan ts)
        {
            // Drops the fraction, e.g. 59.9s becomes 59s, so a gap must reach a full 60 whole
            // seconds to count as idle.
            return TimeSpan.FromSeconds(Math.Truncate(ts.TotalSeconds));
        }

        /// <summary>
        /// Give the amount of time between Start and Stop.  If the timer is still running, then
        /// the amount of time between now and Start.
        /// </summary>
        /// <returns>The amount of time between start and stop.</returns>
        public TimeSpan GetLapsedTime()
        {
            DateTime now = clock.Now;
            DateTime end = endTime ?? now;
            // A timer never started reads as zero lapsed time.
            DateTime start = startTime ?? now;
            TimeSpan ts = end - start;
            return TruncateTimeToSeconds(ts);
        }
    }
}
