using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a QA rating's Uri Id with its optional QARating content and optional category and
	/// program links.
	/// </summary>
	public class QARatingContainer : IContainer<QARating>
	{
		public Uri Id { get; set; }
		public QARating? Content { get; set; }
		public Uri? QACategoryURL { get; set; }
		public Uri? QAProgramURL { get; set; }
	}
}
