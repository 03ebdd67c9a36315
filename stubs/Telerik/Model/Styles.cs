// Stand-in for Telerik's style system (Telerik.Windows.Documents.Model.Styles): style definitions,
// the per-kind property containers (span, paragraph, table, row, cell), property definitions and
// the document's style repository. Values are kept by property name; a WPF-typed value is only
// touched when its typed accessor is called, so the model loads without WPF.
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;

namespace Telerik.Windows.Documents.Model.Styles
{
    public enum StyleType
    {
        Character,
        Paragraph,
        Table,
        TableCell,
        List,
        Section,
        Linked
    }

    public enum RadValueSource
    {
        Default,
        Style,
        Local
    }

    public interface IStylePropertyDefinition
    {
        string Name { get; }
    }

    /// <summary>Names one style property, typed by value and by the container that holds it.</summary>
    public sealed class StylePropertyDefinition<TValue, TContainer> : IStylePropertyDefinition
    {
        public StylePropertyDefinition(string name) => Name = name;

        public StylePropertyDefinition(string name, TValue defaultValue) : this(name) => DefaultValue = new StyleDefaultValue<TValue>(defaultValue);

        public string Name { get; }

        /// <summary>The value an element has when neither it nor its style sets one.</summary>
        public StyleDefaultValue<TValue> DefaultValue { get; } = new StyleDefaultValue<TValue>(default);
    }

    public sealed class StyleDefaultValue<TValue>
    {
        internal StyleDefaultValue(TValue value) => Value = value;

        public TValue Value { get; }
    }

    /// <summary>A property as seen on one element: which definition and where its value comes from.</summary>
    public class StylePropertyBase
    {
        internal StylePropertyBase(IStylePropertyDefinition definition, RadValueSource source)
        {
            PropertyDefinition = definition;
            ValueSource = source;
        }

        public IStylePropertyDefinition PropertyDefinition { get; }
        public RadValueSource ValueSource { get; }
    }

    /// <summary>One property of one element or style: its value, where it comes from, and set/clear.</summary>
    public class StyleProperty<TValue, TContainer> : StylePropertyBase
    {
        private readonly Func<(bool found, object value)> _get;
        private readonly Action<object> _set;
        private readonly Action _clear;

        internal StyleProperty(IStylePropertyDefinition definition, RadValueSource source, Func<(bool, object)> get, Action<object> set, Action clear)
            : base(definition, source)
        {
            _get = get;
            _set = set;
            _clear = clear;
        }

        public TValue GetValue()
        {
            var (found, value) = _get();
            return found && value is TValue v ? v : default;
        }

        public TValue GetValueOrDefault() => GetValue();

        public void SetValue(TValue value) => _set(value);

        public void ClearValue() => _clear();
    }

    public class StylePropertyChangedEventArgs<T> : EventArgs
    {
        public StylePropertyChangedEventArgs(string propertyName, T oldValue, T newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string PropertyName { get; }
        public T OldValue { get; }
        public T NewValue { get; }
    }

    /// <summary>
    /// Holds property values by name. An element has one for its local values; a style has one per
    /// kind of properties.
    /// </summary>
    public class DocumentElementPropertiesBase
    {
        private readonly Dictionary<string, object> _values = new();

        internal DocumentElementPropertiesBase(object owner) => Owner = owner;

        internal object Owner { get; }

        internal IEnumerable<KeyValuePair<string, object>> Values => _values;

        internal bool TryGetLocal(string name, out object value) => _values.TryGetValue(name, out value);

        internal T GetLocal<T>(string name) => _values.TryGetValue(name, out var v) ? (T)v : default;

        internal T Get<T>(string name, T defaultValue) => _values.TryGetValue(name, out var v) ? (T)v : defaultValue;

        internal void SetLocal(string name, object value)
        {
            if (value == null && (name == "Style" || name == "StyleName"))
            {
                _values.Remove(name);
            }
            else
            {
                _values[name] = value;
            }
            (Owner as Model.DocumentElement)?.RaiseChanged();
        }

        internal void ClearLocal(string name) => _values.Remove(name);

        internal void Clear() => _values.Clear();

        internal void CopyFrom(DocumentElementPropertiesBase other)
        {
            _values.Clear();
            foreach (var kv in other._values) _values[kv.Key] = kv.Value;
        }

        /// <summary>Copies values over this container's own, leaving out element-only entries.</summary>
        internal void CopyValuesFrom(DocumentElementPropertiesBase other)
        {
            if (other == null) return;
            foreach (var kv in other._values)
            {
                if (kv.Key == "Style" || kv.Key == "StyleName") continue;
                _values[kv.Key] = kv.Value;
            }
        }

        public void CopyPropertiesFrom(DocumentElementPropertiesBase other) => CopyValuesFrom(other);

