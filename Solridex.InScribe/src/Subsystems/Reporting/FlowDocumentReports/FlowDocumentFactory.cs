/*
 * Builds WPF table cells for flow-document reports, each holding one Paragraph with one Run of
 * text. The generic overloads turn a value into text, using a format string when one is given, and
 * hand that text to the string overload. As a result every non-null body cell is left-aligned, and
 * a null value gives an empty cell with no paragraph.
 */
using System.Windows.Controls;
using System.Windows.Documents;

namespace Solridex.InScribe.Subsystems.Reporting.FlowDocumentReports;

public static class FlowDocumentFactory
{
    public static TableCell CreateHeaderCell(string contents)
    {
        return new TableCell(new Paragraph(new Run(contents)));
    }

    public static TableCell CreateTableCell(string contents)
    {
        if (contents != null)
        {
            Paragraph paragraph = new Paragraph(new Run(contents));
            paragraph.TextAlignment = System.Windows.TextAlignment.Left;
            return new TableCell(paragraph);
        }
        else
        {
            return new TableCell();
        }
    }

    /// <summary>
    /// Creates a TableCell optionally using a given string format
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="contents"></param>
    /// <param name="stringFormat"></param>
    /// <returns></returns>
    public static TableCell CreateTableCell<T>(T contents, string stringFormat)
    {
        if (contents != null)
        {
            if (stringFormat != null)
            {
                // With a format such as "{0:N2}" and the value 1234.5, an English culture yields
                // "1,234.50"; the value fills placeholder zero.
                return CreateTableCell(string.Format(stringFormat, contents));
            }
            return CreateTableCell(contents.ToString());
        }
        return new TableCell();
    }

    public static TableCell CreateTableCell<T>(T contents)
    {
        // A null format makes the call above fall back to ToString.
        return CreateTableCell<T>(contents, null);
    }
}
