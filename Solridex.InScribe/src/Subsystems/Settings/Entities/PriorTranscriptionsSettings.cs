/*
 * Combines ByPatient, ByAuthor, ByDocumentType and the view flags with IWindowState position and
 * size. The constructor sets the three By flags, ViewWithTemplate and IsMaximized to false.
 * ViewInNewWindow and the position and size values stay null.
 */
namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    public class PriorTranscriptionsSettings : IWindowState
    {
        public PriorTranscriptionsSettings()
        {
            ByPatient = false;
            ByAuthor = false;
            ByDocumentType = false;
            ViewWithTemplate = false;
            IsMaximized = false;
        }

        public bool? ByPatient { get; set; }

        public bool? ByAuthor { get; set; }

        public bool? ByDocumentType { get; set; }

        public bool? ViewWithTemplate { get; set; }

        public bool? ViewInNewWindow { get; set; }

        public double? Left { get; set; }
        public double? Top { get; set; }
        public double? Height { get; set; }
        public double? Width { get; set; }
        public bool? IsMaximized { get; set; }
    }
}
