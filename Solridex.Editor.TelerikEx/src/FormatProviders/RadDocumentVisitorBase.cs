/*
 * Gives a walk over Telerik's document tree in two parts: a base visitor whose every method
 * returns Continue, and extension methods that call a visitor in document order. Accept starts
 * Walk, which makes the start call for an element, then, for a container, walks its children
 * depth-first and makes the end call. Inline elements get only the start-side call. A Stop from
 * any call climbs back through every Walk to Accept, and no further visitor method runs.
 */
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Feedback;
using Solridex.Editor.TelerikEx.HorizontalRule;
using Solridex.Editor.TelerikEx.QT;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.FormatProviders;

/// <summary>
/// A visitor that continues everywhere; subclasses override the calls they care about.
/// </summary>
public abstract class RadDocumentVisitorBase : IRadDocumentVisitor
{
    /// <summary>
    /// Because every default returns Continue, a subclass that overrides only VisitSpan still
    /// reaches every span: no container skips its children unless its own start method is
    /// overridden to return Skip.
    /// </summary>
    public virtual VisitorAction VisitDocumentStart(RadDocument document) => VisitorAction.Continue;
    public virtual VisitorAction VisitDocumentEnd(RadDocument document) => VisitorAction.Continue;
    public virtual VisitorAction VisitSectionStart(Section section) => VisitorAction.Continue;
    public virtual VisitorAction VisitSectionEnd(Section section) => VisitorAction.Continue;
    public virtual VisitorAction VisitTableStart(Table table) => VisitorAction.Continue;
    public virtual VisitorAction VisitTableEnd(Table table) => VisitorAction.Continue;
    public virtual VisitorAction VisitTableRowStart(TableRow row) => VisitorAction.Continue;
    public virtual VisitorAction VisitTableRowEnd(TableRow row) => VisitorAction.Continue;
    public virtual VisitorAction VisitTableCellStart(TableCell cell) => VisitorAction.Continue;
    public virtual VisitorAction VisitTableCellEnd(TableCell cell) => VisitorAction.Continue;
    /// <summary>
    /// Reached only for blocks that no earlier arm of the walk's Start switch matches, so
    /// paragraphs and tables never come here; VisitBlockEnd pairs with it the same way.
    /// </summary>
    public virtual VisitorAction VisitBlockStart(Block block) => VisitorAction.Continue;
    public virtual VisitorAction VisitBlockEnd(Block block) => VisitorAction.Continue;
    public virtual VisitorAction VisitParagraphStart(Paragraph paragraph) => VisitorAction.Continue;
    public virtual VisitorAction VisitParagraphEnd(Paragraph paragraph) => VisitorAction.Continue;
    /// <summary>
    /// Gets only the inlines that are not a Span, a Break or one of the listed range markers.
    /// </summary>
    public virtual VisitorAction VisitInline(Inline inline) => VisitorAction.Continue;
    public virtual VisitorAction VisitSpan(Span span) => VisitorAction.Continue;
    /// <summary>
    /// Range start and end markers are inlines: each gets this one call when the walk meets it, and
    /// never a matching end call.
    /// </summary>
    public virtual VisitorAction VisitQTRangeStart(QTRangeStart qtRangeStart) => VisitorAction.Continue;
    public virtual VisitorAction VisitQTRangeEnd(QTRangeEnd qtRangeEnd) => VisitorAction.Continue;
    public virtual VisitorAction VisitFeedbackBookmarkRangeStart(FeedbackBookmarkRangeStart feedbackBookmarkRangeStart) => VisitorAction.Continue;
    public virtual VisitorAction VisitFeedbackBookmarkRangeEnd(FeedbackBookmarkRangeEnd feedbackBookmarkRangeEnd) => VisitorAction.Continue;
    public virtual VisitorAction VisitBreak(Break br) => VisitorAction.Continue;
    public virtual VisitorAction VisitHorizontalRuleStart(HorizontalRuleRangeStart horizontalRuleStart) => VisitorAction.Continue;
    public virtual VisitorAction VisitHorizontalRuleEnd(HorizontalRuleRangeEnd horizontalRuleEnd) => VisitorAction.Continue;
    public virtual VisitorAction VisitSectionTitleRangeStart(SectionTitleRangeStart sectionTitleRangeStart) => VisitorAction.Continue;
    public virtual VisitorAction VisitSectionTitleRangeEnd(SectionTitleRangeEnd sectionTitleRangeEnd) => VisitorAction.Continue;
    public virtual VisitorAction VisitCustomMarkupRangeStart(CustomMarkupRangeStart customMarkupRangeStart) => VisitorAction.Continue;
    public virtual VisitorAction VisitCustomMarkupRangeEnd(CustomMarkupRangeEnd customMarkupRangeEnd) => VisitorAction.Continue;
}

