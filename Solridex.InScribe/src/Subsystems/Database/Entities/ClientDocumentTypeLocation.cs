namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Describes the Client's DocumentTypeLocation.
    /// </summary>
    public class ClientDocumentTypeLocation : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="ClientDocumentTypeLocation"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets the DocumentType.
        /// </summary>
        public Uri DocumentType { get; set; }

        /// <summary>
        /// Gets or sets the Location.
        /// </summary>
        public Uri Location { get; set; }

        /// <summary>
        /// Gets or sets the DocumentTypeLocationURL.
        /// </summary>
        public Uri DocumentTypeLocationURL { get; set; }

        /// <summary>
        /// Gets or sets the DocumentTypeURL.
        /// </summary>
        public Uri DocumentTypeURL { get; set; }

        /// <summary>
        /// Gets or sets the LocationURL.
        /// </summary>
        public Uri LocationURL { get; set; }
    }
}
