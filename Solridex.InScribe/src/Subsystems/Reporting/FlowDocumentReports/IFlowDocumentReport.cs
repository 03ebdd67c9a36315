/*
 * A titled report with a page orientation that builds a FlowDocument for a given page size.
 */
using System.Printing;
using System.Windows;
using System.Windows.Documents;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports
{
    public interface IFlowDocumentReport
    {
        string Title { get; set; }

        PageOrientation ReportOrientation { get; set; }

        FlowDocument GetReport(Size pageSize);
    }
}
