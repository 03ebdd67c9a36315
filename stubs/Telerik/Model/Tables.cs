// Stand-in for Telerik's flow-document tables (Telerik.Windows.Documents.Model): Table, TableRow,
// TableCell with their spans, alignment, widths and borders, kept as real content.
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    public enum TableWidthUnitType
    {
        Auto,
        Fixed,
        Percent
    }

    public class TableWidthUnit
    {
        public TableWidthUnit(double value) : this(TableWidthUnitType.Fixed, value) { }

        public TableWidthUnit(TableWidthUnitType type, double value)
        {
            Type = type;
            Value = value;
        }

        public TableWidthUnit(TableWidthUnitType type) : this(type, 0) { }

        public TableWidthUnitType Type { get; }
        public double Value { get; }
    }

    public enum BorderStyle
    {
        Inherit,
        None,
        Single,
        Dotted,
        Dashed,
        Double,
        Dot,
        DotDash,
        DashDot,
        DotDotDash,
        DashDotDot,
        Triple,
        ThinThickSmallGap,
        ThreeDEmboss,
        ThreeDEngrave
    }

    /// <summary>One side's border: thickness, line style and colour.</summary>
    public class Border
    {
        private readonly object _color;

        public Border() : this(0, BorderStyle.Inherit, Colors.Black) { }

        public Border(BorderStyle style) : this(1, style, Colors.Black) { }

        public Border(float thickness, BorderStyle style, Color color)
        {
            Thickness = thickness;
            Style = style;
            _color = color;
        }

        public float Thickness { get; }
        public BorderStyle Style { get; }
        public Color Color => (Color)_color;
    }

    /// <summary>The four outer borders and the two inside borders of a table; Set returns a new instance.</summary>
    public class TableBorders
    {
        public TableBorders() : this(new Border()) { }

        public TableBorders(Border all) : this(all, all, all, all, all, all) { }

        public TableBorders(Border left, Border top, Border right, Border bottom, Border insideHorizontal, Border insideVertical)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            InsideHorizontal = insideHorizontal;
            InsideVertical = insideVertical;
        }

        public TableBorders(TableBorders other) : this(other.Left, other.Top, other.Right, other.Bottom, other.InsideHorizontal, other.InsideVertical) { }

        public Border Left { get; }
        public Border Top { get; }
        public Border Right { get; }
        public Border Bottom { get; }
        public Border InsideHorizontal { get; }
        public Border InsideVertical { get; }

        public TableBorders SetLeft(Border b) => new(b, Top, Right, Bottom, InsideHorizontal, InsideVertical);
        public TableBorders SetTop(Border b) => new(Left, b, Right, Bottom, InsideHorizontal, InsideVertical);
        public TableBorders SetRight(Border b) => new(Left, Top, b, Bottom, InsideHorizontal, InsideVertical);
        public TableBorders SetBottom(Border b) => new(Left, Top, Right, b, InsideHorizontal, InsideVertical);
        public TableBorders SetInsideHorizontal(Border b) => new(Left, Top, Right, Bottom, b, InsideVertical);
        public TableBorders SetInsideVertical(Border b) => new(Left, Top, Right, Bottom, InsideHorizontal, b);
    }

    public class TableCellBorders
    {
        public TableCellBorders() : this(new Border()) { }

        public TableCellBorders(Border all) : this(all, all, all, all) { }

        public TableCellBorders(Border left, Border top, Border right, Border bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public TableCellBorders(TableCellBorders other) : this(other.Left, other.Top, other.Right, other.Bottom) { }

        public Border Left { get; }
        public Border Top { get; }
        public Border Right { get; }
        public Border Bottom { get; }

        public TableCellBorders SetLeft(Border b) => new(b, Top, Right, Bottom);
        public TableCellBorders SetTop(Border b) => new(Left, b, Right, Bottom);
        public TableCellBorders SetRight(Border b) => new(Left, Top, b, Bottom);
        public TableCellBorders SetBottom(Border b) => new(Left, Top, Right, b);
    }

    public class TableGridColumn
    {
        public TableWidthUnit PreferredWidth { get; set; }
    }

    public class TableGrid
    {
        private readonly Table _table;

        internal TableGrid(Table table) => _table = table;

        /// <summary>One column for each grid position the widest row covers.</summary>
        public IList<TableGridColumn> Columns
        {
            get
            {
                int count = _table.Rows.Select(r => r.Cells.Sum(c => Math.Max(1, c.ColumnSpan))).DefaultIfEmpty(0).Max();
                while (_table.ColumnList.Count < count) _table.ColumnList.Add(new TableGridColumn());
                return _table.ColumnList.Take(count).ToList();
            }
        }
    }

    public class Table : Block
    {
        internal readonly List<TableGridColumn> ColumnList = new();

        public Table() { }

        /// <summary>A table of empty cells, each holding one empty paragraph.</summary>
        public Table(int rows, int columns)
        {
            for (int r = 0; r < rows; r++)
            {
                var row = new TableRow();
                for (int c = 0; c < columns; c++)
                {
                    var cell = new TableCell();
                    cell.Blocks.Add(new Paragraph());
                    row.Cells.Add(cell);
                }
                Rows.Add(row);
            }
        }

        public TableRowCollection Rows => new(this);

        public TableGrid Grid => new(this);

        public void AddRow(TableRow row) => Rows.Add(row);

        public TableWidthUnit GetGridColumnWidth(int gridColumnIndex) =>
            gridColumnIndex >= 0 && gridColumnIndex < ColumnList.Count ? ColumnList[gridColumnIndex].PreferredWidth : null;

        public TableWidthUnit PreferredWidth { get => GetEffective<TableWidthUnit>(nameof(PreferredWidth), null); set => Properties.SetLocal(nameof(PreferredWidth), value); }
        public RadHorizontalAlignment HorizontalAlignment { get => GetEffective(nameof(HorizontalAlignment), RadHorizontalAlignment.Left); set => Properties.SetLocal(nameof(HorizontalAlignment), value); }
        public TableBorders Borders { get => GetEffective<TableBorders>(nameof(Borders), null); set => Properties.SetLocal(nameof(Borders), value); }
        public double CellSpacing { get => GetEffective(nameof(CellSpacing), 0d); set => Properties.SetLocal(nameof(CellSpacing), value); }
        public Padding CellPadding { get => GetEffective(nameof(CellPadding), new Padding(0)); set => Properties.SetLocal(nameof(CellPadding), value); }
        public Color Background { get => GetEffective(nameof(Background), Colors.Transparent); set => Properties.SetLocal(nameof(Background), value); }
    }

    public class TableRow : DocumentElement
    {
        public TableCellCollection Cells => new(this);

        public Table Table => Parent as Table;

        public int GridRowIndex => Table?.Rows.IndexOf(this) ?? 0;

        public bool IsFirst => Table?.Rows.First == this;

        public bool IsLast => Table?.Rows.Last == this;

        public double Height { get => GetEffective(nameof(Height), 0d); set => Properties.SetLocal(nameof(Height), value); }
    }

    public class TableCell : BlockContainerBase
    {
        public TableRow Row => Parent as TableRow;

        public int RowSpan { get => GetEffective(nameof(RowSpan), 1); set => Properties.SetLocal(nameof(RowSpan), value); }
        public int ColumnSpan { get => GetEffective(nameof(ColumnSpan), 1); set => Properties.SetLocal(nameof(ColumnSpan), value); }
        public RadTextAlignment TextAlignment { get => GetEffective(nameof(TextAlignment), RadTextAlignment.Left); set => Properties.SetLocal(nameof(TextAlignment), value); }
        public RadVerticalAlignment VerticalAlignment { get => GetEffective(nameof(VerticalAlignment), RadVerticalAlignment.Top); set => Properties.SetLocal(nameof(VerticalAlignment), value); }
        public TableWidthUnit PreferredWidth { get => GetEffective<TableWidthUnit>(nameof(PreferredWidth), null); set => Properties.SetLocal(nameof(PreferredWidth), value); }
        public TableCellBorders Borders { get => GetEffective<TableCellBorders>(nameof(Borders), null); set => Properties.SetLocal(nameof(Borders), value); }
        public Padding Padding { get => GetEffective(nameof(Padding), new Padding(0)); set => Properties.SetLocal(nameof(Padding), value); }
        public Color Background { get => GetEffective(nameof(Background), Colors.Transparent); set => Properties.SetLocal(nameof(Background), value); }

        public bool IsFirst => Row?.Cells.First == this;
        public bool IsLast => Row?.Cells.Last == this;

        /// <summary>The grid column the cell starts in: the spans of the cells before it in its row.</summary>
        public int GridColumnIndex
        {
            get
            {
                if (Row == null) return 0;
                int index = 0;
                // Only cells of the same row are counted, so if a cell in grid column 0 spans down
                // from the row above, the first cell below gets index 0 here, where Telerik's grid
                // gives it 1.
                foreach (var c in Row.Cells)
                {
                    if (c == this) break;
                    index += Math.Max(1, c.ColumnSpan);
                }
                return index;
            }
        }
    }
}
