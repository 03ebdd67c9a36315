/*
 * Defines the keys that identify analytics events by category, action and label, and the comparer
 * that lets dictionaries match them by string value. AnalyticsSubsystem registers the three
 * predefined feature keys at initialization, and callers pass them to its feature tracking.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Analytics
{
    public static class FeatureEventKeys
    {
        /// <summary>
        /// Shared instances; under the comparer, any EventKey with the same three strings matches
        /// them.
        /// </summary>
        public static readonly EventKey BenchmarkKBHasCredentials = new EventKey { Category = "Feature use per session", Action = "Benchmark KB", Label = "Feature use %: has credentials for Benchmark KB" };
        public static readonly EventKey BenchmarkKBApplyAssociate = new EventKey { Category = "Feature use per session", Action = "Benchmark KB", Label = "Feature use %: fetched associate from Benchmark KB" };
        public static readonly EventKey ConnectedFootpedal = new EventKey { Category = "Feature use per session", Action = "Footpedal", Label = "Feature use %: connected a configured footpedal" };
    }

    public class EventKey
    {
        public string Category { get; set; }
        public string Action { get; set; }
        public string Label { get; set; }

        public override string ToString()
        {
            return $"{this.Category}_{this.Action}_{this.Label}";
        }
    }

    public class EventKeyEqualityComparer : IEqualityComparer<EventKey>
    {
        public bool Equals(EventKey x, EventKey y)
        {
            // Ordinal, case-sensitive string comparison of all three properties.
            return x.Category.Equals(y.Category) && x.Action.Equals(y.Action) && x.Label.Equals(y.Label);
        }

        public int GetHashCode(EventKey obj)
        {
            // XOR of the three hashes. All properties must be non-null here and in Equals, or a
            // NullReferenceException is thrown.
            return obj.Category.GetHashCode() ^ obj.Action.GetHashCode() ^ obj.Label.GetHashCode();
        }
    }
}
