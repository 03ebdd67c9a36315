using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Holds a transcription's Uri Id and optional Transcription content. It also carries optional
	/// links to its document type, location, user, preview, dictation, and the document and content
	/// version formats. Each link may be null independently of the others.
	/// </summary>
	public class TranscriptionContainer : IContainer<Transcription>
	{
		public Uri Id { get; set; }
		public Transcription? Content { get; set; }
		public Uri? DocumentTypeURL { get; set; }
		public Uri? LocationURL { get; set; }
		public Uri? UserURL { get; set; }
		public Uri? TranscriptionPreviewURL { get; set; }
		public Uri? TranscriptionDocumentVersionFormatURL { get; set; }
		public Uri? TranscriptionContentVersionFormatURL { get; set; }
		public Uri? DictationURL { get; set; }
	}
}
