/*
 * Holds a client user's Uri Id and optional ClientUser content. It also carries optional links to
 * the user, templates, settings, authenticators and associates.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class ClientUserContainer : IContainer<ClientUser>
	{
		public Uri Id { get; set; }
		public ClientUser? Content { get; set; }
		public Uri? UserURL { get; set; }
		public Uri? DictationTemplatesURL { get; set; }
		public Uri? ClientUserSettingsURL { get; set; }
		public Uri? AuthenticatorsURL { get; set; }
		public Uri? AssociatesURL { get; set; }
	}
}
