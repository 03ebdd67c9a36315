/*
 * Pairs an associate's Uri Id with its optional Associate content and an optional link to the
 * associate itself.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class AssociateContainer : IContainer<Associate>
	{
		public Uri Id { get; set; }
		public Associate? Content { get; set; }
		public Uri? AssociateURL { get; set; }
	}
}
