namespace Solridex.InScribe.Subsystems.Settings.Entities
{
    /// <summary>
    /// Holds the saved window position and size; each value stays null until a position has been
    /// stored.
    /// </summary>
    public class DictationTemplateSettings : IWindowState
    {
        public double? Left { get; set; }
        public double? Top { get; set; }
        public double? Height { get; set; }
        public double? Width { get; set; }
        public bool? IsMaximized { get; set; }

        /// <summary>
        /// The marker text a template replaces when it is inserted into an empty transcription;
        /// null or blank puts it at the format's fixed insertion point.
        /// </summary>
        public string SelectionFind { get; set; }
    }
}
