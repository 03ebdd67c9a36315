/*
 * Tells, for the program Uri, whether feedback is graded, whether that choice may change, and
 * whether ratings are on.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class QARatingSettings
	{
		public Uri Program { get; set; }
		public bool? IsFeedbackGraded { get; set; }
		public bool? CanChangeIsFeedbackGraded { get; set; }
		public bool? RatingsEnabled { get; set; }
    }
}
