/*
 * Lists the patient-visit attributes; PatientVisitField.ToField writes each member's name as
 * Attribute text and GetHashCode includes it, so renaming a member changes both tags and hashes.
 */
namespace Solridex.Model.HeaderConfiguration.Fields
{
    public enum PatientVisitFieldProperty
    {
        /// <summary>
        /// Members take implicit values from zero in declaration order, so AccountNumber is 0 and
        /// PatientVisitType is 41; inserting a member shifts every later value.
        /// </summary>
        AccountNumber,
        AdmissionDate,
        AdmittingPhysician,
        AdmittingPhysicianName,
        AppointmentDate,
        AppointmentDateAndTime,
        AppointmentTime,
        AttendingPhysician,
        AttendingPhysicianName,
        Bed,
        Room,
        Facility,
        PatientLocation,
        AppointmentStatusId,
        AppointmentClientCode,
        ClientLocationURI,
        ClientLocationId,
        ClientLocationName,
        ConsultingPhysician,
        ConsultingPhysicianName,
        Description,
        DischargeDate,
        Floor,
        OrderNumber,
        PatientAge,
        PatientClass,
        PatientType,
        PrimaryCarePhysician,
        PrimaryCarePhysicianName,
        ReferringPhysician,
        ReferringPhysicianName,
        SchedulingResource,
        SchedulingResourceName,
        UserField1,
        UserField2,
        UserField3,
        UserField4,
        UserField5,
        DictationCount,
        TranscriptionCount,
        URI,
        PatientVisitType
    }
}
