// Stand-in for Telerik's selection and text search (Telerik.Windows.Documents.Selection,
// Telerik.Windows.Documents.TextSearch) and for the plain editing the document needs (insert text,
// delete a range, insert a fragment). Selections are ranges of DocumentPositions over the content;
// the search runs a regular expression over the paragraphs' text.
using System.Text;
using System.Text.RegularExpressions;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.Selection
{
    public enum SelectionRangeType
    {
        Text,
        Cell,
        Row,
        Table
    }

    public class SelectionRange
    {
        public SelectionRange() { }

        public SelectionRange(DocumentPosition start, DocumentPosition end)
        {
            StartPosition = start;
            EndPosition = end;
        }

        public DocumentPosition StartPosition { get; set; }
        public DocumentPosition EndPosition { get; set; }
        /// <summary>Cell when the range was added as a whole table cell.</summary>
        public SelectionRangeType RangeType { get; internal set; }
        public bool IsEmpty => StartPosition == EndPosition;
        public bool IsReversed { get; internal set; }
    }

    public class SelectionRangeCollection : IEnumerable<SelectionRange>
    {
        internal readonly List<SelectionRange> Items = new();

        public int Count => Items.Count;
        public SelectionRange First => Items.FirstOrDefault();
        public SelectionRange Last => Items.LastOrDefault();
        public SelectionRange this[int index] => Items[index];
        public IEnumerator<SelectionRange> GetEnumerator() => Items.ToList().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DocumentSelection
    {
        private readonly RadDocument _document;
        private DocumentPosition _pendingStart;
        private int _updateCount;

        public DocumentSelection(RadDocument document) => _document = document;

        public SelectionRangeCollection Ranges { get; } = new();

        public bool IsEmpty => Ranges.Items.All(r => r.IsEmpty);

        public event EventHandler SelectionChanging;
        public event EventHandler SelectionChanged;

        private void Changed()
        {
            if (_updateCount == 0) SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void BeginUpdate() => _updateCount++;

        public void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0) Changed();
        }

        public void Clear()
        {
            SelectionChanging?.Invoke(this, EventArgs.Empty);
            Ranges.Items.Clear();
            _pendingStart = null;
            Changed();
        }

        public void SetSelectionStart(DocumentPosition position)
        {
            SelectionChanging?.Invoke(this, EventArgs.Empty);
            Ranges.Items.Clear();
            AddSelectionStart(position);
        }

        public void AddSelectionStart(DocumentPosition position)
        {
            _pendingStart = new DocumentPosition(position);
            Ranges.Items.Add(new SelectionRange(_pendingStart, new DocumentPosition(position)));
            Changed();
        }

        /// <summary>Closes the range opened last; a reversed pair is stored start-first.</summary>
        public void AddSelectionEnd(DocumentPosition position)
        {
            if (_pendingStart == null)
            {
                AddSelectionStart(_document.CaretPosition);
            }
            var range = Ranges.Items[^1];
            var end = new DocumentPosition(position);
            if (end < _pendingStart)
            {
                range.StartPosition = end;
                range.EndPosition = new DocumentPosition(_pendingStart);
                range.IsReversed = true;
            }
            else
            {
                range.StartPosition = new DocumentPosition(_pendingStart);
                range.EndPosition = end;
                range.IsReversed = false;
            }
            Changed();
        }

        public void SelectAll()
        {
            var start = new DocumentPosition(_document);
            start.MoveToFirstPositionInDocument();
            var end = new DocumentPosition(_document);
            end.MoveToLastPositionInDocument();
            SetSelectionStart(start);
            AddSelectionEnd(end);
        }

        /// <summary>Selects a whole annotation range, markers included.</summary>
        public void SelectAnnotationRange(AnnotationRangeStart start)
        {
            var s = new DocumentPosition(_document);
            s.MoveToStartOfDocumentElement(start);
            var e = new DocumentPosition(_document);
            e.MoveToStartOfDocumentElement(start.End);
            e.MoveToNext();
            SetSelectionStart(s);
            AddSelectionEnd(e);
        }

        public void AddTableCellToSelection(TableCell cell)
        {
            var s = new DocumentPosition(_document);
            s.MoveToStartOfDocumentElement(cell);
            var e = new DocumentPosition(_document);
            e.MoveToEndOfDocumentElement(cell);
            AddSelectionStart(s);
            AddSelectionEnd(e);
            if (Ranges.Last != null) Ranges.Last.RangeType = SelectionRangeType.Cell;
        }

        public string GetSelectedText()
        {
            var sb = new StringBuilder();
            foreach (var r in Ranges) sb.Append(DocumentEditorCore.GetText(r.StartPosition, r.EndPosition));
            return sb.ToString();
        }

        public string GetSelectedText(bool includeParagraphEnds) => GetSelectedText();

        public override string ToString() => GetSelectedText();

        public IEnumerable<Paragraph> GetSelectedParagraphs()
        {
            var result = new List<Paragraph>();
            foreach (var r in Ranges)
            {
                var layout = _document.Layout;
                int a = layout.ParagraphIndex[r.StartPosition.GetCurrentParagraph()];
                int b = layout.ParagraphIndex[r.EndPosition.GetCurrentParagraph()];
                for (int i = a; i <= b; i++) result.Add(layout.Paragraphs[i].AssociatedParagraph);
            }
            return result.Distinct();
        }

        public IEnumerable<LayoutBox> GetSelectedBoxes()
        {
            foreach (var r in Ranges)
            {
                var pos = new DocumentPosition(r.StartPosition);
                var last = (InlineLayoutBox)null;
                while (pos < r.EndPosition)
                {
                    var box = pos.GetCurrentInlineBox();
                    if (box != last) yield return box;
                    last = box;
                    if (!pos.MoveToNext()) break;
                }
            }
        }

        public IEnumerable<T> GetSelectedBoxes<T>() where T : LayoutBox => GetSelectedBoxes().OfType<T>();

        public bool ContainsAnnotationMarkersOfType<T>() where T : AnnotationMarkerBase =>
            GetSelectedBoxes().OfType<InlineLayoutBox>().Any(b => b.AssociatedInline is T);

        public DocumentFragment CopySelectedDocumentElements() => new DocumentFragment(this);

        public DocumentFragment CopySelectedDocumentElements(bool includeTablesWhenSelected) => new DocumentFragment(this, includeTablesWhenSelected);

        public RadDocument CreateDocumentFromSelection(bool includeStructureAnnotations = true) => CopySelectedContent();

        /// <summary>A new document holding copies of the selected paragraphs, cut to the selection.</summary>
        internal RadDocument CopySelectedContent()
        {
            var doc = new RadDocument();
            foreach (var s in _document.StyleRepository) doc.StyleRepository.Add(s);
            var section = new Section();
            doc.Sections.Add(section);
            foreach (var r in Ranges.Where(r => !r.IsEmpty))
            {
                foreach (var p in DocumentEditorCore.CopyRange(r.StartPosition, r.EndPosition)) section.Blocks.Add(p);
            }
            if (section.Blocks.Count == 0) section.Blocks.Add(new Paragraph());
            return doc;
        }

        internal bool IsLastParagraphSelectedWhole()
        {
            var last = Ranges.Last;
            return last != null && last.EndPosition.IsPositionAtParagraphEnd && !last.IsEmpty;
        }

        internal IEnumerable<Span> SelectedOrCaretSpans()
        {
            var spans = GetSelectedBoxes().OfType<SpanLayoutBox>().Select(b => b.AssociatedSpan).Where(s => s != null).ToList();
            if (spans.Count == 0 && _document.CaretPosition.GetCurrentSpan() is Span s) spans.Add(s);
            return spans;
        }

        internal Paragraph CaretParagraph => (Ranges.First?.StartPosition ?? _document.CaretPosition).GetCurrentParagraph();

        public bool IsBold => SelectedOrCaretSpans().Any() && SelectedOrCaretSpans().All(s => s.FontWeight == System.Windows.FontWeights.Bold);
        public bool IsItalic => SelectedOrCaretSpans().Any() && SelectedOrCaretSpans().All(s => s.FontStyle == System.Windows.FontStyles.Italic);
        public bool IsUnderline => SelectedOrCaretSpans().Any() && SelectedOrCaretSpans().All(s => s.Underline);
        public bool IsStrike => SelectedOrCaretSpans().Any() && SelectedOrCaretSpans().All(s => s.Strikethrough);
        public bool IsSubscript => SelectedOrCaretSpans().Any() && SelectedOrCaretSpans().All(s => s.BaselineAlignment == Model.BaselineAlignment.Subscript);
        public bool IsSuperscript => SelectedOrCaretSpans().Any() && SelectedOrCaretSpans().All(s => s.BaselineAlignment == Model.BaselineAlignment.Superscript);
        public double FontSize => SelectedOrCaretSpans().FirstOrDefault()?.FontSize ?? 0;
        public System.Windows.Media.FontFamily FontFamily => SelectedOrCaretSpans().FirstOrDefault()?.FontFamily;
        public bool IsAlignLeft => CaretParagraph?.TextAlignment == RadTextAlignment.Left;
        public bool IsAlignCenter => CaretParagraph?.TextAlignment == RadTextAlignment.Center;
        public bool IsAlignRight => CaretParagraph?.TextAlignment == RadTextAlignment.Right;
        public bool IsAlignJustify => CaretParagraph?.TextAlignment == RadTextAlignment.Justify;
        public bool IsBulletedList => CaretParagraph is Paragraph p && p.IsInList && _document.ListManager.GetDocumentListById(p.ListId)?.Style.Levels[p.ListLevel].NumberingFormat == Lists.ListNumberingFormat.Bullet;
        public bool IsNumberedList => CaretParagraph is Paragraph p && p.IsInList && !IsBulletedList;
    }
}

