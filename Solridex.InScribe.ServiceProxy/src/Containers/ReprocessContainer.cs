using System;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Holds only a Uri Id and an optional reprocessed link, with no content.
	/// </summary>
	public class ReprocessContainer : IContainer
	{
		public Uri Id { get; set; }
		public Uri? ReprocessedURL { get; set; }
	}
}
