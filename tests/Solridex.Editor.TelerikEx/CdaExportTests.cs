/*
 * Builds RadDocuments in memory, exports them with SolridexCdaFormatProvider into a stream, and
 * parses the output as XML in the HL7 v3 namespace. Its root is structuredBody. The tests check
 * that a title range becomes a coded section with a title, that paragraphs, lists and tables
 * become the matching text elements, that cell alignment becomes attributes, that deeper title
 * levels nest, and that a feedback bookmark keeps its id in a deep copy.
 */
using System.Text;
using System.Xml.Linq;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Feedback;
using Solridex.Editor.TelerikEx.FormatProviders.Cda;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Xunit;

namespace Solridex.Tests.TelerikEx;

public class CdaExportTests
{
    /// <summary>
    /// Every element lookup must be qualified with this namespace, or Element returns null.
    /// </summary>
    private static readonly XNamespace Cda = "urn:hl7-org:v3";

    private static Paragraph Para(params Inline[] inlines)
    {
        var p = new Paragraph();
        p.Inlines.AddRange(inlines);
        return p;
    }

    /// <summary>
    /// The string is trimmed of a leading byte-order mark before parsing, because XDocument.Parse
    /// does not accept that character ahead of the root.
    /// </summary>
    private static XElement Export(RadDocument document)
    {
        using var ms = new MemoryStream();
        new SolridexCdaFormatProvider().Export(document, ms);
        return XDocument.Parse(Encoding.UTF8.GetString(ms.ToArray()).TrimStart('\uFEFF')).Root;
    }

    private static TableCell Cell(string text)
    {
        var cell = new TableCell();
        cell.Blocks.Add(Para(new Span(text)));
        return cell;
    }

    [Fact]
    public void Document_with_title_paragraphs_list_and_table_exports_as_one_coded_section()
    {
        var doc = new RadDocument();
        var section = new Section();
        doc.Sections.Add(section);

        // The start and end of a title range are paired. The start's Code and CodeSystem go to the
        // section's code element, and level 0 makes it a top section.
        var titleStart = new SectionTitleRangeStart { Code = "10164-2", CodeSystem = "2.16.840.1.113883.6.1", SectionLevel = 0 };
        var titleEnd = new SectionTitleRangeEnd();
        titleEnd.PairWithStart(titleStart);
        section.Blocks.Add(Para(titleStart, new Span("History"), titleEnd));
        section.Blocks.Add(Para(new Span("First paragraph.")));
        // Two spans in one paragraph export as one paragraph whose text is "Second paragraph.".
        section.Blocks.Add(Para(new Span("Second "), new Span("paragraph.")));

        var list = new BulletedList(doc);
        foreach (var itemText in new[] { "one", "two" })
        {
            var item = Para(new Span(itemText));
            // Both paragraphs carry the list's ID, so they export as one list element with one
            // item each, and each item wraps a paragraph.
            item.ListId = list.ID;
            section.Blocks.Add(item);
        }

        var table = new Table();
        var row = new TableRow();
        row.Cells.Add(Cell("a"));
        row.Cells.Add(Cell("b"));
        table.AddRow(row);
        section.Blocks.Add(table);

        var body = Export(doc);

        Assert.Equal(Cda + "structuredBody", body.Name);
        // The title paragraph goes to the section's title, not to its text, which is why the text
        // holds four elements and not five.
        var cdaSection = Assert.Single(body.Elements(Cda + "component")).Element(Cda + "section");
        Assert.Equal("10164-2", (string)cdaSection.Element(Cda + "code").Attribute("code"));
        Assert.Equal("2.16.840.1.113883.6.1", (string)cdaSection.Element(Cda + "code").Attribute("codeSystem"));
        Assert.Equal("History", cdaSection.Element(Cda + "title").Value);

        var text = cdaSection.Element(Cda + "text").Elements().ToList();
        Assert.Equal(new[] { "paragraph", "paragraph", "list", "table" }, text.Select(e => e.Name.LocalName));
        Assert.Equal("First paragraph.", text[0].Value);
        Assert.Equal("Second paragraph.", text[1].Value);
        Assert.Equal(new[] { "one", "two" }, text[2].Elements(Cda + "item").Select(i => i.Element(Cda + "paragraph").Value));
        var cells = text[3].Descendants(Cda + "tr").Single().Elements(Cda + "td").ToList();
        Assert.Equal(new[] { "a", "b" }, cells.Select(c => c.Element(Cda + "paragraph").Value));
    }

