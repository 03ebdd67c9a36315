using System;
using System.Collections.Generic;
using HtmlAgilityPack;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// Osnovni obiskovalec HTML vozlišč, ki vsako vozlišče preusmeri glede na vrsto elementa.
    /// </summary>
    public abstract class HtmlVisitorBase : IHtmlVisitor
    {

        private System.Collections.Generic.Stack<StyleDefinition> _spanStyleStack;
        private System.Collections.Generic.Stack<StyleDefinition> _paragraphStyleStack;

        /// <summary>
        /// Preveri, ali naj se vozlišče preskoči (zaključna oznaka, skrit ali nepodprt element).
        /// <para>
        /// Prav tako preveri ime razreda in ID, da odkrije besedilo, ki se ne tiska. 
        /// </para>
        /// </summary>
        /// <param name="visitableNode">Obiskano vozlišče</param>
        /// <returns>Vrne true, če naj se vozlišče preskoči</returns>
        protected bool ShouldSkip(VisitableHtmlNode visitableNode)
        {
            HtmlNode node = visitableNode.Node;
            string nodeName = node.Name.ToUpperInvariant();

            // HtmlAgilityPack can report closing tags as nodes whose name begins with "/". They
            // carry no content, so they are dropped before any style lookup.
            if (nodeName.StartsWith("/"))
            {
                return true;
            }

            // The computed style comes from the shared CssStyleManager, so inherited and
            // stylesheet rules count too. An element hidden by a parent rule is skipped along with
            // its whole subtree.
            string computedDisply = this.CssStyleManager.GetComputedStyle(node)[CssProperty.Display];
            if (computedDisply == "none" || computedDisply == "hidden")
                return true;

            //skrij besedilo, ki naj se ne natisne.
            HtmlNode htmlNode = node;
            // Passing "" as the default means a missing attribute gives an empty string rather
            // than null, so the check below only has to handle empty.
            string className = htmlNode.GetAttributeValue("class", "");
            if (!string.IsNullOrEmpty(className))
            {
                // Contains is a plain substring test on the whole class attribute. Any class list
                // that holds these words anywhere, even inside a longer class name, is skipped.
                if (className.Contains("noprint") || className.Contains("SolridexPgBrkText"))
                {
                    return true;
                }
            }

            string nodeId = htmlNode.GetAttributeValue("id", "");
            if (!string.IsNullOrEmpty(nodeId))
            {
                // Any id that contains this text is skipped, not only an exact match.
                if (nodeId.Contains("idTimerComment"))
                {
                    return true;
                }
            }

            // Node names were upper-cased with the invariant culture, so the cases must stay in
            // upper case. Both "COMMENT" and "#COMMENT" are listed so comment nodes are caught
            // however the parser names them.
            switch (nodeName)
            {
                case "SCRIPT":
                case "FORM":
                case "META":
                case "LINK":
                case "HEAD":
                case "COMMENT":
                case "STYLE":
                case "GROUP":
                case "TEMPLATEPRINTER":
                case "#COMMENT":
                case "COLGROUP":
                    {
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Trenutni slog znakov
        /// </summary>
        protected StyleDefinition CurrentCharacterStyle
        {
            get;
            private set;
        }

        /// <summary>
        /// Trenutni slog odstavka 
        /// </summary>
        protected StyleDefinition CurrentParagraphStyle
        {
            get;
            private set;
        }

        /// <summary>
        /// Pridobi in nastavi CSS
        /// </summary>
        /// <value>CSS upravljalec</value>
        protected CssStyleManager CssStyleManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Pridobi ali nastavi, ali se elementi, označeni kot razdelki, obiščejo kot razdelki.
        /// </summary>
        public bool PreserveSections
        {
            get;
            set;
        }

        /// <summary>
        /// Preveri in vrne nadrejeni pogled
        /// </summary>
        /// <value>Nadrejeni pogled</value>
        protected HtmlVisitorBase ParentVisitor
        {
            get;
            private set;
        }

        /// <summary>
        /// Inicializira instanco razreda <see cref="HtmlVisitorBase" />.
        /// </summary>
        protected HtmlVisitorBase()
            : this(null)
        { }

        /// <summary>
        /// Inicializira instanco razreda <see cref="HtmlVisitorBase" />.
        /// </summary>
        /// <param name="preserveSections">Ali se razdelki ohranijo</param>
        protected HtmlVisitorBase(bool preserveSections)
            : this(null, preserveSections)
        { }

        /// <summary>
        /// Inicializira instanco razreda <see cref="HtmlVisitorBase" />.
        /// </summary>
        /// <param name="parentMode">Nadrejeni obiskovalec ali null</param>
        protected HtmlVisitorBase(HtmlVisitorBase parentMode)
            : this(parentMode, parentMode != null ? parentMode.PreserveSections : true)
        {
        }

        /// <summary>
        /// Inicializira instanco razreda <see cref="HtmlVisitorBase" />.
        /// </summary>
        /// <param name="parentMode">Nadrejeni obiskovalec ali null</param>
        /// <param name="preserveSections">Ali se razdelki ohranijo</param>
        protected HtmlVisitorBase(HtmlVisitorBase parentMode, bool preserveSections)
        {
            // PreserveSections is set first because the other constructors derive its value from
            // the parent. A visitor built with no parent through the single-parent constructor
            // gets true.
            this.PreserveSections = preserveSections;
            this.ParentVisitor = parentMode;
            // A child visitor shares the parent's CssStyleManager instance, so computed styles
            // stay consistent across nested visitors. The style stacks, however, are new Stack
            // objects, so pushes and pops in the child leave the parent's stacks untouched.
            if (this.ParentVisitor != null)
            {
                this.CssStyleManager = this.ParentVisitor.CssStyleManager;
                this._spanStyleStack = new Stack<StyleDefinition>(this.ParentVisitor._spanStyleStack);
                this._paragraphStyleStack = new Stack<StyleDefinition>(this.ParentVisitor._paragraphStyleStack);
                // The child starts from the parent's current styles, so content visited by the
                // child inherits the formatting in effect where it was created.
                this.CurrentCharacterStyle = this.ParentVisitor.CurrentCharacterStyle;
                this.CurrentParagraphStyle = this.ParentVisitor.CurrentParagraphStyle;
            }
            else
            {
                this.CssStyleManager = new CssStyleManager();
                this._spanStyleStack = new Stack<StyleDefinition>();
                this._paragraphStyleStack = new Stack<StyleDefinition>();

                // With no parent, the visitor builds its own root styles. Paragraphs get zero
                // spacing before and after, and text gets Times New Roman at 12 pt.
                this.CurrentParagraphStyle = new StyleDefinition(StyleType.Paragraph);
                this.CurrentParagraphStyle.ParagraphProperties.SpacingBefore = 0;
                this.CurrentParagraphStyle.ParagraphProperties.SpacingAfter = 0;

                this.CurrentCharacterStyle = new StyleDefinition(StyleType.Character);
                this.CurrentCharacterStyle.SpanProperties.FontFamily = new System.Windows.Media.FontFamily("Times New Roman");
                // Telerik sizes are in device-independent pixels. 12 pt × 96 / 72 = 16 DIP.
                this.CurrentCharacterStyle.SpanProperties.FontSize = Unit.PointToDip(12);

                // The paragraph and character styles are linked, and each copies the other's
                // properties. This way either one can be read for both paragraph and span values
                // without a null or default mismatch.
                this.CurrentParagraphStyle.LinkedStyle = this.CurrentCharacterStyle;
                this.CurrentCharacterStyle.ParagraphProperties.CopyPropertiesFrom(this.CurrentParagraphStyle.ParagraphProperties);
                this.CurrentParagraphStyle.SpanProperties.CopyPropertiesFrom(this.CurrentCharacterStyle.SpanProperties);
            }
        }

        /// <summary>
        /// Potisne slog
        /// </summary>
        protected virtual void PushCharacterStyle(VisitableHtmlNode visitableNode)
        {
            // The current style is pushed before it is replaced, so the matching PopCharacterStyle
            // restores exactly the style that was in effect before this element. Each push must be
            // paired with one pop on the element's end.
            this._spanStyleStack.Push(this.CurrentCharacterStyle);
            // The new style is derived from the node's CSS on top of the current style, so nested
            // elements accumulate formatting.
            this.CurrentCharacterStyle = CssToRadConversion.GetCharacterStyle(visitableNode.Node, this.CssStyleManager, this.CurrentCharacterStyle);
        }

        /// <summary>
        /// Odstrani slog s sklada
        /// </summary>
        protected virtual void PopCharacterStyle()
        {
            // When pops outnumber pushes, the stack is empty. In that case the style is reset to
            // the root defaults instead of throwing.
            if (this._spanStyleStack.Count > 0)
            {
                this.CurrentCharacterStyle = this._spanStyleStack.Pop();
            }
            else
            {
                this.SetDefaultSpanStyle();
            }
        }

        /// <summary>
        /// Nastavi privzeti slog
        /// </summary>
        private void SetDefaultSpanStyle()
        {
            // This uses the same font and size as the root style built in the constructor: Times
            // New Roman at 16 DIP.
            this.CurrentCharacterStyle = new StyleDefinition(StyleType.Character);
            this.CurrentCharacterStyle.SpanProperties.FontFamily = new System.Windows.Media.FontFamily("Times New Roman");
            this.CurrentCharacterStyle.SpanProperties.FontSize = Unit.PointToDip(12);
        }

        /// <summary>
        /// Potisne paragraf
        /// </summary>
        protected virtual void PushParagraphStyle(VisitableHtmlNode visitableNode, RadDocument document)
        {
            // This works the same way as the character stack. The paragraph style is saved so that
            // PopParagraphStyle can restore it, and the new one is computed from the node's CSS
            // within the given document.
            this._paragraphStyleStack.Push(this.CurrentParagraphStyle);
            this.CurrentParagraphStyle = CssToRadConversion.GetParagraphProperties(visitableNode.Node, this.CssStyleManager, this.CurrentParagraphStyle, document);
        }

        /// <summary>
        /// Odstrani paragraf s sklada
        /// </summary>
        protected virtual void PopParagraphStyle()
        {
            // An empty stack falls back to a fresh default paragraph style rather than throwing.
            if (this._paragraphStyleStack.Count > 0)
            {
                this.CurrentParagraphStyle = this._paragraphStyleStack.Pop();
            }
            else
            {
                this.SetDefaultParagraphStyle();
            }
        }

        /// <summary>
        /// Nastavi privzeti paragraf
        /// </summary>
        private void SetDefaultParagraphStyle()
        {
            // The new default paragraph style is linked to whatever character style is current at
            // this moment.
            this.CurrentParagraphStyle = new StyleDefinition(StyleType.Paragraph);
            this.CurrentCharacterStyle.ParagraphProperties.SpacingBefore = 0;
            this.CurrentCharacterStyle.ParagraphProperties.SpacingAfter = 0;
            this.CurrentParagraphStyle.LinkedStyle = this.CurrentCharacterStyle;
        }

        /// <summary>
        /// Obiskovalec na začetku <see cref="VisitableHtmlNode"/>.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        public VisitorAction VisitNodeStart(VisitableHtmlNode visitableNode)
        {
            // Every node passes through ShouldSkip first, both here and in VisitNodeEnd. This
            // keeps start and end visits paired, so a handler never sees the end of an element
            // whose start was skipped by this filter.
            HtmlNode node = visitableNode.Node;
            //check if node is not hidden or should not be printed
            if (this.ShouldSkip(visitableNode))
            {
                return VisitorAction.Skip;
            }

            // The computed style is fetched once, before dispatch, because the DIV branch and the
            // fallback both decide between text box, inline and block from it.
            CssStyle computedStyle = this.CssStyleManager.GetComputedStyle(node);
            var nodeName = node.Name.ToUpperInvariant(); 
            // Element names are compared in upper case, so the HTML's tag casing does not matter.
            switch (nodeName)
            {
                case "HTML":
                    return this.VisitHtmlElementStart(visitableNode);
                case "BODY":
                    return this.VisitBodyElementStart(visitableNode);
                case "#DOCUMENT":
                    return this.VisitDocumentStart(visitableNode);
                case "XML":
                    return this.VisitXmlIslandStart(visitableNode);
                case "DIV":
                case "TRANSCRIPTION":
                    {
                        // The data-solridex-type attribute marks report sections, headers and
                        // footers. A missing attribute yields an empty string, which matches no
                        // case below.
                        string solridexType = string.Format("{0}", node.GetAttributeValue("data-solridex-type", ""));

                        switch (solridexType.ToUpperInvariant())
                        {
                            case "SECTION":
                                // Section markers only become sections when PreserveSections is
                                // on. Otherwise the element falls through and is treated like any
                                // other DIV, as a text box, inline or block depending on its CSS.
                                if (this.PreserveSections)
                                {
                                    return this.VisitSectionStart(visitableNode);
                                }

                                break;

                            // Any of the four header and footer markers goes to the header-section
                            // handler, which by default skips the whole subtree.
                            case "FIRSTPAGEHEADER":
                            case "FIRSTPAGEFOOTER":
                            case "ALLPAGESHEADER":
                            case "ALLPAGESFOOTER":
                                return this.VisitHeaderSectionStart(visitableNode);
                        }

                        // Positioning is checked before inline display, so a positioned DIV
                        // becomes a text box even if it is also inline.
                        if (HtmlNodeExtensions.HasSpecificPositioning(computedStyle))
                        {
                            return this.VisitTextBoxStart(visitableNode);
                        }
                        if (HtmlNodeExtensions.IsInline(computedStyle))
                        {
                            return this.VisitInlineElementStart(visitableNode);
                        }
                        return this.VisitDivElementStart(visitableNode);
                    }
                case "PRE":
                case "ADDRESS":
                    return this.VisitBlockElementStart(visitableNode);
                case "P":
                case "CENTER":
                    // skip empty P tags such as <P></P>
                    if (nodeName.Equals("P") && !node.HasChildNodes
                        && string.IsNullOrEmpty(node.InnerHtml))
                    {
                        return VisitorAction.Skip;
                    }
                    else
                    {
                        return this.VisitParaElementStart(visitableNode);
                    }
                case "H1":
                case "H2":
                case "H3":
                case "H4":
                case "H5":
                case "H6":
                    return VisitHeaderElementStart(visitableNode);
                case "BLOCKQUOTE":
                    return VisitBlockQuoteElementStart(visitableNode);
                case "UL":
                case "OL":
                    return VisitListElementStart(visitableNode);
                case "LI":
                    return VisitLIElementStart(visitableNode);
                case "TABLE":
                    return VisitTableElementStart(visitableNode);
                case "THEAD":
                    return VisitTableHeadElementStart(visitableNode);
                case "TFOOT":
                    return VisitTableFootElementStart(visitableNode);
                case "TBODY":
                    return VisitTableBodyElementStart(visitableNode);
                case "TR":
                    return VisitTableRowElementStart(visitableNode);
                case "TD":
                    return VisitTableCellElementStart(visitableNode);
                case "HR":
                    return VisitHRElementStart(visitableNode);
                case "BR":
                    return VisitBRElementStart(visitableNode);
                case "IMAGE":
                case "IMG":
                    return VisitImageElementStart(visitableNode);
                case "SUP":
                    return VisitSUPElementStart(visitableNode);
                case "SUB":
                    return VisitSUBElementStart(visitableNode);
                case "#TEXT":
                    return VisitTextNodeStart(visitableNode);
                case "SPAN":
                    bool start;
                    Guid feedbackBookmarkId;
                    // A SPAN can carry a QA feedback bookmark. Its Guid is formatted with "B",
                    // which gives braces, for example {00000000-0000-0000-0000-000000000000}. The
                    // same span is then reported as either a bookmark start or a bookmark end,
                    // depending on the flag.
                    if (node.TryParseQABookmark(out start, out feedbackBookmarkId)) {
                        string bookmarkId = feedbackBookmarkId.ToString("B");

                        return start ? this.VisitFeedbackBookmarkStart(bookmarkId) : this.VisitFeedbackBookmarkEnd(bookmarkId);
                    } else if (node.IsPageBreak()) {
                        return this.VisitPageBreakStart(visitableNode);
                    }
                    // Any other SPAN leaves the switch and takes the generic path below, as a text
                    // box or inline element.
                    break;
            }

            // Every element not named above ends up here. Positioned elements become text boxes,
            // and all others are treated as inline.
            if (HtmlNodeExtensions.HasSpecificPositioning(computedStyle))
            {
                return this.VisitTextBoxStart(visitableNode);
            }
            return VisitInlineElementStart(visitableNode);
        }

        /// <summary>
        /// Obiskovalec na koncu <see cref="VisitableHtmlNode"/>.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        public VisitorAction VisitNodeEnd(VisitableHtmlNode visitableNode)
        {
            HtmlNode node = visitableNode.Node;
            //check if node is not hidden or should not be printed
            if (this.ShouldSkip(visitableNode))
            {
                return VisitorAction.Skip;
            }

            // Page breaks are recognised before the name switch at the end visit. On the start
            // side they are recognised only for SPAN elements, so overrides of the two page-break
            // handlers should not assume they come in pairs for other tags.
            if (node.IsPageBreak())
            {
                return VisitPageBreakEnd(visitableNode);
            }

            CssStyle computedStyle = this.CssStyleManager.GetComputedStyle(node);
            var nodeName = node.Name.ToUpperInvariant();
            switch (nodeName)
            {
                case "HTML":
                    return this.VisitHtmlElementEnd(visitableNode);
                case "BODY":
                    return this.VisitBodyElementEnd(visitableNode);
                case "#DOCUMENT":
                    return this.VisitDocumentEnd(visitableNode);
                case "XML":
                    return this.VisitXmlIslandEnd(visitableNode);
                case "DIV":
                case "TRANSCRIPTION":
                    {
                        // The decision logic here must mirror VisitNodeStart exactly, so that each
                        // End handler matches the Start handler chosen for the same node.
                        string solridexType = string.Format("{0}", node.GetAttributeValue("data-solridex-type", "")).ToUpperInvariant() ?? string.Empty;

                        switch (solridexType)
                        {
                            case "SECTION":
                                if (this.PreserveSections)
                                {
                                    return this.VisitSectionEnd(visitableNode);
                                }

                                break;

                            case "FIRSTPAGEHEADER":
                            case "FIRSTPAGEFOOTER":
                            case "ALLPAGESHEADER":
                            case "ALLPAGESFOOTER":
                                return this.VisitHeaderSectionEnd(visitableNode);
                        }

                        if (HtmlNodeExtensions.HasSpecificPositioning(computedStyle))
                        {
                            return this.VisitTextBoxEnd(visitableNode);
                        }

                        if (HtmlNodeExtensions.IsInline(computedStyle))
                        {
                            return this.VisitInlineElementEnd(visitableNode);
                        }
                        return this.VisitDivElementEnd(visitableNode);
                    }
                case "PRE":
                case "ADDRESS":
                    return this.VisitBlockElementEnd(visitableNode);
                case "P":
                case "CENTER":
                    return this.VisitParaElementEnd(visitableNode);
                case "H1":
                case "H2":
                case "H3":
                case "H4":
                case "H5":
                case "H6":
                    return VisitHeaderElementEnd(visitableNode);
                case "BLOCKQUOTE":
                    return VisitBlockQuoteElementEnd(visitableNode);
                case "UL":
                case "OL":
                    return VisitListElementEnd(visitableNode);
                case "LI":
                    return VisitLIElementEnd(visitableNode);
                case "TABLE":
                    return VisitTableElementEnd(visitableNode);
                case "THEAD":
                    return VisitTableHeadElementEnd(visitableNode);
                case "TFOOT":
                    return VisitTableFootElementEnd(visitableNode);
                case "TBODY":
                    return VisitTableBodyElementEnd(visitableNode);
                case "TR":
                    return VisitTableRowElementEnd(visitableNode);
                case "TD":
                    return VisitTableCellElementEnd(visitableNode);
                case "HR":
                    return VisitHRElementEnd(visitableNode);
                case "BR":
                    return VisitBRElementEnd(visitableNode);
                case "IMAGE":
                case "IMG":
                    return VisitImageElementEnd(visitableNode);
                case "SUP":
                    return this.VisitSUPElementEnd(visitableNode);
                case "SUB":
                    return this.VisitSUBElementEnd(visitableNode);
                case "#TEXT":
                    return VisitTextNodeEnd(visitableNode);
            }

            if (HtmlNodeExtensions.HasSpecificPositioning(computedStyle))
            {
                return this.VisitTextBoxEnd(visitableNode);
            }

            return VisitInlineElementEnd(visitableNode);
        }

        /// <summary>
        /// Obiskovalec na začetku dokumenta.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitDocumentStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on document end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitDocumentEnd(VisitableHtmlNode visitableNode)
        {
            // The document end is the last callback, so any text still buffered is written out
            // here.
            this.Flush();
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on XML element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitXmlIslandStart(VisitableHtmlNode visitableNode)
        {
            // XML islands are skipped together with their children by default.
            return VisitorAction.Skip;
        }

        /// <summary>
        /// Visitor on XML element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitXmlIslandEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Skip;
        }

        /// <summary>
        /// Visitor on page break element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitPageBreakStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on page break element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitPageBreakEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on block element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitBlockElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on block element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitBlockElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on inline element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitInlineElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on inline element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitInlineElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on text element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTextNodeStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on text element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTextNodeEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on image element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitImageElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on image element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitImageElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on HR element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitHRElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on HR element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitHRElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on BR element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitBRElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on BR element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitBRElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on Text Box element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTextBoxStart(VisitableHtmlNode visitableNode)
        {
            // Many handlers below forward by default to VisitBlockElementStart,
            // VisitBlockElementEnd or their inline counterparts. Overriding one of those generic
            // handlers therefore changes every element type that has not been overridden on its
            // own.
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on Text Box element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTextBoxEnd(VisitableHtmlNode visitableNode)
        {
            return this.VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on table element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on table element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableElementEnd(VisitableHtmlNode visitableNode)
        {
            return this.VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on TableBody element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableBodyElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on TableBody element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableBodyElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on TableFoot element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableFootElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on TableFoot element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableFootElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on TableHead element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableHeadElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on TableHead element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableHeadElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on TableRow element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableRowElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on TableRow element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableRowElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on TableCell element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableCellElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on TableCell element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableCellElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on list element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitListElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on list element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitListElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on LI element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitLIElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on LI element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitLIElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on HTML element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitHtmlElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on HTML element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitHtmlElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on body element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitBodyElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on body element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitBodyElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Visitor on Table Caption element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableCaptionElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on Table Caption element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitTableCaptionElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on Blockquote element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitBlockQuoteElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on Blockquote element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitBlockQuoteElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on header element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitHeaderElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on header element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitHeaderElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on paragraph element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitParaElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on paragraph element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitParaElementEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on DIV element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitDivElementStart(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on DIV element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitDivElementEnd(VisitableHtmlNode visitableNode)
        {
            return this.VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on HeaderSection element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitHeaderSectionStart(VisitableHtmlNode visitableNode)
        {
            // Headers and footers are skipped with their content by default. A subclass has to
            // override both Start and End to bring them in.
            return VisitorAction.Skip;
        }

        /// <summary>
        /// Visitor on HeaderSection element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitHeaderSectionEnd(VisitableHtmlNode visitableNode)
        {
            return VisitorAction.Skip;
        }

        /// <summary>
        /// Visitor on Section element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitSectionStart(VisitableHtmlNode visitableNode)
        {
            // A preserved section is handled as a block by default.
            return VisitBlockElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on Section element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitSectionEnd(VisitableHtmlNode visitableNode)
        {
            return VisitBlockElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on SUP element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitSUPElementStart(VisitableHtmlNode visitableNode)
        {
            return this.VisitInlineElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on SUP element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitSUPElementEnd(VisitableHtmlNode visitableNode)
        {
            return this.VisitInlineElementEnd(visitableNode);
        }

        /// <summary>
        /// Visitor on SUB element start.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitSUBElementStart(VisitableHtmlNode visitableNode)
        {
            return this.VisitInlineElementStart(visitableNode);
        }

        /// <summary>
        /// Visitor on SUB element end.
        /// </summary>
        /// <param name="visitableNode">Node visited by the visitor.</param>
        /// <returns>True if the children were not visited or the visit should stop, false from the children to be visited or to continue the visit.</returns>
        protected virtual VisitorAction VisitSUBElementEnd(VisitableHtmlNode visitableNode)
        {
            return this.VisitInlineElementEnd(visitableNode);
        }

        /// <summary>
        /// The bookmark id arrives already formatted with braces by VisitNodeStart. The span itself
        /// is not passed in, and by default its children are still visited.
        /// </summary>
        protected virtual VisitorAction VisitFeedbackBookmarkStart(string bookmarkId)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// The end marker is reported when the span is first reached, in VisitNodeStart.
        /// VisitNodeEnd never calls this method.
        /// </summary>
        protected virtual VisitorAction VisitFeedbackBookmarkEnd(string bookmarkId)
        {
            return VisitorAction.Continue;
        }

        /// <summary>
        /// Flush all of the pending text in the visitors buffer.
        /// </summary>
        public virtual void Flush()
        {
        }
    }
}
