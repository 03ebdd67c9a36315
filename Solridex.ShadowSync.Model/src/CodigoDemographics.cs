/*
 * Flattens patient and visit demographics into one record: code, full name, gender, phone,
 * insurance, email, account number and age, along with birth, appointment, admit and discharge
 * dates. Age is stored apart from Birthdate, and nothing here keeps the two consistent.
 */
namespace Solridex.ShadowSync.Model
{
    public class CodigoDemographics
    {
        public string? PatientCode { get; set; }
        public string? FullName { get; set; }
        public DateTimeOffset? Birthdate { get; set; }
        public string? Gender { get; set; }
        public string? PhoneNumber { get; set; }
        public string? Insurance { get; set; }
        public string? Email { get; set; }
        public DateTimeOffset? AppointmentDate { get; set; }
        public DateTimeOffset? AdmitDate { get; set; }
        public DateTimeOffset? DischargeDate { get; set; }
        public string? AccountNumber { get; set; }
        public int? Age { get; set; }
    }
}
