using System;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a header configuration's Uri Id with its optional Configuration content, from the
	/// HeaderConfiguration model, and a self link.
	/// </summary>
	public class HeaderConfigurationContainer : IContainer<Configuration>
	{
		public Uri Id { get; set; }
		public Configuration? Content { get; set; }
		public Uri? ConfigurationURL { get; set; }
	}
}
