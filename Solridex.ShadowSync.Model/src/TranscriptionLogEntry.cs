/*
 * Pairs a transcription with its line counts and a decimal price.
 */
namespace Solridex.ShadowSync.Model
{
	public class TranscriptionLogEntry
	{
		public Transcription Transcription { get; set; }
		public int? Lines { get; set; }
		public int? QTLines { get; set; }
		public decimal? DocumentPrice { get; set; }
    }
}
