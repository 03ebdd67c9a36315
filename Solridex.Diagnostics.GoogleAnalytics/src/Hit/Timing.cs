/*
 * Describes a timing hit: category, variable and label are sent when non-empty, plus the elapsed
 * time in whole milliseconds.
 */
using System;
using System.Collections.Generic;

namespace Solridex.Diagnostics.GoogleAnalytics.Hit
{
    public class Timing : IHit
    {
        string IHit.HitType => "timing";

        public string Category { get; set; }
        public string Variable { get; set; }
        public TimeSpan Time { get; set; }
        public string Label { get; set; }

        IEnumerable<KeyValuePair<string, string>> IHit.GetParameters(TrackerState state)
        {
            var parameters = new List<KeyValuePair<string, string>>();

            parameters.AddOptionalParameter("utc", Category);
            parameters.AddOptionalParameter("utv", Variable);
            // The cast drops the fraction, so 1.9 ms sends utt=1. The resulting text is never
            // empty, so utt is sent on every timing hit.
            parameters.AddOptionalParameter("utt", ((int)Time.TotalMilliseconds).ToString());

            if (Label != null)
            {
                parameters.AddOptionalParameter("utl", Label);
            }

            return parameters;
        }
    }
}
