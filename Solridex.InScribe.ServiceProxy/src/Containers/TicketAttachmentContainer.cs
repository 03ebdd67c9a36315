using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a ticket attachment's Uri Id with its optional TicketAttachment content and an
	/// optional self link.
	/// </summary>
	public class TicketAttachmentContainer : IContainer<TicketAttachment>
	{
		public Uri Id { get; set; }
		public TicketAttachment? Content { get; set; }
		public Uri? TicketAttachmentURL { get; set; }
	}
}
