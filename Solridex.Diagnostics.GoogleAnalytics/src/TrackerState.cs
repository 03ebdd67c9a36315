/*
 * Holds shared per-tracker values. Tracker's Set methods and some hits write them, and
 * Tracker.Build reads them into each hit's parameters.
 */
using System.Drawing;


namespace Solridex.Diagnostics.GoogleAnalytics
{
    public class TrackerState
    {
        /// <summary>
        /// Getters and setters are internal, so only code in this assembly can read or change these
        /// values.
        /// </summary>
        internal string TrackerId { get; set; }
        internal string ClientId { get; set; }
        internal string UserId { get; set; }
        /// <summary>
        /// ScreenName and ViewPort are written by screen view hits rather than by Tracker's Set
        /// methods.
        /// </summary>
        internal string ScreenName { get; set; }
        internal string AppName { get; set; }
        internal string AppId { get; set; }
        internal string AppVersion { get; set; }
        /// <summary>
        /// Holds the pending sc value. Build sends it once, then clears it or turns end into start.
        /// </summary>
        internal string SessionControl { get; set; }
        internal string UserAgent { get; set; }
        internal string CampaignName { get; set; }
        internal string CampaignSource { get; set; }
        internal string CampaignMedium { get; set; }
        internal string CampaignKeyword { get; set; }
        internal string CampaignContent { get; set; }
        internal string CampaignId { get; set; }
        internal Size? ScreenResolution { get; set; }
        internal Size? ViewPort { get; set; }
        internal string UserLanguage { get; set; }
    }
}
