/*
 * Collects one table cell's content as text content and, in BuildTableCell, maps the Telerik
 * cell's spans and alignment to CDA model TableCell attributes. TableExportScope creates this
 * scope and makes the cell accept it, so VisitTableCellStart records the Telerik cell before the
 * cell's paragraphs are visited through the inherited TextExportScope handling.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Solridex.Editor.TelerikEx.FormatProviders.Cda.Model;

using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

using TableCell = Solridex.Editor.TelerikEx.FormatProviders.Cda.Model.TableCell;


namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Export
{
    public class TableCellExportScope : TextExportScope
    {
        public TableCellExportScope(TableExportScope parentScope) : base(parentScope)
        {
        }

        private Telerik.Windows.Documents.Model.TableCell _telerikCell;

        public TableCell BuildTableCell()
        {
            var tableCell = new TableCell();
            // Without a recorded Telerik cell, no span, alignment or style attributes are set and
            // only the content is built.
            if (this._telerikCell != null)
            {
                // Spans of 1 are the default and are left unset; a RowSpan of 3 becomes the string
                // "3".
                if (this._telerikCell.RowSpan > 1)
                {
                    tableCell.RowSpan = $"{this._telerikCell.RowSpan}";
                }

                if (this._telerikCell.ColumnSpan > 1)
                {
                    tableCell.ColSpan = $"{this._telerikCell.ColumnSpan}";
                }

                // Style codes are collected space-separated and then trimmed; a cell aligned right
                // and bottom gets Align "right", VAlign "bottom" and StyleCode "Rrule Botrule".
                var styleCodeBuilder = new StringBuilder();

                // Left alignment, or any other value without a case, leaves Align unset; in the
                // same way the vertical switch below leaves VAlign unset for top alignment.
                switch (this._telerikCell.TextAlignment)
                {
                    case RadTextAlignment.Center:
                        tableCell.Align = "center";
                        break;
                    case RadTextAlignment.Right:
                        tableCell.Align = "right";
                        styleCodeBuilder.Append("Rrule ");
                        break;
                    case RadTextAlignment.Justify:
                        tableCell.Align = "justify";
                        break;
                }

                switch (this._telerikCell.VerticalAlignment)
                {
                    case RadVerticalAlignment.Center:
                        tableCell.VAlign = "middle";
                        break;
                    case RadVerticalAlignment.Bottom:
                        tableCell.VAlign = "bottom";
                        styleCodeBuilder.Append("Botrule ");
                        break;
                }

                var styleCode = styleCodeBuilder.ToString().Trim();
                if (!string.IsNullOrWhiteSpace(styleCode))
                {
                    tableCell.StyleCode = styleCode;
                }
            }

            var content = this.BuildContent();
            tableCell.Items.AddRange(content);

            return tableCell;
        }

        public override VisitorAction VisitTableCellStart(Telerik.Windows.Documents.Model.TableCell cell)
        {
            this._telerikCell = cell;
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableCellEnd(Telerik.Windows.Documents.Model.TableCell cell)
        {
            return VisitorAction.Continue;
        }
    }
}
