using System;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Holds only a Uri Id and an optional PHI terms link, with no content.
	/// </summary>
	public class FilterPHITermsContainer : IContainer
	{
		public Uri Id { get; set; }
		public Uri? PHITermsURL { get; set; }
	}
}
