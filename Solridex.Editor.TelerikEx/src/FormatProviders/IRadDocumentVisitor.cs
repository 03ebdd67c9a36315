/*
 * Declares visitor contracts for walking a RadDocument tree. Containers and the custom range
 * markers get paired start and end callbacks, while inlines, spans and breaks get a single call.
 * Every callback returns a VisitorAction, so the visitor tells the walker how to go on after each
 * element. A generic interface narrows the same start/end pairing to one element type T.
 */
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Feedback;
using Solridex.Editor.TelerikEx.HorizontalRule;
using Solridex.Editor.TelerikEx.QT;
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.FormatProviders;

/// <summary>
/// Result type of every visit callback in this file and of IHtmlVisitor.
/// </summary>
public enum VisitorAction
{
    Continue,
    Skip,
    Stop,
    NotImplemented
}

/// <summary>
/// Implementers must supply every callback; those with nothing to do still have to return a
/// VisitorAction.
/// </summary>
public interface IRadDocumentVisitor
{
    VisitorAction VisitDocumentStart(RadDocument document);
    VisitorAction VisitDocumentEnd(RadDocument document);
    VisitorAction VisitSectionStart(Section section);
    VisitorAction VisitSectionEnd(Section section);
    VisitorAction VisitTableStart(Table table);
    VisitorAction VisitTableEnd(Table table);
    VisitorAction VisitTableRowStart(TableRow row);
    VisitorAction VisitTableRowEnd(TableRow row);
    VisitorAction VisitTableCellStart(TableCell cell);
    VisitorAction VisitTableCellEnd(TableCell cell);
    VisitorAction VisitBlockStart(Block block);
    VisitorAction VisitBlockEnd(Block block);
    VisitorAction VisitParagraphStart(Paragraph paragraph);
    VisitorAction VisitParagraphEnd(Paragraph paragraph);
    VisitorAction VisitInline(Inline inline);
    VisitorAction VisitSpan(Span span);
    VisitorAction VisitQTRangeStart(QTRangeStart qtRangeEnd);
    VisitorAction VisitQTRangeEnd(QTRangeEnd qtRangeEnd);
    VisitorAction VisitFeedbackBookmarkRangeStart(FeedbackBookmarkRangeStart feedbackBookmarkRangeStart);
    VisitorAction VisitFeedbackBookmarkRangeEnd(FeedbackBookmarkRangeEnd feedbackBookmarkRangeEnd);
    VisitorAction VisitBreak(Break br);
    VisitorAction VisitHorizontalRuleStart(HorizontalRuleRangeStart horizontalRuleStart);
    VisitorAction VisitHorizontalRuleEnd(HorizontalRuleRangeEnd horizontalRuleEnd);
    VisitorAction VisitSectionTitleRangeStart(SectionTitleRangeStart sectionTitleRangeStart);
    VisitorAction VisitSectionTitleRangeEnd(SectionTitleRangeEnd sectionTitleRangeEnd);
    VisitorAction VisitCustomMarkupRangeStart(CustomMarkupRangeStart customMarkupRangeStart);
    VisitorAction VisitCustomMarkupRangeEnd(CustomMarkupRangeEnd customMarkupRangeEnd);
}

/// <summary>
/// The constraint limits T to DocumentElement types, so any Telerik document node type can be the
/// subject of a single-type visitor.
/// </summary>
public interface IRadDocumentVisitor<T> where T : DocumentElement
{
    VisitorAction VisitElementStart(T element);
    VisitorAction VisitElementEnd(T element);
}
