using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs an optional variable resource's Uri Id with its optional OptionalVariable content.
	/// </summary>
	public class OptionalVariableContainer : IContainer<OptionalVariable>
	{
		public Uri Id { get; set; }
		public OptionalVariable? Content { get; set; }
	}
}
