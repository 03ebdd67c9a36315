using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a transcription log entry's Uri Id with its optional TranscriptionLogEntry content.
	/// </summary>
	public class TranscriptionLogEntryContainer : IContainer<TranscriptionLogEntry>
	{
		public Uri Id { get; set; }
		public TranscriptionLogEntry? Content { get; set; }
	}
}
