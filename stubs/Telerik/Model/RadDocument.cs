// Stand-in for Telerik's RadDocument (Telerik.Windows.Documents.Model), DocumentFragment and the
// document lists (Telerik.Windows.Documents.Lists). The document holds its sections, styles,
// lists, caret and selection; it raises the element events the editor subscribes to. There is no
// measuring or rendering: the "layout" is a plain line per paragraph built from the content.
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Selection;

namespace Telerik.Windows.Documents.Model
{
    public enum DocumentLayoutMode
    {
        Paged,
        Flow,
        FlowNoWrap
    }

    public class RadDocument : DocumentElement
    {
        private DocumentSelection _selection;
        private DocumentPosition _caretPosition;
        private DocumentLayout _layout;
        private int _version;

        public RadDocument()
        {
            Style = new StyleDefinition(StyleType.Paragraph);
            StyleRepository = new StyleRepository();
            ListManager = new DocumentListManager(this);
        }

        public SectionCollection Sections => new(this);

        public StyleRepository StyleRepository { get; }

        public DocumentListManager ListManager { get; }

        public DocumentLayoutMode LayoutMode { get; set; } = DocumentLayoutMode.Flow;

        public bool IsReadOnly { get; set; }

        public bool IsSpellCheckingEnabled { get; set; }

        public DocumentHistory History { get; } = new();

        public bool ShowFormattingSymbols { get; set; }

        public DocumentSelection Selection => _selection ??= new DocumentSelection(this);

        public DocumentPosition CaretPosition => _caretPosition ??= new DocumentPosition(this);

        /// <summary>Empty when no section holds a span with text or a table.</summary>
        public override bool IsEmpty => !EnumerateChildrenOfType<Span>().Any(s => s.Text.Length > 0)
            && !EnumerateChildrenOfType<Table>().Any()
            && !EnumerateChildrenOfType<Inline>().Any(i => i is not Span);

        public event EventHandler<DocumentElementAddedEventArgs> DocumentElementAdded;
        public event EventHandler<DocumentElementRemovedEventArgs> DocumentElementRemoved;
        public event EventHandler DocumentContentChanged;
        public event EventHandler DocumentLayoutChanged;

