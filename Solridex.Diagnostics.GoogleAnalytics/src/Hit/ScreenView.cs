/*
 * A screen view hit adds no parameters of its own; its values travel through the shared tracker
 * state instead.
 */
using System.Drawing;
using System.Linq;
using System.Collections.Generic;


namespace Solridex.Diagnostics.GoogleAnalytics.Hit
{
    public class ScreenView : IHit
    {
        string IHit.HitType => "screenview";

        public string Name { get; set; }
        public Size? ViewPort { get; set; }

        IEnumerable<KeyValuePair<string, string>> IHit.GetParameters(TrackerState state)
        {
            // Build reads the state after this call, so Name and ViewPort go out as cd and vp on
            // this hit and on every later hit until the next screen view.
            state.ScreenName = Name;
            state.ViewPort = ViewPort;
            return Enumerable.Empty<KeyValuePair<string, string>>();
        }
    }
}
