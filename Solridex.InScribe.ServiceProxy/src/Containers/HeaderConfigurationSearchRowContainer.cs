using System;
using Solridex.Model.HeaderConfiguration.Searching;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Wraps one header configuration search result Row with its Uri Id. It also carries optional
	/// alternate, patient, patient visit and patient order links.
	/// </summary>
	public class HeaderConfigurationSearchRowContainer : IContainer<Row>
	{
		public Uri Id { get; set; }
		public Uri? AlternateLink { get; set; }
		public Uri? PatientLink { get; set; }
		public Uri? PatientVisitLink { get; set; }
		public Uri? PatientOrderLink { get; set; }
		public Row? Content { get; set; }
	}
}
