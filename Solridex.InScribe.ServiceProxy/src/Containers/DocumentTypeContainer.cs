using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a document type's Uri Id with its optional DocumentType content and optional self and
	/// settings links.
	/// </summary>
	public class DocumentTypeContainer : IContainer<DocumentType>
	{
		public Uri Id { get; set; }
		public DocumentType? Content { get; set; }
		public Uri? DocumentTypeURL { get; set; }
		public Uri? DocumentTypeSettingsURL { get; set; }
	}
}
