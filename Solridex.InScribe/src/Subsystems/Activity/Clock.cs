using System;

namespace Solridex.InScribe.Subsystems.Activity
{
    /// <summary>
    /// System clock.
    /// </summary>
    public class Clock : IClock
    {
        /// <summary>
        /// See IClock.Now.
        /// </summary>
        public DateTime Now
        {
            // Local time, so a clock or daylight-saving change during a period shifts measured
            // durations.
            get { return DateTime.Now; }
        }
    }
}