/// <summary>
/// Walks an element and its children in document order, calling the visitor's Start and End for
/// containers and one call for each inline. Skip leaves out the element's children and its End
/// call; Stop ends the whole walk.
/// </summary>
public static class RadDocumentVisitorExtensions
{
    /// <summary>
    /// Returns Stop only if some visitor method returned Stop; a Skip, even on the element itself,
    /// comes back as Continue.
    /// </summary>
    public static VisitorAction Accept(this DocumentElement element, IRadDocumentVisitor visitor)
    {
        return Walk(element, visitor) == VisitorAction.Stop ? VisitorAction.Stop : VisitorAction.Continue;
    }

    private static VisitorAction Walk(DocumentElement element, IRadDocumentVisitor visitor)
    {
        var start = Start(element, visitor);
        if (start == VisitorAction.Stop)
        {
            return VisitorAction.Stop;
        }
        // Skip leaves out the children and the End call but lets the siblings go on. For example,
        // if VisitParagraphStart returns Skip for a paragraph of two spans, neither VisitSpan nor
        // VisitParagraphEnd runs for it, and the next paragraph is still walked. Inlines stop here
        // because their one call is their start.
        if (start == VisitorAction.Skip || element is Inline)
        {
            return VisitorAction.Continue;
        }
        foreach (var child in element.Children)
        {
            if (Walk(child, visitor) == VisitorAction.Stop)
            {
                return VisitorAction.Stop;
            }
        }
        // A Skip from an end call has nothing left to skip, so only Stop counts here.
        return End(element, visitor) == VisitorAction.Stop ? VisitorAction.Stop : VisitorAction.Continue;
    }

    /// <summary>
    /// The first arm that matches wins, so the specific types stand before Block and Inline. An
    /// element of no listed type gets Continue, and its children are still walked.
    /// </summary>
    private static VisitorAction Start(DocumentElement element, IRadDocumentVisitor visitor) => element switch
    {
        RadDocument d => visitor.VisitDocumentStart(d),
        Section s => visitor.VisitSectionStart(s),
        Table t => visitor.VisitTableStart(t),
        TableRow r => visitor.VisitTableRowStart(r),
        TableCell c => visitor.VisitTableCellStart(c),
        Paragraph p => visitor.VisitParagraphStart(p),
        Block b => visitor.VisitBlockStart(b),
        Span s => visitor.VisitSpan(s),
        Break br => visitor.VisitBreak(br),
        QTRangeStart q => visitor.VisitQTRangeStart(q),
        QTRangeEnd q => visitor.VisitQTRangeEnd(q),
        FeedbackBookmarkRangeStart f => visitor.VisitFeedbackBookmarkRangeStart(f),
        FeedbackBookmarkRangeEnd f => visitor.VisitFeedbackBookmarkRangeEnd(f),
        HorizontalRuleRangeStart h => visitor.VisitHorizontalRuleStart(h),
        HorizontalRuleRangeEnd h => visitor.VisitHorizontalRuleEnd(h),
        SectionTitleRangeStart t => visitor.VisitSectionTitleRangeStart(t),
        SectionTitleRangeEnd t => visitor.VisitSectionTitleRangeEnd(t),
        CustomMarkupRangeStart m => visitor.VisitCustomMarkupRangeStart(m),
        CustomMarkupRangeEnd m => visitor.VisitCustomMarkupRangeEnd(m),
        Inline i => visitor.VisitInline(i),
        _ => VisitorAction.Continue
    };

    /// <summary>
    /// Only the listed containers call the visitor here; any other element ends with Continue.
    /// </summary>
    private static VisitorAction End(DocumentElement element, IRadDocumentVisitor visitor) => element switch
    {
        RadDocument d => visitor.VisitDocumentEnd(d),
        Section s => visitor.VisitSectionEnd(s),
        Table t => visitor.VisitTableEnd(t),
        TableRow r => visitor.VisitTableRowEnd(r),
        TableCell c => visitor.VisitTableCellEnd(c),
        Paragraph p => visitor.VisitParagraphEnd(p),
        Block b => visitor.VisitBlockEnd(b),
        _ => VisitorAction.Continue
    };
}
