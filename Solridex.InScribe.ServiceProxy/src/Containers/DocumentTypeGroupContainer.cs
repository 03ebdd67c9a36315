using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a document type group's Uri Id with its optional DocumentTypeGroup content.
	/// </summary>
	public class DocumentTypeGroupContainer : IContainer<DocumentTypeGroup>
	{
		public Uri Id { get; set; }
		public DocumentTypeGroup? Content { get; set; }
	}
}
