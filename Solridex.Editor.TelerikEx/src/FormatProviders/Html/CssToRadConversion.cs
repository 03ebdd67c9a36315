namespace Solridex.Editor.TelerikEx.FormatProviders.Html;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using HtmlAgilityPack;

using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;

/// <summary>
/// Conversion utility methods between CSS and Telerik RadDocument.
/// </summary>
public static class CssToRadConversion
{
    /// <summary>
    /// These tags map to named paragraph styles in the document's style repository. Any other tag
    /// gets an unnamed paragraph style.
    /// </summary>
    private static Dictionary<string, string> _htmlElementNamesToStyleNameMapping =
        new()
        {
            { "h1", "Heading 1" },
            { "h2", "Heading 2" },
            { "h3", "Heading 3" },
            { "h4", "Heading 4" },
            { "h5", "Heading 5" },
            { "h6", "Heading 6" },
            { "pre", "Preformatted" },
            { "address", "Address" }
        };

    private static readonly char[] FONT_TRIM_CHARS = ['\'', '"'];

    private const string DefaultColorValue = "#000000";

    /// <summary>
    /// Gets a Telerik paragraph style definition stance based on CSS styles of the current HTML node.
    /// </summary>
    /// <param name="node">The HTML node for which to apply the CSS styles for.</param>
    /// <param name="styleManager">The manager that holds custom and default CSS styles.</param>
    /// <param name="parentStyle">The parent Telerik <see cref="StyleDefinition"/> of the current style definition.</param>
    /// <returns>A paragraph style definition instance that represents the current HTML node and its parent's applicable CSS.</returns>
    public static StyleDefinition GetParagraphProperties(HtmlNode node, CssStyleManager styleManager, StyleDefinition parentStyle, RadDocument document)
    {
        StyleDefinition? styleDefinition = null;
        string nodeName = node.Name.ToLowerInvariant();

        // The tag is lower-cased before the lookup because the mapping keys are lower case.
        if (_htmlElementNamesToStyleNameMapping.TryGetValue(nodeName, out string? styleName))
        {
            StyleDefinition? repositoryStyle = document?.StyleRepository.GetValueOrNull(styleName, true);
            if (repositoryStyle != null)
            {
                // Work on a copy so the shared repository style keeps its own values.
                styleDefinition = new StyleDefinition(StyleType.Paragraph);
                styleDefinition.CopyPropertiesFrom(repositoryStyle);
            }
        }

        // A fresh paragraph style is used when the element has no named-style mapping, when the
        // document is null, or when the repository has no style of that name.
        styleDefinition ??= new StyleDefinition(StyleType.Paragraph);

        // The character style is computed first because its font size is the reference for the em
        // margins and paddings below. Reordering these steps would resolve em values against the
        // parent's font size instead of this node's.
        StyleDefinition characterStyle = CssToRadConversion.GetCharacterStyle(node, styleManager, parentStyle);
        styleDefinition.CopyPropertiesFrom(characterStyle);
        CssStyle style = styleManager.GetComputedStyle(node);

        styleDefinition.ParagraphProperties.TextAlignment = CssToRadConversion.ParseTextAlignmentOrDefault(
            style[CssProperty.TextAlign], styleDefinition.ParagraphProperties.TextAlignment);

        double? marginLeft = CssToRadConversion.ComputeActualMarginOrPadding(style[CssProperty.MarginLeft], characterStyle);
        double paddingLeft = CssToRadConversion.ComputeActualMarginOrPadding(style[CssProperty.PaddingLeft], characterStyle) ?? 0;
        // A missing or unparsable margin keeps the inherited indent, and padding is added on top.
        // For example, margin-left 10px with padding-left 5px gives an indent of 15. Padding that
        // fails to parse counts as 0.
        styleDefinition.ParagraphProperties.LeftIndent = marginLeft.GetValueOrDefault(styleDefinition.ParagraphProperties.LeftIndent) + paddingLeft;

        double? marginRight = CssToRadConversion.ComputeActualMarginOrPadding(style[CssProperty.MarginRight], characterStyle);
        double paddingRight = CssToRadConversion.ComputeActualMarginOrPadding(style[CssProperty.PaddingRight], characterStyle) ?? 0;
        styleDefinition.ParagraphProperties.RightIndent = marginRight.GetValueOrDefault(styleDefinition.ParagraphProperties.RightIndent) + paddingRight;

        double? marginTop = CssToRadConversion.ComputeActualMarginOrPadding(style[CssProperty.MarginTop], characterStyle);
        double paddingTop = CssToRadConversion.ComputeActualMarginOrPadding(style[CssProperty.PaddingTop], characterStyle) ?? 0;
        styleDefinition.ParagraphProperties.SpacingBefore = marginTop.GetValueOrDefault(styleDefinition.ParagraphProperties.SpacingBefore) + paddingTop;

        double? marginBottom = CssToRadConversion.ComputeActualMarginOrPadding(style[CssProperty.MarginBottom], characterStyle);
        double paddingBottom = CssToRadConversion.ComputeActualMarginOrPadding(style[CssProperty.PaddingBottom], characterStyle) ?? 0;
        styleDefinition.ParagraphProperties.SpacingAfter = marginBottom.GetValueOrDefault(styleDefinition.ParagraphProperties.SpacingAfter) + paddingBottom;

        styleDefinition.ParagraphProperties.Background = CssToRadConversion.ParseColorOrDefault(
            style[CssProperty.BackgroundColor], styleDefinition.ParagraphProperties.Background);

        return styleDefinition;
    }

    /// <summary>
    /// Computes the actual margin or padding in pixels by using the specified CSS style and the current format.
    /// </summary>
    /// <param name="cssLengthString">The CSS 'margin' or 'padding' string value.</param>
    /// <param name="currentStyle">The current style.</param>
    /// <returns>The actual margin or padding in pixels.</returns>
    public static double? ComputeActualMarginOrPadding(string cssLengthString, StyleDefinition currentStyle)
    {
        bool getResult = CssLength.TryParse(cssLengthString, out CssLength length);
        if (!getResult)
        {
            // Null means the value could not be parsed, so callers keep their inherited value
            // rather than forcing zero.
            return null;
        }

        CssLength? relatedLength = null;
        // Only em is resolved against the current font size, passed as a px reference. With a 16
        // px font, 1.5em would come out as 24 px. Other units are converted without a reference.
        if (string.Equals(length.Unit, "em", StringComparison.OrdinalIgnoreCase))
        {
            relatedLength = new CssLength((decimal)currentStyle.SpanProperties.FontSize, "px");
        }

        return length.ToPixels(relatedLength);
    }

