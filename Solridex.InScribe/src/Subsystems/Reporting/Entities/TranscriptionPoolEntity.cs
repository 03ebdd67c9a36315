namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    /// <summary>
    /// Represents a transcription pool entity with various properties
    /// related to the transcription process and its metadata.
    /// </summary>
    public class TranscriptionPoolEntity
    {
        /// <summary>
        /// Gets or sets the transcription ID.
        /// </summary>
        public int? TranscriptionID { get; set; }

        /// <summary>
        /// Gets or sets the client name.
        /// </summary>
        public string? Client { get; set; }

        /// <summary>
        /// Gets or sets the author name.
        /// </summary>
        public string? Author { get; set; }

        /// <summary>
        /// Gets or sets the document type.
        /// </summary>
        public string? DocumentType { get; set; }

        /// <summary>
        /// Gets or sets the location name.
        /// </summary>
        public string? Location { get; set; }

        /// <summary>
        /// Gets or sets the priority of the transcription.
        /// </summary>
        public int? Priority { get; set; }

        /// <summary>
        /// Gets or sets the date when the transcription was received.
        /// </summary>
        public DateTimeOffset? DateReceived { get; set; }

        /// <summary>
        /// Gets or sets the length of the transcription.
        /// </summary>
        public TimeSpan? Length { get; set; }

        /// <summary>
        /// Gets or sets the due date for the transcription.
        /// </summary>
        public DateTimeOffset? DueDate { get; set; }

        /// <summary>
        /// Gets or sets the turnaround time in hours.
        /// </summary>
        public double? TurnAroundTimeHours { get; set; }

        /// <summary>
        /// Gets or sets the receipt code.
        /// </summary>
        public string? ReceiptCode { get; set; }
    }
}
