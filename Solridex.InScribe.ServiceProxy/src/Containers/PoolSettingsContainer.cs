using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a pool settings resource's Uri Id with its optional PoolSettings content.
	/// </summary>
	public class PoolSettingsContainer : IContainer<PoolSettings>
	{
		public Uri Id { get; set; }
		public PoolSettings? Content { get; set; }
	}
}
