/*
 * Filters workflow items by date ranges, clinician, patient, location, user data, work type,
 * transcription id, receipt code or an extra authenticator, and each criterion is optional.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class WorkflowSearch
	{
		public DateRangeConstruct AppointmentDate { get; set; }
		public DateRangeConstruct DateDictated { get; set; }
		public Uri Clinician { get; set; }
		public Patient Patient { get; set; }
		public Uri Location { get; set; }
		public UserFieldsConstruct Data { get; set; }
		public Uri WorkType { get; set; }
		public int? TID { get; set; }
		public string ReceiptCode { get; set; }
        public Uri AdditionalAuthenticator { get; set; }
	}
}
