/*
 * Records when feedback was last checked, how many items were found and the date of the newest
 * item.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class FeedbackCounts
	{
		public DateTimeOffset? LastChecked { get; set; }
		public int? FeedbackCount { get; set; }
		public DateTimeOffset? NewestItemDate { get; set; }
	}
}
