using System;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Holds only a Uri Id and an optional medical terms link, with no content.
	/// </summary>
	public class FilterMedicalTermsContainer : IContainer
	{
		public Uri Id { get; set; }
		public Uri? MedicalTermsURL { get; set; }
	}
}
