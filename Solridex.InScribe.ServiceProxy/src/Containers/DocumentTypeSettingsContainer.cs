using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a document type settings resource's Uri Id with its optional DocumentTypeSettings
	/// content.
	/// </summary>
	public class DocumentTypeSettingsContainer : IContainer<DocumentTypeSettings>
	{
		public Uri Id { get; set; }
		public DocumentTypeSettings? Content { get; set; }
	}
}
