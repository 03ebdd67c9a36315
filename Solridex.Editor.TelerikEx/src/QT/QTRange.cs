using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.QT;

/// <summary>
/// Start of a quick-text (template) range: text inserted from a template, which the HTML export
/// marks with the SolridexTempl class. Typing inside splits the range.
/// </summary>
public class QTRangeStart : AnnotationRangeStart
{
    public override bool IsCopyable => true;

    protected override DocumentElement CreateNewElementInstance() => new QTRangeStart();
}

public class QTRangeEnd : AnnotationRangeEnd
{
    public override bool IsCopyable => true;

    protected override DocumentElement CreateNewElementInstance() => new QTRangeEnd();

    protected override AnnotationRangeStart CreateRangeStartInstance() => new QTRangeStart();
}
