/*
 * Pairs a client address configuration's Uri Id with its optional AddressConfiguration content,
 * and nothing else.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class ClientAddressConfigurationContainer : IContainer<AddressConfiguration>
	{
		public Uri Id { get; set; }
		public AddressConfiguration? Content { get; set; }
	}
}
