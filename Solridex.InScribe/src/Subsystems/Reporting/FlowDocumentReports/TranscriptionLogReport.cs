/*
 * Builds a landscape, printable table of transcription log entries as a WPF FlowDocument,
 * optionally with patient (PHI) columns and a price column. GetReport first uses the page width to
 * decide whether every column fits on one page. If not, it splits the columns between two tables
 * separated by a forced page break. It then builds the columns, a bold header row and one data row
 * per entity in three passes that branch the same way, so the nth cell of every row sits in the
 * nth column. The patient, dictator, document type and location captions come from the labels
 * entity.
 */
using Solridex.InScribe.Subsystems.Reporting.Entities;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Documents;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports
{
    /// <summary>
    /// Only the constructor sets the entities, labels and both flags; each GetReport call builds a
    /// new document from them.
    /// </summary>
    public class TranscriptionLogReport : IFlowDocumentReport
    {
        /// <summary>
        /// Enumerated once per GetReport call, in order; an empty sequence yields a report with
        /// only the title and header rows.
        /// </summary>
        private IEnumerable<TranscriptionLogEntity> transcriptionLogEntities;
        /// <summary>
        /// Supplies header captions and is read on every GetReport call, so it must not be null.
        /// </summary>
        private ReportingLabelsEntity reportingLabelsEntity;
        /// <summary>
        /// When true, adds the patient ID and patient name columns after the ID column and raises
        /// the one-page width threshold from 826 to 986.
        /// </summary>
        private bool displayPHI;
        /// <summary>
        /// Adds a price column after the QT lines column, on whichever page holds the line counts.
        /// </summary>
        private bool includeDocumentPrice;
        /// <summary>
        /// Composite format for price cells; under string.Format rules a price of 12.5 renders as
        /// $12.50.
        /// </summary>
        private const string currencyFormat = "${0:F2}";
        public string Title { get; set; }

        public PageOrientation ReportOrientation { get; set; }

        /// <summary>
        /// Column widths in device-independent units; they are summed into the two one-page
        /// thresholds below, so changing a width means recomputing those thresholds.
        /// </summary>
        private const int transcriptionIdColumnWidth = 70;
        private const int patientIDColumnWidth = 60;
        private const int patientNameColumnWidth = 100;
        private const int dictatorColumnWidth = 110;
        private const int documentTypeColumnWidth = 100;
        private const int locationColumnWidth = 90;
        private const int stdLinesColumnWidth = 60;
        private const int ssLinesColumnWidth = 60;
        private const int qtLinesColumnWidth = 60;
        private const int documentPriceColumnWidth = 60;
        private const int statColumnWidth = 60;
        private const int receiptCodeColumnWidth = 60;
        /// <summary>
        /// Padding on every side of the page, so the left and right margins together take 96 units
        /// of width.
        /// </summary>
        private const int marginWidth = 48;
        /// <summary>
        /// Smallest page width that gets the one-page layout without PHI. ID, dictator, document
        /// type and location total 370, and six 60-wide columns including price add 360, giving
        /// 730. Adding 96 of margin gives 826. The threshold stays the same when the price column
        /// is left out.
        /// </summary>
        private const int onePageReportWidth = 826;
        /// <summary>
        /// With PHI, the patient ID (60) and patient name (100) columns add 160 to 826, giving 986.
        /// </summary>
        private const int onePageReportWidthPHI = 986;

        /// <summary>
        /// Orientation defaults to landscape; Title and ReportOrientation stay settable afterwards.
        /// </summary>
        public TranscriptionLogReport(IEnumerable<TranscriptionLogEntity> transcriptionLogEntities, ReportingLabelsEntity reportingLabelsEntity, string title, bool displayPHI, bool includeDocumentPrice)
        {
            this.transcriptionLogEntities = transcriptionLogEntities;
            this.reportingLabelsEntity = reportingLabelsEntity;
            this.displayPHI = displayPHI;
            this.includeDocumentPrice = includeDocumentPrice;
            this.Title = title;
            ReportOrientation = PageOrientation.Landscape;
        }

        /// <summary>
        /// The page width alone chooses the one-page or two-page layout. For example, at width 900
        /// a PHI report (900 &lt; 986) splits across two pages, while a non-PHI report (900 ≥ 826)
        /// fits on one.
        /// </summary>
        public FlowDocument GetReport(Size pageSize)
        {
            bool isTwoPage = false;
            if (displayPHI)
            {
                if (pageSize.Width < onePageReportWidthPHI)
                {
                    isTwoPage = true;
                }
            }
            else
            {
                if (pageSize.Width < onePageReportWidth)
                {
                    isTwoPage = true;
                }
            }

            // A fixed column as wide as the page keeps the content in one flow column instead of
            // letting the document split it into several.
            FlowDocument flowDocument = new();
            flowDocument.PagePadding = new Thickness(marginWidth);
            flowDocument.ColumnWidth = pageSize.Width;
            flowDocument.PageWidth = pageSize.Width;
            flowDocument.PageHeight = pageSize.Height;
            flowDocument.IsColumnWidthFlexible = false;

            // Centered bold title; it appears once, above the first table only.
            Paragraph headerParagraph = new(new Run(Title));
            headerParagraph.TextAlignment = TextAlignment.Center;
            headerParagraph.FontSize = 14;
            headerParagraph.FontWeight = FontWeights.Bold;
            flowDocument.Blocks.Add(headerParagraph);

            // The second table is always created, but it receives columns and rows and is added to
            // the document only in the two-page layout.
            Table transcriptionLogTable = new Table();
            Table transcriptionLogPage2Table = new Table();
            transcriptionLogTable.CellSpacing = 2;
            transcriptionLogPage2Table.CellSpacing = 2;

            //Add single page columns
            transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(transcriptionIdColumnWidth) });

            // Patient columns go right after the ID column; the header and data passes below
            // insert their cells at the same position.
            if (displayPHI)
            {
                transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(patientIDColumnWidth) });
                transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(patientNameColumnWidth) });
            }

            transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(dictatorColumnWidth) });
            transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(documentTypeColumnWidth) });
            transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(locationColumnWidth) });

            // In the two-page layout the identifying columns always stay on the first page, and
            // STAT and receipt code always move to the second. The line-count and price columns
            // follow whichever page has room.
            if (isTwoPage)
            {
                //Two pages: with PHI, add 60+60+60+(60)+60+60 columns to page 2
                if (displayPHI)
                {
                    // With PHI the first page already holds 530 units (70+60+100+110+100+90), so
                    // the line counts move to the second page, which totals 240 units, or 300 with
                    // price.
                    transcriptionLogPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(stdLinesColumnWidth) });
                    transcriptionLogPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(ssLinesColumnWidth) });
                    transcriptionLogPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(qtLinesColumnWidth) });

                    if (includeDocumentPrice)
                    {
                        transcriptionLogPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(documentPriceColumnWidth) });
                    }
                }
                //Two pages: without PHI, add 60+60+60+(60) columns to page 1 and 60+60 to page 2
                else
                {
                    // Without PHI the first page holds 370 + 180 units, or 610 with price, leaving
                    // only STAT and receipt code (120) for the second page.
                    transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(stdLinesColumnWidth) });
                    transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(ssLinesColumnWidth) });
                    transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(qtLinesColumnWidth) });

                    if (includeDocumentPrice)
                    {
                        transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(documentPriceColumnWidth) });
                    }
                }

                transcriptionLogPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(statColumnWidth) });
                transcriptionLogPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(receiptCodeColumnWidth) });
                // Order matters. First comes the first table, then an empty section whose
                // BreakPageBefore forces a page break, then the second table. The second table
                // therefore starts on a new page after every row of the first, however many pages
                // that takes.
                flowDocument.Blocks.Add(transcriptionLogTable);
                flowDocument.Blocks.Add(new Section() { BreakPageBefore = true });

                flowDocument.Blocks.Add(transcriptionLogPage2Table);
            }
            //Single Page, Columns: 70, 60, 100, 110, 100, 90, 60, 60, 60, 60, 60, 60
            else
            {
                // One-page layout: every column in one table, from 9 columns (no PHI, no price) up
                // to 12 (both).
                transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(stdLinesColumnWidth) });
                transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(ssLinesColumnWidth) });
                transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(qtLinesColumnWidth) });

                if (includeDocumentPrice)
                {
                    transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(documentPriceColumnWidth) });
                }

                transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(statColumnWidth) });
                transcriptionLogTable.Columns.Add(new TableColumn() { Width = new GridLength(receiptCodeColumnWidth) });

                flowDocument.Blocks.Add(transcriptionLogTable);
            }

            // Both row groups and header rows are built in either layout; the second pair is
            // attached to the second table only in the two-page branch below.
            TableRowGroup page1TableRowGroup = new TableRowGroup();
            TableRow page1HeaderTableRow = new TableRow()
            {
                FontSize = 8,
                FontWeight = FontWeights.Bold
            };

            TableRowGroup page2TableRowGroup = new TableRowGroup();
            TableRow page2HeaderTableRow = new TableRow()
            {
                FontSize = 8,
                FontWeight = FontWeights.Bold
            };

            //Table headers
            page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Transcription ID"));

            // Header cells must be added in exactly the column order above; the PHI captions come
            // from the labels entity rather than fixed text.
            if (displayPHI)
            {
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.PatientId));
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.PatientName));
            }

            page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Dictator));
            page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.DocumentType));
            page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Location));

            // Mirrors the column split, so each header lands on the same page and position as its
            // column.
            if (isTwoPage)
            {
                if (displayPHI)
                {
                    page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STD Lines"));
                    page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("ASR Lines"));
                    page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("QT Lines"));

                    if (includeDocumentPrice)
                    {
                        page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Document Price"));
                    }
                }
                else
                {
                    page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STD Lines"));
                    page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("ASR Lines"));
                    page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("QT Lines"));

                    if (includeDocumentPrice)
                    {
                        page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Document Price"));
                    }
                }

                page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STAT"));
                page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Receipt Code"));

                // The header row is added first to each group, so it sits above the data rows
                // added in the loop.
                page1TableRowGroup.Rows.Add(page1HeaderTableRow);
                transcriptionLogTable.RowGroups.Add(page1TableRowGroup);

                page2TableRowGroup.Rows.Add(page2HeaderTableRow);
                transcriptionLogPage2Table.RowGroups.Add(page2TableRowGroup);
            }
            //Single Page, Headers: "TRANSCRIPTION ID", REPLACE HOSPITAL PID, REPLACE HOSPITAL PATIENT NAME, REPLACE DICTATOR, REPLACE DOCUMENT TYPE
            //                      LOCATION, LINES, ASR LINES, QT LINES, (DOCUMENT PRICE), STAT, RECEIPT CODE
            else
            {
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STD Lines"));
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("ASR Lines"));
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("QT Lines"));

                if (includeDocumentPrice)
                {
                    page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Document Price"));
                }

                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("STAT"));
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Receipt Code"));

                page1TableRowGroup.Rows.Add(page1HeaderTableRow);
                transcriptionLogTable.RowGroups.Add(page1TableRowGroup);
            }

            //Table Rows
            foreach (TranscriptionLogEntity transcriptionLogEntity in transcriptionLogEntities)
            {
                // Each entity gets a row for each table; the second row is filled and attached
                // only in the two-page layout and is otherwise dropped.
                TableRow page1TableRow = new TableRow()
                {
                    FontSize = 8,
                    FontWeight = FontWeights.Normal
                };

                TableRow page2TableRow = new TableRow()
                {
                    FontSize = 8,
                    FontWeight = FontWeights.Normal
                };

                //Transcription ID
                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.TranscriptionID));

                // Same branching as the columns and headers; if one of the three passes changes,
                // the other two must change with it, or cells will sit under the wrong headers.
                if (displayPHI)
                {
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.PatientID));
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.PatientFullName));
                }

                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.Author));
                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.DocumentType));
                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.Location));

                if (isTwoPage)
                {
                    if (displayPHI)
                    {
                        // The nullable counts go to the factory as they are; ShadowScribeLines
                        // fills the column captioned "ASR Lines".
                        page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.Lines));
                        page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.ShadowScribeLines));
                        page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.QTLines));

                        if (includeDocumentPrice)
                        {
                            page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.DocumentPrice, currencyFormat));
                        }
                    }
                    else
                    {
                        page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.Lines));
                        page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.ShadowScribeLines));
                        page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.QTLines));

                        if (includeDocumentPrice)
                        {
                            page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.DocumentPrice, currencyFormat));
                        }
                    }

                    // The explicit bool? type argument converts the non-nullable IsStat, so the
                    // same generic cell factory handles it.
                    page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell<bool?>(transcriptionLogEntity.IsStat));
                    page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.ReceiptCode));
                }
                else
                {
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.Lines));
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.ShadowScribeLines));
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.QTLines));

                    if (includeDocumentPrice)
                    {
                        page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.DocumentPrice, currencyFormat));
                    }

                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell<bool?>(transcriptionLogEntity.IsStat));
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionLogEntity.ReceiptCode));
                }

                // Rows go to both groups in the same order, so the nth data row of the second
                // table belongs to the same entity as the nth row of the first. The second table
                // has no ID column, so this order is the only link between them.
                if (isTwoPage)
                {
                    page1TableRowGroup.Rows.Add(page1TableRow);
                    page2TableRowGroup.Rows.Add(page2TableRow);
                }
                else
                {
                    page1TableRowGroup.Rows.Add(page1TableRow);
                }
            }

            // A new document is built and returned on each call; nothing is kept on the report
            // object.
            return flowDocument;
        }
    }
}
