/*
 * Holds a draft in plain and HTML form, with its format id.
 */
namespace Solridex.ShadowSync.Model
{
	public class STTDraft
	{
		public string STTDraftContent { get; set; }
		public string STTDraftHTMLContent { get; set; }
		public int? DraftFormatID { get; set; }
    }
}
