/*
 * Accumulates per-key counters between uploads: AggregateRatio counts hits and misses, and
 * AggregateTiming sums elapsed milliseconds with a request count, each exposing a derived value
 * that is read at upload.
 */
using System;

namespace Solridex.InScribe.Subsystems.Analytics
{
    class AggregateRatio : IAggregate<EventKey>
    {
        public EventKey Key { get; set; }
        /// <summary>
        /// The counters are doubles, so this is floating division; for example, 3 hits and 1 miss
        /// give 0.75.
        /// </summary>
        public double Ratio { get { return Hits / (Hits + Misses); } }

        private double Hits;
        private double Misses;

        public void Track(bool wasHit)
        {
            if (wasHit)
            {
                Hits++;
                return;
            }
            Misses++;
        }
    }

    class AggregateTiming : IAggregate<TimingKey>
    {
        public TimingKey Key { get; set; }
        public TimeSpan Average { get { return TimeSpan.FromMilliseconds(CumulativeMilliseconds / this.TotalNumberOfRequests); } }

        private double CumulativeMilliseconds;
        private double TotalNumberOfRequests;

        public void TrackTiming(Timer timer)
        {
            this.TotalNumberOfRequests++;
            this.CumulativeMilliseconds += timer.GetLapsedTime().TotalMilliseconds;
        }
    }
}
