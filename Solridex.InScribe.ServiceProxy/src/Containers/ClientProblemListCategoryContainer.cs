/*
 * Pairs a client-level problem list category's Uri Id with its optional ProblemListCategory
 * content and self link.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class ClientProblemListCategoryContainer : IContainer<ProblemListCategory>
	{
		public Uri Id { get; set; }
		public ProblemListCategory? Content { get; set; }
		public Uri? ProblemListCategoryURL { get; set; }
	}
}
