using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a QA category's Uri Id with its optional QACategory content.
	/// </summary>
	public class QACategoryContainer : IContainer<QACategory>
	{
		public Uri Id { get; set; }
		public QACategory? Content { get; set; }
	}
}