        internal void OnElementAdded(DocumentElement element)
        {
            _version++;
            DocumentElementAdded?.Invoke(this, new DocumentElementAddedEventArgs(element));
            DocumentContentChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnElementRemoved(DocumentElement element, DocumentElement parent)
        {
            _version++;
            DocumentElementRemoved?.Invoke(this, new DocumentElementRemovedEventArgs(element, parent));
            DocumentContentChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnContentChanged()
        {
            _version++;
            DocumentContentChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The plain layout of the current content, rebuilt after any change.</summary>
        internal DocumentLayout Layout
        {
            get
            {
                if (_layout == null || _layout.Version != _version)
                {
                    EnsureParagraph();
                    _layout = new DocumentLayout(this, _version);
                    DocumentLayoutChanged?.Invoke(this, EventArgs.Empty);
                }
                return _layout;
            }
        }

        /// <summary>A document always keeps at least one section with one paragraph for the caret.</summary>
        private void EnsureParagraph()
        {
            if (Sections.Count == 0)
            {
                ChildList.Add(new Section { Parent = this });
            }
            var last = Sections.Last;
            if (!last.EnumerateChildrenOfType<Paragraph>().Any())
            {
                var p = new Paragraph { Parent = last };
                last.ChildList.Add(p);
            }
            _version = Math.Max(_version, _version);
        }

        public DocumentLayoutBox DocumentLayoutBox => Layout.Root;

        public LinkedListNode<LayoutBox> DocumentNode => Layout.Root.Node;

        /// <summary>
        /// Unlike Telerik, which measures and arranges the document at its default size, this only
        /// reads Layout, which rebuilds the per-paragraph line list when the content version has
        /// changed since the last build.
        /// </summary>
        public void MeasureAndArrangeInDefaultSize()
        {
            var _ = Layout;
        }

        /// <summary>
        /// As with MeasureAndArrangeInDefaultSize, nothing is measured here, unlike Telerik's
        /// layout update; reading Layout only forces a rebuild when content changed since the last
        /// one.
        /// </summary>
        public void UpdateLayout()
        {
            var _ = Layout;
        }

        public IEnumerable<T> GetAnnotationMarkersOfType<T>() where T : AnnotationMarkerBase => EnumerateChildrenOfType<T>();

        public BookmarkRangeStart GetBookmarkByName(string name) =>
            EnumerateChildrenOfType<BookmarkRangeStart>().FirstOrDefault(b => b.Name == name);

        public IEnumerable<BookmarkRangeStart> GetAllBookmarks() => EnumerateChildrenOfType<BookmarkRangeStart>();

        /// <summary>
        /// The ranges of type T that enclose the inline, outermost first. With inclusive, the
        /// range's own markers count as inside.
        /// </summary>
        public IEnumerable<T> GetContainingAnnotationRanges<T>(Inline inline, bool inclusive = false) where T : AnnotationRangeStart =>
            GetContainingAnnotationRanges<T>(inline, _ => true, inclusive);

        public IEnumerable<T> GetContainingAnnotationRanges<T>(Inline inline, Predicate<T> filter, bool inclusive = false) where T : AnnotationRangeStart
        {
            var result = new List<T>();
            if (inline == null) return result;
            var open = new List<T>();
            foreach (var i in EnumerateChildrenOfType<Inline>())
            {
                if (i == inline)
                {
                    if (inclusive && i is T self && filter(self)) open.Add(self);
                    if (inclusive && i is AnnotationRangeEnd end && end.Start is T st && filter(st) && !open.Contains(st)) open.Add(st);
                    result.AddRange(open.Where(o => filter(o)));
                    return result.Distinct().ToList();
                }
                if (i is T start) open.Add(start);
                else if (i is AnnotationRangeEnd e && e.Start is T s) open.Remove(s);
            }
            return result;
        }

        public bool IsInAnnotationRange<T>(Inline inline, bool inclusive = false) where T : AnnotationRangeStart =>
            GetContainingAnnotationRanges<T>(inline, inclusive).Any();

        public bool IsInAnnotationRange<T>(Inline inline, Predicate<T> filter, bool inclusive = false) where T : AnnotationRangeStart =>
            GetContainingAnnotationRanges<T>(inline, filter, inclusive).Any();

        /// <summary>Joins neighbouring spans of a paragraph that have the same tag and the same style.</summary>
        public void MergeSpansWithSameStyles()
        {
            foreach (var p in EnumerateChildrenOfType<Paragraph>().ToList())
            {
                Span previous = null;
                foreach (var inline in p.Inlines.ToList())
                {
                    if (inline is Span s && previous != null && s.HasSameStyle(previous))
                    {
                        previous.Text += s.Text;
                        p.Inlines.Remove(s);
                        continue;
                    }
                    previous = inline as Span;
                }
            }
        }

        public RadDocument CreateDeepCopy() => (RadDocument)((DocumentElement)this).CreateDeepCopy();

        protected override DocumentElement CreateNewElementInstance() => new RadDocument();

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            var from = (RadDocument)fromElement;
            Style = new StyleDefinition(from.Style);
            foreach (var s in from.StyleRepository) StyleRepository.Add(s);
            foreach (var l in from.ListManager.GetAllDocumentLists()) ListManager.Register(l.CopyTo(this));
            LayoutMode = from.LayoutMode;
        }

        /// <summary>Puts a copy of the fragment's content in place of the selection, or at the caret.</summary>
        public void InsertFragment(DocumentFragment fragment) => new DocumentEditorCore(this).InsertFragment(fragment, CaretPosition);

        public void Insert(string text) => new DocumentEditorCore(this).InsertText(text, CaretPosition);

        public void Delete(bool backspace) => new DocumentEditorCore(this).Delete(backspace);
    }

    /// <summary>A piece of a document, kept as a document of its own.</summary>
    public class DocumentFragment
    {
        private readonly RadDocument _document;

        public DocumentFragment(RadDocument document)
        {
            _document = document.CreateDeepCopy();
        }

        public DocumentFragment(DocumentSelection selection) : this(selection, false) { }

        /// <summary>
        /// The includeTableWhenSelected argument is ignored in this stub, and the content always
        /// comes from CopySelectedContent; in Telerik the flag decides whether a wholly selected
        /// table is copied as a table.
        /// </summary>
        public DocumentFragment(DocumentSelection selection, bool includeTableWhenSelected)
        {
            _document = selection.CopySelectedContent();
            IsLastParagraphClosed = selection.IsLastParagraphSelectedWhole();
        }

        public bool IsLastParagraphClosed { get; internal set; } = true;

        public bool IsEmpty => _document.IsEmpty;

        public IEnumerable<T> EnumerateChildrenOfType<T>() where T : DocumentElement => _document.EnumerateChildrenOfType<T>();

        public IEnumerable<T> GetAnnotationMarkersOfType<T>() where T : AnnotationMarkerBase => _document.GetAnnotationMarkersOfType<T>();

        public RadDocument ToDocument() => _document.CreateDeepCopy();

        /// <summary>The fragment's text, paragraphs separated by line ends.</summary>
        public string GetText() => string.Join(Environment.NewLine, _document.EnumerateChildrenOfType<Paragraph>().Select(p => p.GetText()));

        internal RadDocument Content => _document;
    }

    /// <summary>A level of a list style: numbering, text and the span properties of the marker.</summary>
    public class ListLevelStyle
    {
        public ListLevelStyle()
        {
            SpanProperties = new SpanProperties(this);
            ParagraphProperties = new ParagraphProperties(this);
        }

        public ListLevelStyle(ListLevelStyle other) : this()
        {
            NumberingFormat = other.NumberingFormat;
            LevelText = other.LevelText;
            StartingIndex = other.StartingIndex;
            Indent = other.Indent;
            HangingIndent = other.HangingIndent;
            SpanProperties.CopyPropertiesFrom(other.SpanProperties);
            ParagraphProperties.CopyPropertiesFrom(other.ParagraphProperties);
        }

        public ListNumberingFormat NumberingFormat { get; set; }
        public string LevelText { get; set; }
        public int StartingIndex { get; set; } = 1;
        public double Indent { get; set; }
        public double HangingIndent { get; set; }
        public SpanProperties SpanProperties { get; }
        public ParagraphProperties ParagraphProperties { get; }
    }

    public class ListStyle
    {
        public ListStyle() { }

        public ListStyle(ListStyle other)
        {
            foreach (var l in other.Levels) Levels.Add(new ListLevelStyle(l));
        }

        public int ID { get; set; }
        public List<ListLevelStyle> Levels { get; } = new();
    }
}

namespace Telerik.Windows.Documents.Lists
{
    using Telerik.Windows.Documents.Model;

