/*
 * Input for reprocessing a job: document type, location and author as Uris, plus the draft text
 * and its format id.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class InstaNoteReprocessJobInfo
	{
		public Uri DocumentType { get; set; } 
		public Uri Location { get; set; } 
		public Uri Author { get; set; } 
		public string STTDraftContent { get; set; } 
		public int? DraftFormatID { get; set; } 
	}
}
