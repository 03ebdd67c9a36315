/*
 * Filters transcriptions by date ranges, client, clinician, patient, location, work type, user
 * data, transcription id, receipt code or an extra authenticator. Every criterion is a nullable
 * reference or value, so any criterion can be left out.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class TranscriptionSearch
	{
		public DateRangeConstruct AppointmentDate { get; set; }
		public DateRangeConstruct DateDictated { get; set; }
		public Uri Client { get; set; }
		public Uri Clinician { get; set; }
		/// <summary>
		/// A full Patient object used as the criterion, not a Uri.
		/// </summary>
		public Patient Patient { get; set; }
		public Uri Location { get; set; }
		public Uri WorkType { get; set; }
		public UserFieldsConstruct Data { get; set; }
		public int? TID { get; set; }
		public string ReceiptCode { get; set; }
        public Uri AdditionalAuthenticator { get; set; }
    }
}
