/*
 * Filters a transcription log by date ranges and a client Uri.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class TranscriptionLogSearch
	{
		public DateRangeConstruct DateTranscribed { get; set; }
		public DateRangeConstruct DateDelivered { get; set; }
		public Uri Client { get; set; }
    }
}
