using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Holds a patient-level problem list category: a Uri Id, optional ProblemListCategory content,
	/// and optional self, edit media and client category links.
	/// </summary>
	public class PatientProblemListCategoryContainer : IContainer<ProblemListCategory>
	{
		public Uri Id { get; set; }
		public ProblemListCategory? Content { get; set; }
		public Uri? PatientProblemListCategoryURL { get; set; }
		public Uri? EditMediaURL { get; set; }
		public Uri? ClientProblemListCategoryURL { get; set; }
	}
}
