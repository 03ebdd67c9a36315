using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a transcription counts resource's Uri Id with its optional TranscriptionCounts
	/// content.
	/// </summary>
	public class TranscriptionCountsContainer : IContainer<TranscriptionCounts>
	{
		public Uri Id { get; set; }
		public TranscriptionCounts? Content { get; set; }
	}
}