    /// <summary>
    /// Gets a Telerik character style definition instance based on CSS styles of the current HTML node.
    /// </summary>
    /// <param name="node">The HTML node for which to apply the CSS styles.</param>
    /// <param name="styleManager">The manager that holds custom and default CSS styles.</param>
    /// <param name="parentStyle">The parent Telerik <see cref="StyleDefinition"/> of the current style definition.</param>
    /// <returns>A character style definition instance that represents the current HTML node and its parent's applicable CSS.</returns>
    public static StyleDefinition GetCharacterStyle(HtmlNode node, CssStyleManager styleManager, StyleDefinition parentStyle)
    {
        StyleDefinition styleDefinition = new StyleDefinition(StyleType.Character);
        // Parent properties are copied first, so any CSS value below that fails to parse leaves
        // the inherited value in place.
        styleDefinition.CopyPropertiesFrom(parentStyle);
        CssStyle style = styleManager.GetComputedStyle(node);

        styleDefinition.SpanProperties.FontWeight =
            CssToRadConversion.ParseFontWeightOrDefault(style[CssProperty.FontWeight], styleDefinition.SpanProperties.FontWeight);
        styleDefinition.SpanProperties.FontStyle =
            CssToRadConversion.ParseFontStyleOrDefault(style[CssProperty.FontStyle], styleDefinition.SpanProperties.FontStyle);
        styleDefinition.SpanProperties.FontFamily =
            CssToRadConversion.ParseFontFamilyOrDefault(style[CssProperty.FontFamily], styleDefinition.SpanProperties.FontFamily);
        styleDefinition.SpanProperties.FontSize =
            CssToRadConversion.ParseFontSizeOrDefault(style[CssProperty.FontSize], styleDefinition.SpanProperties.FontSize);
        styleDefinition.SpanProperties.UnderlineDecoration =
            CssToRadConversion.ParseUnderlineDecorationOrDefault(
                style[CssProperty.TextDecorationLine], style[CssProperty.TextDecorationStyle], styleDefinition.SpanProperties.UnderlineDecoration);
        styleDefinition.SpanProperties.UnderlineColor =
            CssToRadConversion.ParseColorOrDefault(style[CssProperty.TextDecorationColor], styleDefinition.SpanProperties.UnderlineColor);
        styleDefinition.SpanProperties.Strikethrough =
            CssToRadConversion.ParseStrikethroughOrDefault(style[CssProperty.TextDecorationLine], styleDefinition.SpanProperties.Strikethrough);
        styleDefinition.SpanProperties.ForeColor =
            CssToRadConversion.ParseColorOrDefault(style[CssProperty.Color], styleDefinition.SpanProperties.ForeColor);

        // CSS background-color on a text run becomes the run's highlight. It only colours the area
        // behind the glyphs.
        styleDefinition.SpanProperties.HighlightColor =
            CssToRadConversion.ParseColorOrDefault(style[CssProperty.BackgroundColor], styleDefinition.SpanProperties.HighlightColor);

        // CSS backgrounds on inline elements have no direct equivalent here, so when this inline
        // node has no background of its own, the colour is taken from the nearest inline ancestor
        // that has one and applied as a text highlight.
        if (style[CssProperty.Display] == "inline"
            && styleDefinition.SpanProperties.HighlightColor == Colors.Transparent
            && node.ParentNode != null)
        {
            // RadDocument does not support inline blocks background highlight
            // Applying Background style to SpanProperties will only color the text behind the glyphs.
            HtmlNode currentParent = node.ParentNode;
            CssStyle parentCssStyle = styleManager.GetComputedStyle(currentParent);
            // The lookup runs only when the direct parent is inline too. A span directly inside a
            // block element keeps its transparent highlight.
            if (parentCssStyle[CssProperty.Display] == "inline")
            {
                Color parentBackground = CssToRadConversion.ParseColorOrDefault(parentCssStyle[CssProperty.BackgroundColor], Colors.Transparent);
                // The walk goes up through inline ancestors only and stops at the first
                // non-transparent background or the first non-inline ancestor. A transparent
                // result leaves the highlight transparent.
                while (parentCssStyle[CssProperty.Display] == "inline" && parentBackground == Colors.Transparent && currentParent != null)
                {
                    currentParent = currentParent.ParentNode;
                    parentCssStyle = styleManager.GetComputedStyle(currentParent);
                    parentBackground = CssToRadConversion.ParseColorOrDefault(parentCssStyle[CssProperty.BackgroundColor], Colors.Transparent);
                }

                styleDefinition.SpanProperties.HighlightColor = parentBackground;
            }
        }

        // Subscript and superscript come from the tag name, not from CSS vertical-align.
        if (node.Name.ToLowerInvariant() == "sub")
        {
            styleDefinition.SpanProperties.BaselineAlignment = Telerik.Windows.Documents.Model.BaselineAlignment.Subscript;
        }

        if (node.Name.ToLowerInvariant() == "sup")
        {
            styleDefinition.SpanProperties.BaselineAlignment = Telerik.Windows.Documents.Model.BaselineAlignment.Superscript;
        }

        return styleDefinition;
    }

