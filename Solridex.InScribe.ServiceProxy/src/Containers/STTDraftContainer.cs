using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a speech-to-text draft's Uri Id with its optional STTDraft content.
	/// </summary>
	public class STTDraftContainer : IContainer<STTDraft>
	{
		public STTDraft? Content { get; set; }
		public Uri Id { get; set; }
	}
}
