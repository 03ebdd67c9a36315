using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Holds a patient's Uri Id and optional Patient content. It also carries optional links to the
	/// problem list, to associates and to the primary associate.
	/// </summary>
	public class PatientContainer : IContainer<Patient>
	{
		public Uri Id { get; set; }
		public Patient? Content { get; set; }
		public Uri? ProblemListURL { get; set; }
		public Uri? AssociatesURL { get; set; }
		public Uri? PrimaryAssociateURL { get; set; }
	}
}
