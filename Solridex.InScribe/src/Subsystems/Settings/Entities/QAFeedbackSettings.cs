/*
 * Implements IWindowState for a window's position, size and maximized state, and adds an obsolete
 * last-viewed timestamp. The constructor sets that timestamp to null and IsMaximized to false.
 */
using System;
using System.Windows;

namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class QAFeedbackSettings : IWindowState
    {
        public QAFeedbackSettings()
        {
            FeedbackLastViewed = null;
            IsMaximized = false;
        }

        public double? Left { get; set; }
        public double? Top { get; set; }
        public double? Height { get; set; }
        public double? Width { get; set; }
        public bool? IsMaximized { get; set; }

        [Obsolete("This is moved to settings level.")]
        public DateTimeOffset? FeedbackLastViewed { get; set; }
    }
}
