/*
 * Holds the caption strings that reports show in column headers in place of fixed text. The
 * transcription log report uses the patient ID, patient name, dictator, document type and location
 * captions. The pool report uses the client, dictator, document type and location captions.
 */
namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    public class ReportingLabelsEntity
    {
        public string Encounter { get; set; }
        public string AppointmentDate { get; set; }
        public string AppointmentTime { get; set; }
        public string BirthDate { get; set; }
        public string Dictator { get; set; }
        public string Gender { get; set; }
        public string OrderNumber { get; set; }
        public string PatientId { get; set; }
        public string PatientName { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string PatientLetter { get; set; }
        public string DateDictated { get; set; }
        public string Client { get; set; }
        public string DocumentType { get; set; }
        public string Location { get; set; }
    }
}
