/*
 * Holds one transcription's figures for the transcription log report. The report shows the patient
 * fields only when PHI is displayed, and prints DocumentPrice through a dollar format with two
 * decimals.
 */
namespace Solridex.InScribe.Subsystems.Reporting.Entities
{
    public class TranscriptionLogEntity
    {
        public int? TranscriptionID { get; set; }
        public string PatientID { get; set; }
        public string PatientFullName { get; set; }
        public string Author { get; set; }
        public string DocumentType { get; set; }
        public string Location { get; set; }
        public bool IsStat { get; set; }
        public string ReceiptCode { get; set; }
        public int? Lines { get; set; }
        /// <summary>
        /// Printed under the "ASR Lines" header of the transcription log report.
        /// </summary>
        public int? ShadowScribeLines { get; set; }
        public int? QTLines { get; set; }
        public decimal? DocumentPrice { get; set; }
        public string Client { get; set; }
        public string JobType { get; set; }
        public string DictationMinutes { get; set; }
    }
}
