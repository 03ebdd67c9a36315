using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a feedback counts resource's Uri Id with its optional FeedbackCounts content.
	/// </summary>
	public class FeedbackCountsContainer : IContainer<FeedbackCounts>
	{
		public Uri Id { get; set; }
		public FeedbackCounts? Content { get; set; }
	}
}
