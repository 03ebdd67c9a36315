/*
 * Describes an encounter: its Uri identity, type and location, the EncounterTarget it concerns,
 * optional admit and discharge times, an order number and five free-form user fields.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class Encounter
	{
		public Uri Id { get; set; }
		public Uri Type { get; set; }
		public Uri Location { get; set; }
		public EncounterTarget Target { get; set; }
		/// <summary>
		/// Both times are nullable, and nothing requires DischargeDate to come after AdmitDate.
		/// </summary>
		public DateTimeOffset? AdmitDate { get; set; }
		public DateTimeOffset? DischargeDate { get; set; }
		public string Description { get; set; }
		public string OrderNumber { get; set; }
		public string UserField1 { get; set; }
		public string UserField2 { get; set; }
		public string UserField3 { get; set; }
		public string UserField4 { get; set; }
		public string UserField5 { get; set; }
	}
}
