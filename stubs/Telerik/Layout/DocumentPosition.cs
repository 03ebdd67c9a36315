// Stand-in for Telerik's DocumentPosition (Telerik.Windows.Documents): a caret position that moves
// over the document's content. A position is a paragraph and a caret offset in it: each character
// of a span, each other inline and the closing paragraph symbol is one stop. Moves walk paragraphs
// in document order (including those inside table cells).
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents
{
    public class DocumentPosition : IDisposable, IComparable<DocumentPosition>
    {
        private Paragraph _paragraph;
        private int _offset;

        public DocumentPosition(RadDocument document)
        {
            Document = document;
        }

        /// <summary>
        /// The trackDocumentChanges flag is ignored in this stub. Telerik keeps a tracking position
        /// updated as the document is edited. Here the paragraph and offset are only re-checked
        /// when Resolve runs: a removed paragraph sends the position to the document start, and an
        /// offset past the end is clamped to the closing symbol.
        /// </summary>
        public DocumentPosition(RadDocument document, bool trackDocumentChanges) : this(document) { }

        public DocumentPosition(DocumentLayoutBox documentBox, bool trackDocumentChanges) : this(documentBox.AssociatedDocument) { }

        public DocumentPosition(DocumentPosition other) : this(other.Document)
        {
            _paragraph = other.Resolve().paragraph;
            _offset = other.Resolve().offset;
        }

        public DocumentPosition(DocumentPosition other, bool trackDocumentChanges) : this(other) { }

        public RadDocument Document { get; }

        public event EventHandler PositionChanging;
        public event EventHandler PositionChanged;
        public event EventHandler LocationChanged;

        private DocumentLayout Layout => Document.Layout;

        /// <summary>The current paragraph and offset, moved to the document start if the paragraph left the document.</summary>
        internal (Paragraph paragraph, int offset) Resolve()
        {
            var layout = Layout;
            if (_paragraph == null || !layout.ParagraphIndex.ContainsKey(_paragraph))
            {
                _paragraph = layout.Paragraphs.Count > 0 ? layout.Paragraphs[0].AssociatedParagraph : null;
                _offset = 0;
            }
            if (_paragraph != null)
            {
                _offset = Math.Clamp(_offset, 0, layout.PositionCount(_paragraph) - 1);
            }
            return (_paragraph, _offset);
        }

        private int ParagraphOrdinal => _paragraph == null ? -1 : Layout.ParagraphIndex[_paragraph];

        internal void Set(Paragraph paragraph, int offset)
        {
            PositionChanging?.Invoke(this, EventArgs.Empty);
            _paragraph = paragraph;
            _offset = offset;
            Resolve();
            PositionChanged?.Invoke(this, EventArgs.Empty);
            LocationChanged?.Invoke(this, EventArgs.Empty);
        }

        private Paragraph ParagraphAt(int ordinal) =>
            ordinal >= 0 && ordinal < Layout.Paragraphs.Count ? Layout.Paragraphs[ordinal].AssociatedParagraph : null;

        #region Reading

        public InlineLayoutBox GetCurrentInlineBox()
        {
            var (p, o) = Resolve();
            return p == null ? null : Layout.Locate(p, o).box;
        }

        public SpanLayoutBox GetCurrentSpanBox() => GetCurrentInlineBox() as SpanLayoutBox;

        public int GetIndexInCurrentSpanBox()
        {
            var (p, o) = Resolve();
            return p == null ? 0 : Layout.Locate(p, o).index;
        }

        public Inline GetCurrentInline() => GetCurrentInlineBox()?.AssociatedInline;

        public Span GetCurrentSpan() => GetCurrentInline() as Span;

        public ParagraphLayoutBox GetCurrentParagraphBox()
        {
            var (p, _) = Resolve();
            return p == null ? null : Layout.Paragraphs[Layout.ParagraphIndex[p]];
        }

        public Paragraph GetCurrentParagraph() => Resolve().paragraph;

        /// <summary>
        /// This stub always gives null, even when the position is inside a table cell. Telerik
        /// gives the layout box of the enclosing table.
        /// </summary>
        public LayoutBox GetCurrentTableBox() => null;

        public Inline GetPreviousInline()
        {
            var pos = new DocumentPosition(this);
            return pos.MoveToPreviousInline() ? pos.GetCurrentInline() : null;
        }

        public Inline GetNextInline()
        {
            var pos = new DocumentPosition(this);
            return pos.MoveToNextInline() ? pos.GetCurrentInline() : null;
        }

        /// <summary>The text from this position to the other, whichever comes first.</summary>
        public string GetTextBetweenPositions(DocumentPosition other) => this <= other ? DocumentEditorCore.GetText(this, other) : DocumentEditorCore.GetText(other, this);

        public string GetTextBetweenPositions(DocumentPosition other, bool includeParagraphEnds) => GetTextBetweenPositions(other);

        /// <summary>The box of the next span after this position, or null when none follows.</summary>
        public SpanLayoutBox GetNextSpan()
        {
            var pos = new DocumentPosition(this);
            while (pos.MoveToNextInline())
            {
                if (pos.GetCurrentInline() is Span s)
                    return s.FirstLayoutBox as SpanLayoutBox;
            }
            return null;
        }

        public InlineLayoutBox GetNextInlineBox()
        {
            var pos = new DocumentPosition(this);
            return pos.MoveToNextInline() ? pos.GetCurrentInlineBox() : null;
        }

        public InlineLayoutBox GetPreviousInlineBox()
        {
            var pos = new DocumentPosition(this);
            return pos.MoveToPrevious() ? pos.GetCurrentInlineBox() : null;
        }

        public SpanLayoutBox GetPreviousSpanBox()
        {
            var pos = new DocumentPosition(this);
            return pos.MoveToPreviousSpanBox() ? pos.GetCurrentSpanBox() : null;
        }

        /// <summary>The made-up location: one unit per caret stop across, one line per paragraph down.</summary>
        public PointF Location
        {
            get
            {
                var (p, o) = Resolve();
                return p == null ? PointF.Empty : new PointF(o * LayoutBox.CharWidth, ParagraphOrdinal * LayoutBox.LineHeight);
            }
        }

        public bool IsPositionAtParagraphStart => Resolve().offset == 0;

        public bool IsPositionAtParagraphEnd
        {
            get
            {
                var (p, o) = Resolve();
                return p != null && o == Layout.PositionCount(p) - 1;
            }
        }

        public bool IsFirstEditablePositionInParagraph => IsPositionAtParagraphStart;

        public bool IsLastEditablePositionInParagraph => IsPositionAtParagraphEnd;

        public bool IsPositionInsideTable => GetCurrentParagraph()?.GetParentOfType<TableCell>() != null;

        public bool IsLastEditablePositionInDocument => IsPositionAtParagraphEnd && ParagraphOrdinal == Layout.Paragraphs.Count - 1;


        /// <summary>The word the position is in, or the word that starts at it.</summary>
        public string GetCurrentWord()
        {
            var (p, o) = Resolve();
            if (p == null) return string.Empty;
            var (box, index) = Layout.Locate(p, o);
            if (box is not SpanLayoutBox sb || sb.IsFormattingSymbol) return string.Empty;
            var text = sb.Text;
            int start = index, end = index;
            while (start > 0 && !char.IsWhiteSpace(text[start - 1])) start--;
            while (end < text.Length && !char.IsWhiteSpace(text[end])) end++;
            return text[start..end];
        }

        #endregion

        #region Moving

        public void MoveToPosition(DocumentPosition other)
        {
            if (other == null) return;
            var (p, o) = other.Resolve();
            Set(p, o);
        }

        public void SetPosition(DocumentPosition other) => MoveToPosition(other);

        /// <summary>Hit-tests the made-up coordinates: the line gives the paragraph, x the stop.</summary>
        public void SetPosition(PointF point)
        {
            int count = Layout.Paragraphs.Count;
            if (count == 0) return;
            int ordinal = Math.Clamp((int)Math.Floor(point.Y / LayoutBox.LineHeight), 0, count - 1);
            var p = ParagraphAt(ordinal);
            int offset = (int)Math.Round(point.X / LayoutBox.CharWidth);
            Set(p, offset);
        }

        public bool MoveToNext()
        {
            var (p, o) = Resolve();
            if (p == null) return false;
            if (o < Layout.PositionCount(p) - 1)
            {
                Set(p, o + 1);
                return true;
            }
            var next = ParagraphAt(ParagraphOrdinal + 1);
            if (next == null) return false;
            Set(next, 0);
            return true;
        }

        public bool MoveToPrevious()
        {
            var (p, o) = Resolve();
            if (p == null) return false;
            if (o > 0)
            {
                Set(p, o - 1);
                return true;
            }
            var prev = ParagraphAt(ParagraphOrdinal - 1);
            if (prev == null) return false;
            Set(prev, Layout.PositionCount(prev) - 1);
            return true;
        }

        /// <summary>To the start of the next box, across paragraphs.</summary>
        public bool MoveToNextInline()
        {
            var (p, o) = Resolve();
            if (p == null) return false;
            var (box, index) = Layout.Locate(p, o);
            int nextOffset = box.FirstOffset + box.PositionCount;
            if (nextOffset < Layout.PositionCount(p))
            {
                Set(p, nextOffset);
                return true;
            }
            var next = ParagraphAt(ParagraphOrdinal + 1);
            if (next == null) return false;
            Set(next, 0);
            return true;
        }

        /// <summary>To the start of the previous box, across paragraphs.</summary>
        public bool MoveToPreviousInline()
        {
            var (p, o) = Resolve();
            if (p == null) return false;
            var (box, _) = Layout.Locate(p, o);
            if (box.FirstOffset > 0)
            {
                Set(p, Layout.Locate(p, box.FirstOffset - 1).box.FirstOffset);
                return true;
            }
            var prev = ParagraphAt(ParagraphOrdinal - 1);
            if (prev == null) return false;
            Set(prev, Layout.Lines[prev][^1].FirstOffset);
            return true;
        }

        public bool MoveToNextSpanBox()
        {
            var pos = new DocumentPosition(this);
            while (pos.MoveToNextInline())
            {
                if (pos.GetCurrentInlineBox() is SpanLayoutBox)
                {
                    MoveToPosition(pos);
                    return true;
                }
            }
            return false;
        }

        public bool MoveToPreviousSpanBox()
        {
            var pos = new DocumentPosition(this);
            while (pos.MoveToPreviousInline())
            {
                if (pos.GetCurrentInlineBox() is SpanLayoutBox)
                {
                    MoveToPosition(pos);
                    return true;
                }
            }
            return false;
        }

        public void MoveToInline(InlineLayoutBox box, int index)
        {
            if (box?.ParagraphBox?.AssociatedParagraph is Paragraph p) Set(p, box.FirstOffset + index);
        }

        public void MoveToInline(LayoutBox box, int index)
        {
            if (box is InlineLayoutBox ib) MoveToInline(ib, index);
        }

        public void MoveToInline(Inline inline) => MoveToInline(inline, 0);

        public void MoveToInline(Inline inline, int index)
        {
            var box = BoxOf(inline, index, out int rest);
            if (box != null) MoveToInline(box, rest);
            else if (inline?.Parent is Paragraph p) MoveToParagraphOffsetOf(p, inline);
        }

        public void MoveToInline(DocumentElement element) => MoveToStartOfDocumentElement(element);

        /// <summary>An empty span has no box: the position goes to the box after it.</summary>
        private void MoveToParagraphOffsetOf(Paragraph p, Inline inline)
        {
            int offset = 0;
            foreach (var b in Layout.Lines[p])
            {
                if (p.Inlines.IndexOf(b.AssociatedInline) >= p.Inlines.IndexOf(inline) && b.AssociatedInline != null) break;
                offset = b.FirstOffset + b.PositionCount;
            }
            Set(p, offset);
        }

        private InlineLayoutBox BoxOf(Inline inline, int index, out int rest)
        {
            rest = index;
            if (inline == null || !Layout.BoxesOfInline.TryGetValue(inline, out var boxes)) return null;
            return boxes[0];
        }

        public void MoveToStartOfDocumentElement(DocumentElement element)
        {
            switch (element)
            {
                case Inline inline:
                    MoveToInline(inline, 0);
                    break;
                case Paragraph p when Layout.ParagraphIndex.ContainsKey(p):
                    Set(p, 0);
                    break;
                case null:
                    break;
                default:
                    var first = element is RadDocument d ? d.EnumerateChildrenOfType<Paragraph>().FirstOrDefault() : element.EnumerateChildrenOfType<Paragraph>().FirstOrDefault();
                    if (first != null) Set(first, 0);
                    break;
            }
        }

        /// <summary>
        /// A span's end is just after its last character; a marker's end is its own stop; a
        /// block's end is its last paragraph's closing symbol.
        /// </summary>
        public void MoveToEndOfDocumentElement(DocumentElement element)
        {
            switch (element)
            {
                case Span s when BoxOf(s, 0, out _) is InlineLayoutBox box:
                    Set(box.ParagraphBox.AssociatedParagraph, box.FirstOffset + box.PositionCount);
                    break;
                case Inline inline:
                    MoveToInline(inline, 0);
                    break;
                case Paragraph p when Layout.ParagraphIndex.ContainsKey(p):
                    Set(p, Layout.PositionCount(p) - 1);
                    break;
                case null:
                    break;
                default:
                    var last = element.EnumerateChildrenOfType<Paragraph>().LastOrDefault();
                    if (last != null) Set(last, Layout.PositionCount(last) - 1);
                    break;
            }
        }

        public void MoveToDocumentElementStart(DocumentElement element) => MoveToStartOfDocumentElement(element);

        public void MoveToDocumentElementEnd(DocumentElement element) => MoveToEndOfDocumentElement(element);

        public void MoveToFirstPositionInDocument()
        {
            var first = ParagraphAt(0);
            if (first != null) Set(first, 0);
        }

        public void MoveToLastPositionInDocument()
        {
            var last = ParagraphAt(Layout.Paragraphs.Count - 1);
            if (last != null) Set(last, Layout.PositionCount(last) - 1);
        }

        public void MoveToDocumentStart() => MoveToFirstPositionInDocument();

        public void MoveToDocumentEnd() => MoveToLastPositionInDocument();

        public void MoveToFirstPositionInParagraph()
        {
            var (p, _) = Resolve();
            if (p != null) Set(p, 0);
        }

        public void MoveToLastPositionInParagraph()
        {
            var (p, _) = Resolve();
            if (p != null) Set(p, Layout.PositionCount(p) - 1);
        }

        public void MoveToParagraphStart() => MoveToFirstPositionInParagraph();

        public void MoveToParagraphEnd() => MoveToLastPositionInParagraph();

        /// <summary>Each paragraph is one line here, so the line start is the paragraph start and is always reached.</summary>
        public bool MoveToCurrentLineStart()
        {
            MoveToFirstPositionInParagraph();
            return true;
        }

        public void MoveToCurrentLineEnd() => MoveToLastPositionInParagraph();

        public bool MoveToFirstPositionInNextParagraph()
        {
            var next = ParagraphAt(ParagraphOrdinal + 1);
            if (next == null) return false;
            Set(next, 0);
            return true;
        }

        public bool MoveToNextParagraphStart() => MoveToFirstPositionInNextParagraph();

        public bool MoveToFirstPositionInPreviousParagraph()
        {
            Resolve();
            var prev = ParagraphAt(ParagraphOrdinal - 1);
            if (prev == null) return false;
            Set(prev, 0);
            return true;
        }

        public bool MoveToLastPositionInPreviousParagraph()
        {
            Resolve();
            var prev = ParagraphAt(ParagraphOrdinal - 1);
            if (prev == null) return false;
            Set(prev, Layout.PositionCount(prev) - 1);
            return true;
        }

        public void MoveToFirstPositionInTableCell()
        {
            var cell = GetCurrentParagraph()?.GetParentOfType<TableCell>();
            if (cell != null) MoveToStartOfDocumentElement(cell);
        }

        public void MoveToLastPositionInTableCell()
        {
            var cell = GetCurrentParagraph()?.GetParentOfType<TableCell>();
            if (cell != null) MoveToEndOfDocumentElement(cell);
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';

        private char? CharAt()
        {
            var (p, o) = Resolve();
            if (p == null) return null;
            var (box, index) = Layout.Locate(p, o);
            return box is SpanLayoutBox sb && !sb.IsFormattingSymbol && index < sb.Text.Length ? sb.Text[index] : (box is SpanLayoutBox ? '\n' : null);
        }

        /// <summary>Back to the first character of the word the position is in (or follows).</summary>
        public void MoveToCurrentWordStart()
        {
            var pos = new DocumentPosition(this);
            while (pos.MoveToPrevious())
            {
                var c = pos.CharAt();
                if (c == null || !IsWordChar(c.Value) || pos.GetCurrentParagraph() != GetCurrentParagraph())
                {
                    pos.MoveToNext();
                    break;
                }
                if (pos.IsPositionAtParagraphStart) break;
            }
            MoveToPosition(pos);
        }

        public void MoveToCurrentWordEnd()
        {
            while (CharAt() is char c && IsWordChar(c))
            {
                if (!MoveToNext()) break;
            }
        }

        /// <summary>Past the rest of the word and the spaces after it.</summary>
        public bool MoveToNextWordStart()
        {
            var start = new DocumentPosition(this);
            while (CharAt() is char c && IsWordChar(c) && MoveToNext()) { }
            while (CharAt() is char c && !IsWordChar(c) && !IsPositionAtParagraphEnd && MoveToNext()) { }
            if (this == start) return MoveToNext();
            return true;
        }

        public bool MoveToPreviousWordStart()
        {
            if (!MoveToPrevious()) return false;
            while (CharAt() is char c && !IsWordChar(c) && !IsPositionAtParagraphStart && MoveToPrevious()) { }
            MoveToCurrentWordStart();
            return true;
        }

        public void AnchorToCurrentBoxIndex()
        {
        }

        public void RestorePositionFromBoxIndex()
        {
            Resolve();
        }

        public void Reset() => MoveToFirstPositionInDocument();

        #endregion

        #region Ordering

        internal long Ordinal
        {
            get
            {
                var (p, o) = Resolve();
                return p == null ? -1 : ((long)ParagraphOrdinal << 32) + o;
            }
        }

        public int CompareTo(DocumentPosition other) => other == null ? 1 : Ordinal.CompareTo(other.Ordinal);

        public override bool Equals(object obj) => obj is DocumentPosition other && other.Document == Document && other.Ordinal == Ordinal;

        public override int GetHashCode() => Ordinal.GetHashCode();

        public static bool operator ==(DocumentPosition a, DocumentPosition b) => ReferenceEquals(a, b) || (a is not null && a.Equals(b));
        public static bool operator !=(DocumentPosition a, DocumentPosition b) => !(a == b);
        public static bool operator <(DocumentPosition a, DocumentPosition b) => a.CompareTo(b) < 0;
        public static bool operator >(DocumentPosition a, DocumentPosition b) => a.CompareTo(b) > 0;
        public static bool operator <=(DocumentPosition a, DocumentPosition b) => a.CompareTo(b) <= 0;
        public static bool operator >=(DocumentPosition a, DocumentPosition b) => a.CompareTo(b) >= 0;

        #endregion

        /// <summary>
        /// Nothing is released here, because this stub never subscribes to document changes. In
        /// Telerik, disposing a position stops it from tracking the document.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>Steps through the caret stops of one box.</summary>
    public class PositionHandler
    {
        private int _index;

        internal PositionHandler(InlineLayoutBox box) => Box = box;

        public InlineLayoutBox Box { get; }

        public bool CanMoveToNext => _index < Box.PositionCount - 1;

        public bool CanMoveToPrevious => _index > 0;

        public void MoveToNext() => _index++;

        public void MoveToPrevious() => _index--;

        public void MoveToFirst() => _index = 0;

        public PointF Location => new(Box.BoundingRectangle.X + _index * LayoutBox.CharWidth, Box.BoundingRectangle.Y);
    }

    public static class LayoutBoxPositionExtensions
    {
        public static PositionHandler GetPositionHandler(this LayoutBox box) => box is InlineLayoutBox ib ? new PositionHandler(ib) : null;

        public static RadDocument GetRootDocument(this LayoutBox box) => box.AssociatedDocumentElement?.GetRootDocument();
    }
}
