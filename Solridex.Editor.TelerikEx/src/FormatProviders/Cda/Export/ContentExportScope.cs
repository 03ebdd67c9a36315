/*
 * Collects the inline content of a part of a Telerik document as CDA narrative items while a
 * document visitor walks it. Each Visit method appends to Items in document order, and
 * BuildContent hands that list back to the caller. The only state the methods share is _qtDepth,
 * which counts the QT ranges open at the current point; while it is above zero, spans are written
 * as content elements with a template source and never as bare text. Spans return Skip, while
 * breaks and range markers return Continue.
 */
using Solridex.Editor.TelerikEx.Feedback;
using Solridex.Editor.TelerikEx.QT;
using Solridex.Editor.TelerikEx.VoiceCursor;

using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders;


namespace Solridex.Editor.TelerikEx.FormatProviders.Cda.Export
{
    /// <summary>
    /// Base scope for inline content: spans become text or content elements carrying their style
    /// codes, speech timing and template source; breaks become br; feedback bookmark markers
    /// become empty content elements with ".begin"/".end" ids.
    /// </summary>
    public class ContentExportScope : RadDocumentVisitorBase
    {
        public ContentExportScope(RadDocumentVisitorBase parentScope)
        {
            this.ParentScope = parentScope;
        }

        /// <summary>
        /// Kept for derived scopes, since it is protected.
        /// </summary>
        protected RadDocumentVisitorBase ParentScope { get; }

        public List<object> Items { get; } = new List<object>();

        /// <summary>
        /// True as soon as any item has been added, including a break or an empty bookmark marker.
        /// </summary>
        public bool HasContent => this.Items.Count > 0;

        private int _qtDepth;

        public virtual IEnumerable<object> BuildContent()
        {
            return this.Items;
        }

        public override VisitorAction VisitSpan(Span span)
        {
            // Empty spans add nothing, so no empty text node or empty content element is written.
            if (string.IsNullOrEmpty(span.Text))
            {
                return VisitorAction.Skip;
            }

            // Formatting is only looked at when the span or its style sets any value.
            var styledSpan = span.Style != null || span.StyleName != null || span.ExtractStyleFromLocalProperties().SpanProperties.HasLocalValues();
            // For an unstyled span, styleCode stays null and the element name stays "content", so
            // only speech timing or an open QT range can still turn it into an element.
            var styleCode = styledSpan ? GetStyleCode(span) : null;
            var elementName = styledSpan ? GetElementName(span) : "content";
            // A null fragment leaves the startTime and endTime attributes out.
            var voiceFragment = span.GetVoiceFragment();

            // With nothing to carry, the text goes in as a bare string and is later written as an
            // XML text node.
            if (styleCode == null && elementName == "content" && voiceFragment == null && this._qtDepth == 0)
            {
                this.Items.Add(span.Text);
                return VisitorAction.Skip;
            }

            // Example: a bold span "x" inside one QT range gives a content element with StyleCode
            // "Bold", Source "template" and the text "x".
            var content = new Model.Content
            {
                StyleCode = styleCode,
                ElementName = elementName,
                StartTime = voiceFragment?.StartMillis.ToString(),
                EndTime = voiceFragment?.EndMillis.ToString(),
                Source = this._qtDepth > 0 ? "template" : null
            };
            content.Items.Add(span.Text);
            this.Items.Add(content);

            return VisitorAction.Skip;
        }

        /// <summary>Bold, Italics and Underline, space separated, as the importer reads them.</summary>
        private static string GetStyleCode(Span span)
        {
            var codes = new List<string>();
            // Any weight above Normal, such as SemiBold or Black, counts as bold.
            if (span.FontWeight > System.Windows.FontWeights.Normal)
            {
                codes.Add("Bold");
            }
            if (span.FontStyle == System.Windows.FontStyles.Italic)
            {
                codes.Add("Italics");
            }
            if (span.UnderlineDecoration != null && span.UnderlineDecoration != UnderlineTypes.None)
            {
                codes.Add("Underline");
            }
            // A bold, italic, underlined span gives "Bold Italics Underline", always in that
            // order. Null makes the styleCode attribute drop out.
            return codes.Count > 0 ? string.Join(" ", codes) : null;
        }

        private static string GetElementName(Span span)
        {
            if (span.BaselineAlignment == BaselineAlignment.Subscript)
            {
                return "sub";
            }
            if (span.BaselineAlignment == BaselineAlignment.Superscript)
            {
                return "sup";
            }
            // Every other alignment keeps the default element name.
            return "content";
        }

        public override VisitorAction VisitBreak(Telerik.Windows.Documents.Model.Break br)
        {
            // Continue lets the visitor go on past the break.
            this.Items.Add(new Model.Break());
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitQTRangeStart(QTRangeStart qtRangeStart)
        {
            // Nested ranges each add one, so the template source holds until the outermost range
            // closes.
            this._qtDepth++;
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitQTRangeEnd(QTRangeEnd qtRangeEnd)
        {
            // An end with no open range leaves the depth at zero instead of going negative.
            if (this._qtDepth > 0)
            {
                this._qtDepth--;
            }
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitFeedbackBookmarkRangeStart(FeedbackBookmarkRangeStart feedbackBookmarkRangeStart)
        {
            // A start with Id 7 gives "7.begin", an empty content element that marks the position.
            this.Items.Add(new Model.Content { BookmarkId = $"{feedbackBookmarkRangeStart.Id}.begin" });
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitFeedbackBookmarkRangeEnd(FeedbackBookmarkRangeEnd feedbackBookmarkRangeEnd)
        {
            // An end whose start is unknown adds nothing. Otherwise it reuses the start's id, so
            // the pair reads "7.begin" and "7.end".
            if (feedbackBookmarkRangeEnd.FeedbackBookmarkRangeStart != null)
            {
                this.Items.Add(new Model.Content { BookmarkId = $"{feedbackBookmarkRangeEnd.FeedbackBookmarkRangeStart.Id}.end" });
            }
            return VisitorAction.Continue;
        }
    }
}
