/*
 * Contract for every hit kind: HitType is sent as t, and GetParameters returns the hit's own pairs
 * and may read or change the shared tracker state.
 */
using System.Collections.Generic;


namespace Solridex.Diagnostics.GoogleAnalytics
{
    public interface IHit
    {
        string HitType { get; }
        IEnumerable<KeyValuePair<string, string>> GetParameters(TrackerState state);
    }
}
