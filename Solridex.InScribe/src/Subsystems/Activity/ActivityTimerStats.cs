using System;

namespace Solridex.InScribe.Subsystems.Activity
{
    /// <summary>
    /// The different stats that an activity timer collects.
    /// </summary>
    public class ActivityTimerStats
    {
        /// <summary>
        /// See property for description.
        /// </summary>
        private readonly TimeSpan _totalActiveTime;

        /// <summary>
        /// See property for description.
        /// </summary>
        private readonly TimeSpan _initialIdleTime;

        /// <summary>
        /// See property for description.
        /// </summary>
        private readonly TimeSpan _totalIdleTime;

        /// <summary>
        /// The total amount of time that was spent with the application open and not idle.
        /// </summary>
        public TimeSpan TotalActiveTime { get { return _totalActiveTime; } }

        /// <summary>
        /// The total amount of time that was spent at the start waiting for a user to perform an action.
        /// </summary>
        public TimeSpan InitialIdleTime { get { return _initialIdleTime; } }

        /// <summary>
        /// The total amount of time that was spent with the application open and idle.
        /// </summary>
        public TimeSpan TotalIdleTime { get { return _totalIdleTime; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ActivityTimerStats()
        {
            _totalActiveTime = TimeSpan.Zero;
            _initialIdleTime = TimeSpan.Zero;
            _totalIdleTime = TimeSpan.Zero;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="totalActiveTime">The total amount of time that was spent with the application open and not idle.</param>
        /// <param name="initialIdleTime">The total amount of time that was spent at the start waiting for a user to perform an action.</param>
        /// <param name="totalIdleTime">The total amount of time that was spent with the application open and idle.</param>
        public ActivityTimerStats(TimeSpan totalActiveTime, TimeSpan initialIdleTime, TimeSpan totalIdleTime)
        {
            _totalActiveTime = totalActiveTime;
            _initialIdleTime = initialIdleTime;
            _totalIdleTime = totalIdleTime;
        }

        /// <summary>
        /// Add two ActivityTimerStats together.
        /// </summary>
        /// <param name="stats1">The first stats</param>
        /// <param name="stats2">The second stats</param>
        /// <returns>A new instance containing the addition of both stats.</returns>
        public static ActivityTimerStats Add(ActivityTimerStats stats1, ActivityTimerStats stats2)
        {
            // Fields are summed one by one; neither argument may be null.
            var totalActiveTime = stats1.TotalActiveTime + stats2.TotalActiveTime;
            var initialIdleTime = stats1.InitialIdleTime + stats2.InitialIdleTime;
            var totalIdleTime = stats1.TotalIdleTime + stats2.TotalIdleTime;

            return new ActivityTimerStats(totalActiveTime, initialIdleTime, totalIdleTime);
        }
    }
}