    /// <summary>
    /// Gets a Telerik table style definition instance based on CSS styles of the current HTML node.
    /// </summary>
    /// <param name="node">The HTML node for which to apply the CSS styles.</param>
    /// <param name="styleManager">The manager that holds custom and default CSS styles.</param>
    /// <param name="parentStyle">The parent Telerik <see cref="StyleDefinition"/> of the current style definition.</param>
    /// <returns>A table style definition instance that represents the current HTML node and its parent's applicable CSS.</returns>
    public static StyleDefinition GetTableProperties(HtmlNode node, CssStyleManager styleManager, StyleDefinition parentStyle)
    {
        StyleDefinition styleDefinition = new(StyleType.Table);
        styleDefinition.CopyPropertiesFrom(parentStyle);
        CssStyle style = styleManager.GetComputedStyle(node);

        // With collapsed borders, cell spacing is forced to 0 and both the cellspacing attribute
        // and border-spacing are ignored.
        if (style[CssProperty.BorderCollapse] == "collapse")
        {
            styleDefinition.TableProperties.CellSpacing = 0;
        }
        else
        {
            double cellSpacingFromAttributes = CssToRadConversion.GetCellSpacingFromAttributes(node);
            // CSS border-spacing wins over the cellspacing attribute. The attribute, or its
            // default of 2, is used only when border-spacing cannot be parsed.
            styleDefinition.TableProperties.CellSpacing = CssToRadConversion.ParseLengthOrDefault(style[CssProperty.BorderSpacing], cellSpacingFromAttributes);
        }

        // Cell padding comes only from the cellpadding attribute. CSS padding on the table is not
        // read here.
        styleDefinition.TableProperties.CellPadding = GetCellPaddingFromAttributes(node);

        styleDefinition.TableProperties.PreferredWidth = CssToRadConversion.ParseTableWidthUnitOrDefault(
            style[CssProperty.Width], styleDefinition.TableProperties.PreferredWidth);

        // Each side's width, colour and style are applied in that order, and each setter replaces
        // only its own part of the border. Values that fail to parse keep what was inherited from
        // the parent style.
        styleDefinition.TableProperties.Borders = styleDefinition.TableProperties.Borders
            .SetLeftThicknessFromCssValue(style[CssProperty.BorderLeftWidth])
            .SetLeftColorFromCssValue(style[CssProperty.BorderLeftColor])
            .SetLeftStyleFromCssValue(style[CssProperty.BorderLeftStyle])
            .SetRightThicknessFromCssValue(style[CssProperty.BorderRightWidth])
            .SetRightColorFromCssValue(style[CssProperty.BorderRightColor])
            .SetRightStyleFromCssValue(style[CssProperty.BorderRightStyle])
            .SetTopThicknessFromCssValue(style[CssProperty.BorderTopWidth])
            .SetTopColorFromCssValue(style[CssProperty.BorderTopColor])
            .SetTopStyleFromCssValue(style[CssProperty.BorderTopStyle])
            .SetBottomThicknessFromCssValue(style[CssProperty.BorderBottomWidth])
            .SetBottomColorFromCssValue(style[CssProperty.BorderBottomColor])
            .SetBottomStyleFromCssValue(style[CssProperty.BorderBottomStyle]);

        // Inner vertical lines copy the outer left border only when left and right are equal.
        // Otherwise the inherited inside border stays.
        if (styleDefinition.TableProperties.Borders.Left == styleDefinition.TableProperties.Borders.Right)
        {
            styleDefinition.TableProperties.Borders = styleDefinition.TableProperties.Borders.SetInsideVertical(styleDefinition.TableProperties.Borders.Left);
        }

        // Inner horizontal lines copy the top border only when top and bottom are equal.
        if (styleDefinition.TableProperties.Borders.Top == styleDefinition.TableProperties.Borders.Bottom)
        {
            styleDefinition.TableProperties.Borders = styleDefinition.TableProperties.Borders.SetInsideHorizontal(styleDefinition.TableProperties.Borders.Top);
        }

        styleDefinition.TableProperties.Background = CssToRadConversion.ParseColorOrDefault(
            style[CssProperty.BackgroundColor], styleDefinition.TableProperties.Background);

        // The legacy align attribute is read directly from the node, not from CSS.
        string htmlAlign = node.GetAttributeValue("align", "");

        if (!string.IsNullOrEmpty(htmlAlign))
        {
            // Only left, right and center are recognised. Any other value keeps the inherited
            // alignment.
            switch (htmlAlign.ToLower())
            {
                case "left":
                    styleDefinition.TableProperties.HorizontalAlignment = RadHorizontalAlignment.Left;
                    break;
                case "right":
                    styleDefinition.TableProperties.HorizontalAlignment = RadHorizontalAlignment.Right;
                    break;
                case "center":
                    styleDefinition.TableProperties.HorizontalAlignment = RadHorizontalAlignment.Center;
                    break;
            }
        }

        return styleDefinition;
    }

    /// <summary>
    /// Gets a Telerik table row instance based on CSS styles of the current HTML node.
    /// </summary>
    /// <param name="node">The HTML node for which to apply the CSS styles for.</param>
    /// <param name="styleManager">The manager that holds custom and default CSS styles.</param>
    /// <param name="parentStyle">The parent Telerik <see cref="StyleDefinition"/> of the current style definition.</param>
    /// <returns>A table row instance that represents the current HTML node and its parent's applicable CSS.</returns>
    public static TableRow GetTableRow(HtmlNode node, CssStyleManager styleManager, StyleDefinition parentStyle)
    {
        TableRow tableRow = new TableRow();
        StyleDefinition styleDefinition = CssToRadConversion.GetTableRowProperties(node, styleManager, parentStyle);
        tableRow.CopyPropertiesFromStyle(styleDefinition);

        return tableRow;
    }

    /// <summary>
    /// Gets a Telerik table row style definition instance based on CSS styles of the current HTML node.
    /// </summary>
    /// <param name="node">The HTML node for which to apply the CSS styles.</param>
    /// <param name="styleManager">The manager that holds custom and default CSS styles.</param>
    /// <param name="parentStyle">The parent Telerik <see cref="StyleDefinition"/> of the current style definition.</param>
    /// <returns>A table row style definition instance that represents the current HTML node and its parent's applicable CSS.</returns>
    public static StyleDefinition GetTableRowProperties(HtmlNode node, CssStyleManager styleManager, StyleDefinition parentStyle)
    {
        // Row properties live on a table-type style definition. Only the height is taken from CSS,
        // and it falls back to the inherited height when it cannot be parsed.
        StyleDefinition styleDefinition = new StyleDefinition(StyleType.Table);
        styleDefinition.CopyPropertiesFrom(parentStyle);
        CssStyle style = styleManager.GetComputedStyle(node);

        styleDefinition.TableRowProperties.Height =
            CssToRadConversion.ParseLengthOrDefault(style[CssProperty.Height], styleDefinition.TableRowProperties.Height);

        return styleDefinition;
    }

    /// <summary>
    /// Gets a Telerik table row cell instance based on CSS styles of the current HTML node.
    /// </summary>
    /// <param name="node">The HTML node for which to apply the CSS styles.</param>
    /// <param name="styleManager">The manager that holds custom and default CSS styles.</param>
    /// <param name="parentStyle">The parent Telerik <see cref="StyleDefinition"/> of the current style definition.</param>
    /// <returns>A table cell instance that represents the current HTML node and its parent's applicable CSS.</returns>
    public static TableCell GetTableCell(HtmlNode node, CssStyleManager styleManager, StyleDefinition parentStyle)
    {
        TableCell tableCell = new TableCell();

        // Borders come from the style definition. Width, alignment and background are set on the
        // cell afterwards, so they override anything copied from the style.
        StyleDefinition styleDefinition = CssToRadConversion.GetTableCellStyleDefinition(node, styleManager, parentStyle);

        tableCell.CopyPropertiesFromStyle(styleDefinition);
        CssStyle style = styleManager.GetComputedStyle(node);

        tableCell.PreferredWidth = CssToRadConversion.ParseTableWidthUnitOrDefault(
            style[CssProperty.Width], tableCell.PreferredWidth);

        tableCell.TextAlignment = CssToRadConversion.ParseTextAlignmentOrDefault(style[CssProperty.TextAlign], tableCell.TextAlignment);
        tableCell.VerticalAlignment = CssToRadConversion.ParseVerticalAlignmentOrDefault(style[CssProperty.VerticalAlign], tableCell.VerticalAlignment);
        tableCell.Background = CssToRadConversion.ParseColorOrDefault(style[CssProperty.BackgroundColor], tableCell.Background);

        // A colspan that is missing, non-numeric, zero or negative leaves the default span.
        if (int.TryParse(node.GetAttributeValue("colspan", ""), out int colSpan) && colSpan > 0)
        {
            tableCell.ColumnSpan = colSpan;
        }

        // Rowspan follows the same rule: only a positive integer replaces the default.
        if (int.TryParse(node.GetAttributeValue("rowspan", ""), out int rowSpan) && rowSpan > 0)
        {
            tableCell.RowSpan = rowSpan;
        }

        return tableCell;
    }

