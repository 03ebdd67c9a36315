/*
 * Measures wall-clock time from construction: GetLapsedTime subtracts the stored DateTime.Now
 * start from the current DateTime.Now.
 */
using System;

namespace Solridex.InScribe.Subsystems.Analytics
{
    public class Timer
    {
        public Timer()
        {
            this.startTime = DateTime.Now;
        }

        public TimeSpan GetLapsedTime()
        {
            return DateTime.Now - this.startTime;
        }

        private DateTime startTime;
    }
}