    public enum ListNumberingFormat
    {
        None,
        Bullet,
        Decimal,
        LowerLetter,
        UpperLetter,
        LowerRoman,
        UpperRoman
    }

    public static class DefaultListStyles
    {
        private static readonly string[] BulletGlyphs = { "\uF0B7", "o", "\uF0A7" };

        /// <summary>Nine bullet levels cycling the three default glyphs.</summary>
        public static ListStyle CreateDefaultBulletedListStyle()
        {
            var style = new ListStyle();
            for (int i = 0; i < 9; i++)
            {
                style.Levels.Add(new ListLevelStyle { NumberingFormat = ListNumberingFormat.Bullet, LevelText = BulletGlyphs[i % 3], Indent = 48 + i * 24, HangingIndent = 24 });
            }
            return style;
        }

        /// <summary>Nine numbered levels: decimal, lower letter, lower roman, repeated.</summary>
        public static ListStyle CreateDefaultNumberedListStyle()
        {
            var formats = new[] { ListNumberingFormat.Decimal, ListNumberingFormat.LowerLetter, ListNumberingFormat.LowerRoman };
            var style = new ListStyle();
            for (int i = 0; i < 9; i++)
            {
                style.Levels.Add(new ListLevelStyle { NumberingFormat = formats[i % 3], LevelText = "{" + i + "}.", Indent = 48 + i * 24, HangingIndent = 24 });
            }
            return style;
        }

        public static ListStyle Bulleted { get; } = CreateDefaultBulletedListStyle();

        public static ListStyle Numbered { get; } = CreateDefaultNumberedListStyle();
    }

    /// <summary>A list in one document: its style and the paragraphs that carry its id.</summary>
    public class DocumentList
    {
        private readonly RadDocument _document;

        public DocumentList(ListStyle style, RadDocument document)
        {
            Style = style;
            _document = document;
            document.ListManager.Register(this);
        }

        public int ID { get; internal set; }

        public ListStyle Style { get; set; }

        public IEnumerable<Paragraph> Paragraphs => _document.EnumerateChildrenOfType<Paragraph>().Where(p => p.ListId == ID);

        public Paragraph FirstParagraph => Paragraphs.FirstOrDefault();

        public void AddParagraph(Paragraph paragraph)
        {
            paragraph.ListId = ID;
        }

        public void RemoveParagraph(Paragraph paragraph)
        {
            if (paragraph.ListId == ID)
            {
                paragraph.ClearValue(Paragraph.ListIdProperty);
            }
        }

        internal DocumentList CopyTo(RadDocument document) => new DocumentList(new ListStyle(Style), document, ID, false);

        /// <summary>A list that takes the given id in the document.</summary>
        public DocumentList(ListStyle style, RadDocument document, int id) : this(style, document, id, true) { }

        private DocumentList(ListStyle style, RadDocument document, int id, bool register)
        {
            Style = style;
            _document = document;
            ID = id;
            if (register) document.ListManager.Register(this);
        }

        public void RemoveParagraph(Paragraph paragraph, bool keepIndentation)
        {
            double indent = paragraph.LeftIndent;
            RemoveParagraph(paragraph);
            if (keepIndentation) paragraph.LeftIndent = indent;
        }
    }

    public class BulletedList : DocumentList
    {
        public BulletedList(RadDocument document) : base(DefaultListStyles.CreateDefaultBulletedListStyle(), document) { }
    }

    public class NumberedList : DocumentList
    {
        public NumberedList(RadDocument document) : base(DefaultListStyles.CreateDefaultNumberedListStyle(), document) { }
    }

    public class DocumentListManager
    {
        private readonly Dictionary<int, DocumentList> _lists = new();
        private int _nextId = 1;

        internal DocumentListManager(RadDocument document) { }

        internal void Register(DocumentList list)
        {
            if (list.ID <= 0) list.ID = _nextId;
            _nextId = Math.Max(_nextId, list.ID + 1);
            _lists[list.ID] = list;
        }

        public DocumentList GetDocumentListById(int id) => _lists.TryGetValue(id, out var l) ? l : null;

        public IEnumerable<DocumentList> GetAllDocumentLists() => _lists.Values.ToList();
    }
}
