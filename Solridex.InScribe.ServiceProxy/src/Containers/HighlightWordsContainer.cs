using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a highlight words resource's Uri Id with its optional HighlightWords content.
	/// </summary>
	public class HighlightWordsContainer : IContainer<HighlightWords>
	{
		public Uri Id { get; set; }
		public HighlightWords? Content { get; set; }
	}
}
