/*
 * Holds one set of artifact search criteria as plain settable properties. By name prefix they fall
 * into patient, appointment and order fields, plus client and scheduling-resource links. Every
 * property is nullable and the class validates nothing, so a caller may fill any subset. Age and
 * Birthdate are not kept consistent with each other.
 */
namespace Solridex.InScribe.TrainingProxy.ArtifactSearch;

public class ArtifactSearchParameters
{
    public Uri? Client { get; set; }
    public string? LastName { get; set; }
    public string? FirstName { get; set; }
    public string? Fullname { get; set; }
    public DateTime? Birthdate { get; set; }
    public int? Age { get; set; }
    public string? Gender { get; set; }
    public string? PatientID { get; set; }
    public string? PatientOrderNumber { get; set; }
    public DateTime? PatientAppointmentDate { get; set; }
    public DateTime? PatientAdmissionDate { get; set; }
    public string? AppointmentAccountNumber { get; set; }
    public DateTime? AppointmentAdmissionDate { get; set; }
    public DateTime? AppointmentAppointmentDate { get; set; }
    public string? AppointmentOrderNumber { get; set; }
    public Uri? SchedulingResourceUser { get; set; }
    public string? OrderOrderNumber { get; set; }
    public string? OrderAccessionNumber { get; set; }
    public DateTime? OrderDateObserved { get; set; }
}
