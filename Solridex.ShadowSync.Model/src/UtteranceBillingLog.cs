/*
 * Holds a list of billing entries. Each entry has a type number, a nonce, an optional start and
 * duration, its text and an optional transcription id.
 */
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
	public class UtteranceBillingLog
	{
		/// <summary>
		/// Stays null until it is assigned, so readers must handle null as well as an empty list.
		/// </summary>
		public List<UtteranceBillingLogItem> Items { get; set; }
	}

	public class UtteranceBillingLogItem
	{
		public int? Type { get; set; }
		public string Nonce { get; set; }
		public DateTimeOffset? Start { get; set; }
		/// <summary>
		/// A TimeSpan, so the end of an item is Start plus Duration.
		/// </summary>
		public TimeSpan? Duration { get; set; }
		public string Text { get; set; }
		public int? TranscriptionId { get; set; }
	}
}
