// Stand-in for Telerik's flow-document model (Telerik.Windows.Documents.Model): the element tree
// with parents, ordered children and sibling links. It keeps its content for real so that visitors
// and exporters can walk it; it derives from no WPF type.
using System.Collections;
using Telerik.Windows.Documents.Model.Styles;

namespace Telerik.Windows.Documents.Model;

public abstract class DocumentElement
{
    internal List<DocumentElement> ChildList = new();
    private DocumentElementCollection _children;

    protected DocumentElement()
    {
        Properties = new DocumentElementPropertiesBase(this);
    }

    /// <summary>Local property values of this element; styles and defaults are looked up behind them.</summary>
    internal DocumentElementPropertiesBase Properties;

    public DocumentElement Parent { get; internal set; }

    public DocumentElementCollection Children => _children ??= new DocumentElementCollection(this);

    public string Tag { get; set; }

    public string StyleName
    {
        get => Properties.GetLocal<string>("StyleName");
        set => Properties.SetLocal("StyleName", value);
    }

    public StyleDefinition Style
    {
        get => Properties.GetLocal<StyleDefinition>("Style");
        set => Properties.SetLocal("Style", value);
    }

    public DocumentElement PreviousSibling
    {
        get
        {
            if (Parent == null) return null;
            int i = Parent.ChildList.IndexOf(this);
            return i > 0 ? Parent.ChildList[i - 1] : null;
        }
    }

    public DocumentElement NextSibling
    {
        get
        {
            if (Parent == null) return null;
            int i = Parent.ChildList.IndexOf(this);
            return i >= 0 && i < Parent.ChildList.Count - 1 ? Parent.ChildList[i + 1] : null;
        }
    }

    public virtual bool IsEmpty => ChildList.Count == 0;

    public RadDocument GetRootDocument()
    {
        DocumentElement e = this;
        while (e.Parent != null) e = e.Parent;
        return e as RadDocument;
    }

    public RadDocument Document => GetRootDocument();

    /// <summary>The element was taken out of its document.</summary>
    public bool IsDeleted => GetRootDocument() == null;

    public T GetParentOfType<T>() where T : DocumentElement
    {
        for (var e = Parent; e != null; e = e.Parent)
            if (e is T t) return t;
        return null;
    }

    /// <summary>All descendants of type T, in document order.</summary>
    public IEnumerable<T> EnumerateChildrenOfType<T>() where T : DocumentElement
    {
        foreach (var child in ChildList.ToArray())
        {
            if (child is T t) yield return t;
            foreach (var d in child.EnumerateChildrenOfType<T>()) yield return d;
        }
    }

    /// <summary>A new empty element of this element's type.</summary>
    protected virtual DocumentElement CreateNewElementInstance() => (DocumentElement)Activator.CreateInstance(GetType(), true);

    protected virtual void CopyPropertiesFromOverride(DocumentElement fromElement)
    {
        Properties.CopyFrom(fromElement.Properties);
        Tag = fromElement.Tag;
    }

    /// <summary>Copies an element's own content (such as a span's text), not its children.</summary>
    protected virtual void CopyContentFromOverride(DocumentElement fromElement)
    {
    }

    /// <summary>An element of the same type with the same properties and own content, without children.</summary>
    public DocumentElement CreateShallowCopy()
    {
        var copy = CreateNewElementInstance();
        copy.CopyPropertiesFromOverride(this);
        copy.CopyContentFromOverride(this);
        return copy;
    }

    public virtual DocumentElement CreateDeepCopy()
    {
        var copy = CreateShallowCopy();
        foreach (var child in ChildList)
            copy.Children.Add(child.CreateDeepCopy());
        return copy;
    }

    public void CopyPropertiesFrom(DocumentElement other) => CopyPropertiesFromOverride(other);


    /// <summary>Copies the values a style holds onto this element as local values.</summary>
    public void CopyPropertiesFromStyle(StyleDefinition style)
    {
        if (style == null) return;
        Properties.CopyValuesFrom(style.SpanProperties);
        Properties.CopyValuesFrom(style.ParagraphProperties);
        Properties.CopyValuesFrom(style.TableProperties);
        Properties.CopyValuesFrom(style.TableRowProperties);
        Properties.CopyValuesFrom(style.TableCellProperties);
    }

