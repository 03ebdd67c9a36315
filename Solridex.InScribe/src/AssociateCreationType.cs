/*
 * Lists six ways an associate can be created, from a normal creation to attaching it to a patient,
 * appointment or clinician.
 */
namespace Solridex.InScribe
{
    public enum AssociateCreationType
    {
        Normal,
        New,
        Patient,
        PatientAttached,
        AppointmentAttached,
        ClinicianAttached
    }
}
