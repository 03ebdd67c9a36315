using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a ticket's Uri Id with its optional Ticket content and optional replies and
	/// attachments links.
	/// </summary>
	public class TicketsContainer : IContainer<Ticket>
	{
		public Uri Id { get; set; }
		public Ticket? Content { get; set; }
		public Uri? RepliesURL { get; set; }
		public Uri? AttachmentsURL { get; set; }
	}
}
