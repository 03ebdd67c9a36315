/*
 * Pairs an appointment's Uri Id with its optional Appointment content and an optional associates
 * link.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class AppointmentContainer : IContainer<Appointment>
	{
		public Uri Id { get; set; }
		public Appointment? Content { get; set; }
		public Uri? AssociatesURL { get; set; }
	}
}
