// Stand-in for Telerik's flow-document elements (Telerik.Windows.Documents.Model): sections,
// paragraphs, spans, breaks, tables and the annotation range markers. Each keeps its own content
// (text, children, properties) so that the project's visitors and exporters can walk it.
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;

namespace Telerik.Windows.Documents.Model
{
    public abstract class Block : DocumentElement
    {
    }

    /// <summary>An element whose children are blocks (sections and table cells).</summary>
    public abstract class BlockContainerBase : DocumentElement
    {
        public BlockCollection Blocks => new(this);
    }

    public class Section : BlockContainerBase
    {
        public Section() { }

        public Section(RadDocument document) { }

        public int? FirstPageNumber { get => GetEffective<int?>(nameof(FirstPageNumber), null); set => Properties.SetLocal(nameof(FirstPageNumber), value); }
    }

    /// <summary>
    /// This stub sets the name on the paragraphs alone, whatever kind of style it names. Telerik
    /// applies a character style to the selected spans instead.
    /// </summary>
    public class Paragraph : Block
    {
        public InlineCollection Inlines => new(this);

        public static StylePropertyDefinition<int, Styles.ParagraphProperties> ListIdProperty => new("ListId", -1);
        public static StylePropertyDefinition<RadTextAlignment, Styles.ParagraphProperties> TextAlignmentProperty => new("TextAlignment");
        public static StylePropertyDefinition<double, Styles.ParagraphProperties> LeftIndentProperty => new("LeftIndent");

        public int ListId { get => GetEffective(nameof(ListId), -1); set => Properties.SetLocal(nameof(ListId), value); }
        public int ListLevel { get => GetEffective(nameof(ListLevel), 0); set => Properties.SetLocal(nameof(ListLevel), value); }
        public bool IsInList => ListId >= 0;
        public int NumberSkip { get => GetEffective(nameof(NumberSkip), 0); set => Properties.SetLocal(nameof(NumberSkip), value); }
        public RadTextAlignment TextAlignment { get => GetEffective(nameof(TextAlignment), RadTextAlignment.Left); set => Properties.SetLocal(nameof(TextAlignment), value); }
        public double LeftIndent { get => GetEffective(nameof(LeftIndent), 0d); set => Properties.SetLocal(nameof(LeftIndent), value); }
        public double RightIndent { get => GetEffective(nameof(RightIndent), 0d); set => Properties.SetLocal(nameof(RightIndent), value); }
        public double FirstLineIndent { get => GetEffective(nameof(FirstLineIndent), 0d); set => Properties.SetLocal(nameof(FirstLineIndent), value); }
        public double SpacingBefore { get => GetEffective(nameof(SpacingBefore), 0d); set => Properties.SetLocal(nameof(SpacingBefore), value); }
        public double SpacingAfter { get => GetEffective(nameof(SpacingAfter), 0d); set => Properties.SetLocal(nameof(SpacingAfter), value); }
        public double LineSpacing { get => GetEffective(nameof(LineSpacing), 1d); set => Properties.SetLocal(nameof(LineSpacing), value); }
        public Color Background { get => GetEffective(nameof(Background), Colors.Transparent); set => Properties.SetLocal(nameof(Background), value); }

