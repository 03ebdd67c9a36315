/*
 * Describes a patient visit. The type, location, patient and schedule resource are referred to by
 * Uri, and the rest is flat strings and optional times covering the appointment, the admission and
 * the bed placement. It also lists five physician roles and the dictation and transcription
 * counts. The derived class adds the full target person for callers that need more than the
 * patient Uri.
 */
using System;

namespace Solridex.ShadowSync.Model
{
    public class PatientVisit
    {
        public Uri Id { get; set; }
        public Uri Type { get; set; }
        public Uri Location { get; set; }
        /// <summary>
        /// Only a Uri, so reading the patient's details needs a separate lookup or the derived
        /// class below.
        /// </summary>
        public Uri Patient { get; set; }

        public DateTimeOffset? AppointmentDate { get; set; }
        public string Description { get; set; }
        public string OrderNumber { get; set; }

        /// <summary>
        /// Free-form fields, whose meaning is set by whoever fills them.
        /// </summary>
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }

        /// <summary>
        /// Optional, and not checked against each other or against AppointmentDate.
        /// </summary>
        public DateTimeOffset? AdmitDate { get; set; }
        public DateTimeOffset? DischargeDate { get; set; }
        public string AccountNumber { get; set; }
        public string Room { get; set; }
        public string Bed { get; set; }
        public string Floor { get; set; }
        public string Facility { get; set; }
        public string PatientLocation { get; set; }
        public string PatientClass { get; set; }
        public string PatientType { get; set; }

        /// <summary>
        /// Each physician is a plain string, not a Uri, so these values cannot be resolved the way
        /// the Uri members can.
        /// </summary>
        public string ReferringPhysician { get; set; }
        public string AttendingPhysician { get; set; }
        public string ConsultingPhysician { get; set; }
        public string AdmittingPhysician { get; set; }
        public string PrimaryCarePhysician { get; set; }

        public string AppointmentStatusID { get; set; }
        public string AppointmentClientCode { get; set; }
        /// <summary>
        /// The counts are nullable, so null (not counted) is kept apart from zero.
        /// </summary>
        public int? DictationCount { get; set; }
        public int? TranscriptionCount { get; set; }

        /// <summary>
        /// Appears only on this visit type and not on Encounter.
        /// </summary>
        public Uri ScheduleResource { get; set; }
    }

    /// <summary>
    /// Adds the full EncounterTarget to a visit. The attribute does not set error to true, so every
    /// use compiles with a warning only.
    /// </summary>
    [Obsolete("HACK: This is a temporary result for the inpatient worklist in mobile until it is upgraded to use the Artifact Search")]
    public class PatientVisit_WITHPATIENT : PatientVisit
    {
        public EncounterTarget Target { get; set; }
    }    
}