    /// <summary>
    /// Gets a Telerik table cell style definition instance based on CSS styles of the current HTML node.
    /// </summary>
    /// <param name="node">The HTML node for which to apply the CSS styles.</param>
    /// <param name="styleManager">The manager that holds custom and default CSS styles.</param>
    /// <param name="parentStyle">The parent Telerik <see cref="StyleDefinition"/> of the current style definition.</param>
    /// <returns>A table cell style definition instance that represents the current HTML node and its parent's applicable CSS.</returns>
    public static StyleDefinition GetTableCellStyleDefinition(HtmlNode node, CssStyleManager styleManager, StyleDefinition parentStyle)
    {
        StyleDefinition styleDefinition = new StyleDefinition(StyleType.Table);
        styleDefinition.CopyPropertiesFrom(parentStyle);
        CssStyle style = styleManager.GetComputedStyle(node);

        styleDefinition.TableCellProperties.Borders = styleDefinition.TableCellProperties.Borders
            .SetLeftThicknessFromCssValue(style[CssProperty.BorderLeftWidth])
            .SetLeftColorFromCssValue(style[CssProperty.BorderLeftColor])
            .SetLeftStyleFromCssValue(style[CssProperty.BorderLeftStyle])
            .SetRightThicknessFromCssValue(style[CssProperty.BorderRightWidth])
            .SetRightColorFromCssValue(style[CssProperty.BorderRightColor])
            .SetRightStyleFromCssValue(style[CssProperty.BorderRightStyle])
            .SetTopThicknessFromCssValue(style[CssProperty.BorderTopWidth])
            .SetTopColorFromCssValue(style[CssProperty.BorderTopColor])
            .SetTopStyleFromCssValue(style[CssProperty.BorderTopStyle])
            .SetBottomThicknessFromCssValue(style[CssProperty.BorderBottomWidth])
            .SetBottomColorFromCssValue(style[CssProperty.BorderBottomColor])
            .SetBottomStyleFromCssValue(style[CssProperty.BorderBottomStyle]);

        return styleDefinition;
    }

    private static Padding GetCellPaddingFromAttributes(HtmlNode htmlNode)
    {
        // When the attribute appears more than once, the last one is used.
        HtmlAttribute? attribute = htmlNode.ChildAttributes("cellpadding").LastOrDefault();
        if (attribute is null)
        {
            // An absent cellpadding attribute gives a padding of 1.
            return new Padding(1);
        }

        if (!CssLength.TryParse(attribute.Value, out CssLength? length))
        {
            // A cellpadding attribute that is present but unparsable gives a padding of 0, not the
            // default of 1.
            return new Padding(0);
        }

        // The raw numeric value is taken without unit conversion and truncated toward zero, so 2.7
        // becomes 2.
        return new Padding(decimal.ToInt32(length.Value));
    }

    private static double GetCellSpacingFromAttributes(HtmlNode htmlNode)
    {
        HtmlAttribute? attribute = htmlNode.ChildAttributes(@"cellspacing").LastOrDefault();
        if (attribute is null)
        {
            // An absent cellspacing attribute gives a spacing of 2, while an unparsable one gives
            // 0.
            return 2;
        }

        if (!CssLength.TryParse(attribute.Value, out CssLength? length))
        {
            return 0;
        }

        // The numeric value is taken as is, without unit conversion.
        return decimal.ToDouble(length.Value);
    }

    private static TableBorders? GetTableBordersFromBorderAttributes(HtmlNode htmlNode)
    {
        HtmlAttribute? attribute = htmlNode.ChildAttributes("border").LastOrDefault();
        if (attribute is null)
        {
            return null;
        }

        if (!CssLength.TryParse(attribute.Value, out CssLength? length))
        {
            // A border attribute that cannot be parsed is treated as a width of 1, so a bare
            // border attribute still draws a border.
            length = new CssLength() { Unit = "", Value = 1 };
        }

        // Border attributes always give single black lines on all sides. A width that cannot be
        // converted to pixels falls back to 1.
        return new TableBorders(new Border((float)(length.ToPixels() ?? 1), BorderStyle.Single, System.Windows.Media.Colors.Black));
    }

    private static TableBorders SetInsideHorizontalThicknessFromCssValue(this TableBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            // The thickness setters keep the existing style and colour of the side they replace.
            var newBorder = new Border(thicknes, borders.Left.Style, borders.Left.Color);
            return borders.SetInsideHorizontal(newBorder);
        }

