/*
 * Pairs a client settings resource's Uri Id with its optional ClientSettings content.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class ClientSettingsContainer : IContainer<ClientSettings>
	{
		public Uri Id { get; set; }
		public ClientSettings? Content { get; set; }
	}
}
