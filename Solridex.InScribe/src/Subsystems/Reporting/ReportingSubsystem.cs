/*
 * Prints flow-document reports and saves CSV reports into a folder the user picks. Each operation
 * is bracketed by Start and Stop trace events on a TraceSource named after the runtime type's full
 * name. Printing lets the user pick a printer, then asks the report to lay itself out for that
 * printer's printable area. Saving picks a folder, confirms any overwrite, and only then builds
 * the report and copies its stream into the file.
 */
using Solridex.InScribe.Subsystems.Reporting.CSVReports;
using Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;


namespace Solridex.InScribe.Subsystems.Reporting;

public class ReportingSubsystem
{
    /// <summary>
    /// Created once in the constructor and shared by both operations for their paired Start and
    /// Stop events.
    /// </summary>
    private TraceSource traceSource;

    public ReportingSubsystem()
    {
        this.traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName);
    }

    public void PrintReport(IFlowDocumentReport report)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "PrintReport: {0}", report.Title);

        try
        {
            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
            // Set before the dialog opens, so the dialog starts with the report's orientation.
            printDialog.PrintTicket.PageOrientation = report.ReportOrientation;
            // ShowDialog returns a nullable bool; GetValueOrDefault treats null like a cancel, and
            // nothing is printed then.
            if (printDialog.ShowDialog().GetValueOrDefault())
            {
                // The printable area is in WPF device-independent units, and the same size is used
                // both to build the report and to paginate it.
                var documentSize = new System.Windows.Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
                var flowDocument = report.GetReport(documentSize);
                // Matching the paginator's page size to the printable area keeps pages from being
                // split at the default size.
                // FlowDocument exposes its paginator only through IDocumentPaginatorSource.
                var documentPaginator = ((System.Windows.Documents.IDocumentPaginatorSource)flowDocument).DocumentPaginator;
                documentPaginator.PageSize = documentSize;
                printDialog.PrintDocument(documentPaginator, report.Title);
            }
        }
        finally
        {
            // Runs even when printing throws, so every Start event has a matching Stop.
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Returns OK only after the file is written. It returns Cancel when the folder dialog is not
    /// confirmed or the overwrite is declined. Exceptions from building the report or writing the
    /// file propagate to the caller.
    /// </summary>
    public async Task<System.Windows.Forms.DialogResult> SaveReportAsync(ICSVReport report, string fileName)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "SaveReport: {0}", report.Title);
        try
        {
            System.Windows.Forms.FolderBrowserDialog Folderdialog = new System.Windows.Forms.FolderBrowserDialog();
            if (Folderdialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filePath = Path.Combine(Folderdialog.SelectedPath, fileName);
                if (File.Exists(filePath))
                {
                    var result = System.Windows.MessageBox.Show("Transcription Log file already exists. Do you want to overwrite?", "Warning", System.Windows.MessageBoxButton.YesNo);
                    // Only an explicit No aborts; Yes continues to the write below.
                    if (result == System.Windows.MessageBoxResult.No)
                    {
                        return System.Windows.Forms.DialogResult.Cancel;
                    }
                }
                // The report is built only after the user has confirmed, so a cancelled save never
                // generates it.
                Stream reportStream = await report.GetReport();
                // FileMode.Create truncates an existing file, which is what makes the overwrite
                // answer above take effect.
                using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    // The stream's position may be at its end after it is filled, so it is rewound
                    // first; this needs a seekable stream.
                    reportStream.Seek(0, SeekOrigin.Begin);
                    await reportStream.CopyToAsync(fileStream);
                    // Returning inside the using block still disposes the file stream before the
                    // caller sees OK.
                    return System.Windows.Forms.DialogResult.OK;
                }
            }
            else
            {
                return System.Windows.Forms.DialogResult.Cancel;
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
}
