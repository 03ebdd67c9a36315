using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Holds a dictation template info's Uri Id and optional content. It also carries optional
	/// links to edit media, to the template, and to its user, document type and location.
	/// </summary>
	public class DictationTemplateInfoContainer : IContainer<DictationTemplateInfo>
	{
		public Uri Id { get; set; }
		public DictationTemplateInfo? Content { get; set; }
		public Uri? EditMediaURL { get; set; }
		public Uri? DictationTemplateURL { get; set; }
		public Uri? UserURL { get; set; }
		public Uri? DocumentTypeURL { get; set; }
		public Uri? LocationURL { get; set; }
	}
}
