/*
 * Identifies an aggregated timing by category, variable and label, with a comparer that matches
 * keys by their string values so separate instances share one aggregate entry.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.Subsystems.Analytics
{
    class TimingKey
    {
        public string Category { get; set; }
        public string Variable { get; set; }
        public string Label { get; set; }

        public override string ToString()
        {
            return $"{this.Category}_{this.Variable}_{this.Label}";
        }
    }

    class TimingKeyEqualityComparer : IEqualityComparer<TimingKey>
    {
        public bool Equals(TimingKey x, TimingKey y)
        {
            // Ordinal, case-sensitive comparison; null properties throw.
            return x.Category.Equals(y.Category) && x.Variable.Equals(y.Variable) && x.Label.Equals(y.Label);
        }

        public int GetHashCode(TimingKey obj)
        {
            return obj.Category.GetHashCode() ^ obj.Variable.GetHashCode() ^ obj.Label.GetHashCode();
        }
    }
}
