// Stand-in for the table editing of Telerik's document editor (Telerik.Windows.Documents.Model
// RadDocumentEditor table methods): rows, columns and the table at the caret are added or removed
// in the document content; merging sets the first cell's span over the selected cells.
namespace Telerik.Windows.Documents.Model
{
    public static class TableEditing
    {
        private static TableCell CaretCell(IDocumentEditor editor) =>
            editor.Document.CaretPosition.GetCurrentParagraph()?.GetParentOfType<TableCell>();

        private static TableRow NewRowLike(TableRow row)
        {
            var copy = new TableRow();
            foreach (var _ in row.Cells) copy.Cells.Add(NewCell());
            return copy;
        }

        private static TableCell NewCell()
        {
            var cell = new TableCell();
            cell.Blocks.Add(new Paragraph());
            return cell;
        }

        /// <summary>
        /// These table edits change the content directly and push nothing to the document history,
        /// so, unlike the same RadDocumentEditor methods in Telerik, they cannot be undone.
        /// </summary>
        public static void DeleteTable(this IDocumentEditor editor)
        {
            var table = CaretCell(editor)?.Row?.Table;
            table?.Parent?.Children.Remove(table);
        }

        public static void DeleteTableRow(this IDocumentEditor editor)
        {
            var row = CaretCell(editor)?.Row;
            var table = row?.Table;
            if (table == null) return;
            table.Rows.Remove(row);
            if (table.Rows.Count == 0) table.Parent?.Children.Remove(table);
        }

        public static void InsertTableRowAbove(this IDocumentEditor editor) => InsertRow(editor, 0);

        public static void InsertTableRowBelow(this IDocumentEditor editor) => InsertRow(editor, 1);

        private static void InsertRow(IDocumentEditor editor, int after)
        {
            var row = CaretCell(editor)?.Row;
            if (row?.Table == null) return;
            row.Table.Rows.Insert(row.Table.Rows.IndexOf(row) + after, NewRowLike(row));
        }

        public static void DeleteTableColumn(this IDocumentEditor editor)
        {
            var cell = CaretCell(editor);
            var table = cell?.Row?.Table;
            if (table == null) return;
            int index = cell.Row.Cells.IndexOf(cell);
            foreach (var row in table.Rows.ToList())
            {
                if (index < row.Cells.Count) row.Cells.Remove(row.Cells[index]);
                if (row.Cells.Count == 0) table.Rows.Remove(row);
            }
            if (table.Rows.Count == 0) table.Parent?.Children.Remove(table);
        }

        public static void InsertTableColumnToTheLeft(this IDocumentEditor editor) => InsertColumn(editor, 0);

        public static void InsertTableColumnToTheRight(this IDocumentEditor editor) => InsertColumn(editor, 1);

        private static void InsertColumn(IDocumentEditor editor, int after)
        {
            var cell = CaretCell(editor);
            var table = cell?.Row?.Table;
            if (table == null) return;
            int index = cell.Row.Cells.IndexOf(cell) + after;
            foreach (var row in table.Rows) row.Cells.Insert(Math.Min(index, row.Cells.Count), NewCell());
        }

        /// <summary>Moves the content of the selected cells of the caret's row into the first and widens it over them.</summary>
        public static void MergeTableCells(this IDocumentEditor editor)
        {
            var cells = editor.Document.Selection.GetSelectedParagraphs().Select(p => p.GetParentOfType<TableCell>()).Where(c => c != null).Distinct().ToList();
            if (cells.Count < 2) return;
            var first = cells[0];
            foreach (var cell in cells.Skip(1))
            {
                foreach (var block in cell.Blocks.ToList())
                {
                    cell.Blocks.Remove(block);
                    first.Blocks.Add(block);
                }
                if (cell.Row == first.Row) first.ColumnSpan += cell.ColumnSpan;
                else first.RowSpan += cell.RowSpan;
                cell.Row?.Cells.Remove(cell);
            }
        }

        /// <summary>Gives the caret's merged cell back its own cells.</summary>
        public static void UnmergeTableCells(this IDocumentEditor editor)
        {
            var cell = CaretCell(editor);
            // Only a column span is split back into cells here, and a row span is left as it is,
            // whereas Telerik's unmerge splits a merged cell across its rows as well.
            if (cell?.Row == null || cell.ColumnSpan <= 1) return;
            int index = cell.Row.Cells.IndexOf(cell);
            for (int i = 1; i < cell.ColumnSpan; i++) cell.Row.Cells.Insert(index + i, NewCell());
            cell.ColumnSpan = 1;
        }

        public static void InsertTable(this IDocumentEditor editor, Table table)
        {
            var paragraph = editor.Document.CaretPosition.GetCurrentParagraph();
            var parent = paragraph?.Parent as BlockContainerBase;
            if (parent == null) return;
            // The table goes after the caret's whole paragraph, and nothing happens when that
            // paragraph's parent is not a block container; Telerik's editor inserts the table at
            // the caret position itself.
            parent.Blocks.Insert(parent.Blocks.IndexOf(paragraph) + 1, table);
        }
    }

    /// <summary>
    /// The document's undo history. Only changes pushed here are undoable: content edits made
    /// through the editor are not recorded.
    /// </summary>
    public class DocumentHistory
    {
        private readonly Stack<(Action undo, Action redo)> _undo = new();
        private readonly Stack<(Action undo, Action redo)> _redo = new();

        public bool CanUndo => _undo.Count > 0;

        public bool CanRedo => _redo.Count > 0;

        public void Push(Action undo, Action redo)
        {
            _undo.Push((undo, redo));
            _redo.Clear();
        }

        public void Undo()
        {
            if (_undo.Count == 0) return;
            var step = _undo.Pop();
            step.undo();
            _redo.Push(step);
        }

        public void Redo()
        {
            if (_redo.Count == 0) return;
            var step = _redo.Pop();
            step.redo();
            _undo.Push(step);
        }
    }
}
