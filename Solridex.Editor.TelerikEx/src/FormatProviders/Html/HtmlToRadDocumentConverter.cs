using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// Web import, the counterpart of RadDocumentToHtmlConverter: builds a document of one section
    /// from the visited HTML. Each block element (p, div, h1-h6, pre, address, li, ...) starts a
    /// paragraph, which is opened when its first content arrives; text gives spans in the character
    /// style computed from the CSS; br gives a line break; ul/ol give one document list whose levels
    /// follow the nesting; table, tr and td/th give a table.
    /// </summary>
    public class HtmlToRadDocumentConverter : HtmlVisitorBase
    {
        private static readonly Regex CollapsibleWhitespace = new Regex(@"[ \t\r\n\f]+");

        private readonly RadDocument _document = new RadDocument();
        private readonly Section _section = new Section();
        /// <summary>The section, then each open table cell: new paragraphs go into the top one.</summary>
        private readonly Stack<BlockContainerBase> _containers = new Stack<BlockContainerBase>();
        private readonly Stack<Table> _tables = new Stack<Table>();
        /// <summary>Per open block: the paragraph count at its start and the paragraph style name it gives.</summary>
        private readonly Stack<(int ParagraphCount, string StyleName)> _blocks = new Stack<(int, string)>();
        private Paragraph _paragraph;
        private bool _paragraphPreformatted;
        private int _paragraphCount;
        /// <summary>The list of the outermost open ul/ol; nested ones add levels to it.</summary>
        private DocumentList _list;
        private int _listDepth;
        /// <summary>Set by li: the next paragraph opened is the item's list paragraph.</summary>
        private bool _listItemPending;

        public HtmlToRadDocumentConverter()
        {
            _document.Sections.Add(_section);
            _containers.Push(_section);
        }

        /// <summary>
        /// The document built so far; it always ends with a paragraph, as the editor needs one for
        /// the caret after a table.
        /// </summary>
        public RadDocument GetDocument()
        {
            Flush();
            if (_section.Blocks.Count == 0 || _section.Blocks.Last is Table)
            {
                _section.Blocks.Add(new Paragraph());
            }

            return _document;
        }

        public override void Flush()
        {
            CloseParagraph();
        }

        protected override VisitorAction VisitBodyElementStart(VisitableHtmlNode visitableNode)
        {
            return BeginBlock(visitableNode);
        }

        protected override VisitorAction VisitBodyElementEnd(VisitableHtmlNode visitableNode)
        {
            return EndBlock(visitableNode);
        }

        protected override VisitorAction VisitBlockElementStart(VisitableHtmlNode visitableNode)
        {
            return BeginBlock(visitableNode);
        }

        protected override VisitorAction VisitBlockElementEnd(VisitableHtmlNode visitableNode)
        {
            return EndBlock(visitableNode);
        }

        protected override VisitorAction VisitInlineElementStart(VisitableHtmlNode visitableNode)
        {
            // th has no case of its own in the node dispatch, so it arrives here.
            if (IsTag(visitableNode, "th"))
            {
                return VisitTableCellElementStart(visitableNode);
            }

            PushCharacterStyle(visitableNode);
            return VisitorAction.Continue;
        }

        protected override VisitorAction VisitInlineElementEnd(VisitableHtmlNode visitableNode)
        {
            if (IsTag(visitableNode, "th"))
            {
                return VisitTableCellElementEnd(visitableNode);
            }

            PopCharacterStyle();
            return VisitorAction.Continue;
        }

        protected override VisitorAction VisitTextNodeStart(VisitableHtmlNode visitableNode)
        {
            string text = HtmlEntity.DeEntitize(visitableNode.Node.InnerText) ?? string.Empty;

            if (visitableNode.Node.Ancestors("pre").Any())
            {
                // Preformatted text keeps its spaces, and each line ends in a line break.
                _paragraphPreformatted = true;
                string[] lines = text.Replace("\r\n", "\n").Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0)
                    {
                        EnsureParagraph().Inlines.Add(new Break(BreakType.LineBreak));
                    }
                    if (lines[i].Length > 0)
                    {
                        AddSpan(lines[i]);
                    }
                }

                return VisitorAction.Continue;
            }

            // Runs of white space show as one space, and none at the start of a line, so the
            // layout white space between block elements gives nothing.
            text = CollapsibleWhitespace.Replace(text, " ");
            if (IsAtLineStartOrAfterSpace())
            {
                text = text.TrimStart(' ');
            }

            if (text.Length > 0)
            {
                AddSpan(text);
            }

            return VisitorAction.Continue;
        }

        protected override VisitorAction VisitBRElementStart(VisitableHtmlNode visitableNode)
        {
            EnsureParagraph().Inlines.Add(new Break(BreakType.LineBreak));
            return VisitorAction.Continue;
        }

        /// <summary>The page-break span becomes a page break; its label is not imported.</summary>
        protected override VisitorAction VisitPageBreakStart(VisitableHtmlNode visitableNode)
        {
            EnsureParagraph().Inlines.Add(new Break(BreakType.PageBreak));
            return VisitorAction.Skip;
        }

        protected override VisitorAction VisitListElementStart(VisitableHtmlNode visitableNode)
        {
            CloseParagraph();

            int level = _listDepth;
            if (_list == null)
            {
                _list = new DocumentList(IsTag(visitableNode, "ol") ? DefaultListStyles.CreateDefaultNumberedListStyle() : DefaultListStyles.CreateDefaultBulletedListStyle(), _document);
            }

            // Each nesting level takes its numbering from the CSS of its own ul/ol.
            if (level < _list.Style.Levels.Count)
            {
                _list.Style.Levels[level] = CssToRadConversion.GetListLevelStyle(visitableNode.Node, CssStyleManager, level);
            }

            _listDepth++;
            return BeginBlock(visitableNode);
        }

        protected override VisitorAction VisitListElementEnd(VisitableHtmlNode visitableNode)
        {
            VisitorAction action = EndBlock(visitableNode);
            _listDepth--;
            if (_listDepth == 0)
            {
                _list = null;
            }

            return action;
        }

        protected override VisitorAction VisitLIElementStart(VisitableHtmlNode visitableNode)
        {
            VisitorAction action = BeginBlock(visitableNode);
            _listItemPending = _list != null;
            return action;
        }

        protected override VisitorAction VisitLIElementEnd(VisitableHtmlNode visitableNode)
        {
            VisitorAction action = EndBlock(visitableNode);
            _listItemPending = false;
            return action;
        }

        protected override VisitorAction VisitTableElementStart(VisitableHtmlNode visitableNode)
        {
            CloseParagraph();

            var parentStyle = new StyleDefinition(StyleType.Table);
            parentStyle.TableProperties.Borders = new TableBorders();
            StyleDefinition tableStyle = CssToRadConversion.GetTableProperties(visitableNode.Node, CssStyleManager, parentStyle);

            var table = new Table();
            table.CopyPropertiesFromStyle(tableStyle);
            _containers.Peek().Blocks.Add(table);
            _tables.Push(table);

            return VisitorAction.Continue;
        }

        protected override VisitorAction VisitTableElementEnd(VisitableHtmlNode visitableNode)
        {
            CloseParagraph();
            Table table = _tables.Pop();
            // A table without rows cannot be shown.
            if (table.Rows.Count == 0)
            {
                table.Parent.Children.Remove(table);
            }

            return VisitorAction.Continue;
        }

        protected override VisitorAction VisitTableRowElementStart(VisitableHtmlNode visitableNode)
        {
            if (_tables.Count == 0)
            {
                return BeginBlock(visitableNode);
            }

            CloseParagraph();
            _tables.Peek().Rows.Add(CssToRadConversion.GetTableRow(visitableNode.Node, CssStyleManager, new StyleDefinition(StyleType.Table)));
            return VisitorAction.Continue;
        }

        protected override VisitorAction VisitTableRowElementEnd(VisitableHtmlNode visitableNode)
        {
            if (_tables.Count == 0)
            {
                return EndBlock(visitableNode);
            }

            CloseParagraph();
            return VisitorAction.Continue;
        }

        protected override VisitorAction VisitTableCellElementStart(VisitableHtmlNode visitableNode)
        {
            if (_tables.Count == 0)
            {
                return BeginBlock(visitableNode);
            }

            CloseParagraph();
            Table table = _tables.Peek();
            // A cell outside any tr opens a row of its own.
            if (table.Rows.Count == 0)
            {
                table.Rows.Add(new TableRow());
            }

            var parentStyle = new StyleDefinition(StyleType.Table);
            parentStyle.TableCellProperties.Borders = new TableCellBorders();
            TableCell cell = CssToRadConversion.GetTableCell(visitableNode.Node, CssStyleManager, parentStyle);
            table.Rows.Last.Cells.Add(cell);
            _containers.Push(cell);

            return BeginBlock(visitableNode);
        }

        protected override VisitorAction VisitTableCellElementEnd(VisitableHtmlNode visitableNode)
        {
            if (_tables.Count == 0 || !(_containers.Peek() is TableCell))
            {
                return EndBlock(visitableNode);
            }

            VisitorAction action = EndBlock(visitableNode);
            // A cell always holds a paragraph, and ends with one after a nested table.
            TableCell cell = (TableCell)_containers.Pop();
            if (cell.Blocks.Count == 0 || cell.Blocks.Last is Table)
            {
                cell.Blocks.Add(new Paragraph());
            }

            return action;
        }

        private VisitorAction BeginBlock(VisitableHtmlNode visitableNode)
        {
            CloseParagraph();
            PushParagraphStyle(visitableNode, _document);
            PushCharacterStyle(visitableNode);
            _blocks.Push((_paragraphCount, GetParagraphStyleName(visitableNode.Node.Name)));
            return VisitorAction.Continue;
        }

        private VisitorAction EndBlock(VisitableHtmlNode visitableNode)
        {
            // An explicit paragraph element gives a paragraph even when it holds nothing.
            if (_blocks.Peek().ParagraphCount == _paragraphCount && IsParagraphElement(visitableNode))
            {
                EnsureParagraph();
            }

            CloseParagraph();
            _blocks.Pop();
            PopCharacterStyle();
            PopParagraphStyle();
            return VisitorAction.Continue;
        }

        /// <summary>
        /// The paragraph being filled, opened in the current paragraph style when there is none:
        /// a heading, pre or address element gives its style name, and after li it joins the list.
        /// </summary>
        private Paragraph EnsureParagraph()
        {
            if (_paragraph != null)
            {
                return _paragraph;
            }

            var style = new StyleDefinition(StyleType.Paragraph);
            style.ParagraphProperties.CopyPropertiesFrom(CurrentParagraphStyle.ParagraphProperties);
            style.SpanProperties.CopyPropertiesFrom(CurrentParagraphStyle.SpanProperties);

            _paragraph = new Paragraph();
            _paragraph.CopyPropertiesFromStyle(style);

            string styleName = _blocks.Select(b => b.StyleName).FirstOrDefault(n => n != null);
            if (styleName != null)
            {
                _paragraph.StyleName = styleName;
            }

            if (_listItemPending && _list != null)
            {
                _list.AddParagraph(_paragraph);
                _paragraph.ListLevel = Math.Min(_listDepth - 1, _list.Style.Levels.Count - 1);
                _listItemPending = false;
            }

            _containers.Peek().Blocks.Add(_paragraph);
            _paragraphCount++;
            return _paragraph;
        }

        /// <summary>
        /// Ends the paragraph being filled. A line break or spaces at its end show nothing and are
        /// dropped, and a lone non-breaking space (how an empty paragraph is exported) leaves it
        /// empty.
        /// </summary>
        private void CloseParagraph()
        {
            if (_paragraph == null)
            {
                return;
            }

            InlineCollection inlines = _paragraph.Inlines;
            if (inlines.Last is Break lastBreak && lastBreak.BreakType == BreakType.LineBreak)
            {
                inlines.Remove(lastBreak);
            }

            if (!_paragraphPreformatted && inlines.Last is Span lastSpan)
            {
                lastSpan.Text = lastSpan.Text.TrimEnd(' ');
                if (lastSpan.Text.Length == 0)
                {
                    inlines.Remove(lastSpan);
                }
            }

            if (inlines.Count == 1 && inlines.First is Span onlySpan && onlySpan.Text == "\u00A0")
            {
                inlines.Remove(onlySpan);
            }

            _paragraph = null;
            _paragraphPreformatted = false;
        }

        private void AddSpan(string text)
        {
            // Only the span properties go on the span; the paragraph keeps its own.
            var style = new StyleDefinition(StyleType.Character);
            style.SpanProperties.CopyPropertiesFrom(CurrentCharacterStyle.SpanProperties);
            EnsureParagraph().Inlines.Add(new Span(style) { Text = text });
        }

        private bool IsAtLineStartOrAfterSpace()
        {
            Inline last = _paragraph?.Inlines.Last;
            return last == null || last is Break || (last is Span span && span.Text.EndsWith(" "));
        }

        private static bool IsParagraphElement(VisitableHtmlNode visitableNode)
        {
            return visitableNode.IsExplicitParagraph || GetParagraphStyleName(visitableNode.Node.Name) != null;
        }

        private static bool IsTag(VisitableHtmlNode visitableNode, string tagName)
        {
            return string.Equals(visitableNode.Node.Name, tagName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The paragraph style names the export writes as these elements.</summary>
        private static string GetParagraphStyleName(string tagName)
        {
            switch (tagName.ToLowerInvariant())
            {
                case "h1": return "Heading 1";
                case "h2": return "Heading 2";
                case "h3": return "Heading 3";
                case "h4": return "Heading 4";
                case "h5": return "Heading 5";
                case "h6": return "Heading 6";
                case "pre": return "Preformatted";
                case "address": return "Address";
                default: return null;
            }
        }
    }
}
