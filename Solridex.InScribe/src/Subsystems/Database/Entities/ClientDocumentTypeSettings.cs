namespace Solridex.InScribe.Subsystems.Database.Entities
{
    using System;

    /// <summary>
    /// Defines settings for a document type that determine how the document is delivered and or tracked.
    /// </summary>
    public class ClientDocumentTypeSettings : IEntity
    {
        /// <summary>
        /// Gets or sets the Id of the instance of <see cref="Entities.ClientDocumentTypeSettings"/>.
        /// </summary>
        public Uri Id { get; set; }

        /// <summary>
        /// Gets or sets The preferred format for transcription of a document. eg Text, Rtf, Docx
        /// </summary>
        public Uri PreferredTranscriptionFormat { get; set; }

        /// <summary>
        /// Gets or sets whether this document type requires an additional signature. This is used to indicate what is considered complete for provider history.
        /// </summary>
        public bool? RequiresAdditionalSignature { get; set; }

        /// <summary>
        /// Gets or sets whether all updates should be allowed and propagated to the artifact or only particular fields.
        /// </summary>
        public bool? UpdateAllArtifactFieldsOnApply { get; set; }

        /// <summary>
        /// Gets or sets whether GenAI is enabled for this document type. This is used to indicate whether the document type should be visible to GenAI providers.
        /// </summary>
        public bool? IsGenAIEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether scribing is enabled for this document type. This is used to determine whether the document type should be used to generate shadow sync scribe events.
        /// </summary>
        public bool? IsScribingEnabled { get; set; }
    }
}
