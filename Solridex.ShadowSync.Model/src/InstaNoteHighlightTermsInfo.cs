/*
 * Input for highlighting terms: the client Uri together with the draft text to scan.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class InstaNoteHighlightTermsInfo
	{
		public Uri Client { get; set; } 
		public string DraftContent { get; set; } 
	}
}
