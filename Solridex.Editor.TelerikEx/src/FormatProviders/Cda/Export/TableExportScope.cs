/*
 * Turns one Telerik table into a CDA model Table by keeping a grid of cell scopes. Each row start
 * adds a new row list. Each cell start adds a TableCellExportScope to the last row and lets the
 * cell be visited by it, so that scope builds the cell's content. BuildTable later builds the rows
 * and cells in the same order.
 */
using System.Collections.Generic;
using System.Linq;

using Solridex.Editor.TelerikEx.FormatProviders.Cda.Model;

using DocumentTable = Telerik.Windows.Documents.Model.Table;
using DocumentTableCell = Telerik.Windows.Documents.Model.TableCell;
using DocumentTableRow = Telerik.Windows.Documents.Model.TableRow;
using Table = Solridex.Editor.TelerikEx.FormatProviders.Cda.Model.Table;
using TableCell = Solridex.Editor.TelerikEx.FormatProviders.Cda.Model.TableCell;
using TableRow = Solridex.Editor.TelerikEx.FormatProviders.Cda.Model.TableRow;


namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Export
{
    public class TableExportScope : RadDocumentVisitorBase
    {
        public TableExportScope(TextExportScope parentScope)
        {
            this.ParentScope = parentScope;
        }

        protected TextExportScope ParentScope { get; }

        /// <summary>
        /// The outer list holds the rows in document order, and each inner list holds that row's
        /// cells in the order they were visited.
        /// </summary>
        private readonly List<List<TableCellExportScope>> _rows = new List<List<TableCellExportScope>>();

        public Table BuildTable()
        {
            var tableScope = new Table();
            foreach (var rowScopes in this._rows)
            {
                var tableRow = new TableRow();
                foreach (var cellScope in rowScopes)
                {
                    var tableCell = cellScope.BuildTableCell();

                    tableRow.Cells.Add(tableCell);
                }

                tableScope.Rows.Add(tableRow);
            }
            return tableScope;
        }

        /// <summary>
        /// Continue lets the visit go on into the rows and cells of the table.
        /// </summary>
        public override VisitorAction VisitTableStart(DocumentTable table)
        {
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableEnd(DocumentTable table)
        {
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableRowStart(DocumentTableRow row)
        {
            this._rows.Add(new List<TableCellExportScope>());

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableRowEnd(DocumentTableRow row)
        {
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableCellStart(DocumentTableCell cell)
        {
            // A cell reached before any row has started is not recorded; Skip is returned either
            // way, because the cell scope has already walked the cell's children.
            if (this._rows.Count > 0)
            {
                var cells = this._rows.Last();

                var cellScope = new TableCellExportScope(this);
                cells.Add(cellScope);

                cell.Accept(cellScope);
            }

            return VisitorAction.Skip;
        }
    }
}
