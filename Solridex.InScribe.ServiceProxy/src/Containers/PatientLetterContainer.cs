using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a patient letter's Uri Id with its optional PatientLetter content and optional
	/// document type and self links.
	/// </summary>
	public class PatientLetterContainer : IContainer<PatientLetter>
	{
		public Uri Id { get; set; }
		public PatientLetter? Content { get; set; }
		public Uri? DocumentTypeURL { get; set; }
		public Uri? PatientLetterURL { get; set; }
	}
}