        public bool HasLocalValues() => _values.Keys.Any(k => k != "Style" && k != "StyleName");
    }

    public class SpanProperties : DocumentElementPropertiesBase
    {
        internal SpanProperties(object owner) : base(owner) { }

        public FontWeight FontWeight { get => Get(nameof(FontWeight), FontWeights.Normal); set => SetLocal(nameof(FontWeight), value); }
        public FontStyle FontStyle { get => Get(nameof(FontStyle), FontStyles.Normal); set => SetLocal(nameof(FontStyle), value); }
        public double FontSize { get => Get(nameof(FontSize), 14.6666666666667); set => SetLocal(nameof(FontSize), value); }
        public FontFamily FontFamily { get => Get<FontFamily>(nameof(FontFamily), null) ?? new FontFamily("Verdana"); set => SetLocal(nameof(FontFamily), value); }
        public Color ForeColor { get => Get(nameof(ForeColor), Colors.Black); set => SetLocal(nameof(ForeColor), value); }
        public Color HighlightColor { get => Get(nameof(HighlightColor), Colors.Transparent); set => SetLocal(nameof(HighlightColor), value); }
        public Color UnderlineColor { get => Get(nameof(UnderlineColor), Colors.Black); set => SetLocal(nameof(UnderlineColor), value); }
        public IUnderlineUIDecorationProvider UnderlineDecoration { get => Get<IUnderlineUIDecorationProvider>(nameof(UnderlineDecoration), UnderlineTypes.None); set => SetLocal(nameof(UnderlineDecoration), value); }
        public bool Strikethrough { get => Get(nameof(Strikethrough), false); set => SetLocal(nameof(Strikethrough), value); }
        public Model.BaselineAlignment BaselineAlignment { get => Get(nameof(BaselineAlignment), Model.BaselineAlignment.Baseline); set => SetLocal(nameof(BaselineAlignment), value); }
    }

    public class ParagraphProperties : DocumentElementPropertiesBase
    {
        internal ParagraphProperties(object owner) : base(owner) { }

        public RadTextAlignment TextAlignment { get => Get(nameof(TextAlignment), RadTextAlignment.Left); set => SetLocal(nameof(TextAlignment), value); }
        public double LeftIndent { get => Get(nameof(LeftIndent), 0d); set => SetLocal(nameof(LeftIndent), value); }
        public double RightIndent { get => Get(nameof(RightIndent), 0d); set => SetLocal(nameof(RightIndent), value); }
        public double SpacingBefore { get => Get(nameof(SpacingBefore), 0d); set => SetLocal(nameof(SpacingBefore), value); }
        public double SpacingAfter { get => Get(nameof(SpacingAfter), 0d); set => SetLocal(nameof(SpacingAfter), value); }
        public Color Background { get => Get(nameof(Background), Colors.Transparent); set => SetLocal(nameof(Background), value); }
    }

    public class TableProperties : DocumentElementPropertiesBase
    {
        internal TableProperties(object owner) : base(owner) { }

        public Color Background { get => Get(nameof(Background), Colors.Transparent); set => SetLocal(nameof(Background), value); }
        public TableBorders Borders { get => Get<TableBorders>(nameof(Borders), null); set => SetLocal(nameof(Borders), value); }
        public Padding CellPadding { get => Get(nameof(CellPadding), new Padding(0)); set => SetLocal(nameof(CellPadding), value); }
        public double CellSpacing { get => Get(nameof(CellSpacing), 0d); set => SetLocal(nameof(CellSpacing), value); }
        public RadHorizontalAlignment HorizontalAlignment { get => Get(nameof(HorizontalAlignment), RadHorizontalAlignment.Left); set => SetLocal(nameof(HorizontalAlignment), value); }
        public TableWidthUnit PreferredWidth { get => Get<TableWidthUnit>(nameof(PreferredWidth), null); set => SetLocal(nameof(PreferredWidth), value); }
    }

    public class TableRowProperties : DocumentElementPropertiesBase
    {
        internal TableRowProperties(object owner) : base(owner) { }

        public double Height { get => Get(nameof(Height), 0d); set => SetLocal(nameof(Height), value); }
    }

    public class TableCellProperties : DocumentElementPropertiesBase
    {
        internal TableCellProperties(object owner) : base(owner) { }

        public TableCellBorders Borders { get => Get<TableCellBorders>(nameof(Borders), null); set => SetLocal(nameof(Borders), value); }
    }

    /// <summary>A named or anonymous set of values, one container per kind of element.</summary>
    public class StyleDefinition
    {
        public StyleDefinition() : this(StyleType.Character) { }

        public StyleDefinition(StyleType type)
        {
            Type = type;
            SpanProperties = new SpanProperties(this);
            ParagraphProperties = new ParagraphProperties(this);
            TableProperties = new TableProperties(this);
            TableRowProperties = new TableRowProperties(this);
            TableCellProperties = new TableCellProperties(this);
        }