        return borders;
    }

    private static TableBorders SetInsideVerticalThicknessFromCssValue(this TableBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            var newBorder = new Border(thicknes, borders.Left.Style, borders.Left.Color);
            return borders.SetInsideVertical(newBorder);
        }

        return borders;
    }

    private static TableBorders SetLeftThicknessFromCssValue(this TableBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            var newBorder = new Border(thicknes, borders.Left.Style, borders.Left.Color);
            return borders.SetLeft(newBorder);
        }

        return borders;
    }

    private static TableBorders SetRightThicknessFromCssValue(this TableBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            var newBorder = new Border(thicknes, borders.Right.Style, borders.Right.Color);
            return borders.SetRight(newBorder);
        }

        return borders;
    }

    private static TableBorders SetTopThicknessFromCssValue(this TableBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            var newBorder = new Border(thicknes, borders.Top.Style, borders.Top.Color);
            return borders.SetTop(newBorder);
        }

        return borders;
    }

    private static TableBorders SetBottomThicknessFromCssValue(this TableBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            var newBorder = new Border(thicknes, borders.Bottom.Style, borders.Bottom.Color);
            return borders.SetBottom(newBorder);
        }

        return borders;
    }

    private static TableBorders SetInsideHorizontalStyleFromCssValue(this TableBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Left.Thickness, style, borders.Left.Color);
            return borders.SetInsideVertical(newBorder);
        }

        return borders;
    }

    private static TableBorders SetInsideVerticalStyleFromCssValue(this TableBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Left.Thickness, style, borders.Left.Color);
            return borders.SetInsideVertical(newBorder);
        }

        return borders;
    }

    private static TableBorders SetLeftStyleFromCssValue(this TableBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Left.Thickness, style, borders.Left.Color);
            return borders.SetLeft(newBorder);
        }

        return borders;
    }

    private static TableBorders SetRightStyleFromCssValue(this TableBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Right.Thickness, style, borders.Right.Color);
            return borders.SetRight(newBorder);
        }

        return borders;
    }

    private static TableBorders SetTopStyleFromCssValue(this TableBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Top.Thickness, style, borders.Top.Color);
            return borders.SetTop(newBorder);
        }

        return borders;
    }

    private static TableBorders SetBottomStyleFromCssValue(this TableBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Bottom.Thickness, style, borders.Bottom.Color);
            return borders.SetBottom(newBorder);
        }

        return borders;
    }

    private static TableBorders SetInsideHorizontalColorFromCssValue(this TableBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Left.Thickness, borders.Left.Style, color);
            return borders.SetInsideHorizontal(newBorder);
        }

        return borders;
    }

    private static TableBorders SetInsideVerticalColorFromCssValue(this TableBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Left.Thickness, borders.Left.Style, color);
            return borders.SetInsideVertical(newBorder);
        }

        return borders;
    }

    private static TableBorders SetLeftColorFromCssValue(this TableBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Left.Thickness, borders.Left.Style, color);
            return borders.SetLeft(newBorder);
        }

        return borders;
    }

    private static TableBorders SetRightColorFromCssValue(this TableBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Right.Thickness, borders.Right.Style, color);
            return borders.SetRight(newBorder);
        }

        return borders;
    }

    private static TableBorders SetTopColorFromCssValue(this TableBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Top.Thickness, borders.Top.Style, color);
            return borders.SetTop(newBorder);
        }

        return borders;
    }

    private static TableBorders SetBottomColorFromCssValue(this TableBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Bottom.Thickness, borders.Bottom.Style, color);
            return borders.SetBottom(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetLeftThicknessFromCssValue(this TableCellBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            var newBorder = new Border(thicknes, borders.Left.Style, borders.Left.Color);
            return borders.SetLeft(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetRightThicknessFromCssValue(this TableCellBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            var newBorder = new Border(thicknes, borders.Right.Style, borders.Right.Color);
            return borders.SetRight(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetTopThicknessFromCssValue(this TableCellBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            var newBorder = new Border(thicknes, borders.Top.Style, borders.Top.Color);
            return borders.SetTop(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetBottomThicknessFromCssValue(this TableCellBorders borders, string? computedCssBorderWidth)
    {
        if (TryParseBorderThickness(computedCssBorderWidth, out float thicknes))
        {
            var newBorder = new Border(thicknes, borders.Bottom.Style, borders.Bottom.Color);
            return borders.SetBottom(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetLeftStyleFromCssValue(this TableCellBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Left.Thickness, style, borders.Left.Color);
            return borders.SetLeft(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetRightStyleFromCssValue(this TableCellBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Right.Thickness, style, borders.Right.Color);
            return borders.SetRight(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetTopStyleFromCssValue(this TableCellBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Top.Thickness, style, borders.Top.Color);
            return borders.SetTop(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetBottomStyleFromCssValue(this TableCellBorders borders, string? computedCssBorderStyle)
    {
        if (TryParseBorderStyle(computedCssBorderStyle, out BorderStyle style))
        {
            var newBorder = new Border(borders.Bottom.Thickness, style, borders.Bottom.Color);
            return borders.SetBottom(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetLeftColorFromCssValue(this TableCellBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Left.Thickness, borders.Left.Style, color);
            return borders.SetLeft(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetRightColorFromCssValue(this TableCellBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Right.Thickness, borders.Right.Style, color);
            return borders.SetRight(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetTopColorFromCssValue(this TableCellBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Top.Thickness, borders.Top.Style, color);
            return borders.SetTop(newBorder);
        }

        return borders;
    }

    private static TableCellBorders SetBottomColorFromCssValue(this TableCellBorders borders, string? computedCssBorderColor)
    {
        if (TryParseColor(computedCssBorderColor, out System.Windows.Media.Color color))
        {
            var newBorder = new Border(borders.Bottom.Thickness, borders.Bottom.Style, color);
            return borders.SetBottom(newBorder);
        }

        return borders;
    }

    /// <summary>
    /// Parses a string that represents a CSS width property and converts it into TableWidthUnit.
    /// </summary>
    /// <param name="computedCssWidth">The width property as defined in CSS.</param>
    /// <param name="defaultWidth">The default width to use if the width cannot be parsed from the string.</param>
    /// <returns>A TableWidthUnit instance.</returns>
    public static TableWidthUnit ParseTableWidthUnitOrDefault(string computedCssWidth, TableWidthUnit defaultWidth)
    {
        if (TryParseTableWidthUnit(computedCssWidth, out TableWidthUnit? width))
        {
            return width;
        }

        return defaultWidth;
    }

    /// <summary>
    /// Parses a string that represents a CSS text-align property and converts it into RadTextAlignment.
    /// </summary>
    /// <param name="computedCssTextAlign">The text align property as defined in CSS.</param>
    /// <param name="textAlignment">The parsed text align. If the parsing fails it is set to Left.</param>
    /// <returns>True if the parsing is successfull and a valid value is resolved.</returns>
    public static bool TryParseTextAlignment(string? computedCssTextAlign, out Telerik.Windows.Documents.Layout.RadTextAlignment textAlignment)
    {
        textAlignment = Telerik.Windows.Documents.Layout.RadTextAlignment.Left;

        if (string.IsNullOrWhiteSpace(computedCssTextAlign))
        {
            return false;
        }

        switch (computedCssTextAlign.ToLowerInvariant())
        {
            case "left":
                textAlignment = Telerik.Windows.Documents.Layout.RadTextAlignment.Left;
                break;
            case "center":
                textAlignment = Telerik.Windows.Documents.Layout.RadTextAlignment.Center;
                break;
            case "right":
                textAlignment = Telerik.Windows.Documents.Layout.RadTextAlignment.Right;
                break;
            case "justify":
                textAlignment = Telerik.Windows.Documents.Layout.RadTextAlignment.Justify;
                break;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Parses a string that represents a CSS vertical-align property and converts it into RadVerticalAlignment.
    /// </summary>
    /// <param name="computedCssVerticalAlign">The vertical align property as defined in CSS.</param>
    /// <param name="verticalAlignment">The parsed vertical align. If the parsing fails it is set to RadVerticalAlignment.Top.</param>
    /// <returns>True if the parsing is successfull and a valid value is resolved.</returns>
    public static bool TryParseVerticalAlignment(string? computedCssVerticalAlign, out RadVerticalAlignment verticalAlignment)
    {
        verticalAlignment = RadVerticalAlignment.Top;
        if (string.IsNullOrWhiteSpace(computedCssVerticalAlign))
        {
            return false;
        }

        switch (computedCssVerticalAlign.ToLowerInvariant())
        {
            // Baseline and text-top map to Top because cells have no baseline alignment.
            // Text-bottom maps to Bottom.
            case "baseline":
            case "text-top":
            case "top":
                verticalAlignment = RadVerticalAlignment.Top;
                break;
            case "text-bottom":
            case "bottom":
                verticalAlignment = RadVerticalAlignment.Bottom;
                break;
            case "middle":
                verticalAlignment = RadVerticalAlignment.Center;
                break;
            // Other values, such as lengths, percentages and sub, report failure so that callers
            // keep their default.
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Parses a string that represents a CSS border width property and converts it into float.
    /// </summary>
    /// <param name="computedCssBorderWidth">The width property as defined in CSS.</param>
    /// <param name="thickness">The border thickness parsed from string.</param>
    /// <returns>True if the parsing is successfull and a valid value is resolved.</returns>
    public static bool TryParseBorderThickness(string? computedCssBorderWidth, out float thickness)
    {
        // Thickness is 0 whenever false is returned, so callers must check the result before using
        // it.
        thickness = 0;
        if (CssLength.TryParse(computedCssBorderWidth, out CssLength? length))
        {
            // Percentage border widths are rejected because a border thickness needs an absolute
            // value.
            if (length.Unit == "%")
            {
                return false;
            }

            double? pixels = length.ToPixels();

            if (pixels.HasValue)
            {
                thickness = (float)pixels;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Parses a string that represents a CSS border-style property and converts it into <see cref="BorderStyle"/>.
    /// </summary>
    /// <param name="computedCssBorderStyle">The border style property as defined in CSS.</param>
    /// <param name="borderStyle">The border style parsed from string.</param>
    /// <returns>True if the parsing is successfull and a valid value is resolved.</returns>
    public static bool TryParseBorderStyle(string? computedCssBorderStyle, out BorderStyle borderStyle)
    {
        if (string.IsNullOrWhiteSpace(computedCssBorderStyle))
        {
            borderStyle = BorderStyle.None;
            return false;
        }

        switch (computedCssBorderStyle.ToLowerInvariant())
        {
            // Hidden is treated like none.
            case "none":
            case "hidden":
                borderStyle = BorderStyle.None;
                break;
            case "dotted":
                borderStyle = BorderStyle.Dotted;
                break;
            case "dashed":
                borderStyle = BorderStyle.Dashed;
                break;
            case "solid":
                borderStyle = BorderStyle.Single;
                break;
            case "double":
                borderStyle = BorderStyle.Double;
                break;
            // Groove and inset, and ridge and outset below, are approximated by the nearest
            // available line styles.
            case "groove":
            case "inset":
                borderStyle = BorderStyle.ThinThickSmallGap;
                break;
            case "ridge":
            case "outset":
                borderStyle = BorderStyle.Triple;
                break;
            // Unknown styles report failure, so callers keep the existing style instead of
            // removing the border.
            default:
                borderStyle = BorderStyle.None;
                return false;
        }

        return true;
    }

    /// <summary>
    /// Parses a string that represents a CSS width property and converts it into TableWidthUnit.
    /// </summary>
    /// <param name="computedCssWidth">The width property as defined in CSS.</param>
    /// <param name="tableWidthUnit">The parsed width unit.</param>
    /// <returns>True if the parsing is successfull and a valid value is resolved.</returns>
    public static bool TryParseTableWidthUnit(string computedCssWidth, out TableWidthUnit? tableWidthUnit)
    {
        tableWidthUnit = null;
        if (!CssLength.TryParse(computedCssWidth, out CssLength? length))
        {
            return false;
        }

        // Percentages keep their number as a percent width, so 50% gives Percent 50. Every other
        // unit is converted to a fixed pixel width.
        if (length.Unit == "%")
        {
            tableWidthUnit = new TableWidthUnit(TableWidthUnitType.Percent, decimal.ToDouble(length.Value));
            return true;
        }

        double? pixels = length.ToPixels();
        if (pixels.HasValue)
        {
            tableWidthUnit = new TableWidthUnit(TableWidthUnitType.Fixed, pixels.Value);
            return true;
        }

        // A length that cannot be converted to pixels yields no width, so callers keep their
        // default.
        return false;
    }

    /// <summary>
    /// Parses a string that represents a CSS length property and converts it into double.
    /// </summary>
    /// <param name="computedCssLength">The length property as defined in CSS.</param>
    /// <param name="defaultLength">The length to use in case the parsing from CSS fails.</param>
    /// <returns>The parsed length.</returns>
    public static double ParseLengthOrDefault(string computedCssLength, double defaultLength)
    {
        if (CssLength.TryParse(computedCssLength, out CssLength? length))
        {
            // A value that parses but cannot be converted to pixels also falls back to the
            // default.
            return length.ToPixels() ?? defaultLength;
        }

        return defaultLength;
    }

    /// <summary>
    /// Parses a string that represents a CSS text-align property and converts it into RadTextAlignment.
    /// </summary>
    /// <param name="computedCssTextAlign">The text align property as defined in CSS.</param>
    /// <param name="defaultTextAlignment">The alignment to use in case the parsing from CSS fails.</param>
    /// <returns>The parsed text alignment.</returns>
    public static Telerik.Windows.Documents.Layout.RadTextAlignment ParseTextAlignmentOrDefault(
        string? computedCssTextAlign,
        Telerik.Windows.Documents.Layout.RadTextAlignment defaultTextAlignment)
    {
        if (TryParseTextAlignment(computedCssTextAlign, out Telerik.Windows.Documents.Layout.RadTextAlignment textAlignment))
        {
            return textAlignment;
        }

        return defaultTextAlignment;
    }

    /// <summary>
    /// Parses a string that represents a CSS vertical-align property and converts it into RadVerticalAlignment.
    /// </summary>
    /// <param name="computedCssVerticalAlign">The vertical align property as defined in CSS.</param>
    /// <param name="defaultVerticalAlignment">The alignment to use in case the parsing from CSS fails.</param>
    /// <returns>The parsed vertical alignment.</returns>
    public static RadVerticalAlignment ParseVerticalAlignmentOrDefault(
        string? computedCssVerticalAlign,
        RadVerticalAlignment defaultVerticalAlignment)
    {
        if (TryParseVerticalAlignment(computedCssVerticalAlign, out RadVerticalAlignment verticalAlignment))
        {
            return verticalAlignment;
        }

        return defaultVerticalAlignment;
    }

    /// <summary>
    /// Parses a string that represents a CSS font size property and converts it into double.
    /// </summary>
    /// <param name="computedCssFontSize">The font size property as defined in CSS.</param>
    /// <param name="defaultFontSize">The size to use in case the parsing from CSS fails.</param>
    /// <returns>The parsed size.</returns>
    private static double ParseFontSizeOrDefault(string? computedCssFontSize, double defaultFontSize)
    {
        if (TryParseFontSize(computedCssFontSize, out double size))
        {
            return size;
        }

        return defaultFontSize;
    }

    /// <summary>
    /// Parses a string that represents a CSS font size property and converts it into double.
    /// </summary>
    /// <param name="computedCssFontSize">The font size property as defined in CSS.</param>
    /// <param name="fontSize">The size parsed from CSS or 0 if the parsing fails.</param>
    /// <returns>True if a valid result is resolved.</returns>
    public static bool TryParseFontSize(string? computedCssFontSize, out double fontSize)
    {
        fontSize = 0;
        if (string.IsNullOrWhiteSpace(computedCssFontSize))
        {
            return false;
        }

        string fontSizeValue = computedCssFontSize.ToLowerInvariant();
        switch (fontSizeValue)
        {
            // Keyword sizes report failure, so the inherited font size is kept instead of being
            // guessed.
            case "xx-small":
            case "xx-large":
            case "x-small":
            case "x-large":
            case "small":
            case "large":
            case "medium":
                return false;

            default:
                // The original casing is parsed here. Units are therefore matched exactly as
                // CssLength accepts them.
                if (!CssLength.TryParse(computedCssFontSize, out CssLength? length))
                {
                    return false;
                }

                double? pixels = length.ToPixels();
                if (!pixels.HasValue)
                {
                    return false;
                }

                fontSize = pixels.Value;
                return true;
        }
    }

    /// <summary>
    /// Parses a string that represents a CSS font family property and converts it into FontFamily.
    /// </summary>
    /// <param name="computedCssFontFamily">The font family property as defined in CSS.</param>
    /// <param name="defaultFontFamily">The default font family to use in case the parsing from CSS fails.</param>
    /// <returns>The parsed font family.</returns>
    private static FontFamily ParseFontFamilyOrDefault(string? computedCssFontFamily, FontFamily defaultFontFamily)
    {
        if (string.IsNullOrWhiteSpace(computedCssFontFamily))
        {
            return defaultFontFamily;
        }

        // Families are tried in CSS order and the first installed one wins. If none is installed,
        // the inherited family stays.
        foreach (var fontFamilyName in computedCssFontFamily.Split(","))
        {
            // Surrounding whitespace and then quotes are removed, so 'Open Sans' and "Open Sans"
            // match the same name.
            string familyName = fontFamilyName.Trim().TrimStart(FONT_TRIM_CHARS).TrimEnd(FONT_TRIM_CHARS);
            // Generic family keywords are replaced with concrete fonts so they can match a
            // registered font.
            if (string.Equals("monospace", familyName, StringComparison.InvariantCultureIgnoreCase))
            {
                familyName = "Courier New";
            }
            else if (string.Equals("serif", familyName, StringComparison.InvariantCultureIgnoreCase))
            {
                familyName = "Times New Roman";
            }
            else if (string.Equals("sans-serif", familyName, StringComparison.InvariantCultureIgnoreCase))
            {
                familyName = "Arial";
            }

            // Matching ignores case, and the registered display name is what gets used, with its
            // own casing.
            var registeredFontName = FontManager.GetRegisteredFonts()
                .Where(f => string.Equals(f.DisplayName, familyName, StringComparison.InvariantCultureIgnoreCase))
                .Select(f => f.DisplayName)
                .FirstOrDefault();

            if (!string.IsNullOrEmpty(registeredFontName))
            {
                return new FontFamily(registeredFontName);
            }
        }

        return defaultFontFamily;
    }

    /// <summary>
    /// Parses a string that represents a CSS text-decoration-line property and converts it into bool.
    /// </summary>
    /// <param name="computedCssTextDecorationLine">The CSS text decoration line.</param>
    /// <param name="defaultStrikethrough">The default strikethrough.</param>
    /// <returns>True if the parsing is successfull and a valid value is resolved.</returns>
    public static bool ParseStrikethroughOrDefault(string? computedCssTextDecorationLine, bool defaultStrikethrough)
    {
        if (string.IsNullOrWhiteSpace(computedCssTextDecorationLine))
        {
            return defaultStrikethrough;
        }

        // Only a line-through token turns strikethrough on. Its absence never turns inherited
        // strikethrough off.
        if (computedCssTextDecorationLine.ToLowerInvariant().Split([' ', '\r', '\n', '\t']).Contains("line-through"))
        {
            return true;
        }
        else
        {
            return defaultStrikethrough;
        }
    }

    /// <summary>
    /// Parses a string that represents a CSS color property and converts it into Color.
    /// </summary>
    /// <param name="computedCssColor">The color property as defined in CSS.</param>
    /// <param name="defaultColor">The color to use in case the parsing from CSS fails.</param>
    /// <returns>The parsed color.</returns>
    public static Color ParseColorOrDefault(string? computedCssColor, Color defaultColor)
    {
        if (TryParseColor(computedCssColor, out Color parsedColor))
        {
            return parsedColor;
        }

        return defaultColor;
    }

    /// <summary>
    /// Parses a string that represents a CSS text-decoratio and text-decoration-style properties and converts it into IUnderlineUIDecorationProvider.
    /// </summary>
    /// <param name="computedCssTextDecorationLine">The text decoration as defined in CSS.</param>
    /// <param name="computedCssTextDecorationStyle">The text decoration style as defined in CSS.</param>
    /// <param name="defaultUnderline">The default style to use in case the parsing from CSS fails.</param>
    /// <returns>The parsed style.</returns>
    public static IUnderlineUIDecorationProvider ParseUnderlineDecorationOrDefault(
        string? computedCssTextDecorationLine,
        string? computedCssTextDecorationStyle,
        IUnderlineUIDecorationProvider defaultUnderline)
    {
        if (string.IsNullOrWhiteSpace(computedCssTextDecorationLine))
        {
            return defaultUnderline;
        }

        string textDecorationLine = computedCssTextDecorationLine.ToLowerInvariant();

        // Only the exact value none clears an inherited underline. A combined value such as "none
        // overline" falls through to the token check.
        if (textDecorationLine == "none")
        {
            return UnderlineTypes.None;
        }

        if (textDecorationLine.Split([' ', '\r', '\n', '\t']).Contains("underline"))
        {
            // A missing or unknown decoration style gives a plain single line.
            switch (computedCssTextDecorationStyle?.ToLowerInvariant())
            {
                case "solid":
                    return UnderlineTypes.Line;
                case "double":
                    return UnderlineTypes.DoubleLine;
                case "dotted":
                    return UnderlineTypes.DottedLine;
                case "dashed":
                    return UnderlineTypes.DashedLine;
                case "wavy":
                    return UnderlineTypes.Wave;
                default:
                    return UnderlineTypes.Line;
            }
        }

        // Values without an underline token, such as overline alone, keep the inherited underline.
        return defaultUnderline;
    }

    /// <summary>
    /// Parses a string that represents a CSS font-weight property and converts it into FontWeight.
    /// </summary>
    /// <param name="computedCssFontWeight">The font weight property as defined in CSS.</param>
    /// <param name="defaultFontWeight">The weight to use in case the parsing from CSS fails.</param>
    /// <returns>The parsed weight.</returns>
    public static FontWeight ParseFontWeightOrDefault(string? computedCssFontWeight, FontWeight defaultFontWeight)
    {
        if (TryParseFontWeight(computedCssFontWeight, out FontWeight fontWeight))
        {
            return fontWeight;
        }

        return defaultFontWeight;
    }

    /// <summary>
    /// Parses a string that represents a CSS font-style property and converts it into <see cref="FontStyle"/>.
    /// </summary>
    /// <param name="computedCssFontStyle">The font style property as defined in CSS.</param>
    /// <param name="defaultFontStyle">The style to use in case the parsing from CSS fails.</param>
    /// <returns>The parsed style.</returns>
    public static FontStyle ParseFontStyleOrDefault(string? computedCssFontStyle, FontStyle defaultFontStyle)
    {
        if (TryParseFontStyle(computedCssFontStyle, out FontStyle fontStyle))
        {
            return fontStyle;
        }

        return defaultFontStyle;
    }

    /// <summary>
    /// Converts an HTML list element to a Telerik list style.
    /// </summary>
    /// <param name="node">The list HTML element.</param>
    /// <param name="styleManager">The manager that holds custom and default CSS styles.</param>
    /// <param name="listLevel">The list nesting level.</param>
    /// <returns>Telerik list level style.</returns>
    public static ListLevelStyle GetListLevelStyle(HtmlNode node, CssStyleManager styleManager, int listLevel)
    {
        CssStyle style = styleManager.GetComputedStyle(node);

        // The list level style is built from the computed list-style-type for the given nesting
        // level.
        ListLevelStyle levelStyle = CssToRadListStyles.CreateListLevelStyle(style[CssProperty.ListStyleType], listLevel);

        string startValues = node.GetAttributeValue("start", "", true);

        // The start attribute is applied after the CSS-derived list style, so it overrides the
        // starting index. A non-integer value is ignored.
        if (!string.IsNullOrEmpty(startValues) && int.TryParse(startValues, out int startValue))
        {
            // HTML attributes are applied after CSS styles, even the entire CSS style block.
            // start attribute is not part o CSS so we should manually set the start value.
            levelStyle.StartingIndex = startValue;
        }

        return levelStyle;
    }

    /// <summary>
    /// Tries to parse a CSS color from a string.
    /// </summary>
    /// <param name="computedCssColor">The CSS string.</param>
    /// <param name="color">The parsed color or the default color if the parsing fails.</param>
    /// <returns>Returns true if the parsing succeeds.</returns>
    public static bool TryParseColor(string? computedCssColor, out Color color)
    {
        if (CssColorTranslator.TryParse(computedCssColor, out System.Drawing.Color drawingColor))
        {
            // Alpha is carried over, so a fully transparent CSS colour stays transparent. The
            // transparency checks in the highlight lookup depend on this.
            color = Color.FromArgb(drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B);
            return true;
        }

        // On failure the colour is default, all zeroes. Callers use the OrDefault wrapper to
        // substitute their own value.
        color = default;
        return false;
    }

    /// <summary>
    /// Parses a string that represents a CSS font-style property and converts it into <see cref="FontStyle"/>.
    /// </summary>
    /// <param name="computedCssFontStyle">The font style property as defined in CSS.</param>
    /// <param name="fontStyle">The parsed style.</param>
    /// <returns>Returns true if the parsing succeeds.</returns>
    public static bool TryParseFontStyle(string? computedCssFontStyle, out FontStyle fontStyle)
    {
        // Font style is Normal whenever false is returned.
        fontStyle = FontStyles.Normal;

        if (string.IsNullOrWhiteSpace(computedCssFontStyle))
        {
            return false;
        }

        switch (computedCssFontStyle.ToLowerInvariant())
        {
            // Normal is an explicit success, so it can clear inherited italics.
            case "normal":
                fontStyle = FontStyles.Normal;
                break;
            case "italic":
                fontStyle = FontStyles.Italic;
                break;
            case "oblique":
                fontStyle = FontStyles.Oblique;
                break;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Parses a string that represents a CSS font-weight property and converts it into FontWeight.
    /// </summary>
    /// <param name="computedCssFontWeight">The font weight property as defined in CSS.</param>
    /// <param name="fontWeight">The parsed weight.</param>
    /// <returns>Returns true if the parsing succeeds.</returns>
    public static bool TryParseFontWeight(string? computedCssFontWeight, out FontWeight fontWeight)
    {
        fontWeight = FontWeights.Normal;

        // Whitespace-only input is not caught here but fails in the switch, with the same result.
        if (string.IsNullOrEmpty(computedCssFontWeight))
        {
            return false; // even if parsing fails this method provides a default
        }

        // Only the nine numeric steps and the keywords normal and bold are recognised. Relative
        // keywords such as bolder, and values like 450, keep the inherited weight.
        switch (computedCssFontWeight.ToLowerInvariant())
        {
            case "100":
                fontWeight = FontWeights.Thin;
                break;
            case "200":
                fontWeight = FontWeights.ExtraLight;
                break;
            case "300":
                fontWeight = FontWeights.Light;
                break;
            case "400":
            case "normal":
                fontWeight = FontWeights.Normal;
                break;
            case "500":
                fontWeight = FontWeights.Medium;
                break;
            case "600":
                fontWeight = FontWeights.SemiBold;
                break;
            case "700":
            case "bold":
                fontWeight = FontWeights.Bold;
                break;
            case "800":
                fontWeight = FontWeights.ExtraBold;
                break;
            case "900":
                fontWeight = FontWeights.Black;
                break;
            default:
                return false;
        }

        return true;
    }
}
