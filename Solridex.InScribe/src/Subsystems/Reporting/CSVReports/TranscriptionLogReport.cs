using System.IO;
using System.Text;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Reporting.Entities;

namespace Solridex.InScribe.Subsystems.Reporting.CSVReports
{
    /// <summary>
    /// Generates a CSV report for transcription log entries.
    /// </summary>
    public class TranscriptionLogReport : ICSVReport
    {
        /// <summary>
        /// Not used by GetReport.
        /// </summary>
        private const string currencyFormat = "${0:F2}";

        private IEnumerable<TranscriptionLogEntity> transcriptionLogEntities;
        private ReportingLabelsEntity reportingLabelsEntity;
        private bool includeQTLines;

        /// <summary>
        /// Gets or sets the title of the report.
        /// </summary>
        public string? Title { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TranscriptionLogReport"/> class.
        /// </summary>
        /// <param name="transcriptionLogEntities">The collection of transcription log entities.</param>
        /// <param name="reportingLabelsEntity">The reporting labels entity.</param>
        /// <param name="title">The title of the report.</param>
        /// <param name="includeQTLines">Whether to include QT lines in the report.</param>
        public TranscriptionLogReport(
            IEnumerable<TranscriptionLogEntity> transcriptionLogEntities,
            ReportingLabelsEntity reportingLabelsEntity,
            string? title,
            bool includeQTLines)
        {
            this.transcriptionLogEntities = transcriptionLogEntities;
            this.reportingLabelsEntity = reportingLabelsEntity;
            this.includeQTLines = includeQTLines;

            Title = title;
        }

        /// <summary>
        /// Generates the CSV report as a stream.
        /// </summary>
        /// <returns>A stream containing the CSV report data.</returns>
        public async Task<Stream> GetReport()
        {
            // Create a memory stream for the output file
            var memoryStream = new MemoryStream();

            // Write out the file to the memory stream
            using (var outputFile = new StreamWriter(memoryStream, Encoding.UTF8, 1024, leaveOpen: true))
            {
                // Write out header line first
                await outputFile.WriteAsync(CSVFactory.ProcessField("Transcription ID", false));
                // Header cells for these columns come from the labels entity, so they may be
                // customised. A null label still writes an empty quoted cell, which keeps the
                // header aligned with the data.
                await outputFile.WriteAsync(CSVFactory.ProcessField(reportingLabelsEntity.Client, true));
                await outputFile.WriteAsync(CSVFactory.ProcessField(reportingLabelsEntity.Dictator, true));
                await outputFile.WriteAsync(CSVFactory.ProcessField(reportingLabelsEntity.DocumentType, true));
                await outputFile.WriteAsync(CSVFactory.ProcessField(reportingLabelsEntity.Location, true));
                await outputFile.WriteAsync(CSVFactory.ProcessField("Job Type", true));
                await outputFile.WriteAsync(CSVFactory.ProcessField("Stat", true));
                await outputFile.WriteAsync(CSVFactory.ProcessField("Lines", true));

                // The QT Lines column appears only when requested. The same flag also controls the
                // data rows below, so the header and the rows keep the same number of columns.
                if (includeQTLines)
                {
                    await outputFile.WriteAsync(CSVFactory.ProcessField("QT Lines", true));
                }

                // The header reads Length but the column holds DictationMinutes.
                await outputFile.WriteAsync(CSVFactory.ProcessField("Length", true));

                // WriteLineAsync ends each row with the platform newline.
                await outputFile.WriteLineAsync();

                // And correspoding data
                foreach (var transcriptionLog in transcriptionLogEntities)
                {
                    // The first field of each row is written without a leading comma. Every later
                    // field has prependComma=true.
                    await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.TranscriptionID, false));
                    await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.Client, true));
                    await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.Author, true));
                    await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.DocumentType, true));
                    await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.Location, true));
                    await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.JobType, true));
                    // The boolean is written as the words Yes or No rather than True or False.
                    await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.IsStat ? "Yes" : "No", true));
                    await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.Lines, true));

                    if (includeQTLines)
                    {
                        await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.QTLines, true));
                    }

                    await outputFile.WriteAsync(CSVFactory.ProcessField(transcriptionLog.DictationMinutes, true));

                    await outputFile.WriteLineAsync();
                }
            }

            // leaveOpen keeps the stream usable after the writer is disposed, and disposing the
            // writer flushes its buffer into it first. The position is left at the end of the
            // data, so the caller must seek to 0 before reading. The caller owns and disposes the
            // stream.
            return memoryStream;
        }
    }
}
