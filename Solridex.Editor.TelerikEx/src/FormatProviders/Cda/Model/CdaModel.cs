/*
 * An object tree that mirrors the CDA narrative and serialises itself top-down. StructuredBody
 * wraps each section in a component, a section writes its code, title, text and subsections, and
 * the block and inline elements recurse through their child lists. Mixed item lists go through
 * ItemsToXml, so elements and plain text can sit side by side in document order. An optional
 * attribute is passed as null when its property is null, and LINQ to XML ignores null content, so
 * that attribute is simply left out.
 */
using System.Xml.Linq;
using Literals = Solridex.Editor.TelerikEx.FormatProviders.Cda.XmlLiterals;

namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Model
{
    /// <summary>
    /// The narrative part of a CDA document as the exporter builds it: sections with a code, a
    /// title, their text and subsections. Each element writes itself as CDA XML; item lists hold
    /// these elements, Content, Break or plain strings.
    /// </summary>
    public abstract class CdaElement
    {
        public abstract XElement ToXml();

        /// <summary>
        /// A lazy iterator that runs only when the XElement constructor enumerates it. Elements
        /// serialise themselves, strings become text nodes, and any other object is written through
        /// ToString. A null item becomes an empty text node.
        /// </summary>
        internal static IEnumerable<object> ItemsToXml(IEnumerable<object> items)
        {
            foreach (var item in items)
            {
                yield return item switch
                {
                    CdaElement e => e.ToXml(),
                    string s => new XText(s),
                    _ => new XText(item?.ToString() ?? string.Empty)
                };
            }
        }
    }

    public class StructuredBody : CdaElement
    {
        public List<Section> Sections { get; set; } = new List<Section>();

        /// <summary>
        /// Each section gets its own component wrapper, as CDA nests sections.
        /// </summary>
        public override XElement ToXml() =>
            new XElement(Literals.XNames.StructuredBody, Sections.Select(s => new XElement(Literals.XNames.Component, s.ToXml())));
    }

    public class SectionCode
    {
        public string Code { get; set; }
        public string CodeSystem { get; set; }
        public string CodeSystemName { get; set; }
        public string SectionId { get; set; }
        public string SectionUniqueId { get; set; }
    }

    public class Section : CdaElement
    {
        public SectionCode Code { get; set; }
        public string Title { get; set; }
        public Text Text { get; set; }
        public List<Section> Subsections { get; set; } = new List<Section>();

        public override XElement ToXml()
        {
            // The children are added in a fixed order: code, title, text, then subsection
            // components.
            var x = new XElement(Literals.XNames.Section);
            if (Code != null)
            {
                // A non-null Code always writes a code element, even when all five of its values
                // are null; only the attributes whose values are null are left out.
                x.Add(new XElement(Literals.XNames.Code,
                    Code.Code == null ? null : new XAttribute(Literals.XNames.CodeAttr, Code.Code),
                    Code.CodeSystem == null ? null : new XAttribute(Literals.XNames.CodeSystemAttr, Code.CodeSystem),
                    Code.CodeSystemName == null ? null : new XAttribute(Literals.XNames.CodeSystemNameAttr, Code.CodeSystemName),
                    Code.SectionId == null ? null : new XAttribute(Literals.XNames.SectionIdAttr, Code.SectionId),
                    Code.SectionUniqueId == null ? null : new XAttribute(Literals.XNames.SectionUniqueIdAttr, Code.SectionUniqueId)));
            }
            if (Title != null)
            {
                x.Add(new XElement(Literals.XNames.Title, Title));
            }
            if (Text != null)
            {
                x.Add(Text.ToXml());
            }
            // The setter is public, so Subsections may be null; it is then treated as an empty
            // list.
            foreach (var sub in Subsections ?? new List<Section>())
            {
                x.Add(new XElement(Literals.XNames.Component, sub.ToXml()));
            }
            return x;
        }
    }

    public class Text : CdaElement
    {
        public List<object> Items { get; } = new List<object>();

        public override XElement ToXml() => new XElement(Literals.XNames.Text, ItemsToXml(Items));
    }

    public class Paragraph : CdaElement
    {
        public List<object> Items { get; } = new List<object>();

        public override XElement ToXml() => new XElement(Literals.XNames.Paragraph, ItemsToXml(Items));
    }

    public class List : CdaElement
    {
        public List<ListItem> Items { get; } = new List<ListItem>();

        /// <summary>
        /// A list holds only ListItem elements, so bare text cannot appear directly under it.
        /// </summary>
        public override XElement ToXml() => new XElement(Literals.XNames.List, Items.Select(i => i.ToXml()));
    }

    public class ListItem : CdaElement
    {
        public List<object> Items { get; } = new List<object>();

        public override XElement ToXml() => new XElement(Literals.XNames.Item, ItemsToXml(Items));
    }

    public class Table : CdaElement
    {
        public List<TableRow> Rows { get; } = new List<TableRow>();

        /// <summary>
        /// All rows go inside a single tbody; no header or footer group is written.
        /// </summary>
        public override XElement ToXml() => new XElement(Literals.XNames.Table, new XElement(Literals.XNames.TBody, Rows.Select(r => r.ToXml())));
    }

    public class TableRow : CdaElement
    {
        public List<TableCell> Cells { get; } = new List<TableCell>();

        public override XElement ToXml() => new XElement(Literals.XNames.Tr, Cells.Select(c => c.ToXml()));
    }

    public class TableCell : CdaElement
    {
        public List<object> Items { get; } = new List<object>();
        public string RowSpan { get; set; }
        public string ColSpan { get; set; }
        public string Align { get; set; }
        public string VAlign { get; set; }
        public string StyleCode { get; set; }

        /// <summary>
        /// The span and alignment values are strings and are written exactly as set, without any
        /// checks.
        /// </summary>
        public override XElement ToXml() => new XElement(Literals.XNames.Td,
            RowSpan == null ? null : new XAttribute(Literals.XNames.RowSpanAttr, RowSpan),
            ColSpan == null ? null : new XAttribute(Literals.XNames.ColSpanAttr, ColSpan),
            Align == null ? null : new XAttribute(Literals.XNames.AlignAttr, Align),
            VAlign == null ? null : new XAttribute(Literals.XNames.VAlignAttr, VAlign),
            StyleCode == null ? null : new XAttribute(Literals.XNames.StyleCodeAttr, StyleCode),
            ItemsToXml(Items));
    }

    /// <summary>
    /// Inline text with its style codes (Bold, Italics, Underline), speech timing, template source
    /// or bookmark id; the element name is content, or sub/sup for shifted text.
    /// </summary>
    public class Content : CdaElement
    {
        public List<object> Items { get; } = new List<object>();
        public string StyleCode { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Source { get; set; }
        public string BookmarkId { get; set; }
        public string ElementName { get; set; } = "content";

        /// <summary>
        /// ElementName is joined to the CDA namespace, so "sub" or "sup" gives those elements, and
        /// the default gives content. A bookmark marker with no items becomes an empty element.
        /// </summary>
        public override XElement ToXml() => new XElement(Literals.XNames.Cda + ElementName,
            StyleCode == null ? null : new XAttribute(Literals.XNames.StyleCodeAttr, StyleCode),
            StartTime == null ? null : new XAttribute(Literals.XNames.StartTimeAttr, StartTime),
            EndTime == null ? null : new XAttribute(Literals.XNames.EndTimeAttr, EndTime),
            Source == null ? null : new XAttribute(Literals.XNames.SourceAttr, Source),
            BookmarkId == null ? null : new XAttribute(Literals.XNames.BookmarkIdAttr, BookmarkId),
            ItemsToXml(Items));
    }

    public class Break : CdaElement
    {
        /// <summary>
        /// A line break has no attributes or children.
        /// </summary>
        public override XElement ToXml() => new XElement(Literals.XNames.Br);
    }
}