namespace Telerik.Windows.Documents.TextSearch
{
    public class TextRange
    {
        public TextRange(DocumentPosition start, DocumentPosition end)
        {
            StartPosition = start;
            EndPosition = end;
        }

        public DocumentPosition StartPosition { get; }
        public DocumentPosition EndPosition { get; }

        public string Text => DocumentEditorCore.GetText(StartPosition, EndPosition);

        /// <summary>The position lies between the two ends, both included.</summary>
        public bool ContainsPos(DocumentPosition position) => position >= StartPosition && position <= EndPosition;
    }

    /// <summary>Finds regular-expression matches in the text of each paragraph, in document order.</summary>
    public class DocumentTextSearch
    {
        private readonly RadDocument _document;

        public DocumentTextSearch(RadDocument document) => _document = document;

        public IEnumerable<TextRange> FindAll(string pattern) => FindAll(pattern, null, null);

        public IEnumerable<TextRange> FindAll(string pattern, DocumentPosition start, DocumentPosition end)
        {
            var regex = new Regex(pattern);
            var layout = _document.Layout;
            var result = new List<TextRange>();
            foreach (var pBox in layout.Paragraphs.ToList())
            {
                var p = pBox.AssociatedParagraph;
                var text = DocumentEditorCore.ParagraphStopText(layout, p);
                foreach (Match m in regex.Matches(text))
                {
                    if (m.Length == 0) continue;
                    var s = new DocumentPosition(_document);
                    s.Set(p, m.Index);
                    var e = new DocumentPosition(_document);
                    e.Set(p, m.Index + m.Length);
                    if (start != null && s < start) continue;
                    if (end != null && e > end) continue;
                    result.Add(new TextRange(s, e));
                }
            }
            return result;
        }

