/*
 * Lists patient attributes; PatientField.ToField uses each member's name as its Attribute text.
 */
namespace Solridex.Model.HeaderConfiguration.Fields
{
    public enum PatientFieldProperty
    {
        Id,
        FirstName,
        LastName,
        Birthdate,
        Gender,
        AppointmentDate,
        AppointmentTime,
        FullName,
        URI,
        MiddleName
    }
}
