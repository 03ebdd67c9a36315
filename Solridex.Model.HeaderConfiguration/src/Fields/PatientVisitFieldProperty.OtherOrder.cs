/*
 * Names the patient visit properties, spanning appointment timing, user fields, client location,
 * admission and discharge, placement, physicians, scheduling, patient class and counts, as a
 * single enum with no logic.
 */
namespace Solridex.Model.HeaderConfiguration.Fields
{
    /// <summary>
    /// Members take implicit values from zero in declaration order, so AppointmentDate is 0 and
    /// PatientVisitType is 41; inserting or reordering members shifts every later value.
    /// </summary>
    public enum PatientVisitFieldProperty
    {
        AppointmentDate,
        AppointmentDateAndTime,
        AppointmentTime,
        OrderNumber,
        UserField1,
        UserField2,
        UserField3,
        UserField4,
        UserField5,
        ClientLocationURI,
        ClientLocationId,
        ClientLocationName,
        Description,
        AccountNumber,
        AdmissionDate,
        DischargeDate,
        Floor,
        Bed,
        Room,
        Facility,
        PatientLocation,
        AppointmentStatusId,
        AppointmentClientCode,
        ReferringPhysician,
        AttendingPhysician,
        ConsultingPhysician,
        AdmittingPhysician,
        PrimaryCarePhysician,
        ReferringPhysicianName,
        AttendingPhysicianName,
        ConsultingPhysicianName,
        AdmittingPhysicianName,
        PrimaryCarePhysicianName,
        SchedulingResource,
        SchedulingResourceName,
        PatientClass,
        PatientType,
        PatientAge,
        DictationCount,
        TranscriptionCount,
        URI,
        PatientVisitType
    }
}
