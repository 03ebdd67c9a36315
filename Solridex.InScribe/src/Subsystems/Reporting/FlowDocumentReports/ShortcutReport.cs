/*
 * Lays out shortcut groups as a two-column WPF FlowDocument table, in portrait orientation by
 * default. GetReport walks the groups in list order. For each group it adds a heading row spanning
 * both columns, then one row per shortcut holding its display text and key text.
 * CreateShortcutTableCell gives every shortcut cell a thin gray bottom rule, and a light blue
 * background when the shortcut is selected.
 */
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Solridex.InScribe.ValueConverters;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports
{
    public class ShortcutReport : IFlowDocumentReport
    {
        public string Title { get; set; }

        public PageOrientation ReportOrientation { get; set; }

        /// <summary>
        /// Read on every GetReport call; the list and each group's Shortcuts must be non-null,
        /// since both are enumerated directly.
        /// </summary>
        private List<ShortcutGroupEntity> shortcutGroups;

        public ShortcutReport(List<ShortcutGroupEntity> shortcutGroups, string title)
        {
            this.shortcutGroups = shortcutGroups;
            this.Title = title;
            ReportOrientation = PageOrientation.Portrait;
        }

        /// <summary>
        /// GetReport passes the same flag to both cells of a shortcut row, so a selected shortcut
        /// is highlighted across the whole row; null text becomes an empty run.
        /// </summary>
        private TableCell CreateShortcutTableCell(string displayText, bool isSelected)
        {
            SolidColorBrush borderColor = new(Colors.Gray);
            SolidColorBrush highlightColor = new(Colors.LightBlue);

            TableCell tableCell = new(new Paragraph(new Run(displayText ?? string.Empty)))
            {
                Padding = new Thickness(0, 1, 0, 1),
                BorderThickness = new Thickness(0, 0, 0, 1),
                BorderBrush = borderColor
            };

            if (isSelected)
            {
                tableCell.Background = highlightColor;
            }

            return tableCell;
        }

        public FlowDocument GetReport(Size pageSize)
        {
            KeyGestureToStringConverter converter = new();

            // A ColumnWidth equal to the page width keeps the table in a single flow column, with
            // 50 units of padding on every side.
            FlowDocument flowDocument = new()
            {
                PageHeight = pageSize.Height,
                PageWidth = pageSize.Width,
                ColumnWidth = pageSize.Width,
                PagePadding = new Thickness(50),
                FontSize = 18,
                ColumnGap = 0
            };

            Table shortcutTable = new();
            flowDocument.Blocks.Add(shortcutTable);

            TableRowGroup tableRowGroup = new();
            shortcutTable.RowGroups.Add(tableRowGroup);

            // Zero spacing lets the bottom borders of neighbouring cells meet as one continuous
            // rule.
            shortcutTable.CellSpacing = 0;

            foreach (ShortcutGroupEntity shortcutGroup in this.shortcutGroups)
            {
                TableRow shortcutGroupTableRow = new();
                // Spanning both columns puts the group name across the whole row above its
                // shortcuts; a null Display prints as empty text.
                TableCell shortcutGroupTableCell = new(new Paragraph(new Run(shortcutGroup.Display ?? string.Empty)))
                {
                    Padding = new Thickness(0, 8, 0, 0),
                    FontSize = 24,
                    ColumnSpan = 2
                };

                shortcutGroupTableRow.Cells.Add(shortcutGroupTableCell);
                tableRowGroup.Rows.Add(shortcutGroupTableRow);

                // An empty Shortcuts list leaves only the heading row for that group.
                foreach (ShortcutEntity shortcut in shortcutGroup.Shortcuts)
                {
                    TableRow shortcutTableRow = new();
                    TableCell displayCell = CreateShortcutTableCell(shortcut.Display, shortcut.IsSelected);
                    TableCell keyCell = CreateShortcutTableCell(shortcut.Key, shortcut.IsSelected);

                    shortcutTableRow.Cells.Add(displayCell);
                    shortcutTableRow.Cells.Add(keyCell);

                    tableRowGroup.Rows.Add(shortcutTableRow);
                }
            }

            return flowDocument;
        }
    }
}
