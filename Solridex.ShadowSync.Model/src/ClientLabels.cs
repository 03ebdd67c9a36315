/*
 * Holds per-client caption strings for the fields and lists shown for patients, visits, orders and
 * appointments, including five numbered user fields. Every property is a nullable string, so a
 * missing caption is null and any fallback text has to come from whatever reads it.
 */
namespace Solridex.ShadowSync.Model
{
    public class ClientLabels
    {
        public string? Encounter { get; set; }
        public string? AppointmentDate { get; set; }
        public string? Birthdate { get; set; }
        public string? Dictator { get; set; }
        public string? Gender { get; set; }
        public string? OrderNumber { get; set; }
        public string? PatientId { get; set; }
        public string? PatientName { get; set; }
        /// <summary>
        /// UserField1 to UserField5 are fixed numbered slots, so adding a sixth means adding a
        /// property here rather than a list entry.
        /// </summary>
        public string? UserField1 { get; set; }
        public string? UserField2 { get; set; }
        public string? UserField3 { get; set; }
        public string? UserField4 { get; set; }
        public string? UserField5 { get; set; }
        public string? PatientLetter { get; set; }
        /// <summary>
        /// Singular and plural captions are separate properties, as here and with
        /// Appointment/Appointments and Order/Orders.
        /// </summary>
        public string? Patient { get; set; }
        public string? Patients { get; set; }
        public string? AccountNumber { get; set; }
        public string? AdmitDate { get; set; }
        public string? DischargeDate { get; set; }
        public string? PatientClass { get; set; }
        public string? PatientType { get; set; }
        public string? Floor { get; set; }
        public string? Bed { get; set; }
        public string? Orders { get; set; }
        public string? OrdersOrderNumber { get; set; }
        public string? OrderDescription { get; set; }
        public string? Appointments { get; set; }
        public string? Appointment { get; set; }
        public string? Order { get; set; }
        public string? SearchAll { get; set; }
    }
}
