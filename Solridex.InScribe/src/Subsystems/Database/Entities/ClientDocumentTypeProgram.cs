namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Links a client's DocumentType to a QAProgram, holding both the reference URIs and their
    /// URLs.
    /// </summary>
    public class ClientDocumentTypeProgram : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="ClientDocumentTypeProgram"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets the DocumentType.
        /// </summary>
        public Uri DocumentType { get; set; }

        /// <summary>
        /// Gets or sets the QAProgram.
        /// </summary>
        public Uri QAProgram { get; set; }

        /// <summary>
        /// Gets or sets the DocumentTypeURL.
        /// </summary>
        public Uri DocumentTypeURL { get; set; }

        /// <summary>
        /// Gets or sets the QAProgramURL.
        /// </summary>
        public Uri QAProgramURL { get; set; }
    }
}
