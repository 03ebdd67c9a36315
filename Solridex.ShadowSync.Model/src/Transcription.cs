/*
 * Describes a transcription and its surrounding data: the user, patient, location, work type,
 * folder and status, together with action, tag and authorizer lists, the current signature and an
 * appends count. The inpatient strings that follow repeat visit details on the transcription
 * itself, so they are not kept in step with any PatientVisit by this class.
 */
using System;
using System.Collections.Generic;

namespace Solridex.ShadowSync.Model
{
    public class Transcription
    {
        public int? Id { get; set; }
        public DateTimeOffset? DateDictated { get; set; }
        public DateTimeOffset? AppointmentDate { get; set; }
        /// <summary>
        /// Full objects rather than Uris, so the related details come along with the transcription.
        /// </summary>
        public ClientUser User { get; set; }
        public Patient Patient { get; set; }
        public Location Location { get; set; }
        public UserFieldsConstruct Data { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// The typed work type, which sits beside the string member below.
        /// </summary>
        public DocumentType WorkType { get; set; }
        public string ReceiptCode { get; set; }
        /// <summary>
        /// This only raises a compiler warning, and nothing keeps this string in step with
        /// WorkType.
        /// </summary>
        [Obsolete("DocumentType is obsolete, use WorkType instead. Still used by Solridex Mobile for iOS 1.14", false)]
        public string DocumentType { get; set; }
        public Uri Folder { get; set; }
        public Uri Status { get; set; }
        /// <summary>
        /// Lists of strings or Uris that stay null until they are assigned, so readers must handle
        /// null as well as empty.
        /// </summary>
        public List<string> Actions { get; set; }
        public List<string> Tags { get; set; }
        public List<Uri> Authorizers { get; set; }
        public Authentication CurrentSignature { get; set; }
        /// <summary>
        /// Only a count of appends, with no content.
        /// </summary>
        public TranscriptionAppends Appends { get; set; }
        public bool? IsStat { get; set; }

        /// <summary>
        /// The fields from here on are optional, and each is null when not supplied.
        /// </summary>
        public DateTimeOffset? DateArchived { get; set; }
        public string ReviewStatus { get; set; }
        public string AccountNumber { get; set; }
        public DateTimeOffset? AdmitDate { get; set; }
        public DateTimeOffset? DischargeDate { get; set; }
        public string Bed { get; set; }
        public string Floor { get; set; }
        public string PatientClass { get; set; }
        public string PatientType { get; set; }
        public string AdmittingPhysician { get; set; }
        public string AttendingPhysician { get; set; }
        public string ConsultingPhysician { get; set; }
        public string ReferringPhysician { get; set; }
        public string PrimaryCarePhysician { get; set; }
    }

    public class TranscriptionAppends
    {
        public int? Count { get; set; }
    }
}
