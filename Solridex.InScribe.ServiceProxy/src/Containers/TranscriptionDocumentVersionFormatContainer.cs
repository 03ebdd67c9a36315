/*
 * Holds only a Uri Id and an optional link to the document version format file, with no content.
 */
using System;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class TranscriptionDocumentVersionFormatContainer : IContainer
	{
		public Uri Id { get; set; }
		public Uri? TranscriptionDocumentVersionFormatFileURL { get; set; }
	}
}
