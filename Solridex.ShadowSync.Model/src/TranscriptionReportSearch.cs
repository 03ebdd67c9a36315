/*
 * Filters a report by date ranges and a client code string.
 */
namespace Solridex.ShadowSync.Model
{
	public class TranscriptionReportSearch
	{
		public DateRangeConstruct DateTranscribed { get; set; }
		public DateRangeConstruct DateDelivered { get; set; }
		public string ClientCode { get; set; }
    }
}
