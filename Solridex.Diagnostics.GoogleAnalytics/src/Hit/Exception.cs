/*
 * Describes an exception hit: exd is sent when Description is non-empty, and exf when IsFatal is
 * set.
 */
using System.Collections.Generic;

namespace Solridex.Diagnostics.GoogleAnalytics.Hit
{
    public class Exception : IHit
    {
        string IHit.HitType => "exception";

        public string Description { get; set; }
        public bool? IsFatal { get; set; }

        IEnumerable<KeyValuePair<string, string>> IHit.GetParameters(TrackerState state)
        {
            var parameters = new List<KeyValuePair<string, string>>();

            parameters.AddOptionalParameter("exd", Description);

            if (IsFatal.HasValue)
            {
                // A set IsFatal becomes 1 or 0; a null IsFatal leaves exf out entirely.
                parameters.AddOptionalParameter("exf", IsFatal.Value ? "1": "0");
            }

            return parameters;
        }
    }
}
