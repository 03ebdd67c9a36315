using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Represents a document type to location pairing whose content is a Uri key/value pair,
	/// together with optional links to the pairing and its two sides.
	/// </summary>
	public class DocumentTypeLocationContainer : IContainer<UriKeyValueConstruct>
	{
		public Uri Id { get; set; }
		public UriKeyValueConstruct? Content { get; set; }
		/// <summary>
		/// Both are read live from Content, so they are null whenever Content is null.
		/// </summary>
		public Uri? DocumentType => Content?.Key;
		public Uri? Location => Content?.Value;
		public Uri? DocumentTypeLocationURL { get; set; }
		public Uri? DocumentTypeURL { get; set; }
		public Uri? LocationURL { get; set; }
	}
}
