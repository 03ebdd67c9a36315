/*
 * One report row about a transcription. It has string names for the patient, author, type,
 * location and client, and line counts, a price, flags, a template rate and the length in seconds.
 */
namespace Solridex.ShadowSync.Model
{
	public class TranscriptionReportEntry
	{
		public int? TranscriptionId { get; set; }
		public string PatientId { get; set; }
		public string PatientName { get; set; }
		public string Author { get; set; }
		public string DocumentType { get; set; }
		public string Location { get; set; }
		public string Client { get; set; }
		public string ReceiptCode { get; set; }

		public int? Lines { get; set; }
		public int? QTLines { get; set; }
		public decimal? DocumentPrice { get; set; }
		/// <summary>
		/// Nullable flags, so a row with no value stays null instead of false.
		/// </summary>
		public bool? IsStat { get; set; }
		public bool? IsShadowScribe { get; set; }
		/// <summary>
		/// A decimal, the same type as DocumentPrice, which keeps rates exact.
		/// </summary>
		public decimal? TemplateRate { get; set; }
		public int? TranscriptionLengthInSeconds { get; set; }
    }
}