        public TextRange Find(string pattern) => FindAll(pattern).FirstOrDefault();

        public TextRange Find(string pattern, DocumentPosition start) => FindAll(pattern, start, null).FirstOrDefault();

        public TextRange Find(string pattern, DocumentPosition start, DocumentPosition end) => FindAll(pattern, start, end).FirstOrDefault();
    }
}

namespace Telerik.Windows.Documents
{
    using Telerik.Windows.Documents.Selection;

    /// <summary>The plain editing operations the editor and selection need, on the content itself.</summary>
    internal sealed class DocumentEditorCore
    {
        private readonly RadDocument _document;

        internal DocumentEditorCore(RadDocument document) => _document = document;

        /// <summary>One character per caret stop: span text, '\v' for a break, '\uFFFC' for a marker, '\n' for the paragraph end.</summary>
        internal static string ParagraphStopText(DocumentLayout layout, Paragraph p)
        {
            var sb = new StringBuilder();
            foreach (var b in layout.Lines[p])
            {
                if (b is FormattingSymbolLayoutBox f) sb.Append(f.IsParagraphEnd ? '\n' : '\v');
                else if (b is SpanLayoutBox s) sb.Append(s.Text);
                else sb.Append('\uFFFC');
            }
            return sb.ToString();
        }

        internal static string GetText(DocumentPosition start, DocumentPosition end)
        {
            if (start == null || end == null || start >= end) return string.Empty;
            var layout = start.Document.Layout;
            var (sp, so) = start.Resolve();
            var (ep, eo) = end.Resolve();
            int a = layout.ParagraphIndex[sp], b = layout.ParagraphIndex[ep];
            var sb = new StringBuilder();
            for (int i = a; i <= b; i++)
            {
                var p = layout.Paragraphs[i].AssociatedParagraph;
                var text = ParagraphStopText(layout, p);
                int from = i == a ? so : 0;
                int to = i == b ? eo : text.Length;
                foreach (var c in text.Substring(from, to - from))
                {
                    if (c == '\n') sb.Append(Environment.NewLine);
                    else if (c == '\v') sb.Append('\n');
                    else if (c != '\uFFFC') sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>Copies of the paragraphs between two positions, cut to them.</summary>
        internal static List<Paragraph> CopyRange(DocumentPosition start, DocumentPosition end)
        {
            var result = new List<Paragraph>();
            var layout = start.Document.Layout;
            var (sp, so) = start.Resolve();
            var (ep, eo) = end.Resolve();
            int a = layout.ParagraphIndex[sp], b = layout.ParagraphIndex[ep];
            for (int i = a; i <= b; i++)
            {
                var p = layout.Paragraphs[i].AssociatedParagraph;
                int from = i == a ? so : 0;
                int to = i == b ? eo : int.MaxValue;
                var copy = (Paragraph)p.CreateShallowCopy();
                foreach (var box in layout.Lines[p])
                {
                    if (box is FormattingSymbolLayoutBox { IsParagraphEnd: true }) continue;
                    int bs = box.FirstOffset, be = box.FirstOffset + box.PositionCount;
                    if (be <= from || bs >= to) continue;
                    var inline = box.AssociatedInline;
                    if (inline is Span s)
                    {
                        var part = (Span)s.CreateShallowCopy();
                        int cs = Math.Max(from, bs) - bs, ce = Math.Min(to, be) - bs;
                        part.Text = s.Text.Substring(cs, ce - cs);
                        copy.Inlines.Add(part);
                    }
                    else if (inline != null)
                    {
                        copy.Inlines.Add((Inline)inline.CreateDeepCopy());
                    }
                }
                result.Add(copy);
            }
            return result;
        }

        /// <summary>Splits the span under the position so that the position falls between inlines; returns the inline index there.</summary>
        private static int SplitAt(Paragraph p, int offset, DocumentLayout layout)
        {
            int index = 0;
            foreach (var box in layout.Lines[p])
            {
                if (box is FormattingSymbolLayoutBox { IsParagraphEnd: true }) break;
                if (offset <= box.FirstOffset) return p.Inlines.IndexOf(box.AssociatedInline);
                if (offset < box.FirstOffset + box.PositionCount && box.AssociatedInline is Span s)
                {
                    int cut = offset - box.FirstOffset;
                    var tail = (Span)s.CreateShallowCopy();
                    tail.Text = s.Text.Substring(cut);
                    s.Text = s.Text.Substring(0, cut);
                    p.Inlines.AddAfter(s, tail);
                    return p.Inlines.IndexOf(tail);
                }
                index = p.Inlines.IndexOf(box.AssociatedInline) + 1;
            }
            return p.Inlines.Count;
        }

        internal void InsertText(string text, DocumentPosition position)
        {
            if (string.IsNullOrEmpty(text)) return;
            DeleteSelection();
            var lines = text.Replace("\r\n", "\n").Split('\n');
            var (p, o) = position.Resolve();
            var layout = _document.Layout;
            var around = layout.Locate(p, o).box.AssociatedInline as Span ?? p.Inlines.OfType<Span>().LastOrDefault();
            int at = SplitAt(p, o, _document.Layout);
            Span MakeSpan(string t)
            {
                var s = around != null ? (Span)around.CreateShallowCopy() : new Span();
                s.Text = t;
                return s;
            }
            var first = MakeSpan(lines[0]);
            p.Inlines.Insert(at, first);
            Inline last = first;
            var paragraph = p;
            for (int i = 1; i < lines.Length; i++)
            {
                paragraph = SplitParagraph(paragraph, paragraph.Inlines.IndexOf(last) + 1);
                var s = MakeSpan(lines[i]);
                paragraph.Inlines.Insert(0, s);
                last = s;
            }
            position.MoveToEndOfDocumentElement(last);
        }

        /// <summary>Moves the inlines from index on into a new paragraph after this one.</summary>
        internal static Paragraph SplitParagraph(Paragraph p, int index)
        {
            var next = (Paragraph)p.CreateShallowCopy();
            foreach (var inline in p.Inlines.Skip(index).ToList()) next.Inlines.Add(inline);
            p.Parent.Children.AddAfter(p, next);
            return next;
        }

        /// <summary>Ends the paragraph at the position; the caret goes to the start of the new one.</summary>
        internal void InsertParagraph(DocumentPosition position)
        {
            DeleteSelection();
            var (p, o) = position.Resolve();
            var next = SplitParagraph(p, SplitAt(p, o, _document.Layout));
            position.MoveToStartOfDocumentElement(next);
        }

        internal void InsertInline(Inline inline, DocumentPosition position)
        {
            var (p, o) = position.Resolve();
            int at = SplitAt(p, o, _document.Layout);
            p.Inlines.Insert(at, inline);
        }

        /// <summary>Removes the content between two positions; paragraphs the range crosses are joined.</summary>
        internal void DeleteRange(DocumentPosition start, DocumentPosition end)
        {
            if (start >= end) return;
            var (sp, so) = start.Resolve();
            var (ep, eo) = end.Resolve();
            int endIndex = SplitAt(ep, eo, _document.Layout);
            var endTail = ep.Inlines.Skip(endIndex).ToList();
            int startIndex = SplitAt(sp, so, _document.Layout);
            var layout = _document.Layout;
            int a = layout.ParagraphIndex[sp], b = layout.ParagraphIndex[ep];
            if (a == b)
            {
                foreach (var inline in sp.Inlines.Skip(startIndex).Where(i => !endTail.Contains(i)).ToList()) sp.Inlines.Remove(inline);
            }
            else
            {
                foreach (var inline in sp.Inlines.Skip(startIndex).ToList()) sp.Inlines.Remove(inline);
                for (int i = a + 1; i < b; i++) layout.Paragraphs[i].AssociatedParagraph.Parent?.Children.Remove(layout.Paragraphs[i].AssociatedParagraph);
                foreach (var inline in endTail) sp.Inlines.Add(inline);
                ep.Parent?.Children.Remove(ep);
            }
            var caret = _document.CaretPosition;
            caret.Set(sp, so);
        }

        internal void DeleteSelection()
        {
            var sel = _document.Selection;
            if (sel.IsEmpty) return;
            foreach (var r in sel.Ranges.Reverse()) DeleteRange(r.StartPosition, r.EndPosition);
            sel.Clear();
        }

        internal void Delete(bool backspace)
        {
            if (!_document.Selection.IsEmpty)
            {
                DeleteSelection();
                return;
            }
            var caret = _document.CaretPosition;
            var other = new DocumentPosition(caret);
            if (backspace)
            {
                if (!other.MoveToPrevious()) return;
                DeleteRange(other, caret);
            }
            else
            {
                if (!other.MoveToNext()) return;
                DeleteRange(new DocumentPosition(caret), other);
            }
        }

        /// <summary>Puts copies of the fragment's paragraphs at the position; the first and last join the paragraph there.</summary>
        internal void InsertFragment(DocumentFragment fragment, DocumentPosition position)
        {
            DeleteSelection();
            var blocks = fragment.Content.Sections.SelectMany(s => s.Blocks).Select(b => (Block)b.CreateDeepCopy()).ToList();
            if (blocks.Count == 0) return;
            var (p, o) = position.Resolve();
            int at = SplitAt(p, o, _document.Layout);
            var tail = SplitParagraph(p, at);
            Inline lastInline = null;
            Block anchor = p;
            for (int i = 0; i < blocks.Count; i++)
            {
                if (i == 0 && blocks[i] is Paragraph first)
                {
                    foreach (var inline in first.Inlines.ToList()) { p.Inlines.Add(inline); lastInline = inline; }
                    continue;
                }
                p.Parent.Children.AddAfter(anchor, blocks[i]);
                anchor = blocks[i];
            }
            if (!fragment.IsLastParagraphClosed && anchor is Paragraph lastP && anchor != p)
            {
                foreach (var inline in lastP.Inlines.Reverse().ToList()) tail.Inlines.Insert(0, inline);
                lastP.Parent.Children.Remove(lastP);
            }
            if (lastInline != null && anchor == p) position.MoveToEndOfDocumentElement(lastInline);
            else position.MoveToStartOfDocumentElement(tail);
        }
    }
}
