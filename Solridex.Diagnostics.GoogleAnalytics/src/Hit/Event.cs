/*
 * Describes an event hit. Tracker.Build calls GetParameters, which adds ec, ea and el only for
 * non-empty strings and ev only when Value is set. These pairs are appended after the common
 * parameters.
 */
using System.Collections.Generic;

namespace Solridex.Diagnostics.GoogleAnalytics.Hit
{
    public class Event : IHit
    {
        string IHit.HitType => "event";

        public string Category { get; set; }
        public string Action { get; set; }
        public string Label { get; set; }
        public long? Value { get; set; }

        IEnumerable<KeyValuePair<string, string>> IHit.GetParameters(TrackerState state)
        {
            var parameters = new List<KeyValuePair<string, string>>();

            parameters.AddOptionalParameter("ec", Category);
            parameters.AddOptionalParameter("ea", Action);
            parameters.AddOptionalParameter("el", Label);

            // Value is sent as its decimal text through the string overload, so a Value of 0 still
            // sends ev=0.
            if (Value.HasValue)
            {
                parameters.AddOptionalParameter("ev", Value.Value.ToString());
            }

            return parameters;
        }
    }
}
