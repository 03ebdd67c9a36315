using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a patient visit's Uri Id with its optional PatientVisit content and an optional
	/// associates link.
	/// </summary>
	public class PatientVisitContainer : IContainer<PatientVisit>
	{
		public Uri Id { get; set; }
		public PatientVisit? Content { get; set; }
		public Uri? AssociatesURL { get; set; }
	}
}
