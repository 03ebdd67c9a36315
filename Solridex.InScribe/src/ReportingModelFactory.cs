/*
 * Converts view models and localized label sets into reporting entities by copying values field by
 * field into a new object on each call. The methods share no state and may be called in any order;
 * each only reads its input. Where the source holds a nested object, the entity keeps a single
 * text or number from it, and a missing nested object gives null instead of throwing.
 */
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe
{
    /// <summary>
    /// Turns the transcription log's and the pool's rows and the language's field labels into the
    /// reporting subsystem's entities.
    /// </summary>
    public static class ReportingModelFactory
    {
        /// <summary>
        /// Values are copied as they stand except IsStat. Comparing it with true turns a null flag
        /// into false, so the entity's flag is true only when the view model's flag is true.
        /// </summary>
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
        /// Each nested object is reduced to one value, and every step is null-safe. The author
        /// becomes its DisplayName, or its FullName when DisplayName is null, or null when there is
        /// no author. TurnAroundTimeHours is the whole span in hours, fractions included: one day,
        /// six hours and thirty minutes gives 30.5, and a missing span gives null.
        /// </summary>
        public static TranscriptionPoolEntity CreateTranscriptionPoolEntity(PoolItemViewModel viewModel) =>
            new TranscriptionPoolEntity
            {
                TranscriptionID = viewModel.TranscriptionId,
                Client = viewModel.Client?.Code,
                Author = viewModel.Author?.DisplayName ?? viewModel.Author?.FullName,
                DocumentType = viewModel.DocumentType?.Title,
                Location = viewModel.Location?.Name,
                Priority = viewModel.Priority,
                DateReceived = viewModel.DateDictationReceived,
                Length = viewModel.Length,
                DueDate = viewModel.DueDate,
                TurnAroundTimeHours = viewModel.TurnAroundTime?.TotalHours,
                ReceiptCode = viewModel.ReceiptCode,
            };

        /// <summary>
        /// The report's column headings are the language's default field labels; a field the
        /// language gives no label (the encounter) prints an empty heading.
        /// </summary>
        public static ReportingLabelsEntity CreateReportingLabelsEntity(LocalizedStrings localizedStrings)
        {
            // A null localizedStrings or a null GlobalStrings leaves labels null. Every heading in
            // the returned entity is then null, and the call does not fail.
            var labels = localizedStrings?.GlobalStrings;
            return new ReportingLabelsEntity
            {
                AppointmentDate = labels?.DefaultAppointmentDateLabel,
                AppointmentTime = labels?.DefaultAppointmentTimeLabel,
                BirthDate = labels?.DefaultBirthDateLabel,
                Dictator = labels?.DefaultAuthorLabel,
                Gender = labels?.DefaultGenderLabel,
                OrderNumber = labels?.DefaultOrderNumberLabel,
                PatientId = labels?.DefaultPatientIDLabel,
                PatientName = labels?.DefaultPatientNameLabel,
                UserField1 = labels?.DefaultUserField1Label,
                UserField2 = labels?.DefaultUserField2Label,
                UserField3 = labels?.DefaultUserField3Label,
                UserField4 = labels?.DefaultUserField4Label,
                UserField5 = labels?.DefaultUserField5Label,
                PatientLetter = labels?.DefaultPatientLetterLabel,
                DateDictated = labels?.DefaultDictationDateLabel,
                Client = labels?.DefaultClientLabel,
                DocumentType = labels?.DefaultDocumentTypeLabel,
                Location = labels?.DefaultLocationLabel,
            };
        }
    }
}