    /// <summary>
    /// Left and Top write no align or valign. Center becomes "middle" for valign. Right and Bottom
    /// also add the style codes "Rrule Botrule". A column span of 2 is written, and a row span left
    /// unset writes no rowspan.
    /// </summary>
    [Theory]
    [InlineData(RadTextAlignment.Left, RadVerticalAlignment.Top, null, null, null)]
    [InlineData(RadTextAlignment.Center, RadVerticalAlignment.Center, "center", "middle", null)]
    [InlineData(RadTextAlignment.Right, RadVerticalAlignment.Bottom, "right", "bottom", "Rrule Botrule")]
    public void Table_cell_alignment_becomes_align_valign_and_style_codes(RadTextAlignment align, RadVerticalAlignment valign, string alignAttr, string valignAttr, string styleCode)
    {
        var doc = new RadDocument();
        var section = new Section();
        doc.Sections.Add(section);
        var cell = Cell("x");
        cell.TextAlignment = align;
        cell.VerticalAlignment = valign;
        cell.ColumnSpan = 2;
        var row = new TableRow();
        row.Cells.Add(cell);
        var table = new Table();
        table.AddRow(row);
        section.Blocks.Add(table);

        var td = Export(doc).Descendants(Cda + "td").Single();

        Assert.Equal(alignAttr, (string)td.Attribute("align"));
        Assert.Equal(valignAttr, (string)td.Attribute("valign"));
        Assert.Equal(styleCode, (string)td.Attribute("styleCode"));
        Assert.Equal("2", (string)td.Attribute("colspan"));
        Assert.Null(td.Attribute("rowspan"));
    }

    [Fact]
    public void Deeper_title_after_a_subsection_nests_under_that_subsection()
    {
        var doc = new RadDocument();
        var section = new Section();
        doc.Sections.Add(section);
        // Levels 0, 1, 2, 1 trace as follows: A is the top section, B nests under A, C nests under
        // B, and D goes back up beside B under A.
        foreach (var (title, level) in new[] { ("A", 0), ("B", 1), ("C", 2), ("D", 1) })
        {
            var titleStart = new SectionTitleRangeStart { Code = title, SectionLevel = level };
            var titleEnd = new SectionTitleRangeEnd();
            titleEnd.PairWithStart(titleStart);
            section.Blocks.Add(Para(titleStart, new Span(title), titleEnd));
            section.Blocks.Add(Para(new Span(title + " text")));
        }

        var top = Assert.Single(Export(doc).Elements(Cda + "component")).Element(Cda + "section");
        var subsections = top.Elements(Cda + "component").Select(c => c.Element(Cda + "section")).ToList();

        Assert.Equal(new[] { "B", "D" }, subsections.Select(s => s.Element(Cda + "title").Value));
        var nested = Assert.Single(subsections[0].Elements(Cda + "component")).Element(Cda + "section");
        Assert.Equal("C", nested.Element(Cda + "title").Value);
    }

    [Fact]
    public void Copied_document_exports_feedback_bookmark_with_its_id()
    {
        var doc = new RadDocument();
        var section = new Section();
        doc.Sections.Add(section);
        var start = new FeedbackBookmarkRangeStart { Id = "fb1" };
        var end = new FeedbackBookmarkRangeEnd();
        end.PairWithStart(start);
        section.Blocks.Add(Para(start, new Span("marked"), end));

        // The bookmark's Id survives CreateDeepCopy, and the start of its range exports as a
        // content element with bookmarkId "fb1.begin".
        var copy = (RadDocument)doc.CreateDeepCopy();

        Assert.Contains("fb1.begin", Export(copy).Descendants(Cda + "content").Select(c => (string)c.Attribute("bookmarkId")));
    }
}
