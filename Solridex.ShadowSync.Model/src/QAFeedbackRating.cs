/*
 * Links a QA rating Uri to a comment, an error marker string and an optional time within the
 * dictation.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class QAFeedbackRating
	{
		public Uri QARating { get; set; }
		public string Comment { get; set; }
		public string ErrorMarker { get; set; }
		public TimeSpan? DictationTime { get; set; }
	}
}
