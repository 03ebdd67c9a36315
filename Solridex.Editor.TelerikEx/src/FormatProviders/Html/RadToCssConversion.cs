/*
 * Static helpers that turn Telerik document model objects into CssStyle property bags and turn
 * single model values into CSS strings. The GetCssStyle overloads cover style definitions, table
 * rows, table cells, padding, lists and the four borders of a box. Each overload starts from a new
 * CssStyle and fills in entries. Results from the border and padding overloads are merged in
 * through Merge, and the merged result is reassigned. Font sizes and paragraph indents and spacing
 * are converted from DIPs to points. Table, row, cell, border, padding and list margin values are
 * written as px with their raw numbers. Numbers are formatted with the invariant culture, so the
 * decimal separator is always a dot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;
using System.Windows.Media;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class RadToCssConversion
    {
        const int List_Style_Type_Disc = 0xF0B7;
        /// <summary>
        /// Compared with the first character of a bullet level's text in GetListStyleTypeCssValue;
        /// a bullet matching neither this code nor the square code becomes disc.
        /// </summary>
        const int List_Style_Type_Circle = 0x6f;
        const int List_Style_Type_Square = 0xF0A7;

        #region Style
        /// <summary>
        /// A null definition gives an empty style. Otherwise the display value comes from the style
        /// type, and span, paragraph and table properties are each added only when present.
        /// Background color comes from the highlight for character styles, from the paragraph
        /// background for paragraph styles, and from the table background for table styles.
        /// </summary>
        public static CssStyle GetCssStyle(StyleDefinition styleDefinition)
        {
            CssStyle cssStyle = new CssStyle();

            if (styleDefinition != null)
            {
                switch (styleDefinition.Type)
                {
                    case StyleType.Character:
                    case StyleType.List:
                    case StyleType.TableCell:
                    // Character, list and table cell styles and any unlisted type all fall into
                    // this branch and render inline.
                    default:
                        cssStyle[CssProperty.Display] = "inline";
                        break;

                    case StyleType.Paragraph:
                    case StyleType.Section:
                        cssStyle[CssProperty.Display] = "block";
                        break;

                    case StyleType.Table:
                        cssStyle[CssProperty.Display] = "table";
                        break;
                }

                if (styleDefinition.SpanProperties != null)
                {
                    cssStyle[CssProperty.FontFamily] = styleDefinition.SpanProperties.FontFamily.Source;
                    // DIPs are converted to points, so a 16 DIP font size is written as "12pt".
                    cssStyle[CssProperty.FontSize] = String.Format(CultureInfo.InvariantCulture, "{0}pt", Unit.DipToPoint(styleDefinition.SpanProperties.FontSize));
                    cssStyle[CssProperty.Color] = GetColorCssValue(styleDefinition.SpanProperties.ForeColor);

                    if (styleDefinition.Type == StyleType.Character)
                    {
                        cssStyle[CssProperty.BackgroundColor] = GetColorCssValue(styleDefinition.SpanProperties.HighlightColor);
                    }
                }

                if (styleDefinition.ParagraphProperties != null)
                {
                    cssStyle[CssProperty.TextAlign] = GetTextAlignCssValue(styleDefinition.ParagraphProperties.TextAlignment);
                    // Indents and spacing go through the same DIP to point conversion as font
                    // size, so 48 DIPs of left indent is written as "36pt".
                    cssStyle[CssProperty.MarginLeft] = String.Format(CultureInfo.InvariantCulture, "{0}pt", Unit.DipToPoint(styleDefinition.ParagraphProperties.LeftIndent));
                    cssStyle[CssProperty.MarginRight] = String.Format(CultureInfo.InvariantCulture, "{0}pt", Unit.DipToPoint(styleDefinition.ParagraphProperties.RightIndent));
                    cssStyle[CssProperty.MarginTop] = String.Format(CultureInfo.InvariantCulture, "{0}pt", Unit.DipToPoint(styleDefinition.ParagraphProperties.SpacingBefore));
                    cssStyle[CssProperty.MarginBottom] = String.Format(CultureInfo.InvariantCulture, "{0}pt", Unit.DipToPoint(styleDefinition.ParagraphProperties.SpacingAfter));

                    if (styleDefinition.Type == StyleType.Paragraph)
                    {
                        cssStyle[CssProperty.BackgroundColor] = GetColorCssValue(styleDefinition.ParagraphProperties.Background);
                    }
                }

                if (styleDefinition.Type == StyleType.Table)
                {
                    if (styleDefinition.TableProperties != null)
                    {
                        string tableWidth = GetTableWidthCssValue(styleDefinition.TableProperties.PreferredWidth);
                        if (!String.IsNullOrWhiteSpace(tableWidth))
                        {
                            cssStyle[CssProperty.Width] = tableWidth;
                        }

                        if (styleDefinition.TableProperties.Borders != null)
                        {
                            // Converts the table's outer borders only; the inside borders are used
                            // per cell in CalculateCellBorders.
                            CssStyle tableBordersStyle = RadToCssConversion.GetCssStyle(styleDefinition.TableProperties.Borders.Left, styleDefinition.TableProperties.Borders.Right, styleDefinition.TableProperties.Borders.Top, styleDefinition.TableProperties.Borders.Bottom);
                            cssStyle = cssStyle.Merge(tableBordersStyle);
                        }

                        // A positive spacing keeps cell borders separate and spaces them by the
                        // raw value, so 2 gives "2px". Zero or negative spacing collapses the
                        // borders.
                        if (styleDefinition.TableProperties.CellSpacing > 0)
                        {
                            cssStyle[CssProperty.BorderCollapse] = "separate";
                            cssStyle[CssProperty.BorderSpacing] = String.Format(CultureInfo.InvariantCulture, "{0}px", styleDefinition.TableProperties.CellSpacing);
                        }
                        else
                        {
                            cssStyle[CssProperty.BorderCollapse] = "collapse";
                            cssStyle[CssProperty.BorderSpacing] = "0";
                        }

                        string backgroundColor = GetColorCssValue(styleDefinition.TableProperties.Background);
                        // A transparent table background adds no background-color entry.
                        if (backgroundColor != "transparent")
                        {
                            cssStyle[CssProperty.BackgroundColor] = backgroundColor;
                        }
                    }
                }
            }

            return cssStyle;
        }

        /// <summary>
        /// A null row gives an empty style; a row height of zero or less adds no height, and a
        /// positive height is written in px, so 20 gives "20px".
        /// </summary>
        public static CssStyle GetCssStyle(TableRow row)
        {
            CssStyle cssStyle = new CssStyle();

            if (row != null)
            {
                cssStyle[CssProperty.Display] = "table-row";

                if (row.Height > 0)
                {
                    cssStyle[CssProperty.Height] = String.Format(CultureInfo.InvariantCulture, "{0}px", row.Height);
                }
            }

            return cssStyle;
        }

        /// <summary>
        /// Width comes first from the cell's grid column, then from the table's preferred width
        /// split evenly across columns, and last from the cell's own preferred width. Alignment,
        /// background, padding and resolved borders are added after the width.
        /// </summary>
        public static CssStyle GetCssStyle(TableCell cell)
        {
            CssStyle cssStyle = new CssStyle();

            if (cell != null)
            {
                // Display as table cell.
                cssStyle[CssProperty.Display] = "table-cell";

                // Calculate width based on column width and number of columns.
                if (cell.GridColumnIndex < cell.Row?.Table?.Grid.Columns.Count)
                {
                    // Reached only when the column index is inside the table grid. For a cell with
                    // no row or no table the count is null, the lifted comparison above is false,
                    // and this block is skipped.
                    TableWidthUnit cellWidth = cell.Row?.Table?.GetGridColumnWidth(cell.GridColumnIndex);
                    if (cellWidth == null)
                    {
                        if (cell.Row?.Table?.PreferredWidth != null)
                        {
                            TableWidthUnit tableWidth = cell.Row?.Table?.PreferredWidth;
                            // The table's preferred width is split evenly and keeps its unit type:
                            // a fixed 600 over 4 columns gives 150 each, and 100 percent over 4
                            // gives 25 percent.
                            double width = (double)tableWidth.Value / (double)cell.Row?.Table?.Grid.Columns.Count;
                            cellWidth = new TableWidthUnit(tableWidth.Type, width);
                        }
                    }
                    // A width that is still null becomes "auto", so whenever this branch runs the
                    // Width entry is always set.
                    string tableCellWidth = GetTableColumnWidthCssValue(cellWidth);
                    if (!String.IsNullOrWhiteSpace(tableCellWidth))
                    {
                        cssStyle[CssProperty.Width] = tableCellWidth;
                    }
                }

                // Because the grid branch always sets Width, the cell's own preferred width is
                // used only when that branch was skipped.
                if (cell.PreferredWidth != null && String.IsNullOrEmpty(cssStyle[CssProperty.Width]))
                {
                    string tableCellWidth = GetTableColumnWidthCssValue(cell.PreferredWidth);
                    if (!String.IsNullOrWhiteSpace(tableCellWidth))
                    {
                        cssStyle[CssProperty.Width] = tableCellWidth;
                    }
                }

                // ---
                // Set Cell properties.
                // ---

                string textAlignment = GetTextAlignCssValue(cell.TextAlignment);
                if (!String.IsNullOrWhiteSpace(textAlignment))
                {
                    cssStyle[CssProperty.TextAlign] = textAlignment;
                }

                string verticalAlignment = GetVerticalAlignCssValue(cell.VerticalAlignment);
                if (!String.IsNullOrWhiteSpace(verticalAlignment))
                {
                    cssStyle[CssProperty.VerticalAlign] = verticalAlignment;
                }

                // Unlike the table background, a transparent cell background is still written, as
                // "transparent".
                string backgroundColor = GetColorCssValue(cell.Background);
                if (!String.IsNullOrWhiteSpace(backgroundColor))
                {
                    cssStyle[CssProperty.BackgroundColor] = backgroundColor;
                }

                CssStyle paddingStyle = GetCssStyle(cell.Padding);
                cssStyle = cssStyle.Merge(paddingStyle);

                if (cell.Borders != null)
                {
                    // Edges the cell inherits are replaced by the matching table borders before
                    // they are converted to CSS.
                    TableCellBorders cellBorders = CalculateCellBorders(cell);
                    CssStyle tableBordersStyle = RadToCssConversion.GetCssStyle(cellBorders?.Left, cellBorders?.Right, cellBorders?.Top, cellBorders?.Bottom);
                    cssStyle = cssStyle.Merge(tableBordersStyle);
                }
            }

            return cssStyle;
        }

        /// <summary>
        /// Returns null when the cell has no borders, and returns the cell's own borders unchanged
        /// when the cell has no table. Otherwise the table's borders are built from its local
        /// properties merged with its named style, if it has one.
        /// </summary>
        static TableCellBorders CalculateCellBorders(TableCell cell)
        {
            if (cell.Borders == null)
            {
                return null;
            }

            Table table = cell.Row?.Table;
            if (table == null)
            {
                return cell.Borders;
            }

            StyleDefinition tableStyleDefinition = table.ExtractStyleFromLocalProperties();
            if (table.Style != null)
            {
                tableStyleDefinition.MergePropertiesWith(table.Style);
            }

            // Works on a copy; each Set call returns a new instance, so the result must be
            // reassigned each time. An edge on the table's outside takes the table's outer border,
            // an edge between cells its inside border.
            TableCellBorders borders = new TableCellBorders(cell.Borders);
            TableBorders tableBorders = tableStyleDefinition.TableProperties.Borders;

            if (cell.Borders.Left.Style == BorderStyle.Inherit)
            {
                // A cell in column 0 takes the table's Left border; a cell in any other column
                // takes InsideVertical.
                borders = borders.SetLeft(cell.GridColumnIndex == 0 ? tableBorders.Left : tableBorders.InsideVertical);
            }
            if (cell.Borders.Right.Style == BorderStyle.Inherit)
            {
                // Column spans count here: in a 3-column grid, a cell at index 1 spanning 2 gives
                // 1 + 2 = 3 ≥ 3, so it takes the table's Right border.
                borders = borders.SetRight(cell.GridColumnIndex + cell.ColumnSpan >= table.Grid.Columns.Count ? tableBorders.Right : tableBorders.InsideVertical);
            }
            if (cell.Borders.Top.Style == BorderStyle.Inherit)
            {
                borders = borders.SetTop(cell.Row.GridRowIndex == 0 ? tableBorders.Top : tableBorders.InsideHorizontal);
            }
            if (cell.Borders.Bottom.Style == BorderStyle.Inherit)
            {
                // Row spans count the same way, measured against the number of table rows: a cell
                // in row 2 with a span of 1 in a 3-row table gives 3 ≥ 3 and takes the Bottom
                // border.
                borders = borders.SetBottom(cell.Row.GridRowIndex + cell.RowSpan >= table.Rows.Count ? tableBorders.Bottom : tableBorders.InsideHorizontal);
            }

            return borders;            
        }

        

        /// <summary>
        /// All four sides are always written in px with their raw values, including zeros, so a
        /// cell style always carries explicit padding.
        /// </summary>
        static CssStyle GetCssStyle(global::Telerik.Windows.Documents.Layout.Padding padding)
        {
            CssStyle cssStyle = new CssStyle();

            cssStyle[CssProperty.PaddingLeft] = String.Format(CultureInfo.InvariantCulture, "{0}px", padding.Left);
            cssStyle[CssProperty.PaddingRight] = String.Format(CultureInfo.InvariantCulture, "{0}px", padding.Right);
            cssStyle[CssProperty.PaddingTop] = String.Format(CultureInfo.InvariantCulture, "{0}px", padding.Top);
            cssStyle[CssProperty.PaddingBottom] = String.Format(CultureInfo.InvariantCulture, "{0}px", padding.Bottom);

            return cssStyle;
        }

        #endregion 

        #region List

        /// <summary>
        /// listLevel must be a valid index into the list style's levels. The top margin comes from
        /// the first paragraph's spacing before, and the bottom margin from the last paragraph's
        /// spacing after. Both are written as unconverted px, and a list with no paragraphs gets
        /// "0px" for both.
        /// </summary>
        public static CssStyle GetCssStyle(Telerik.Windows.Documents.Lists.DocumentList list, int listLevel)
        {
            CssStyle cssStyle = new CssStyle
            {
                [CssProperty.ListStyleType] = GetListStyleTypeCssValue(list.Style.Levels[listLevel].NumberingFormat, list.Style.Levels[listLevel].LevelText),
            };

            var firstParagraph = list.Paragraphs.FirstOrDefault();
            cssStyle[CssProperty.MarginTop] = firstParagraph == null ? "0px" : FormattableString.Invariant($"{firstParagraph.SpacingBefore}px");

            var lastParagraph = list.Paragraphs.LastOrDefault();
            cssStyle[CssProperty.MarginBottom] = lastParagraph == null ? "0px" : FormattableString.Invariant($"{lastParagraph.SpacingAfter}px");

            return cssStyle;
        }

        /// <summary>
        /// For bullet lists, levelText must have at least one character, because only its first
        /// character is read. Numbering formats that are not listed return an empty string.
        /// </summary>
        public static string GetListStyleTypeCssValue(Telerik.Windows.Documents.Lists.ListNumberingFormat numberingFormat, string levelText)
        {
            switch (numberingFormat)
            {
                case global::Telerik.Windows.Documents.Lists.ListNumberingFormat.Bullet:
                    int symbol = (int)levelText[0];

                    switch (symbol)
                    {
                        case List_Style_Type_Circle:
                            return "circle";

                        case List_Style_Type_Square:
                            return "square";

                        default:
                            return "disc";
                    }

                case global::Telerik.Windows.Documents.Lists.ListNumberingFormat.Decimal:
                    return "decimal";

                case global::Telerik.Windows.Documents.Lists.ListNumberingFormat.LowerLetter:
                    return "lower-alpha";

                case global::Telerik.Windows.Documents.Lists.ListNumberingFormat.LowerRoman:
                    return "lower-roman";

                case global::Telerik.Windows.Documents.Lists.ListNumberingFormat.UpperLetter:
                    return "upper-alpha";

                case global::Telerik.Windows.Documents.Lists.ListNumberingFormat.UpperRoman:
                    return "upper-roman";
            }

            return "";
        }

        #endregion

        #region Borders

        /// <summary>
        /// Each non-null edge adds its width in px, its style and its color; a null edge adds
        /// nothing. A null cell border set passed through the null-conditional calls in the cell
        /// overload therefore yields an empty style.
        /// </summary>
        public static CssStyle GetCssStyle(Border left, Border right, Border top, Border bottom)
        {
            CssStyle cssStyle = new CssStyle();

            if (left != null)
            {
                cssStyle[CssProperty.BorderLeftWidth] = String.Format(CultureInfo.InvariantCulture, "{0}px", left.Thickness);
                cssStyle[CssProperty.BorderLeftStyle] = GetBorderStyleCssValue(left.Style);
                cssStyle[CssProperty.BorderLeftColor] = GetColorCssValue(left.Color);
            }
            if (right != null)
            {
                cssStyle[CssProperty.BorderRightWidth] = String.Format(CultureInfo.InvariantCulture, "{0}px", right.Thickness);
                cssStyle[CssProperty.BorderRightStyle] = GetBorderStyleCssValue(right.Style);
                cssStyle[CssProperty.BorderRightColor] = GetColorCssValue(right.Color);
            }
            if (top != null)
            {
                cssStyle[CssProperty.BorderTopWidth] = String.Format(CultureInfo.InvariantCulture, "{0}px", top.Thickness);
                cssStyle[CssProperty.BorderTopStyle] = GetBorderStyleCssValue(top.Style);
                cssStyle[CssProperty.BorderTopColor] = GetColorCssValue(top.Color);
            }
            if (bottom != null)
            {
                cssStyle[CssProperty.BorderBottomWidth] = String.Format(CultureInfo.InvariantCulture, "{0}px", bottom.Thickness);
                cssStyle[CssProperty.BorderBottomStyle] = GetBorderStyleCssValue(bottom.Style);
                cssStyle[CssProperty.BorderBottomColor] = GetColorCssValue(bottom.Color);
            }

            return cssStyle;
        }

        #endregion

        #region Convertor 

        /// <summary>
        /// A null width gives "auto". A fixed 300 gives "300px" and a percent 50 gives "50%". An
        /// Auto table stretches to "100%", and any other type gives "auto".
        /// </summary>
        public static string GetTableWidthCssValue(TableWidthUnit tableWidth)
        {
            if (tableWidth == null)
            {
                return "auto";
            }

            switch (tableWidth.Type)
            {
                case TableWidthUnitType.Fixed:
                    return String.Format(CultureInfo.InvariantCulture, "{0}px", tableWidth.Value);
                case TableWidthUnitType.Percent:
                    return String.Format(CultureInfo.InvariantCulture, "{0}%", tableWidth.Value);
                case TableWidthUnitType.Auto:
                    return "100%";
                default:
                    return "auto";
            }
        }

        /// <summary>
        /// Same as the table width, except that an Auto column stays "auto" instead of becoming
        /// "100%".
        /// </summary>
        public static string GetTableColumnWidthCssValue(TableWidthUnit columnWidth)
        {
            if (columnWidth == null)
            {
                return "auto";
            }

            switch (columnWidth.Type)
            {
                case TableWidthUnitType.Fixed:
                    return String.Format(CultureInfo.InvariantCulture, "{0}px", columnWidth.Value);
                case TableWidthUnitType.Percent:
                    return String.Format(CultureInfo.InvariantCulture, "{0}%", columnWidth.Value);
                default:
                    return "auto";
            }
        }

        /// <summary>
        /// Only a color equal to Colors.Transparent in all four channels gives "transparent". Every
        /// other color drops its alpha, so a half-transparent red is written as "#FF0000".
        /// </summary>
        public static string GetColorCssValue(Color color)
        {
            if (color == Colors.Transparent)
            {
                return "transparent";
            }

            return String.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        /// <summary>
        /// Telerik styles with no exact CSS match are mapped to the nearest CSS style: styles
        /// starting with a dash become dashed, and styles starting with a dot become dotted.
        /// Inherit and any unlisted style give an empty string.
        /// </summary>
        public static string GetBorderStyleCssValue(BorderStyle borderStyle)
        {
            switch (borderStyle)
            {
                case BorderStyle.DashDot:
                    return "dashed";
                case BorderStyle.DashDotDot:
                    return "dashed"; ;
                case BorderStyle.DotDash:
                    return "dotted";
                case BorderStyle.DotDotDash:
                    return "dotted";
                case BorderStyle.Dot:
                    return "dotted";
                case BorderStyle.Double:
                    return "double";
                case BorderStyle.Inherit:
                    return ""; // Default value
                case BorderStyle.None:
                    return "none";
                case BorderStyle.Single:
                    return "solid";
                case BorderStyle.ThreeDEmboss:
                    return "ridge";
                case BorderStyle.ThreeDEngrave:
                    return "groove";

                default:
                    return "";
            }
        }

        /// <summary>
        /// Left and any unlisted alignment give "left".
        /// </summary>
        public static string GetTextAlignCssValue(RadTextAlignment textAlignment)
        {
            switch (textAlignment)
            {
                case RadTextAlignment.Justify:
                    return "justify";
                case RadTextAlignment.Right:
                    return "right";
                case RadTextAlignment.Center:
                    return "center";
                default:
                    return "left";
            }
        }

        /// <summary>
        /// Center maps to "middle", and any unlisted alignment gives "baseline".
        /// </summary>
        public static string GetVerticalAlignCssValue(RadVerticalAlignment verticalAlignment)
        {
            switch (verticalAlignment)
            {
                case RadVerticalAlignment.Bottom:
                    return "bottom";
                case RadVerticalAlignment.Center:
                    return "middle";
                case RadVerticalAlignment.Top:
                    return "top";
                default:
                    return "baseline";
            }
        }

        #endregion
    }

}
