/*
 * Holds only a Uri Id and an optional link to the content version format file, with no content.
 */
using System;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class TranscriptionContentVersionFormatContainer : IContainer
	{
		public Uri Id { get; set; }
		public Uri? TranscriptionContentVersionFormatFileURL { get; set; }
	}
}
