/*
 * Builds a landscape, printable table of transcription pool entries as a WPF FlowDocument.
 * GetReport compares the page width with a fixed one-page width. On narrower pages the last five
 * columns move into a second table that starts on a new page. Columns, the bold header row and one
 * data row per entity are built in three passes that branch the same way, so every cell lands
 * under its header. Dates, lengths and turnaround hours are formatted through composite format
 * strings.
 */
using Solridex.InScribe.Subsystems.Reporting.Entities;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Documents;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports
{
    /// <summary>
    /// Only the constructor sets the entities and labels; each GetReport call builds a new document
    /// from them.
    /// </summary>
    public class TranscriptionPoolReport : IFlowDocumentReport
    {
        /// <summary>
        /// Enumerated once per GetReport call, in order; an empty sequence leaves only the title
        /// and the header row.
        /// </summary>
        private IEnumerable<TranscriptionPoolEntity> transcriptionPoolEntities;
        /// <summary>
        /// Read for four header captions on every GetReport call, so it must not be null.
        /// </summary>
        private ReportingLabelsEntity reportingLabelsEntity;

        /// <summary>
        /// Format for the received and due dates; "g" is the current culture's short date followed
        /// by its short time.
        /// </summary>
        private const string DateTimeOffsetFormat = "{0:g}";
        /// <summary>
        /// Hours, minutes and seconds of the length. Because hh is only the hours part, 65 seconds
        /// prints as 00:01:05 and a 25-hour length as 01:00:00.
        /// </summary>
        private const string TimeSpanFormat = @"{0:hh\:mm\:ss}";
        /// <summary>
        /// Two decimals for the turnaround hours, so 2.5 prints as 2.50.
        /// </summary>
        private const string DoubleFormat = "{0:0.00}";
        public string Title { get; set; }

        public PageOrientation ReportOrientation { get; set; }

        /// <summary>
        /// Widths in device-independent units; their sum plus the margins gives onePageReportWidth,
        /// so changing a width means recomputing it.
        /// </summary>
        private const int transcriptionIdColumnWidth = 70;
        private const int clientColumnWidth = 100;
        private const int dictatorColumnWidth = 110;
        private const int documentTypeColumnWidth = 100;
        private const int locationColumnWidth = 90;
        private const int priorityColumnWidth = 60;
        private const int dateRecievedColumnWidth = 80;
        private const int lengthColumnWidth = 60;
        private const int TATColumnWidth = 60;
        private const int dateDueColumnWidth = 80;
        private const int receiptCodeColumnWidth = 60;
        /// <summary>
        /// Padding on every side of the page; left and right together take 96 units of width.
        /// </summary>
        private const int marginWidth = 48;
        /// <summary>
        /// All eleven columns total 870 (70+100+110+100+90+60+80+60+60+60+80); adding the 96 units
        /// of margin gives 966.
        /// </summary>
        private const int onePageReportWidth = 966;

        /// <summary>
        /// Orientation defaults to landscape; Title and ReportOrientation stay settable afterwards.
        /// </summary>
        public TranscriptionPoolReport(IEnumerable<TranscriptionPoolEntity> transcriptionPoolEntities, ReportingLabelsEntity reportingLabelsEntity, string title)
        {
            this.transcriptionPoolEntities = transcriptionPoolEntities;
            this.reportingLabelsEntity = reportingLabelsEntity;
            this.Title = title;
            ReportOrientation = PageOrientation.Landscape;
        }

        /// <summary>
        /// For example, a page 900 wide is below 966, so the report splits. The first page holds ID
        /// through priority (530 units) and the second holds date received through date due (340
        /// units).
        /// </summary>
        public FlowDocument GetReport(Size pageSize)
        {
            bool isTwoPage = false;
            if (pageSize.Width < onePageReportWidth)
            {
                isTwoPage = true;
            }

            // A fixed column as wide as the page keeps the content in one flow column.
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

            // The second table receives columns and rows and is added to the document only in the
            // two-page layout.
            Table transcriptionPoolTable = new Table();
            Table transcriptionPoolPage2Table = new Table();
            transcriptionPoolTable.CellSpacing = 2;
            transcriptionPoolPage2Table.CellSpacing = 2;

            //Add single page columns
            transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(transcriptionIdColumnWidth) });
            transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(clientColumnWidth) });
            transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(dictatorColumnWidth) });
            transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(documentTypeColumnWidth) });
            transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(locationColumnWidth) });
            transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(priorityColumnWidth) });

            // Two-page split: the six identifying columns stay on the first page, and the date,
            // length, turnaround and receipt columns move to the second.
            if (isTwoPage)
            {
                //Two pages: add 80+60+60+60+80 columns to page 2
                transcriptionPoolPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(dateRecievedColumnWidth) });
                transcriptionPoolPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(lengthColumnWidth) });
                transcriptionPoolPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(TATColumnWidth) });
                transcriptionPoolPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(receiptCodeColumnWidth) });
                transcriptionPoolPage2Table.Columns.Add(new TableColumn() { Width = new GridLength(dateDueColumnWidth) });

                // First comes the first table, then an empty section whose BreakPageBefore forces
                // a page break, then the second table. The second table therefore starts on a new
                // page after every row of the first.
                flowDocument.Blocks.Add(transcriptionPoolTable);
                flowDocument.Blocks.Add(new Section() { BreakPageBefore = true });

                flowDocument.Blocks.Add(transcriptionPoolPage2Table);
            }
            //Single Page, Columns: 70, 100, 110, 100, 90, 60, 80, 60, 60, 60, 80
            else
            {
                // One-page layout: all eleven columns in one table. Receipt code comes before date
                // due here, as it does in the headers and rows.
                transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(dateRecievedColumnWidth) });
                transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(lengthColumnWidth) });
                transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(TATColumnWidth) });
                transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(receiptCodeColumnWidth) });
                transcriptionPoolTable.Columns.Add(new TableColumn() { Width = new GridLength(dateDueColumnWidth) });

                flowDocument.Blocks.Add(transcriptionPoolTable);
            }

            // Both header rows are built in either layout; the second is attached only in the
            // two-page branch below.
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
            // Header cells must follow the column order above; the four captions after the ID come
            // from the labels entity.
            page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Client));
            page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Dictator));
            page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.DocumentType));
            page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell(reportingLabelsEntity.Location));
            page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Priority"));

            // Mirrors the column split, so each header lands on the same page and position as its
            // column.
            if (isTwoPage)
            {
                page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Date Received"));
                page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Length"));
                page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("TAT"));
                page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Receipt Code"));
                page2HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Date Due"));

                // The header row is added first to each group, so it sits above the data rows
                // added in the loop.
                page1TableRowGroup.Rows.Add(page1HeaderTableRow);
                transcriptionPoolTable.RowGroups.Add(page1TableRowGroup);

                page2TableRowGroup.Rows.Add(page2HeaderTableRow);
                transcriptionPoolPage2Table.RowGroups.Add(page2TableRowGroup);
            }
            //Single Page, Headers: "TRANSCRIPTION ID", REPLACE CLIENT, REPLACE DICTATOR, REPLACE DOCUMENT TYPE, REPLACE LOCATION
            //                      PRIORITY, DATE RECEIVED, LENGTH, TAT, RECEIPT CODE, DATE DUE
            else
            {
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Date Received"));
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Length"));
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("TAT"));
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Receipt Code"));
                page1HeaderTableRow.Cells.Add(FlowDocumentFactory.CreateHeaderCell("Date Due"));

                page1TableRowGroup.Rows.Add(page1HeaderTableRow);
                transcriptionPoolTable.RowGroups.Add(page1TableRowGroup);
            }

            //Table Rows
            foreach (TranscriptionPoolEntity transcriptionPoolEntity in transcriptionPoolEntities)
            {
                // Every entity gets two rows; the second is filled and attached only in the
                // two-page layout and is otherwise dropped.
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

                //Transcription ID, client, dictator, document type, location, priority
                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.TranscriptionID));
                // These six cells go to the first table in both layouts; Author fills the column
                // captioned with the dictator label.
                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.Client));
                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.Author));
                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.DocumentType));
                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.Location));
                page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.Priority));

                if (isTwoPage)
                {
                    //Date received, length, TAT, receipt code, date due
                    page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.DateReceived, DateTimeOffsetFormat));
                    // Length uses the hh:mm:ss format, and TurnAroundTimeHours fills the TAT
                    // column with two decimals.
                    page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.Length, TimeSpanFormat));
                    page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.TurnAroundTimeHours, DoubleFormat));
                    page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.ReceiptCode));
                    page2TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.DueDate, DateTimeOffsetFormat));
                }
                else
                {
                    //Date received, length, TAT, receipt code, date due
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.DateReceived, DateTimeOffsetFormat));
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.Length, TimeSpanFormat));
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.TurnAroundTimeHours, DoubleFormat));
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.ReceiptCode));
                    page1TableRow.Cells.Add(FlowDocumentFactory.CreateTableCell(transcriptionPoolEntity.DueDate, DateTimeOffsetFormat));
                }

                // Rows go to both groups in the same order, so the nth data row of the second
                // table belongs to the same entity as the nth row of the first, since the second
                // table has no ID column.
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