        public StyleDefinition(string name, StyleType type) : this(type) => Name = name;

        public StyleDefinition(StyleDefinition other) : this(other?.Type ?? StyleType.Character)
        {
            if (other != null)
            {
                Name = other.Name;
                DisplayName = other.DisplayName;
                BasedOn = other.BasedOn;
                CopyPropertiesFrom(other);
            }
        }

        public string Name { get; set; }
        public string DisplayName { get; set; }
        public StyleType Type { get; set; }
        public StyleDefinition BasedOn { get; set; }
        /// <summary>
        /// Assigning BasedOnName does nothing in this stub, since the name is only read back from
        /// BasedOn; in Telerik the assigned name is kept and used to find the base style.
        /// </summary>
        public string BasedOnName { get => BasedOn?.Name; set { } }
        public bool IsPrimary { get; set; }
        public StyleDefinition LinkedStyle { get; set; }
        public SpanProperties SpanProperties { get; }
        public ParagraphProperties ParagraphProperties { get; }
        public TableProperties TableProperties { get; }
        public TableRowProperties TableRowProperties { get; }
        public TableCellProperties TableCellProperties { get; }

        private IEnumerable<DocumentElementPropertiesBase> All => new DocumentElementPropertiesBase[] { SpanProperties, ParagraphProperties, TableProperties, TableRowProperties, TableCellProperties };

        /// <summary>Takes every value the other style holds, over this style's own.</summary>
        public void CopyPropertiesFrom(StyleDefinition other)
        {
            if (other == null) return;
            SpanProperties.CopyValuesFrom(other.SpanProperties);
            ParagraphProperties.CopyValuesFrom(other.ParagraphProperties);
            TableProperties.CopyValuesFrom(other.TableProperties);
            TableRowProperties.CopyValuesFrom(other.TableRowProperties);
            TableCellProperties.CopyValuesFrom(other.TableCellProperties);
        }

        /// <summary>Takes only the values this style does not hold yet.</summary>
        public void MergePropertiesWith(StyleDefinition other)
        {
            if (other == null) return;
            foreach (var (mine, theirs) in All.Zip(other.All))
            {
                foreach (var kv in theirs.Values.ToArray())
                {
                    if (!mine.TryGetLocal(kv.Key, out _)) mine.SetLocal(kv.Key, kv.Value);
                }
            }
        }

        internal bool TryGetValue(string name, out object value)
        {
            foreach (var p in All)
            {
                if (p.TryGetLocal(name, out value)) return true;
            }
            if (BasedOn != null && BasedOn != this) return BasedOn.TryGetValue(name, out value);
            value = null;
            return false;
        }

        public object GetPropertyValue(IStylePropertyDefinition property) => TryGetValue(property.Name, out var v) ? v : null;

        /// <summary>The property as this style holds it; Local when the style itself sets it.</summary>
        public StyleProperty<T, TC> GetProperty<T, TC>(StylePropertyDefinition<T, TC> property)
        {
            var container = All.FirstOrDefault(p => p.TryGetLocal(property.Name, out _)) ?? SpanProperties;
            var source = container.TryGetLocal(property.Name, out _) ? RadValueSource.Local : RadValueSource.Default;
            return new StyleProperty<T, TC>(property, source,
                () => TryGetValue(property.Name, out var v) ? (true, v) : (false, null),
                v => container.SetLocal(property.Name, v),
                () => container.ClearLocal(property.Name));
        }

        public override string ToString() => Name ?? base.ToString();
    }

    /// <summary>The named styles of one document.</summary>
    public class StyleRepository : IEnumerable<StyleDefinition>
    {
        private readonly Dictionary<string, StyleDefinition> _styles = new();

        public StyleDefinition this[string name] => name != null && _styles.TryGetValue(name, out var s) ? s : null;

        public void Add(StyleDefinition style) => _styles[style.Name] = style;

        public bool Remove(StyleDefinition style) => style?.Name != null && _styles.Remove(style.Name);

        public bool Contains(string name) => name != null && _styles.ContainsKey(name);

        public bool Contains(StyleDefinition style) => style?.Name != null && _styles.ContainsKey(style.Name);

        public StyleDefinition GetValueOrNull(string name, bool useLinkedStyle = false) => this[name];

        public int Count => _styles.Count;

        public IEnumerator<StyleDefinition> GetEnumerator() => _styles.Values.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

}

namespace Telerik.Windows.Documents.Model
{
    public static class RadDocumentDefaultStyles
    {
        public const string NormalStyleName = "Normal";
        public const string DefaultDocumentStyleName = "DefaultDocumentStyle";
    }
}