        /// <summary>The paragraph's plain text: span text and a newline for each line break.</summary>
        public string GetText()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var inline in Inlines)
            {
                if (inline is Span s) sb.Append(s.Text);
                else if (inline is Break) sb.Append('\v');
            }
            return sb.ToString();
        }
    }

    public abstract class Inline : DocumentElement
    {
        /// <summary>The number of caret positions the inline takes: its text length, or one.</summary>
        internal virtual int PositionCount => 1;

        /// <summary>The boxes the inline is laid out in.</summary>
        public IEnumerable<LayoutBox> GetAssociatedLayoutBoxes()
        {
            var doc = GetRootDocument();
            if (doc != null && doc.Layout.BoxesOfInline.TryGetValue(this, out var boxes)) return boxes;
            return Enumerable.Empty<LayoutBox>();
        }

        public LayoutBox FirstLayoutBox => GetAssociatedLayoutBoxes().FirstOrDefault();

        public LayoutBox LastLayoutBox => GetAssociatedLayoutBoxes().LastOrDefault();
    }

    public class Span : Inline
    {
        private string _text = string.Empty;

        public Span() { }

        public Span(string text) => _text = text ?? string.Empty;

        public Span(StyleDefinition style)
        {
            if (style != null) CopyPropertiesFromStyle(style);
        }

        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? string.Empty;
                RaiseChanged();
            }
        }

        public override bool IsEmpty => string.IsNullOrEmpty(_text);

        internal override int PositionCount => _text.Length;

        protected override void CopyContentFromOverride(DocumentElement fromElement) => _text = ((Span)fromElement)._text;

        public static StylePropertyDefinition<FontWeight, Styles.SpanProperties> FontWeightProperty => new("FontWeight");
        public static StylePropertyDefinition<FontStyle, Styles.SpanProperties> FontStyleProperty => new("FontStyle");
        public static StylePropertyDefinition<double, Styles.SpanProperties> FontSizeProperty => new("FontSize");
        public static StylePropertyDefinition<FontFamily, Styles.SpanProperties> FontFamilyProperty => new("FontFamily");
        public static StylePropertyDefinition<Color, Styles.SpanProperties> ForeColorProperty => new("ForeColor");
        public static StylePropertyDefinition<Color, Styles.SpanProperties> HighlightColorProperty => new("HighlightColor");
        public static StylePropertyDefinition<Color, Styles.SpanProperties> UnderlineColorProperty => new("UnderlineColor");
        public static StylePropertyDefinition<IUnderlineUIDecorationProvider, Styles.SpanProperties> UnderlineDecorationProperty => new("UnderlineDecoration");
        public static StylePropertyDefinition<bool, Styles.SpanProperties> StrikethroughProperty => new("Strikethrough");
        public static StylePropertyDefinition<Model.BaselineAlignment, Styles.SpanProperties> BaselineAlignmentProperty => new("BaselineAlignment");
        public static StylePropertyDefinition<string, Styles.SpanProperties> ThemeFontFamilyProperty => new("ThemeFontFamily");
        public static StylePropertyDefinition<string, Styles.SpanProperties> ThemeForeColorProperty => new("ThemeForeColor");
        public static StylePropertyDefinition<double?, Styles.SpanProperties> ThemeForeColorShadeProperty => new("ThemeForeColorShade");
        public static StylePropertyDefinition<double?, Styles.SpanProperties> ThemeForeColorTintProperty => new("ThemeForeColorTint");
        public static StylePropertyDefinition<string, Styles.SpanProperties> ThemeUnderlineColorProperty => new("ThemeUnderlineColor");
        public static StylePropertyDefinition<double?, Styles.SpanProperties> ThemeUnderlineColorShadeProperty => new("ThemeUnderlineColorShade");
        public static StylePropertyDefinition<double?, Styles.SpanProperties> ThemeUnderlineColorTintProperty => new("ThemeUnderlineColorTint");

        public FontWeight FontWeight { get => GetEffective(nameof(FontWeight), FontWeights.Normal); set => Properties.SetLocal(nameof(FontWeight), value); }
        public FontStyle FontStyle { get => GetEffective(nameof(FontStyle), FontStyles.Normal); set => Properties.SetLocal(nameof(FontStyle), value); }
        public double FontSize { get => GetEffective(nameof(FontSize), 14.6666666666667); set => Properties.SetLocal(nameof(FontSize), value); }
        public FontFamily FontFamily { get => GetEffective<FontFamily>(nameof(FontFamily), null) ?? new FontFamily("Verdana"); set => Properties.SetLocal(nameof(FontFamily), value); }
        public Color ForeColor { get => GetEffective(nameof(ForeColor), Colors.Black); set => Properties.SetLocal(nameof(ForeColor), value); }
        public Color HighlightColor { get => GetEffective(nameof(HighlightColor), Colors.Transparent); set => Properties.SetLocal(nameof(HighlightColor), value); }
        public Color UnderlineColor { get => GetEffective(nameof(UnderlineColor), Colors.Black); set => Properties.SetLocal(nameof(UnderlineColor), value); }
        public IUnderlineUIDecorationProvider UnderlineDecoration { get => GetEffective<IUnderlineUIDecorationProvider>(nameof(UnderlineDecoration), UnderlineTypes.None); set => Properties.SetLocal(nameof(UnderlineDecoration), value); }
        public bool Underline => UnderlineDecoration != null && UnderlineDecoration != UnderlineTypes.None;
        public bool Strikethrough { get => GetEffective(nameof(Strikethrough), false); set => Properties.SetLocal(nameof(Strikethrough), value); }
        public Model.BaselineAlignment BaselineAlignment { get => GetEffective(nameof(BaselineAlignment), Model.BaselineAlignment.Baseline); set => Properties.SetLocal(nameof(BaselineAlignment), value); }

        /// <summary>True when both spans resolve to the same values.</summary>
        public bool HasSameStyle(Span other, bool compareTags = true, bool compareStyleNames = true)
        {
            if (other == null) return false;
            if (compareTags && Tag != other.Tag) return false;
            if (compareStyleNames && StyleName != other.StyleName) return false;
            var mine = ExtractStyleFromProperties();
            var theirs = other.ExtractStyleFromProperties();
            var a = mine.SpanProperties.Values.Where(kv => true).ToDictionary(kv => kv.Key, kv => kv.Value);
            var b = theirs.SpanProperties.Values.ToDictionary(kv => kv.Key, kv => kv.Value);
            return a.Count == b.Count && a.All(kv => b.TryGetValue(kv.Key, out var v) && Equals(v, kv.Value));
        }

        public override string ToString() => Text;
    }

    public enum BaselineAlignment
    {
        Baseline,
        Subscript,
        Superscript
    }

    public interface IReadOnlyRangeMarker
    {
    }

    /// <summary>
    /// This stub keeps no link target. Telerik's HyperlinkRangeStart carries a HyperlinkInfo that
    /// holds the address.
    /// </summary>
    public class HyperlinkRangeStart : AnnotationRangeStart
    {
    }

    public class HyperlinkRangeEnd : AnnotationRangeEnd
    {
        protected override AnnotationRangeStart CreateRangeStartInstance() => new HyperlinkRangeStart();
    }

    public enum BreakType
    {
        LineBreak,
        PageBreak,
        ColumnBreak
    }

    public class Break : Inline
    {
        public Break() { }

        public Break(BreakType breakType) => BreakType = breakType;

        public BreakType BreakType { get; set; }

        protected override void CopyContentFromOverride(DocumentElement fromElement) => BreakType = ((Break)fromElement).BreakType;
    }

    public enum AnnotationMarkerDeleteBehavior
    {
        Default,
        DeleteAnnotationMarker,
        DeleteAnnotationMarkerWithContent,
        SelectAnnotationMarker,
        SelectAnnotationMarkerWithContent,
        MoveCaret
    }

    /// <summary>An inline marking the start or end of an annotation range; it has no text.</summary>
    public abstract class AnnotationMarkerBase : Inline
    {
        public virtual bool IsCopyable => false;
        public virtual bool SkipPositionBefore => false;
        public virtual AnnotationMarkerDeleteBehavior DeleteBehavior => AnnotationMarkerDeleteBehavior.Default;
        public virtual AnnotationMarkerDeleteBehavior BackspaceBehavior => AnnotationMarkerDeleteBehavior.Default;
        public virtual AnnotationMarkerDeleteBehavior DeleteSelectedBehavior => AnnotationMarkerDeleteBehavior.Default;
    }

    public abstract class AnnotationRangeMarkerBase : AnnotationMarkerBase
    {
    }

    public abstract class AnnotationRangeStart : AnnotationRangeMarkerBase
    {
        private static int _nextId;

        protected AnnotationRangeStart() => Id = System.Threading.Interlocked.Increment(ref _nextId).ToString();

        public string Id { get; set; }

        public AnnotationRangeEnd End { get; internal set; }

        public virtual bool IsRangeEditable => true;
        public virtual bool IsRangeDeletable => true;
        public virtual bool SkipPositionsInRange => false;

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            if (fromElement is AnnotationRangeStart s) Id = s.Id;
        }
    }

    public abstract class AnnotationRangeEnd : AnnotationRangeMarkerBase
    {
        public AnnotationRangeStart Start { get; private set; }

        public void PairWithStart(AnnotationRangeStart start)
        {
            Start = start;
            if (start != null) start.End = this;
        }

        protected abstract AnnotationRangeStart CreateRangeStartInstance();
    }

    public class BookmarkRangeStart : AnnotationRangeStart
    {
        public BookmarkRangeStart() { }

        public BookmarkRangeStart(string name) => Name = name;

        public string Name { get; set; }

        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            base.CopyPropertiesFromOverride(fromElement);
            Name = ((BookmarkRangeStart)fromElement).Name;
        }
    }

    public class BookmarkRangeEnd : AnnotationRangeEnd
    {
        protected override AnnotationRangeStart CreateRangeStartInstance() => new BookmarkRangeStart();
    }

    public class ReadOnlyRangeStart : AnnotationRangeStart
    {
        public override bool IsRangeEditable => false;
    }

    public class ReadOnlyRangeEnd : AnnotationRangeEnd
    {
        protected override AnnotationRangeStart CreateRangeStartInstance() => new ReadOnlyRangeStart();
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class XamlSerializableAttribute : Attribute
    {
        public XamlSerializableAttribute() { }

        public XamlSerializableAttribute(object defaultValue) => DefaultValue = defaultValue;

        public object DefaultValue { get; }
    }

    public enum WritingMode
    {
        LeftToRight,
        RightToLeft
    }
}