    /// <summary>A style holding this element's local values.</summary>
    public StyleDefinition ExtractStyleFromLocalProperties()
    {
        var style = new StyleDefinition(StyleTypeOf(this));
        style.SpanProperties.CopyValuesFrom(Properties);
        style.ParagraphProperties.CopyValuesFrom(Properties);
        style.TableProperties.CopyValuesFrom(Properties);
        style.TableRowProperties.CopyValuesFrom(Properties);
        style.TableCellProperties.CopyValuesFrom(Properties);
        return style;
    }

    /// <summary>A style holding the effective values: the named style first, then local values over it.</summary>
    public StyleDefinition ExtractStyleFromProperties()
    {
        var style = new StyleDefinition(StyleTypeOf(this));
        var named = StyleName != null ? GetRootDocument()?.StyleRepository[StyleName] : null;
        if (named != null) style.CopyPropertiesFrom(named);
        if (Style != null) style.CopyPropertiesFrom(Style);
        var local = ExtractStyleFromLocalProperties();
        style.CopyPropertiesFrom(local);
        return style;
    }

    internal static StyleType StyleTypeOf(DocumentElement e) => e switch
    {
        Paragraph => StyleType.Paragraph,
        Table => StyleType.Table,
        TableCell => StyleType.TableCell,
        Section => StyleType.Section,
        _ => StyleType.Character
    };

    /// <summary>Resolves a property: local value, then own style, then named style, then default.</summary>
    internal T GetEffective<T>(string name, T defaultValue)
    {
        if (Properties.TryGetLocal(name, out var v)) return (T)v;
        if (Style != null && Style.TryGetValue(name, out v)) return (T)v;
        var doc = GetRootDocument();
        if (StyleName != null && doc?.StyleRepository[StyleName] is StyleDefinition named && named.TryGetValue(name, out v)) return (T)v;
        return defaultValue;
    }

    internal RadValueSource GetValueSource(string name)
    {
        if (Properties.TryGetLocal(name, out _)) return RadValueSource.Local;
        if (Style != null && Style.TryGetValue(name, out _)) return RadValueSource.Style;
        var doc = GetRootDocument();
        if (StyleName != null && doc?.StyleRepository[StyleName] is StyleDefinition named && named.TryGetValue(name, out _)) return RadValueSource.Style;
        return RadValueSource.Default;
    }

    public void ClearValue(IStylePropertyDefinition property) => Properties.ClearLocal(property.Name);

    /// <summary>The property as this element resolves it: its value and where that comes from.</summary>
    public StyleProperty<T, TC> GetStyleProperty<T, TC>(StylePropertyDefinition<T, TC> property) =>
        new StyleProperty<T, TC>(property, GetValueSource(property.Name),
            () => ResolveValue(property.Name),
            v => Properties.SetLocal(property.Name, v),
            () => Properties.ClearLocal(property.Name));

    /// <summary>Local value, own style, named style, then the typed property's default.</summary>
    private (bool, object) ResolveValue(string name)
    {
        if (GetValueSource(name) != RadValueSource.Default) return (true, GetEffective<object>(name, null));
        var typed = GetType().GetProperty(name);
        return typed != null && typed.CanRead ? (true, typed.GetValue(this)) : (false, null);
    }

    internal void RaiseChanged() => GetRootDocument()?.OnContentChanged();
}

/// <summary>The ordered children of one element; adding moves the element under the owner.</summary>
public class DocumentElementCollection : IEnumerable<DocumentElement>
{
    protected readonly DocumentElement Owner;

    internal DocumentElementCollection(DocumentElement owner) => Owner = owner;

    public int Count => Owner.ChildList.Count;
    public DocumentElement First => Owner.ChildList.FirstOrDefault();
    public DocumentElement Last => Owner.ChildList.LastOrDefault();
    public DocumentElement this[int index] => Owner.ChildList[index];

