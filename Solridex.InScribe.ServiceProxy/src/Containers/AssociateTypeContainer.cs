/*
 * Pairs an associate type's Uri Id with its optional AssociateType content.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class AssociateTypeContainer : IContainer<AssociateType>
	{
		public Uri Id { get; set; }
		public AssociateType? Content { get; set; }
	}
}
