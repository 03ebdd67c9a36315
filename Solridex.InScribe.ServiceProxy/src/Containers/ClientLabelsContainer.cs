/*
 * Pairs a client labels resource's Uri Id with its optional ClientLabels content.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class ClientLabelsContainer : IContainer<ClientLabels>
	{
		public Uri Id { get; set; }
		public ClientLabels? Content { get; set; }
	}
}
