using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Represents a document type to patient letter pairing stored as a Uri key/value pair, with
	/// optional links to the pairing and its two sides.
	/// </summary>
	public class DocumentTypePatientLetterContainer : IContainer<UriKeyValueConstruct>
	{
		public Uri Id { get; set; }
		public UriKeyValueConstruct? Content { get; set; }
		/// <summary>
		/// Both are derived from Content, so they are null while Content is unset.
		/// </summary>
		public Uri? DocumentType => Content?.Key;
		public Uri? PatientLetter => Content?.Value;
		public Uri? DocumentTypePatientLetterURL { get; set; }
		public Uri? DocumentTypeURL { get; set; }
		public Uri? PatientLetterURL { get; set; }
	}
}
