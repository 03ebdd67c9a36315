/*
 * Pairs a CDA options resource's Uri Id with its optional CDAOptions content.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class CDAOptionsContainer : IContainer<CDAOptions>
	{
		public Uri Id { get; set; }
		public CDAOptions? Content { get; set; }
	}
}
