/*
 * Presents patient and patient-visit records through the single IArtifactFieldAdapter shape, so
 * callers can fill artifact fields without knowing which entity they hold. Three private adapters
 * differ only in which members read the wrapped entity and which return null. The two Get
 * overloads choose the adapter: by entity type, and for patients by a flag. Every property is
 * expression-bodied, so each read goes to the wrapped entity at that moment and later changes to
 * the entity show through.
 */
using Solridex.InScribe.Subsystems.Database.Entities;
using System;

namespace Solridex.InScribe.Logic
{
    public static class ArtifactFieldAdapterFactory
    {
        /// <summary>
        /// Patients carry no visit data, so description, account, admit and discharge dates, bed,
        /// floor and patient location are null. The appointment-related fields, order number and
        /// user fields come from the patient.
        /// </summary>
        private class PatientArtifactWithDenormalizedAppointment : IArtifactFieldAdapter
        {
            private readonly ClientPatient patient;
            public PatientArtifactWithDenormalizedAppointment(ClientPatient patient)
            {
                this.patient = patient;
            }

            public string Description => null;

            public string AccountNumber => null;

            public DateTimeOffset? AdmitDate => null;

            public DateTimeOffset? DischargeDate => null;

            public string Bed => null;

            public string Floor => null;

            public string PatientLocation => null;

            /// <summary>
            /// A patient without a location yields a null Uri rather than throwing, thanks to the
            /// null-conditional access.
            /// </summary>
            public Uri Location => patient.Location?.Id;

            public DateTimeOffset? AppointmentDate => patient.AppointmentDate;

            public string OrderNumber => patient.OrderNumber;

            public string UserField1 => patient.UserField1;

            public string UserField2 => patient.UserField2;

            public string UserField3 => patient.UserField3;

            public string UserField4 => patient.UserField4;

            public string UserField5 => patient.UserField5;
        }

        /// <summary>
        /// Every member returns null, whatever patient is wrapped, so applying it supplies no field
        /// values.
        /// </summary>
        private class PatientArtifactWithoutDenormalizedAppointment : IArtifactFieldAdapter
        {
            private readonly ClientPatient patient;
            public PatientArtifactWithoutDenormalizedAppointment(ClientPatient patient)
            {
                this.patient = patient;
            }

            public string Description => null;

            public string AccountNumber => null;

            public DateTimeOffset? AdmitDate => null;

            public DateTimeOffset? DischargeDate => null;

            public string Bed => null;

            public string Floor => null;

            public string PatientLocation => null;

            public Uri Location => null;

            public DateTimeOffset? AppointmentDate => null;

            public string OrderNumber => null;

            public string UserField1 => null;

            public string UserField2 => null;

            public string UserField3 => null;

            public string UserField4 => null;

            public string UserField5 => null;
        }

        /// <summary>
        /// Passes every field straight through from the visit, including the visit-level fields the
        /// patient adapters leave null.
        /// </summary>
        private class PatientVisitArtifact : IArtifactFieldAdapter
        {
            private readonly ClientPatientVisit patientVisit;
            public PatientVisitArtifact(ClientPatientVisit patientVisit)
            {
                this.patientVisit = patientVisit;
            }

            public string Description => patientVisit.Description;

            public string AccountNumber => patientVisit.AccountNumber;

            public DateTimeOffset? AdmitDate => patientVisit.AdmitDate;

            public DateTimeOffset? DischargeDate => patientVisit.DischargeDate;

            public string Bed => patientVisit.Bed;

            public string Floor => patientVisit.Floor;

            public string PatientLocation => patientVisit.PatientLocation;

            public Uri Location => patientVisit.Location;

            public DateTimeOffset? AppointmentDate => patientVisit.AppointmentDate;

            public string OrderNumber => patientVisit.OrderNumber;

            public string UserField1 => patientVisit.UserField1;

            public string UserField2 => patientVisit.UserField2;

            public string UserField3 => patientVisit.UserField3;

            public string UserField4 => patientVisit.UserField4;

            public string UserField5 => patientVisit.UserField5;
        }

        /// <summary>
        /// With the flag true, the patient's appointment, order and user fields are exposed; with
        /// it false, every field reads as null.
        /// </summary>
        public static IArtifactFieldAdapter Get(ClientPatient patient, bool applyDenormalizedAppointment)
        {
            if(applyDenormalizedAppointment)
            {
                return new PatientArtifactWithDenormalizedAppointment(patient);
            }

            return new PatientArtifactWithoutDenormalizedAppointment(patient);
        }

        public static IArtifactFieldAdapter Get(ClientPatientVisit patientVisit)
        {
            return new PatientVisitArtifact(patientVisit);
        }
    }

}
