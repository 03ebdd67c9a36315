using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a QA program's Uri Id with its optional QAProgram content and optional self, ratings
	/// and categories links.
	/// </summary>
	public class QAProgramContainer : IContainer<QAProgram>
	{
		public Uri Id { get; set; }
		public QAProgram? Content { get; set; }
		public Uri? QAProgramURL { get; set; }
		public Uri? QARatingsURL { get; set; }
		public Uri? QACategoriesURL { get; set; }
	}
}
