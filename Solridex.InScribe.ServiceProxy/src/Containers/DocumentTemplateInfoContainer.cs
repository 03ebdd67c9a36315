using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Holds a document template info's Uri Id and optional content. It also carries optional links
	/// to the template, edit media, user, document type, location and CDA options.
	/// </summary>
	public class DocumentTemplateInfoContainer : IContainer<DocumentTemplateInfo>
	{
		public Uri Id { get; set; }
		public DocumentTemplateInfo? Content { get; set; }
		public Uri? DocumentTemplateURL { get; set; }
		public Uri? EditMediaURL { get; set; }
		public Uri? UserURL { get; set; }
		public Uri? DocumentTypeURL { get; set; }
		public Uri? LocationURL { get; set; }
		public Uri? CDAOptionsURL { get; set; }
	}
}
