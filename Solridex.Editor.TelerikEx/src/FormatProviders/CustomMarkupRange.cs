using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.FormatProviders;

/// <summary>
/// One attribute of a custom markup element.
/// </summary>
public class CustomMarkupAttribute
{
    public string Name { get; set; }

    public string Value { get; set; }
}

/// <summary>
/// Marks where an HTML element of the given name opens, so that the HTML export writes it back
/// around the content of the range.
/// </summary>
public class CustomMarkupRangeStart : AnnotationRangeStart
{
    public string Name { get; set; }

    public List<CustomMarkupAttribute> Attributes { get; set; }

    public override bool IsCopyable => true;

    protected override DocumentElement CreateNewElementInstance() => new CustomMarkupRangeStart();

    protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
    {
        base.CopyPropertiesFromOverride(fromElement);
        var other = (CustomMarkupRangeStart)fromElement;
        Name = other.Name;
        Attributes = other.Attributes?.Select(a => new CustomMarkupAttribute { Name = a.Name, Value = a.Value }).ToList();
    }
}

public class CustomMarkupRangeEnd : AnnotationRangeEnd
{
    public override bool IsCopyable => true;

    protected override DocumentElement CreateNewElementInstance() => new CustomMarkupRangeEnd();

    protected override AnnotationRangeStart CreateRangeStartInstance() => new CustomMarkupRangeStart();
}
