namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Represents the localized strings for the artifact type change dialog window.
    /// </summary>
    public class ArtifactTypeChangeWindow
    {
        /// <summary>
        /// Gets or sets the title of the window.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the heading of the window.
        /// </summary>
        public string Heading { get; set; }

        /// <summary>
        /// Gets or sets the Remove Command Link.
        /// </summary>
        public string RemoveCommandLink { get; set; }

        /// <summary>
        /// Gets or sets the Remove Command Note.
        /// </summary>
        public string RemoveCommandNote { get; set; }

        /// <summary>
        /// Gets or sets the Keep Command Link.
        /// </summary>
        public string KeepCommandLink { get; set; }

        /// <summary>
        /// Gets or sets the Keep Command Note.
        /// </summary>
        public string KeepCommandNote { get; set; }
    }

}
