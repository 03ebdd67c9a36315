using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a location's Uri Id with its optional Location content and an optional self link.
	/// </summary>
	public class LocationContainer : IContainer<Location>
	{
		public Uri Id { get; set; }
		public Location? Content { get; set; }
		public Uri? LocationURL { get; set; }
	}
}
