/*
 * Turns a RadDocument into HTML text by walking it as a visitor: each Start/End callback writes
 * the opening or closing tags for one document element through an XmlValidatingWriter. A stack of
 * CSS styles runs alongside the walk. Each container pushes its style on entry and pops it on
 * exit, so every style attribute is rendered against the style of the enclosing element. Two
 * integer stacks track open ul/ol and li elements by list level, and two lists hold custom-markup
 * ranges that stay open across spans. Paragraph callbacks coordinate with span, break and
 * horizontal-rule callbacks through the _pTagWritten flag, which records whether a block element
 * is currently open.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml;

using Solridex.Editor.TelerikEx.Feedback;
using Solridex.Editor.TelerikEx.HorizontalRule;
using Solridex.Editor.TelerikEx.QT;
using Solridex.Editor.TelerikEx.VoiceCursor;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using BaselineAlignment = Telerik.Windows.Documents.Model.BaselineAlignment;


namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    ///<summary>
    /// Web export (Exports documents to html)
    ///</summary> 
    public class RadDocumentToHtmlConverter : RadDocumentVisitorBase
    {
        /// <summary>
        /// All output goes through this writer. Its WriteEndElement overloads take the expected
        /// element name, plus alternative names where more than one kind of element may be open.
        /// </summary>
        private XmlValidatingWriter _htmlWriter;
        /// <summary>
        /// True between a QT range start and end; while it is set, every paragraph opened gets an
        /// inner font element with class SolridexTempl.
        /// </summary>
        private bool _isQT;
        /// <summary>
        /// True while a p, heading, pre or address element is open. VisitHorizontalRuleStart clears
        /// it when it closes the element early, and VisitSpan and VisitBreak reopen a p when they
        /// find it false.
        /// </summary>
        private bool _pTagWritten;
        /// <summary>
        /// Set when VisitParagraphStart pushes the paragraph's style, so VisitParagraphEnd pops it
        /// exactly once. It stays false for paragraphs written as a lone hr.
        /// </summary>
        private bool _paragraphStylePushed;
        /// <summary>
        /// Its bottom entry is the initial style pushed in the constructor, so the stack is never
        /// empty when a style string is computed.
        /// </summary>
        private readonly CssStyleStack _styles = new CssStyleStack();
        /// <summary>
        /// Holds the list level of each open ul/ol element, innermost on top.
        /// </summary>
        private readonly Stack<int> _listStack = new Stack<int>();
        /// <summary>
        /// Holds the list level of each open li element. Its count relative to _listStack drives
        /// the unwinding loops in VisitParagraphEnd.
        /// </summary>
        private readonly Stack<int> _listItemStack = new Stack<int>();
        /// <summary>
        /// Inline ("span") custom-markup ranges that have started but not yet ended. They are
        /// reopened at the start of each paragraph and closed at its end, so a range spanning
        /// paragraphs is written as one element per paragraph.
        /// </summary>
        private readonly List<CustomMarkupRangeStart> _inlineCustomMarkupRanges = new List<CustomMarkupRangeStart>();
        /// <summary>
        /// Block (non-span) custom-markup ranges opened by WriteCustomMarkupStartElements and not
        /// yet closed by WriteCustomMarkupEndElements.
        /// </summary>
        private readonly List<CustomMarkupRangeStart> _blockCustomMarkupRanges = new List<CustomMarkupRangeStart>();

        /// <summary>
        /// The caller's XmlWriter is wrapped, and the initial CSS style is pushed as the base that
        /// every later style is rendered against.
        /// </summary>
        public RadDocumentToHtmlConverter(XmlWriter writer)
        {
            this._htmlWriter = new XmlValidatingWriter(writer);
            this._styles.Push(CssStyle.GetInitialCssStyle());
        }

        /// <summary>
        /// Converts a style definition to CSS and pushes it, returning what the stack's Push
        /// returns. The callers that need a string render it with ToString.
        /// </summary>
        private CssStyle PushStyle(StyleDefinition styleDefinition)
        {
            CssStyle newCssStyle = RadToCssConversion.GetCssStyle(styleDefinition);
            return this._styles.Push(newCssStyle);
        }

        private CssStyle PushStyle(TableCell cell)
        {
            CssStyle newCssStyle = RadToCssConversion.GetCssStyle(cell);
            return this._styles.Push(newCssStyle);
        }

        private CssStyle PushStyle(TableRow row)
        {
            CssStyle newCssStyle = RadToCssConversion.GetCssStyle(row);
            return this._styles.Push(newCssStyle);
        }

        /// <summary>
        /// Pushes the list-level style and returns the computed style itself; PushListElement
        /// renders it with the parameterless ToString, not against the current style.
        /// </summary>
        private CssStyle PushStyle(DocumentList list, int listLevel)
        {
            CssStyle newCssStyle = RadToCssConversion.GetCssStyle(list, listLevel);
            this._styles.Push(newCssStyle);
            return newCssStyle;
        }

        /// <summary>
        /// Reads the current style before pushing, then renders the new style relative to that
        /// previous one. The pushed style stays on the stack, so every caller must pop it in its
        /// matching End callback.
        /// </summary>
        private string PushStyleAndGetCssString(StyleDefinition styleDefinition)
        {
            CssStyle currentStyle = this._styles.GetCurrentStyle();
            return this.PushStyle(styleDefinition).ToString(currentStyle);
        }

        private string PushStyleAndGetCssString(TableCell tableCell)
        {
            CssStyle currentStyle = this._styles.GetCurrentStyle();
            return this.PushStyle(tableCell).ToString(currentStyle);
        }

        private string PushStyleAndGetCssString(TableRow tableRow)
        {
            CssStyle currentStyle = this._styles.GetCurrentStyle();
            return this.PushStyle(tableRow).ToString(currentStyle);
        }

        /// <summary>
        /// Each pop must match one push made earlier in the walk. An extra or missing pop shifts
        /// every later style string onto the wrong base.
        /// </summary>
        private CssStyle PopStyle()
        {
            return this._styles.Pop();
        }

        /// <summary>
        /// Writes the marker comment, a head holding two internal style blocks, and opens body. For
        /// an empty document the body is closed at once and Skip is returned. Otherwise the body's
        /// style is pushed here and stays on the stack until VisitDocumentEnd.
        /// </summary>
        public override VisitorAction VisitDocumentStart(RadDocument document)
        {
            // STYLE needs an attribute to mark it for the html to word converter to use for filtering.
            this._htmlWriter.WriteComment("solridex-html");
            // Document element -> Head element
            this._htmlWriter.WriteStartElement("head");

            // Internal CSS styles
            this._htmlWriter.WriteStartElement("style");
            // The id lets this style block be found by its id later.
            this._htmlWriter.WriteAttributeString("id", "__solridexInternalStyle");
            this._htmlWriter.WriteAttributeString("type", "text/css");

            StringBuilder sb = new StringBuilder();

            // Style for text (without style).
            // mso-style-name:"SolridexDefault";
            // mso-style-parent:"";
            // solridex-style="strip"
            // => the attached style may be removed (filtered) before storing the document content somewhere

            sb.AppendLine(".SolridexDefault {mso-style-name: \"SolridexDefault\"; mso-style-parent: \"\"; solridex-style: strip}");

            // Styleless HTML elements
            sb.AppendLine("BODY {mso-style-name: \"SolridexDefault\"; mso-style-parent: \"\"; solridex-style: strip}");
            // Zeroes the default margins of block elements, so paragraphs written one after
            // another are not spaced apart.
            sb.AppendLine("P {MARGIN: 0mm 0mm 0pt;}");
            sb.AppendLine("LI {MARGIN: 0mm 0mm 0pt;}");
            sb.AppendLine("DIV {MARGIN: 0mm 0mm 0pt;}");
            sb.AppendLine("PRE {MARGIN: 0mm 0mm 0pt;}");

            // Style for raw text and formatted text (i.e. <font> and text that is surrounded with <span>)
            // Such style is removed before storing the document content somewhere.
            // 
            // mso-style-name:"SolridexAny";
            // mso-style-parent:"";
            // solridex-style="normal"

            sb.AppendLine(".SolridexAny {mso-style-name: \"SolridexAny\"; mso-style-parent: \"\"; solridex-style: normal}");
            sb.AppendLine("FONT {mso-style-name: \"SolridexAny\"; mso-style-parent: \"\"; solridex-style: normal}");

            // style for the page break...
            sb.AppendLine(".SolridexPgBrk { display:block; page-break-after: always; }");
            // The visible "page break" label written by VisitBreak; the print-media block below
            // hides it along with SolridexNoprint content.
            sb.AppendLine(".SolridexPgBrkText { display:block; border: 1px solid gray; background-color: #D0D0D0; width: 100%; font-family: Arial; font-size: 8pt }");

            sb.AppendLine(".SolridexTempl { background-color: transparent; }");
            sb.AppendLine(".SolridexNoTempl { background-color: transparent; }");

            // The CSS is written raw, so its quotes and braces are not escaped.
            this._htmlWriter.WriteRaw(sb.ToString());

            this._htmlWriter.WriteEndElement("style");

            // put the print media type code in a sandboxed style so we can remove it if need be.
            this._htmlWriter.WriteStartElement("style");
            // media="print" means these rules apply only when printing. The separate id allows
            // this block to be removed on its own.
            this._htmlWriter.WriteAttributeString("id", "__solridexInternalStyle2");
            this._htmlWriter.WriteAttributeString("media", "print");
            sb.Clear();
            sb.AppendLine(".SolridexNoprint { display:none; }");
            sb.AppendLine(".SolridexPgBrkText { display:none; }");
            this._htmlWriter.WriteRaw(sb.ToString());

            this._htmlWriter.WriteEndElement("style");

            // Ending Head element
            this._htmlWriter.WriteEndElement("head");

            // Document element -> Body element
            this._htmlWriter.WriteStartElement("body");

            // An empty document produces an empty body. The body style below is never pushed in
            // that case.
            if (document.IsEmpty)
            {
                this._htmlWriter.WriteEndElement("body");
                return VisitorAction.Skip;
            }

            // SolridexDefault style
            sb.Clear();
            // Body style is the document's own style merged with the repository's Normal style,
            // when that style exists.
            StyleDefinition styleDef = new StyleDefinition(document.Style);
            if (document.StyleRepository[RadDocumentDefaultStyles.NormalStyleName] != null)
            {
                styleDef.MergePropertiesWith(document.StyleRepository[RadDocumentDefaultStyles.NormalStyleName]);
            }

            // This push is matched by the PopStyle in VisitDocumentEnd.
            string ds = this.PushStyleAndGetCssString(styleDef);
            if (!string.IsNullOrWhiteSpace(ds))  // #5. if style empty-> omit the style attribute
            {
                this._htmlWriter.WriteAttributeString("style", ds);
            }

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitDocumentEnd(RadDocument document)
        {

            // Pops the body style pushed in VisitDocumentStart, leaving only the initial style.
            this.PopStyle();

            // Ending Document element -> Body element
            this._htmlWriter.WriteEndElement("body");

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Sections write no HTML. Their style is only pushed so that nested elements render
        /// against it.
        /// </summary>
        public override VisitorAction VisitSectionStart(Section section)
        {
            if (section.Style != null)
            {
                this.PushStyle(section.Style);
            }

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitSectionEnd(Section section)
        {
            // Same null test as VisitSectionStart, so the pop happens only when a style was pushed
            // and the stack stays balanced.
            if (section.Style != null)
            {
                this.PopStyle();
            }

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Opens a ul for a bullet level and an ol for any other numbering format. It sets start
        /// when numbering doesn't begin at the level's StartingIndex, and records the level on
        /// _listStack. Callers then push the li separately.
        /// </summary>
        private void PushListElement(DocumentList list, Paragraph paragraph)
        {
            if (list.Style.Levels[paragraph.ListLevel].NumberingFormat == ListNumberingFormat.Bullet)
            {
                // Starting HTML List element (<UL>)
                this._htmlWriter.WriteStartElement("ul");
            }
            else
            {
                this._htmlWriter.WriteStartElement("ol");
            }

            // The list style is pushed here and popped in PopListElement.
            string styleString = this.PushStyle(list, paragraph.ListLevel).ToString();
            if (!string.IsNullOrEmpty(styleString))
            {
                this._htmlWriter.WriteAttributeString("style", styleString);
            }

            int paraPosInList = 0;
            int numberSkipInFirstPara = 0;
            int startIndex = list.Style.Levels[paragraph.ListLevel].StartingIndex;

            // Implementation of Numbering skip
            Paragraph firstParaInList = list.FirstParagraph;
            if (firstParaInList != null)
            {
                // Zero-based position of this paragraph among the list's paragraphs at the same
                // level; it is forced to 0 when the list's first paragraph is at a different
                // level. IndexOf yields -1 when the paragraph isn't found, which falls to the else
                // branch below.
                paraPosInList = (firstParaInList.ListLevel == paragraph.ListLevel ? list.Paragraphs.Where(x => x.ListLevel == paragraph.ListLevel).ToList().IndexOf(paragraph) : 0);
                numberSkipInFirstPara = firstParaInList.NumberSkip;

                if (paragraph != firstParaInList && paraPosInList > 0)
                {
                    // Example: starting index 1, no skips, paragraph third at its level (position
                    // 2): start = 0 + 2 + 0 + 1 = 3.
                    int startAttribute = paragraph.NumberSkip + paraPosInList + numberSkipInFirstPara + startIndex;
                    this._htmlWriter.WriteAttributeString("start", startAttribute.ToString());
                }
                else if (paragraph.NumberSkip > 0 || startIndex != 1)
                {
                    // First item, or the first paragraph's level differs: only this paragraph's
                    // skip and the level's starting index count. For example, NumberSkip 2 with
                    // StartingIndex 1 gives start 3. Nothing is written when the skip is 0 and the
                    // index is 1.
                    int startAttribute = paragraph.NumberSkip + list.Style.Levels[paragraph.ListLevel].StartingIndex;
                    this._htmlWriter.WriteAttributeString("start", startAttribute.ToString());
                }
            }

            this._listStack.Push(paragraph.ListLevel);
        }

        /// <summary>
        /// Closes the innermost ul or ol, pops the list style pushed with it, and returns the list
        /// level that was open.
        /// </summary>
        private int PopListElement()
        {
            // The element being closed may be either ul or ol, depending on the numbering format
            // at the time it was opened, so both names are passed.
            this._htmlWriter.WriteEndElement("ul", new string[] { "ol"});
            this.PopStyle();
            return this._listStack.Pop();
        }

        private void PushListItemElement(Paragraph paragraph)
        {
            // The level is recorded before the li is written. PopListItemElement returns it, which
            // lets VisitParagraphEnd stop unwinding at the right depth.
            this._listItemStack.Push(paragraph.ListLevel);

            this._htmlWriter.WriteStartElement("li");
        }

        private int PopListItemElement()
        {
            this._htmlWriter.WriteEndElement("li");
            return this._listItemStack.Pop();
        }

        /// <summary>
        /// Opens, in order: any leading block custom-markup elements, a ul/ol when a new list or a
        /// deeper level begins, the li, then either a lone hr or the block element with its style.
        /// The QT font comes next, then reopened inline custom-markup ranges. A text-less paragraph
        /// gets a non-breaking space so the block is not empty.
        /// </summary>
        public override VisitorAction VisitParagraphStart(Paragraph paragraph)
        {
            this.WriteCustomMarkupStartElements(paragraph);

            if (paragraph.IsInList)
            {
                DocumentList list = paragraph.GetRootDocument().ListManager.GetDocumentListById(paragraph.ListId);

                // No list is open, so this paragraph starts the outermost list.
                if (this._listStack.Count == 0)
                {
                    this.PushListElement(list, paragraph);
                }
                else if (paragraph.PreviousSibling is Paragraph previousParagraph && previousParagraph.ListLevel < paragraph.ListLevel)
                {
                    // A step to a deeper level nests a new ul/ol inside the still-open li of the
                    // previous paragraph. VisitParagraphEnd leaves that li open when the next
                    // paragraph is deeper.
                    this.PushListElement(list, paragraph);
                }

                this.PushListItemElement(paragraph);
            }

            string rootName = GetHtmlElementName(paragraph);

            // Support for hr elements, certain paragraphs should be converted into the hr element
            bool hasText = paragraph.ContainsText();
            // A paragraph with no text whose first inline is a horizontal rule is written as a
            // single hr; Skip keeps its children from being visited, so no paragraph element or
            // style is opened for it. Skip also leaves out the End call, so it is made here to
            // close the list item opened above.
            if (!hasText)
            {
                Inline firstInline = paragraph.Inlines.FirstOrDefault();
                if (firstInline != null && firstInline is HorizontalRuleRangeStart)
                {
                    this._htmlWriter.WriteStartElement("hr");
                    this._htmlWriter.WriteEndElement("hr");
                    this.VisitParagraphEnd(paragraph);
                    return VisitorAction.Skip;
                }
            }

            // Paragraph element
            this._htmlWriter.WriteStartElement(rootName);

            // The style is pushed even when no attribute is written, so the paragraph's spans
            // still render against it. VisitParagraphEnd pops it.
            StyleDefinition styleDef = paragraph.ExtractStyleFromProperties();
            string ds = this.PushStyleAndGetCssString(styleDef);
            this._paragraphStylePushed = true;
            // Only p elements carry the style attribute; headings, pre and address rely on their
            // element name.
            if (rootName== "p" && !string.IsNullOrWhiteSpace(ds))  // #5. if style empty-> omit the style attribute
            {
                this._htmlWriter.WriteAttributeString("style", ds);
            }

            this._pTagWritten = true;

            // To prevent tafel and brief words from being changed as they are typed.
            if (this._isQT)
            {
                this._htmlWriter.WriteStartElement("font");
                // put an attribute in the tag... 
                this._htmlWriter.WriteAttributeString("class", "SolridexTempl");
            }

            // Inline ranges still open from an earlier paragraph are restarted inside this block.
            // VisitParagraphEnd closes them in reverse order.
            foreach (CustomMarkupRangeStart inlineCustomMarkupRange in this._inlineCustomMarkupRanges)
            {
                WriteCustomMarkupStart(inlineCustomMarkupRange);
            }

            // An empty block is given a non-breaking space so it still takes up a line when
            // rendered.
            if (!hasText)
                this._htmlWriter.WriteRaw("&nbsp;");

            return VisitorAction.Continue;
        }
        // #4 Email text becomes ADDRESS
        private static string GetHtmlElementName(Paragraph paragraph)
        {
            
            // Maps a small set of paragraph style names to HTML block elements and uses "p" for
            // everything else, including a null paragraph. It is called at both start and end, so
            // the open and close tags use the same name.
            var rootName = "p";
            
            switch (paragraph?.StyleName)
            {
                case "Heading 1":
                    rootName = "h1";
                    break;
                case "Heading 2":
                    rootName = "h2";
                    break;
                case "Heading 3":
                    rootName = "h3";
                    break;
                case "Heading 4":
                    rootName = "h4";
                    break;
                case "Heading 5":
                    rootName = "h5";
                    break;
                case "Heading 6":
                    rootName = "h6";
                    break;
                case "Preformatted":
                    rootName = "pre";
                    break;
                case "Address":
                    rootName = "address";
                    break;
            }

            return rootName;
        }

        /// <summary>
        /// Closes, in reverse order of VisitParagraphStart, the paragraph style, the block element
        /// and its inner elements, then the list structure as far as the next paragraph requires,
        /// and finally any block custom markup that ends in this paragraph.
        /// </summary>
        public override VisitorAction VisitParagraphEnd(Paragraph paragraph)
        {
            // The paragraph style is popped only when it was pushed; an hr paragraph pushes none.
            if (this._paragraphStylePushed)
            {
                this.PopStyle();
                this._paragraphStylePushed = false;
            }

            // When the paragraph element was closed early or never opened, closing it is skipped;
            // open list items and lists are still closed below.
            if (this._pTagWritten)
            {

                // break at end of paragraph
                if (paragraph.Inlines.OfType<Break>().Any(br => br.BreakType == BreakType.LineBreak))
                {
                    this._htmlWriter.WriteStartElement("br");
                    this._htmlWriter.WriteEndElement("br");
                }

                // Inline ranges are closed innermost first, matching the order they were reopened
                // in. Ranges stay in the list, so the next paragraph reopens them.
                foreach (CustomMarkupRangeStart customMarkupRangeStart in this._inlineCustomMarkupRanges.AsEnumerable().Reverse())
                {
                    if (customMarkupRangeStart.End is CustomMarkupRangeEnd customMarkupRangeEnd)
                    {
                        this.WriteCustomMarkupEnd(customMarkupRangeEnd);
                    }
                }

                if (this._isQT)
                {
                    this._htmlWriter.WriteEndElement("font");
                }

                string rootName = GetHtmlElementName(paragraph);

                this._htmlWriter.WriteEndElement(rootName);

                this._pTagWritten = false;
            }

                // List unwinding runs even when the block element was already closed.
                if (paragraph.IsInList)
                {
                    var list = paragraph.GetRootDocument().ListManager.GetDocumentListById(paragraph.ListId) as DocumentList;

                    // The last paragraph of the list closes every open li and ul/ol. Example with
                    // levels 0 and 1 open: the li at 1 is popped, the loop pops the list at 1 and
                    // the li at 0, then the final pop closes the list at 0.
                    if (list.Paragraphs.LastOrDefault() == paragraph)
                    {
                        this.PopListItemElement();
                        while (this._listItemStack.Count > 0)
                        {
                            this.PopListElement();
                            this.PopListItemElement();
                        }
                        this.PopListElement();
                    }
                    else
                    {
                        // When no paragraph follows, or the next one is outside the list and
                        // starts with neither a break nor a horizontal rule, the whole list
                        // structure is closed just as for the last paragraph.
                        if (!(paragraph.NextSibling is Paragraph nextParagraph) || (!nextParagraph.IsInList &&
                            paragraph.IsInList &&
                            !(nextParagraph.Inlines.First is Break) &&
                            !(nextParagraph.Inlines.First is HorizontalRuleRangeStart)))
                        {
                            this.PopListItemElement();
                            while (this._listItemStack.Count > 0)
                            {
                                this.PopListElement();
                                this.PopListItemElement();
                            }
                            this.PopListElement();
                        }
                        else if (nextParagraph.ListLevel == paragraph.ListLevel)
                        {
                            // Same level: only this li closes, and the ul/ol stays open for the
                            // next item.
                            this.PopListItemElement();
                        }
                        else if (nextParagraph.ListLevel < paragraph.ListLevel)
                        {
                            // Shallower next paragraph: close this li, then pop list/li pairs
                            // until the popped li is at the next paragraph's level. Example going
                            // from 2 to 0: li 2, list 2, li 1 (1 > 0 continues), list 1, li 0
                            // (stops), leaving the list at 0 open. A deeper next paragraph matches
                            // no branch, so the li stays open for the nested list.
                            this.PopListItemElement();
                            do
                            {
                                this.PopListElement();
                            }
                            while (this.PopListItemElement() > nextParagraph.ListLevel);
                        }
                    }
                }

            // Block custom-markup elements are closed last, outside the block and list elements
            // opened after them.
            this.WriteCustomMarkupEndElements(paragraph);
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Writes one span's text with its formatting. It reopens a p when a horizontal rule closed
        /// the block element earlier in the paragraph, and skips empty spans. The span's style is
        /// pushed only long enough to compute its attribute, so spans never change the base for
        /// their siblings.
        /// </summary>
        public override VisitorAction VisitSpan(Span span)
        {
            // Check if <P> was written.
            // If not write <P> tag in front of the text

            if (!this._pTagWritten)
            {
                // An empty last span in a paragraph whose block element is closed writes no p.
                // When it directly follows a horizontal rule, a p holding a non-breaking space is
                // written instead as a placeholder line.
                if ((span.Parent as Paragraph).Inlines.Last == span && string.IsNullOrEmpty(span.Text))
                {
                    if (span.PreviousSibling is HorizontalRuleRangeEnd)
                    {
                        this._htmlWriter.WriteStartElement("p");
                        this._htmlWriter.WriteRaw("&nbsp;");
                        this._htmlWriter.WriteEndElement("p");
                    }
                    // Skip a Span like <Span Text="" /> at the end of a <P> element.
                    return VisitorAction.Skip;
                }

                // Text after a horizontal rule needs its own block, because
                // VisitHorizontalRuleStart closed the previous one. This p is closed by
                // VisitParagraphEnd.
                this._htmlWriter.WriteStartElement("p");
                this._pTagWritten = true;
            }

            if (string.IsNullOrEmpty(span.Text))
            {
                // An empty span right after a page break gets a non-breaking space, so the text
                // after the break has an element.
                if (span.PreviousSibling is Break prevBr && prevBr.BreakType == BreakType.PageBreak)
                {
                    this._htmlWriter.WriteStartElement("span");
                    this._htmlWriter.WriteRaw("&nbsp;");
                    this._htmlWriter.WriteEndElement("span");
                }

                return VisitorAction.Skip;
            }

            //
            // Here we are inside Span element with some content
            //

            // #1: Open text formatting elements and write (<SUP>, <SUB>, <S>, <BOLD>, <I>, <U>, <SPAN>)

            // Element counter to keep track how many elements was inserted
            // We use this counter later to close all inserted elements
            int elementCounter = 0;

            // Span element -> SPAN element
            // Write a SPAN element only if we have some style to add
            StyleDefinition styleDef = span.ExtractStyleFromProperties();
            // This span's style is popped right after the attribute is written, so it never acts
            // as the base for the next span.
            string ds = this.PushStyleAndGetCssString(styleDef);

            
            RadVoiceFragment vf = span.GetVoiceFragment();
            
            if (!string.IsNullOrWhiteSpace(ds) || vf != null)
            {
                this._htmlWriter.WriteStartElement("span");
                if (vf != null)
                {
                    // Voice fragment timing is carried as asr-start and asr-end attributes on the
                    // span. A span with timing is written even when it has no style.
                    this._htmlWriter.WriteAttributeString("asr-start", vf.StartMillis.ToString());
                    this._htmlWriter.WriteAttributeString("asr-end", vf.EndMillis.ToString());
                }
                if (!string.IsNullOrWhiteSpace(ds))
                {
                    this._htmlWriter.WriteAttributeString("style", ds);
                }

                elementCounter++;
            }

            this.PopStyle();

            StylePropertyBase baselineStyleProperty = span.GetStyleProperty(Span.BaselineAlignmentProperty);
            // Tags are added only for properties that are explicitly set; values coming from
            // defaults produce no sub, sup, b, i, u or s. Subscript and superscript are exclusive
            // because both test the same property.
            if (baselineStyleProperty.ValueSource != RadValueSource.Default && span.BaselineAlignment == BaselineAlignment.Subscript)
            {
                this._htmlWriter.WriteStartElement("sub");
                elementCounter++;
            }
            else if (baselineStyleProperty.ValueSource != RadValueSource.Default && span.BaselineAlignment == BaselineAlignment.Superscript)
            {
                this._htmlWriter.WriteStartElement("sup");
                elementCounter++;
            }

            // Any weight heavier than Normal, such as SemiBold or Bold, produces b.
            if (span.GetStyleProperty(Span.FontWeightProperty).ValueSource != RadValueSource.Default && span.FontWeight > FontWeights.Normal)
            {
                this._htmlWriter.WriteStartElement("b");
                elementCounter++;
            }

            if (span.GetStyleProperty(Span.FontStyleProperty).ValueSource != RadValueSource.Default && span.FontStyle == FontStyles.Italic)
            {
                this._htmlWriter.WriteStartElement("i");
                elementCounter++;
            }

            if (span.GetStyleProperty(Span.UnderlineDecorationProperty).ValueSource != RadValueSource.Default && span.Underline)
            {
                this._htmlWriter.WriteStartElement("u");
                elementCounter++;
            }

            if (span.GetStyleProperty(Span.StrikethroughProperty).ValueSource != RadValueSource.Default && span.Strikethrough)
            {
                this._htmlWriter.WriteStartElement("s");
                elementCounter++;
            }

            // #2: Write all text formatting elements before Span text <SPAN></SPAN>

            if (span.Text == " " && (span.Parent as Paragraph) is Paragraph && (span.Parent as Paragraph).GetText() == " ")
            {
                this._htmlWriter.WriteRaw("&nbsp;");
            }
            else
            {
                // The text is escaped by hand because WriteRawForHtml writes it unchanged. Markup
                // such as the br for line-break characters must stay literal, while <, > and &
                // must become entities.
                StringBuilder bld = new StringBuilder();
                for (int i = 0; i < span.Text.Length; i++)
                {
                    char c = span.Text[i];

                    // handle characters that require special encoding
                    // if we don't then the signatures paste back as blank.
                    if (c.ToString() == FormattingSymbolLayoutBox.LINE_BREAK)
                    {
                        bld.Append("<br />");
                    }
                    else if (c == '<')
                    {
                        bld.Append("&lt;");
                    }
                    else if (c == '>')
                    {
                        bld.Append("&gt;");
                    }
                    else if (c == '&')
                    {
                        bld.Append("&amp;");
                    }
                    else if (c == '\u2002')
                    {
                        // An en space becomes a normal space plus one non-breaking space, and an
                        // em space a normal space plus three, so the widths are not collapsed.
                        bld.Append(" &nbsp;");
                    }
                    else if (c == '\u2003')
                    {
                        bld.Append(" &nbsp;&nbsp;&nbsp;");
                    }
                    else if (c == '\u00A0')
                    {
                        bld.Append("&nbsp;");
                    }
                    else if (c <= '\u007E')
                    {
                        bld.Append(c);
                    }
                    else
                    {
                        // Above ASCII, a named entity from HtmlAgilityPack's table is used when
                        // one exists; otherwise the numeric form is used. Each UTF-16 code unit is
                        // handled separately, so a surrogate pair becomes two numeric references.
                        if (HtmlAgilityPack.HtmlEntity.EntityName.ContainsKey((int)c))
                        {
                            bld.Append($"&{HtmlAgilityPack.HtmlEntity.EntityName[c]};");
                        }
                        else
                        {
                            // Worked example: the char U+2190 with no named entity would be
                            // written as &#8592;.
                            bld.Append($"&#{(ushort)c};");
                        }
                    }

                }


                this._htmlWriter.WriteRawForHtml(
                    bld.ToString());
            }

            // #3: Write text formatting elements (<SUP>, <SUB>, <S>, <BOLD>, <I>, <U>, <SPAN>) after Span text

            while (elementCounter > 0)
            {
                this._htmlWriter.WriteEndElement("span", new string[] { "sub" , "sup", "b", "i", "u", "s" });
                elementCounter--;
            }

            // The last inline of a paragraph returns Skip; any other span returns Continue.
            if ((span.Parent as Paragraph).Inlines.Last == span)
            {
                return VisitorAction.Skip;
            }

            return VisitorAction.Continue;
        }

        /// <summary>
        /// A line break becomes br. A page break becomes an outer span classed SolridexPgBrk, which
        /// forces the page break, holding a labelled inner span that the print-media style hides.
        /// Other break types write nothing.
        /// </summary>
        public override VisitorAction VisitBreak(Break br)
        {
            switch (br.BreakType)
            {
                case BreakType.LineBreak:
                    this._htmlWriter.WriteStartElement("br");
                    this._htmlWriter.WriteEndElement("br");
                    return VisitorAction.Continue;
                case BreakType.PageBreak:
                    // The page-break spans need a block element around them, so a p is opened when
                    // none is open; VisitParagraphEnd closes it.
                    if (!this._pTagWritten)
                    {
                        this._htmlWriter.WriteStartElement("p");
                        this._pTagWritten = true;
                    }
                    this._htmlWriter.WriteStartElement("span");
                    this._htmlWriter.WriteAttributeString("class", "SolridexPgBrk");
                    // nofilter="1" is set on both spans that mark the page break.
                    this._htmlWriter.WriteAttributeString("nofilter", "1");
                    this._htmlWriter.WriteStartElement("span");
                    this._htmlWriter.WriteAttributeString("class", "SolridexPgBrkText");
                    this._htmlWriter.WriteAttributeString("nofilter", "1");
                    this._htmlWriter.WriteString("page break");
                    this._htmlWriter.WriteEndElement("span");
                    this._htmlWriter.WriteEndElement("span");
                    return VisitorAction.Continue;
            }
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitHorizontalRuleStart(HorizontalRuleRangeStart horizontalRuleRangeStart)
        {

            // An open p is closed before the hr, since an hr is not allowed inside a p. Text after
            // the rule reopens a p through VisitSpan.
            if (this._pTagWritten)
            {
                // This closes the element as "p" even when the paragraph opened a heading, pre or
                // address.
                this._htmlWriter.WriteEndElement("p");
                this._pTagWritten = false;
            }

            this._htmlWriter.WriteStartElement("hr");
            this._htmlWriter.WriteEndElement("hr");
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Opens a font element classed SolridexTempl around the whole range, and sets _isQT so
        /// each paragraph inside also gets its own font element.
        /// </summary>
        public override VisitorAction VisitQTRangeStart(QTRangeStart qtRangeStart)
        {
            this._isQT = true;
            this._htmlWriter.WriteStartElement("font");
            // put an attribute in the tag... 
            this._htmlWriter.WriteAttributeString("class", "SolridexTempl");
            return VisitorAction.Continue;
        }

        public override VisitorAction VisitQTRangeEnd(QTRangeEnd qtRangeEnd)
        {
            // Clearing the flag before the close means paragraphs after the range no longer get
            // the font element.
            this._isQT = false;
            this._htmlWriter.WriteFullEndElement("font");

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Marks the start of a feedback bookmark with an empty, non-editable span whose id is the
        /// bookmark id followed by ".begin". The matching end uses the same id with ".end".
        /// </summary>
        public override VisitorAction VisitFeedbackBookmarkRangeStart(
            FeedbackBookmarkRangeStart feedbackBookmarkRangeStart)
        {
            this._htmlWriter.WriteStartElement("span");
            this._htmlWriter.WriteAttributeString("id", $"{feedbackBookmarkRangeStart.Id}.begin");
            this._htmlWriter.WriteAttributeString("class", "SolridexQABookmark");
            this._htmlWriter.WriteAttributeString("contenteditable", "false");
            this._htmlWriter.WriteFullEndElement("span");

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitFeedbackBookmarkRangeEnd(
            FeedbackBookmarkRangeEnd feedbackBookmarkRangeEnd)
        {
            this._htmlWriter.WriteStartElement("span");
            // The end marker takes its id from its start, so both markers share one bookmark id.
            this._htmlWriter.WriteAttributeString("id", $"{feedbackBookmarkRangeEnd.FeedbackBookmarkRangeStart.Id}.end");
            this._htmlWriter.WriteAttributeString("class", "SolridexQABookmark");
            this._htmlWriter.WriteAttributeString("contenteditable", "false");
            this._htmlWriter.WriteFullEndElement("span");

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Opens the table with a style built from its local properties, then merged with its Style
        /// and with the named style from the document repository, when those exist. An align
        /// attribute is added only when alignment isn't Left.
        /// </summary>
        public override VisitorAction VisitTableStart(Table table)
        {

            // Table element -> TABLE element
            this._htmlWriter.WriteStartElement("table");

            StyleDefinition styleDefinition = table.ExtractStyleFromLocalProperties();

            if (table.Style != null)
            {
                styleDefinition.MergePropertiesWith(table.Style);
            }

            if (!string.IsNullOrWhiteSpace(table.StyleName))
            {
                StyleDefinition namedStyle = table.GetRootDocument().StyleRepository[table.StyleName];
                if (namedStyle != null)
                {
                    styleDefinition.MergePropertiesWith(namedStyle);
                }
            }

            // This push is matched by the pop in VisitTableEnd, so rows and cells render against
            // the table's style.
            string ds = this.PushStyleAndGetCssString(styleDefinition);
            if (!string.IsNullOrWhiteSpace(ds))
            {
                this._htmlWriter.WriteAttributeString("style", ds);
            }

            if (table.HorizontalAlignment != RadHorizontalAlignment.Left)
            {
                // The enum name itself, such as Center or Right, is written as the align value.
                this._htmlWriter.WriteAttributeString("align", table.HorizontalAlignment.ToString());
            }

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableEnd(Table table)
        {
            // Pops the table style before the element is closed, mirroring the order in
            // VisitTableStart.
            this.PopStyle();

            // Ending Table element
            this._htmlWriter.WriteEndElement("table");

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableRowStart(TableRow row)
        {
            // TableRow element -> TR element
            this._htmlWriter.WriteStartElement("tr");

            // Row style is pushed and stays on the stack for the row's cells until
            // VisitTableRowEnd.
            string ds = this.PushStyleAndGetCssString(row);
            if (!string.IsNullOrWhiteSpace(ds))
            {
                this._htmlWriter.WriteAttributeString("style", ds);
            }

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableRowEnd(TableRow row)
        {
            this.PopStyle();

            // Ending TableRow element
            this._htmlWriter.WriteEndElement("tr");

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Writes a td with the cell's style. colspan and rowspan are written only when they exceed
        /// 1, since 1 is the HTML default.
        /// </summary>
        public override VisitorAction VisitTableCellStart(TableCell cell)
        {
            // TableCell element -> TD element
            this._htmlWriter.WriteStartElement("td");

            // Cell style stays on the stack while the cell's paragraphs are visited, and is popped
            // in VisitTableCellEnd.
            string ds = this.PushStyleAndGetCssString(cell);
            if (!string.IsNullOrWhiteSpace(ds))
            {
                this._htmlWriter.WriteAttributeString("style", ds);
            }

            if (cell.ColumnSpan > 1)
            {
                this._htmlWriter.WriteAttributeString("colspan", cell.ColumnSpan.ToString());
            }

            if (cell.RowSpan > 1)
            {
                this._htmlWriter.WriteAttributeString("rowspan", cell.RowSpan.ToString());
            }

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitTableCellEnd(TableCell cell)
        {
            this.PopStyle();

            // Ending TableCell element
            this._htmlWriter.WriteEndElement("td");

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Only span-named ranges are handled here; they are tracked so each paragraph can reopen
        /// them. Block ranges return Skip here, because the paragraph callbacks write them.
        /// </summary>
        public override VisitorAction VisitCustomMarkupRangeStart(CustomMarkupRangeStart customMarkupRangeStart)
        {
            if (!this.IsInline(customMarkupRangeStart))
            {
                return VisitorAction.Skip;
            }

            this._inlineCustomMarkupRanges.Add(customMarkupRangeStart);
            this.WriteCustomMarkupStart(customMarkupRangeStart);

            return VisitorAction.Continue;
        }

        public override VisitorAction VisitCustomMarkupRangeEnd(CustomMarkupRangeEnd customMarkupRangeEnd)
        {
            if (!this.IsInline(customMarkupRangeEnd))
            {
                return VisitorAction.Skip;
            }

            if (customMarkupRangeEnd.Start is CustomMarkupRangeStart customMarkupRangeStart)
            {
                // Removing the range before its end is written means later paragraphs no longer
                // reopen it.
                this._inlineCustomMarkupRanges.Remove(customMarkupRangeStart);
            }

            this.WriteCustomMarkupEnd(customMarkupRangeEnd);

            return VisitorAction.Continue;
        }

        /// <summary>
        /// Scans the paragraph's range ends from last to first. For each block range this converter
        /// opened and hasn't closed yet, it writes the end and forgets the range, so each one is
        /// closed once, innermost first.
        /// </summary>
        private void WriteCustomMarkupEndElements(Paragraph paragraph)
        {
            IEnumerable<CustomMarkupRangeEnd> customMarkupRangeEnds = paragraph.EnumerateChildrenOfType<CustomMarkupRangeEnd>().Reverse();

            foreach (CustomMarkupRangeEnd customMarkupRangeEnd in customMarkupRangeEnds)
            {
                if (customMarkupRangeEnd != null
                    && customMarkupRangeEnd.Start is CustomMarkupRangeStart customMarkupRangeStart
                    && !this.IsInline(customMarkupRangeStart)
                    && this._blockCustomMarkupRanges.Contains(customMarkupRangeStart))
                {
                    this.WriteCustomMarkupEnd(customMarkupRangeEnd);

                    this._blockCustomMarkupRanges.Remove(customMarkupRangeStart);
                }
            }
        }

        /// <summary>
        /// The closing tag uses the start's Name, so the end must have a CustomMarkupRangeStart as
        /// its Start.
        /// </summary>
        private void WriteCustomMarkupEnd(CustomMarkupRangeEnd customMarkupRangeEnd)
        {
            var customMarkupRangeStart = customMarkupRangeEnd.Start as CustomMarkupRangeStart;
            this._htmlWriter.WriteFullEndElement(customMarkupRangeStart.Name);
        }

        /// <summary>
        /// Opens block custom markup only for a run of ranges at the very start of the paragraph.
        /// The first inline that isn't a named, non-span range start ends the scan, so block ranges
        /// that appear later in the paragraph are not written.
        /// </summary>
        private void WriteCustomMarkupStartElements(Paragraph paragraph)
        {
            foreach (Inline paragraphInline in paragraph.Inlines)
            {
                if (paragraphInline is CustomMarkupRangeStart customMarkupRangeStart
                    && !this.IsInline(customMarkupRangeStart)
                    && !string.IsNullOrEmpty(customMarkupRangeStart.Name))
                {
                    this._blockCustomMarkupRanges.Add(customMarkupRangeStart);

                    this.WriteCustomMarkupStart(customMarkupRangeStart);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the element named by the range and copies every attribute the range carries.
        /// Attributes is allowed to be null.
        /// </summary>
        private void WriteCustomMarkupStart(CustomMarkupRangeStart customMarkupRangeStart)
        {
            this._htmlWriter.WriteStartElement(customMarkupRangeStart.Name);

            if (customMarkupRangeStart.Attributes != null)
            {
                foreach (CustomMarkupAttribute attribute in customMarkupRangeStart.Attributes)
                {
                    this._htmlWriter.WriteAttributeString(attribute.Name, attribute.Value);
                }
            }
        }

        /// <summary>
        /// A range counts as inline only when its name is "span", compared case-insensitively; a
        /// null range or name counts as block.
        /// </summary>
        private bool IsInline(CustomMarkupRangeStart customMarkupStart)
        {
            return string.Equals("span", customMarkupStart?.Name, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// An end is classed by its start; an end with no start counts as block.
        /// </summary>
        private bool IsInline(CustomMarkupRangeEnd customMarkupEnd)
        {
            return customMarkupEnd?.Start is CustomMarkupRangeStart customMarkupStart && this.IsInline(customMarkupStart);
        }
    }
}
