namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Defines the columns for a client's DocumentType.
    /// </summary>
    public class ClientDocumentType : IEntity
    {
        /// <summary>
        /// Gets or sets the Code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the DocumentTypeURL.
        /// </summary>
        public Uri DocumentTypeURL { get; set; }

        /// <summary>
        /// Gets or sets the DocumentTypeSettingsURL. Like the other URL properties, it is null when
        /// the record did not carry it.
        /// </summary>
        public Uri DocumentTypeSettingsURL { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="ClientDocumentType"/>.
        /// </summary>
        public Uri Id { get; set; }
    }
}
