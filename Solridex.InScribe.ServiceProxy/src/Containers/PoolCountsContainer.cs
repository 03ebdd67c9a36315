using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a pool counts resource's Uri Id with its optional PoolCounts content.
	/// </summary>
	public class PoolCountsContainer : IContainer<PoolCounts>
	{
		public Uri Id { get; set; }
		public PoolCounts? Content { get; set; }
	}
}
