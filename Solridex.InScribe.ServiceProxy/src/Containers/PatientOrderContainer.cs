using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a patient order's Uri Id with its optional PatientOrder content and an optional
	/// associates link.
	/// </summary>
	public class PatientOrderContainer : IContainer<PatientOrder>
	{
		public Uri Id { get; set; }
		public PatientOrder? Content { get; set; }
		public Uri? AssociatesURL { get; set; }
	}
}
