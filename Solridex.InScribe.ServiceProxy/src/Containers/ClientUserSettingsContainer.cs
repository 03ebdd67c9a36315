/*
 * Pairs a client user settings resource's Uri Id with its optional ClientUserSettings content.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class ClientUserSettingsContainer : IContainer<ClientUserSettings>
	{
		public Uri Id { get; set; }
		public ClientUserSettings? Content { get; set; }
	}
}
