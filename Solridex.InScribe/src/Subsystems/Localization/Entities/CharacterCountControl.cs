namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Represents the localized strings for the character count control.
    /// </summary>
    public class CharacterCountControl
    {
        /// <summary>
        /// Gets or sets the label for the standard character count.
        /// </summary>
        public string StandardCountLabel { get; set; }

        /// <summary>
        /// Gets or sets the label for the QT character count.
        /// </summary>
        public string QTCountLabel { get; set; }

        /// <summary>
        /// Gets or sets the label for the template QT character count.
        /// </summary>
        public string TemplateQTCountLabel { get; set; }

        /// <summary>
        /// Gets or sets the label for the auto-text character count.
        /// </summary>
        public string AutoTextCountLabel { get; set; }
    }
}
