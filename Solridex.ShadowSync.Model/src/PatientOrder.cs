/*
 * Describes one patient order, which points to its patient and appointment by Uri. It also carries
 * account, order and accession numbers, a status code, observed and requested times, the item and
 * its notes, five user fields and the ordering physician.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class PatientOrder
	{
		public Uri Id { get; set; }
		public Uri Patient { get; set; }
		public Uri Appointment { get; set; }
		public string AccountNumber { get; set; }
		public string OrderNumber { get; set; }
		public string AccessionNumber { get; set; }
		public string OrderStatusCode { get; set; }
		/// <summary>
		/// The two times are separate and optional, and nothing enforces an order between them.
		/// </summary>
		public DateTimeOffset? DateObserved { get; set; }
		public DateTimeOffset? DateRequested { get; set; }
		public string ItemCode { get; set; }
		public string Description { get; set; }
		public string Notes { get; set; }
		/// <summary>
		/// Five untyped user fields, the same pattern used by Encounter and PatientVisit.
		/// </summary>
		public string UserField1 { get; set; }
		public string UserField2 { get; set; }
		public string UserField3 { get; set; }
		public string UserField4 { get; set; }
		public string UserField5 { get; set; }
		public string OrderingPhysician { get; set; }
    }
}
