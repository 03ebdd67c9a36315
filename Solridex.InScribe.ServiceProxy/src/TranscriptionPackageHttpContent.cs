/*
 * Sends a transcription package as an HTTP request body, writing it straight to the outgoing
 * stream when the content is serialized.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Solridex.ShadowSync;

namespace Solridex.InScribe.ServiceProxy
{
	internal class TranscriptionPackageHttpContent : HttpContent
	{
		/// <summary>
		/// Held by reference, so the package is written in whatever state it is in when
		/// serialization runs.
		/// </summary>
		TranscriptionPackage package;

		public TranscriptionPackageHttpContent(TranscriptionPackage package)
		{
			this.package = package;
		}

		/// <summary>
		/// Writes the package through TranscriptionPackage.WritePackageAsync at send time instead
		/// of buffering it beforehand.
		/// </summary>
		protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
		{
			await TranscriptionPackage.WritePackageAsync(stream, package);
		}

		/// <summary>
		/// Returning false tells HttpClient the length is unknown, so no Content-Length is computed
		/// before the body is written.
		/// </summary>
		protected override bool TryComputeLength(out long length)
		{
			length = 0L;
			return false;
		}
	}
}
