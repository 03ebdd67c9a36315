namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Contains the name and color information for a tag that can be applied to transcription items.
    /// </summary>
    public class TranscriptionTag : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="TranscriptionTag"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the tag.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the color of the tag.
        /// </summary>
        public string Color { get; set; }
    }
}
