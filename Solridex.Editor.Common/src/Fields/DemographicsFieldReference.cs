/*
 * Names the patient, encounter, location and physician values that a demographics reference can
 * point at. Members are numbered by their order from zero, so adding one anywhere but the end
 * renumbers every member after it.
 */
namespace Solridex.Editor.Common.Fields;

public enum DemographicsFieldReference
{
    PatientID,
    PatientName,
    PatientGender,
    PatientBirthdate,
    PatientAge,
    DictatedDate,
    DictatedTime,
    DocumentType,
    Location,
    EncounterDate,
    AuthorName,
    OrderNumber,
    UserField1,
    UserField2,
    UserField3,
    UserField4,
    UserField5,
    /// <summary>
    /// These split parts of the patient name sit alongside the whole name in PatientName.
    /// </summary>
    PatientNameFirst,
    PatientNameLast,
    AccountNumber,
    AdmitDate,
    DischargeDate,
    LocationDescription,
    Facility,
    Floor,
    Bed,
    PatientClass,
    PatientType,
    AdmittingPhysician,
    AttendingPhysician,
    ConsultingPhysician,
    PrimaryCarePhysician,
    ReferringPhysician,
}
