using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe
{
    /// <summary>
    /// Turns the transcription log's rows and the client's field labels into the reporting
    /// subsystem's entities.
    /// </summary>
    public static class ReportingModelFactory
    {
        public static TranscriptionLogEntity CreateTranscriptionLogEntity(TranscriptionLogEntryViewModel viewModel) =>
            new TranscriptionLogEntity
            {
                TranscriptionID = viewModel.TranscriptionId,
                PatientID = viewModel.PatientId,
                PatientFullName = viewModel.PatientName,
                Author = viewModel.Author,
                DocumentType = viewModel.DocumentType,
                Location = viewModel.Location,
                IsStat = viewModel.IsStat == true,
                ReceiptCode = viewModel.ReceiptCode,
                Lines = viewModel.Lines,
                ShadowScribeLines = viewModel.ShadowScribeLines,
                QTLines = viewModel.QTLines,
                DocumentPrice = viewModel.DocumentPrice,
                Client = viewModel.Client,
                JobType = viewModel.JobType,
                DictationMinutes = viewModel.DictationMinutes,
            };

        /// <summary>
        /// The client's own names for the demographic fields head the report's columns; the
        /// columns the client does not name keep their plain names.
        /// </summary>
        public static ReportingLabelsEntity CreateReportingLabelsEntity(ClientLabelsViewModel labels) =>
            new ReportingLabelsEntity
            {
                Encounter = labels?.Encounter,
                AppointmentDate = labels?.AppointmentDate,
                AppointmentTime = "Appointment Time",
                BirthDate = labels?.BirthDate,
                Dictator = labels?.Dictator ?? "Author",
                Gender = labels?.Gender,
                OrderNumber = labels?.OrderNumber,
                PatientId = labels?.PatientId,
                PatientName = labels?.PatientName,
                UserField1 = labels?.UserField1,
                UserField2 = labels?.UserField2,
                UserField3 = labels?.UserField3,
                UserField4 = labels?.UserField4,
                UserField5 = labels?.UserField5,
                PatientLetter = labels?.PatientLetter,
                DateDictated = "Date Dictated",
                Client = "Client",
                DocumentType = "Document Type",
                Location = "Location",
            };
    }
}
