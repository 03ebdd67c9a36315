using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Represents a document type to QA program pairing stored as a Uri key/value pair, with
	/// optional links to each side.
	/// </summary>
	public class DocumentTypeProgramContainer : IContainer<UriKeyValueConstruct>
	{
		public Uri Id { get; set; }
		public UriKeyValueConstruct? Content { get; set; }
		/// <summary>
		/// Both are derived from Content, so they are null while Content is unset.
		/// </summary>
		public Uri? DocumentType => Content?.Key;
		public Uri? QAProgram => Content?.Value;
		public Uri? DocumentTypeURL { get; set; }
		public Uri? QAProgramURL { get; set; }
	}
}