    public void Add(DocumentElement item) => Insert(Owner.ChildList.Count, item);

    public void AddRange(IEnumerable<DocumentElement> items)
    {
        foreach (var i in items.ToArray()) Add(i);
    }

    public void AddBefore(DocumentElement existing, DocumentElement item) => Insert(Owner.ChildList.IndexOf(existing), item);

    public void AddAfter(DocumentElement existing, DocumentElement item) => Insert(Owner.ChildList.IndexOf(existing) + 1, item);

    public void Insert(int index, DocumentElement item)
    {
        if (index < 0) throw new ArgumentOutOfRangeException(nameof(index));
        item.Parent?.Children.Remove(item);
        Owner.ChildList.Insert(index, item);
        item.Parent = Owner;
        Owner.GetRootDocument()?.OnElementAdded(item);
    }

    public bool Remove(DocumentElement item)
    {
        var doc = Owner.GetRootDocument();
        if (!Owner.ChildList.Remove(item)) return false;
        item.Parent = null;
        doc?.OnElementRemoved(item, Owner);
        return true;
    }

    public void RemoveAt(int index) => Remove(Owner.ChildList[index]);

    public void Clear()
    {
        foreach (var c in Owner.ChildList.ToArray()) Remove(c);
    }

    public bool Contains(DocumentElement item) => Owner.ChildList.Contains(item);
    public int IndexOf(DocumentElement item) => Owner.ChildList.IndexOf(item);

    public IEnumerator<DocumentElement> GetEnumerator() => Owner.ChildList.ToList().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>A typed view over an element's children, as Telerik's Inlines, Blocks, Rows and Cells are.</summary>
public class DocumentElementCollection<T> : IEnumerable<T> where T : DocumentElement
{
    private readonly DocumentElementCollection _inner;

    internal DocumentElementCollection(DocumentElement owner) => _inner = owner.Children;

    public int Count => _inner.Count;
    public T First => (T)_inner.First;
    public T Last => (T)_inner.Last;
    public T this[int index] => (T)_inner[index];
    public void Add(T item) => _inner.Add(item);
    public void AddRange(IEnumerable<T> items)
    {
        foreach (var i in items.ToArray()) _inner.Add(i);
    }
    public void AddBefore(T existing, T item) => _inner.AddBefore(existing, item);
    public void AddAfter(T existing, T item) => _inner.AddAfter(existing, item);
    public void Insert(int index, T item) => _inner.Insert(index, item);
    public bool Remove(T item) => _inner.Remove(item);
    public void RemoveAt(int index) => _inner.RemoveAt(index);
    public void Clear() => _inner.Clear();
    public bool Contains(T item) => _inner.Contains(item);
    public int IndexOf(T item) => _inner.IndexOf(item);
    public IEnumerator<T> GetEnumerator() => _inner.Cast<T>().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public sealed class InlineCollection : DocumentElementCollection<Inline>
{
    internal InlineCollection(DocumentElement owner) : base(owner) { }
}

public sealed class BlockCollection : DocumentElementCollection<Block>
{
    internal BlockCollection(DocumentElement owner) : base(owner) { }
}

public sealed class SectionCollection : DocumentElementCollection<Section>
{
    internal SectionCollection(DocumentElement owner) : base(owner) { }
}

public sealed class TableRowCollection : DocumentElementCollection<TableRow>
{
    internal TableRowCollection(DocumentElement owner) : base(owner) { }
}

public sealed class TableCellCollection : DocumentElementCollection<TableCell>
{
    internal TableCellCollection(DocumentElement owner) : base(owner) { }
}

public class DocumentElementAddedEventArgs : EventArgs
{
    public DocumentElementAddedEventArgs(DocumentElement element) => DocumentElement = element;
    public DocumentElement DocumentElement { get; }
}

public class DocumentElementRemovedEventArgs : EventArgs
{
    public DocumentElementRemovedEventArgs(DocumentElement element, DocumentElement parent)
    {
        DocumentElement = element;
        Parent = parent;
    }
    public DocumentElement DocumentElement { get; }
    public DocumentElement Parent { get; }
}
