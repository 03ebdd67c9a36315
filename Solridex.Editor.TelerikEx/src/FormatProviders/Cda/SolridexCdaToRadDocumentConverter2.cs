using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Lists;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Styles;
using Feedback = Solridex.Editor.TelerikEx.Feedback;
using Literals = Solridex.Editor.TelerikEx.FormatProviders.Cda.XmlLiterals;
using QT = Solridex.Editor.TelerikEx.QT;
using VoiceCursor = Solridex.Editor.TelerikEx.VoiceCursor;

namespace Solridex.Editor.TelerikEx.FormatProviders.Cda
{
    // Microsoft (and various references for "converting" CDA to Word representation):
    // https://docs.microsoft.com/en-us/previous-versions/office/xml-content-acceleration/cc303285(v%3doffice.12)
    // https://docs.microsoft.com/en-us/previous-versions/office/xml-content-acceleration/cc303283(v%3doffice.12)
    // etc.


    /// <summary>
    /// Converts Cda XDocuments to RadDocument-based documents.
    /// </summary>
    public class SolridexCdaToRadDocumentConverter2
    {
        RadDocument _radDocument;

        int _cdaSectionLevel;

        readonly Stack<BlockContainerBase> _blockContainerStack = new();

        readonly Dictionary<string, Feedback.FeedbackBookmarkRangeStart> _feedbackBookmarkRanges = new();

        public SolridexCdaToRadDocumentConverter2()
        {
            _radDocument = InitializeRadDocument();
        }

        #region Public domain

        /// <summary>
        /// Converts the given CDA document to a RadDocument, using various options/settings.
        /// </summary>
        /// <param name="cdaDocument"></param>
        /// <param name="mode"></param>
        public RadDocument ConvertFrom(XDocument cdaDocument, SolridexCdaToRadDocumentConverter2Mode mode = SolridexCdaToRadDocumentConverter2Mode.Document)
        {
            // Each conversion starts from a fresh document, section and stack, so one converter
            // instance can be reused for several calls.
            _radDocument = InitializeRadDocument();

            switch (mode)
            {
                case SolridexCdaToRadDocumentConverter2Mode.Document:
                    {
                        // Document mode converts only the first structuredBody. If there is none,
                        // the result is a single empty section.
                        var structuredBodyElement = cdaDocument.Descendants(Literals.XNames.StructuredBody).FirstOrDefault();
                        if (structuredBodyElement != null)
                        {
                            var blocks = ProcessStructuredBodyElement(structuredBodyElement, _radDocument.Style);
                            _radDocument.Sections.Last().Blocks.AddRange(blocks);
                        }
                    }
                    break;
                case SolridexCdaToRadDocumentConverter2Mode.TextFragment:
                    {
                        // Fragment mode converts only the first text element found anywhere in the
                        // document.
                        var textElement = cdaDocument.Descendants(Literals.XNames.Text).FirstOrDefault();
                        if (textElement != null)
                        {
                            var blocks = ProcessBlockElement(textElement, _radDocument.Style);
                            _radDocument.Sections.Last().Blocks.AddRange(blocks);
                        }
                    }
                    break;
            }
            
            // Clear the inherited style properties in the resulting document. We don't need them.
            _radDocument.ClearInheritedSpanStyleProperties();

            // Remove any dangling FeedbackBookmarkRangeStart([.begin]) elements that never got a matching end
            if (_feedbackBookmarkRanges.Count > 0)
            {
                foreach (var feedbackBookmarkRangeStart in _feedbackBookmarkRanges)
                    feedbackBookmarkRangeStart.Value.Parent.Children.Remove(feedbackBookmarkRangeStart.Value);
                _feedbackBookmarkRanges.Clear();
            }

            return _radDocument;
        }

        /// <summary>
        /// Reinitializes the radDoc to an empty defaults state.
        /// </summary>
        RadDocument InitializeRadDocument()
        {
            _blockContainerStack.Clear();

            _radDocument = new RadDocument();
            // -1 means outside any section. See the increment in ProcessSectionElement.
            _cdaSectionLevel = -1;

            SolridexDefaultStyles.SetSolridexNormalStyles(_radDocument);

            // The single section holds all converted blocks. Both modes append to the last
            // section.
            var section = new Section
            {
                StyleName = _radDocument.StyleName
            };
            _radDocument.Sections.Add(section);

            return _radDocument;
        }

        #endregion

        IEnumerable<Block> ProcessStructuredBodyElement(XElement structuredBodyElement, StyleDefinition style)
        {
            var blocks = new List<Block>();

            foreach (var node in structuredBodyElement.Elements())
            {
                // Only component children are converted. Other body children are ignored.
                if (node.Name.LocalName.Equals("component"))
                {
                    var nodeBlocks = ProcessComponentElement(node, style);
                    blocks.AddRange(nodeBlocks);
                }
            }

            return blocks;
        }

        IEnumerable<Block> ProcessComponentElement(XElement componentElement, StyleDefinition style)
        {
            var blocks = new List<Block>();

            foreach (var node in componentElement.Elements())
            {
                // Only section children are converted. Other children of a component are ignored.
                if (node.Name.LocalName.Equals("section"))
                {
                    var nodeBlocks = ProcessSectionElement(node, style);
                    blocks.AddRange(nodeBlocks);
                }
            }

            return blocks;
        }

        /// <summary>
        /// Section elements may contain several section titles and text elements, which are recursed through here.
        /// We need to put any Title elements on a new Block(paragraph).
        /// Section elements may also contain Component elements, which we recuse through our ProcessBlockElement function.
        /// </summary>
        /// <param name="sectionElement"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        IEnumerable<Block> ProcessSectionElement(XElement sectionElement, StyleDefinition style)
        {
            var blocks = new List<Block>();

            // The level starts at -1, so a top-level section is level 0 and each nested section
            // adds one. The matching decrement at the end keeps sibling sections at the same
            // level.
            _cdaSectionLevel++;

            // We want to expose the various codes/names/id's that describe the section meaning within the CDA section title, so we can extract it later to create the overview panel...
            string? cdaCodeSystemName = null;
            string? cdaCodeSystem = null;
            string? cdaCode = null;
            string? cdaSectionId = null;
            string? cdaSectionUniqueId = null;

            // This MIGHT be the code that describes the section. If not, it's still nice to have. 
            var codeElement = sectionElement.Elements(Literals.XNames.Code).FirstOrDefault();
            if (codeElement != null)
            {
                cdaCodeSystemName = codeElement.Attribute(Literals.XNames.CodeSystemNameAttr)?.Value;
                cdaCodeSystem = codeElement.Attribute(Literals.XNames.CodeSystemAttr)?.Value;
                cdaCode = codeElement.Attribute(Literals.XNames.CodeAttr)?.Value;
                cdaSectionId = codeElement.Attribute(Literals.XNames.SectionIdAttr)?.Value;
                cdaSectionUniqueId = codeElement.Attribute(Literals.XNames.SectionUniqueIdAttr)?.Value;
            }

            // Figure out if there's a title node for our section...if so, break that out as its own paragraph and give it a "Cda" style ...
            var titleElement = sectionElement.Elements(Literals.XNames.Title).FirstOrDefault();

            // A title paragraph is rendered when there's a title or a code, and for every section other than the document's first one.
            var firstSectionElement = sectionElement.Document!.Descendants(Literals.XNames.Section).FirstOrDefault();
            // A title paragraph is added when the title or the code is not blank. It is also added
            // for every section other than the first section in the whole document. An untitled
            // first section gets no title paragraph.
            if (!string.IsNullOrWhiteSpace(titleElement?.Value) || !string.IsNullOrWhiteSpace(cdaCode) || sectionElement != firstSectionElement)
            {
                var titleParagraph = ProcessTitleElement(titleElement, cdaCodeSystemName, cdaCodeSystem, cdaCode, cdaSectionId, cdaSectionUniqueId);
                blocks.Add(titleParagraph);
            }

            foreach (var node in sectionElement.Elements())
            {
                switch (node.Name.LocalName)
                {
                    // Text and nested component children are converted in document order after the
                    // title. Code and title elements are not converted again here.
                    case "text":
                        var nodeBlocks = ProcessBlockElement(node, style);
                        blocks.AddRange(nodeBlocks);
                        break;
                    case "component":
                        var moreBlocks = ProcessComponentElement(node, style);
                        blocks.AddRange(moreBlocks);
                        break;
                }
            }

            _cdaSectionLevel--;

            return blocks;
        }

        Paragraph ProcessTitleElement(XElement? titleElement, string? cdaCodeSystemName = null, string? cdaCodeSystem = null, string? cdaCode = null, string? cdaSectionId = null, string? cdaSectionUniqueId = null)
        {
            // Normalize the title text, in case it is null...
            var titleText = NormalizeTitleText(titleElement?.Value);

            // When rendering section titles, we want to be able to extract that data later for the header overview panel.  This is for convenience.
            var rangeStart = new TelerikEx.Cda.SectionTitleRangeStart()
            {
                CodeSystemName = cdaCodeSystemName,
                CodeSystem = cdaCodeSystem,
                Code = cdaCode,
                SectionId = cdaSectionId,
                SectionUniqueId = cdaSectionUniqueId,
                SectionLevel = _cdaSectionLevel,
            };
            // The end is paired with its start so the range can be found later by its start
            // marker. The start, the title span and the end are added in that order, so the range
            // encloses the title text.
            var rangeEnd = new TelerikEx.Cda.SectionTitleRangeEnd();
            rangeEnd.PairWithStart(rangeStart);
            
            // The title style depends on the section depth, so nested section titles can look
            // different from top-level ones.
            var titleStyleName = SolridexDefaultStyles.GetCdaTitleStyleName(_cdaSectionLevel);
            var paragraph = new Paragraph()
            {
                StyleName = titleStyleName
            };
            
            var titleContent = new Span(titleText);

            paragraph.Inlines.Add(rangeStart);
            paragraph.Inlines.Add(titleContent);
            paragraph.Inlines.Add(rangeEnd);

            return paragraph;
        }

        /// <summary>
        /// Process an element that carries blocks of "text".
        /// NOTE: word2cda may add <paragraph/> tags "in-between" blocks like tables and lists. 
        /// This introduces verticle space above and below them, that we try to remove.
        /// NOTE: It's possible these word2cda-introduced <paragraph/> tags could result in a block only having one element in our RTB (vestigial empty paragraph).
        /// This can introduce noticeable vertical spacing in the MedComms View. A wrapper around this function can be used to remove vestigial empty paragraphs.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        IEnumerable<Block> ProcessBlockElement(XElement element, StyleDefinition style)
        {
            // Start new block...
            StartNewBlock();

            // Gather the style of this "block". We'll want to apply it to all the "inline-type" sub-elements.
            var newStyle = MergeSpanStyle(element, style);

            // Iterate through this block ("paragraph") element's inner nodes ... 
            foreach (var node in element.Nodes())
            {
                // A "raw" text node...
                if (node is XText textNode)
                {
                    ProcessText(textNode.Value, newStyle);
                    continue;
                }

                // An "inline" element...
                if (IsInlineNode(node))
                {
                    ProcessInlines(node, newStyle);
                    continue;
                }

                // A "block-level" element...
                if (IsBlockNode(node))
                {
                    // Time to post the accumulated block level inlines...
                    if (_currentBlockInlines.Any())
                    {
                        // Inlines collected before a nested paragraph, list or table are flushed
                        // into their own paragraph, so their order in the XML is kept.
                        var current = new Paragraph();
                        current.Inlines.AddRange(_currentBlockInlines);
                        yield return current;
                        StartNewBlock();
                    }

                    // Convert the block-level element...
                    var blocks = GetBlocks(node, newStyle);
                    foreach (var block in blocks)
                        yield return block;

                    // Probably don't want any possible inlines from here leaking out... 
                    StartNewBlock();
                    continue;
                }
            }

            // Finally, we need to add any inlines on this "paragraph", if there are any on the currentBlockInlines...
            // ... or, if nothing else, an empty paragraph...
            if (_currentBlockInlines.Any())
            {
                var current = new Paragraph();
                current.Inlines.AddRange(_currentBlockInlines);
                yield return current;
            }
            else if (element.Name.LocalName == "paragraph")
                yield return new Paragraph();
        }


        static bool IsEmptyOrOnlyWhiteSpace(Paragraph paragraph)
        {
            // A paragraph also counts as empty when every inline is a whitespace-only span.
            if (paragraph.IsEmpty)
                return true;

            foreach (var inline in paragraph.Inlines)
            {
                if (!IsEmptyOrOnlyWhiteSpace(inline))
                    return false;
            }

            return true;
        }

        static bool IsEmptyOrOnlyWhiteSpace(Inline? inline)
        {
            if (inline == null)
                return true;

            if (inline is Span span)
            {
                // A span is empty only if it is null or whitespace and contains no non-breaking
                // space. Text made only of nbsp's counts as visible, so it is kept.
                if (!string.IsNullOrWhiteSpace(span.Text))
                    return false;

                // We need to process embedded nbsp's, which is a bit dicey...
                if (span.Text?.Contains('\u00a0') ?? false)
                    return false;
            }
            else
                // If this inline is something OTHER than a span, assume it's not empty. (Could just be EmptyInline, but...) 
                return false;

            return true;
        }

        Table ProcessTableElement(XElement tableElement, StyleDefinition style)
        {
            var newStyle = MergeSpanStyle(tableElement, style);

            var table = new Table();
            foreach (var node in tableElement.Elements())
            {
                switch (node.Name.LocalName)
                {
                    // Column definitions are skipped, so the table takes its columns from the
                    // cells in each row.
                    case "col":
                    case "colgroup":
                        break;

                    case "tr":
                        var trRow = ProcessTableRowElement(node, newStyle);
                        table.AddRow(trRow);
                        break;

                    case "thead":
                    case "tbody":
                    case "tfoot":
                    // Any element other than col, colgroup or tr is treated as a row group, and
                    // only its tr children become rows.
                    default:
                        foreach (var row in ProcessTBodyElement(node, newStyle))
                            table.AddRow(row);
                        break;
                }
            }

            return table;
        }

        TableRow ProcessTableRowElement(XElement trElement, StyleDefinition style)
        {
            var trStyle = MergeSpanStyle(trElement, style);

            var tableRow = new TableRow();

            foreach (var node in trElement.Elements())
            {
                switch (node.Name.LocalName)
                {
                    // Header and data cells are converted the same way. Other children of a row
                    // are ignored.
                    case "td":
                    case "th":
                        var cell = ProcessTableCellElement(node, trStyle);
                        tableRow.Cells.Add(cell);
                        break;
                }
            }

            return tableRow;
        }

        /// <summary>
        /// Convert a TD or TH element into a TableCell object
        /// </summary>
        TableCell ProcessTableCellElement(XElement tdElement, StyleDefinition style)
        {
            var tableCell = new TableCell
            {
                ColumnSpan = GetTableCellColSpan(tdElement),
                RowSpan = GetTableCellRowSpan(tdElement),
                TextAlignment = GetTableCellElementTextAlignment(tdElement),
                VerticalAlignment = GetTableCellElementVerticalAlignment(tdElement),
            };

            // Cell content goes through the general block conversion. An empty cell element yields
            // no blocks.
            foreach (var block in ProcessBlockElement(tdElement, style))
                tableCell.Blocks.Add(block);

            return tableCell;
        }

        static int GetTableCellColSpan(XElement tdElement)
        {
            // Handle colspan...
            var colSpanAttr = tdElement.Attribute(Literals.XNames.ColSpanAttr);
            // Values that are missing, not numeric, or 1 and below all give a span of 1, so a cell
            // always spans at least one column.
            if (colSpanAttr != null && int.TryParse(colSpanAttr.Value, out var intColSpanValue) && intColSpanValue > 1)
                return intColSpanValue;

            return 1;
        }

        static int GetTableCellRowSpan(XElement tdElement)
        {
            // Handle rowspan...
            var rowSpanAttr = tdElement.Attribute(Literals.XNames.RowSpanAttr);
            // Values that are missing, not numeric, or 1 and below all give a span of 1, so a cell
            // always spans at least one row.
            if (rowSpanAttr != null && int.TryParse(rowSpanAttr.Value, out var intRowSpanValue) && intRowSpanValue > 1)
                return intRowSpanValue;

            return 1;
        }

        /// <summary>
        /// Look at the TD or TH element to identify the horizontal/text alignment...
        /// </summary>
        static RadTextAlignment GetTableCellElementTextAlignment(XElement tdElement)
        {
            // First, see if there's a literal "align" attribute...
            var alignAttr = tdElement.Attribute(Literals.XNames.AlignAttr);
            // An align attribute takes priority over styleCode. Any unrecognised value, including
            // a different letter case, gives Left without checking styleCode.
            if (alignAttr != null)
            {
                var alignValue = alignAttr.Value.Trim();
                switch (alignValue)
                {
                    case "left":
                        return RadTextAlignment.Left;
                    case "center":
                        return RadTextAlignment.Center;
                    case "right":
                        return RadTextAlignment.Right;
                    case "justify":
                        return RadTextAlignment.Justify;
                    default:
                        return RadTextAlignment.Left;
                }
            }

            // Next, look at the stylecode (supports right and left for now)...
            var styleCodeAttr = tdElement.Attribute(Literals.XNames.StyleCodeAttr);
            if (styleCodeAttr != null)
            {
                // The first matching code wins. For example, "Rrule Lrule" gives Right.
                var styleCodes = styleCodeAttr.Value.Trim().ToLowerInvariant().Split(' ');
                foreach (var styleCode in styleCodes)
                {
                    switch (styleCode)
                    {
                        case "rrule":
                            return RadTextAlignment.Right;
                        case "lrule":
                            return RadTextAlignment.Left;
                    }
                }
            }

            return RadTextAlignment.Left;
        }

        /// <summary>
        /// Look at the TD or TH element to identify the vertical alignment...
        /// </summary>
        static RadVerticalAlignment GetTableCellElementVerticalAlignment(XElement tdElement)
        {

            // First, see if there's a literal "valign" attribute...
            var vAlignAttr = tdElement.Attribute(Literals.XNames.VAlignAttr);
            // A valign attribute takes priority over styleCode. Baseline is mapped to Bottom, and
            // unknown values give Top.
            if (vAlignAttr != null)
            {
                var vAlignValue = vAlignAttr.Value.Trim();
                switch (vAlignValue)
                {
                    case "top":
                        return RadVerticalAlignment.Top;
                    case "middle":
                        return RadVerticalAlignment.Center;
                    case "bottom":
                        return RadVerticalAlignment.Bottom;
                    case "baseline":
                        return RadVerticalAlignment.Bottom;
                    default:
                        return RadVerticalAlignment.Top;
                }
            }

            // Next, look at the stylecode (supports top and bottom for now)...
            var styleCodeAttr = tdElement.Attribute(Literals.XNames.StyleCodeAttr);
            if (styleCodeAttr != null)
            {
                // The first matching code wins. Codes are separated by single spaces, so repeated
                // spaces only add empty entries.
                var styleCodes = styleCodeAttr.Value.Trim().ToLower().Split(' ');
                foreach (var styleCode in styleCodes)
                {
                    switch (styleCode)
                    {
                        case "toprule":
                            return RadVerticalAlignment.Top;
                        case "botrule":
                            return RadVerticalAlignment.Bottom;
                    }
                }
            }

            return RadVerticalAlignment.Top;
        }

        IEnumerable<TableRow> ProcessTBodyElement(XElement tbodyElement, StyleDefinition style)
        {
            var newStyle = MergeSpanStyle(tbodyElement, style);

            foreach (var node in tbodyElement.Elements())
            {
                if (node.Name.LocalName == "tr")
                {
                    var trRow = ProcessTableRowElement(node, newStyle);
                    yield return trRow;
                }
            }
        }

        IEnumerable<Block> ProcessListElement(XElement listElement, StyleDefinition style, DocumentList list, int listLevel)
        {
            // Lists must be given a DocumentList, because paragraph ListId values come from it.
            if (list == null)
                throw new ArgumentNullException(nameof(list));

            var blocks = new List<Block>();

            var newStyle = MergeSpanStyle(listElement, style);

            foreach (var node in listElement.Elements())
            {
                if (node.Name.LocalName.Equals("item"))
                {
                    var nodeBlocks = ProcessItemElement(node, newStyle, list, listLevel);
                    blocks.AddRange(nodeBlocks);
                }
            }

            return blocks;
        }

        /// <summary>
        /// Items (&lt;listItem&gt;) may (for CDA) contain multiple blocks, including sub-lists.
        /// To achieve the demanded/desired result, we'll merge multiple block(paragraph) elements' content together separated by line breaks.
        /// </summary>
        /// <param name="itemElement"></param>
        /// <param name="style"></param>
        /// <param name="list"></param>
        /// <param name="listLevel"></param>
        /// <returns></returns>
        IEnumerable<Block> ProcessItemElement(XElement itemElement, StyleDefinition style, DocumentList list, int listLevel)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));

            var newStyle = MergeSpanStyle(itemElement, style);

            // The item paragraph is created lazily, so an item that holds only a nested list or
            // table adds no empty bullet.
            Paragraph? listItemParagraph = null;

            // Start new block...
            StartNewBlock();

            // Hopefully, the first node will have the number/bullet...
            foreach (var node in itemElement.Nodes())
            {
                // A "raw" text node...
                if (node is XText textNode)
                {
                    ProcessText(textNode.Value, newStyle);
                    continue;
                }

                // An "inline" element...
                if (IsInlineNode(node))
                {
                    // Inline elements here receive the item's incoming style, not the merged
                    // newStyle, while raw text above uses newStyle.
                    ProcessInlines(node, style);
                    continue;
                }

                // A "block-level" element...
                if (IsBlockNode(node))
                {
                    // Time to post the accumulated block level inlines (if any)...
                    if (_currentBlockInlines.Any())
                    {
                        if (listItemParagraph == null)
                            listItemParagraph = CreateParagraph(list, listLevel);
                        else
                            listItemParagraph.Inlines.Add(new Break(BreakType.LineBreak));

                        listItemParagraph.Inlines.AddRange(_currentBlockInlines);
                    }

                    // Process the block element...
                    StartNewBlock();

                    var element = (XElement)node;
                    switch (element.Name.LocalName)
                    {
                        case "paragraph":
                            if (listItemParagraph == null)
                                listItemParagraph = CreateParagraph(list, listLevel);
                            else
                                listItemParagraph.Inlines.Add(new Break(BreakType.LineBreak));

                            // Convert the paragraph list item...
                            var paragraph = ProcessBlockElement(element, newStyle).OfType<Paragraph>().FirstOrDefault();
                            if (paragraph != null)
                            {
                                foreach (var inline in paragraph.Inlines.ToList())
                                {
                                    paragraph.Inlines.Remove(inline);
                                    listItemParagraph.Inlines.Add(inline);
                                }
                            }
                            break;

                        // In this case, the node is an embedded complete list element...
                        case "list":
                            // The open item paragraph is emitted before a nested list or table so
                            // that it appears above them. Content after them starts a new item
                            // paragraph.
                            if (listItemParagraph != null)
                            {
                                yield return listItemParagraph;
                                listItemParagraph = null;
                            }
                            // Nested lists reuse the same DocumentList one level deeper. For
                            // example, a list inside a level 0 item has its paragraphs at
                            // ListLevel 1.
                            var additionalBlocks = ProcessListElement(element, newStyle, list, listLevel + 1);
                            foreach (var block in additionalBlocks)
                                yield return block;
                            break;

                        case "table":
                            if (listItemParagraph != null)
                            {
                                yield return listItemParagraph;
                                listItemParagraph = null;
                            }
                            var tableBlock = ProcessTableElement(element, newStyle);
                            yield return tableBlock;
                            break;
                    }

                    StartNewBlock();
                }
            }

            // Done with that node, but was there no content?
            if (_currentBlockInlines.Any())
            {
                if (listItemParagraph == null)
                    listItemParagraph = CreateParagraph(list, listLevel);
                else
                    listItemParagraph.Inlines.Add(new Break(BreakType.LineBreak));

                listItemParagraph.Inlines.AddRange(_currentBlockInlines);
            }

            // An item with no content yields no block at all.
            if (listItemParagraph != null)
                yield return listItemParagraph;
        }

        /// <summary>
        /// Stores the voice timing data of the content currently being processed.
        /// </summary>
        public class VoiceCursorData
        {
            public int StartMillis { get; set; }
            public int EndMillis { get; set; }
        }

        readonly Stack<VoiceCursorData> _voiceCursorData = new ();

        /// <summary>
        /// The element and style are not used. The break belongs to the block currently being
        /// collected.
        /// </summary>
        void ProcessBRElement(XElement brElement, StyleDefinition style)
        {
            // A <br/> becomes a line break on the current line/paragraph.
            AddInline(new Break(BreakType.LineBreak));
        }

        /// <summary>
        /// Processes an inline element (content, sub, sup), tracking voice cursor data, QT template ranges and feedback bookmarks.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="style"></param>
        void ProcessInlineElement(XElement element, StyleDefinition style)
        {
            VoiceCursorData? voiceCursorData = null;

            // Gather the style of this inline ("span") element and merge it with our.  We'll want to apply it to all the "inline-type" sub-elements.
            var newStyle = MergeSpanStyle(element, style);

            var currentInlineLevelAnnotations = new List<AnnotationRangeStart>();

            // Determine if we need to start a QT range ...
            if (element.Name.LocalName == "content")
            {
                // Check to see if this <content> node has been spoken... (and track the cursorData if so...)
                var startTimeAttr = element.Attribute(Literals.XNames.StartTimeAttr);
                var endTimeAttr = element.Attribute(Literals.XNames.EndTimeAttr);
                if (startTimeAttr != null && endTimeAttr != null)
                { 
                    // Timing is tracked only when both attributes parse as integers. Otherwise no
                    // data is pushed, and spans keep the timing of any enclosing content element.
                    if (int.TryParse(startTimeAttr.Value, out var startMillis) &&
                        int.TryParse(endTimeAttr.Value, out var endMillis))
                    {
                        voiceCursorData = new VoiceCursorData()
                        {
                            StartMillis = startMillis,
                            EndMillis = endMillis
                        };
                        // The pushed data is popped at the end of this element. Only spans created
                        // while it is on the stack receive this timing.
                        _voiceCursorData.Push(voiceCursorData);
                    }
                }

                // Determine if this bit is part of a QT template ...
                var sourceAttr = element.Attribute(Literals.XNames.SourceAttr);
                if (sourceAttr != null && sourceAttr.Value == "template")
                {
                    var rangeStart = new QT.QTRangeStart();
                    var rangeEnd = new QT.QTRangeEnd();
                    rangeEnd.PairWithStart(rangeStart);
                    currentInlineLevelAnnotations.Add(rangeStart);
                }

                // Check to see if this <content> node is a bookmark...
                var bookmarkId = element.Attribute(Literals.XNames.BookmarkIdAttr)?.Value;
                if (!string.IsNullOrWhiteSpace(bookmarkId))
                {
                    // A bookmark id ending in ".begin" opens a range keyed by the id with the
                    // suffix removed. For example, "a1.begin" gives key "a1". The end marker is
                    // added later, when "a1.end" is found.
                    if (bookmarkId.EndsWith(".begin"))
                    {
                        var bookmarkRadId = bookmarkId.Substring(0, bookmarkId.Length - ".begin".Length);
                        // Some documents have buggy bookmark, and may contain double starts, but we should skip them if they exist.
                        if (!_feedbackBookmarkRanges.ContainsKey(bookmarkRadId))
                        {
                            var start = new Feedback.FeedbackBookmarkRangeStart()
                            {
                                Id = bookmarkRadId
                            };
                            var end = new Feedback.FeedbackBookmarkRangeEnd();
                            end.PairWithStart(start);
                            _feedbackBookmarkRanges.Add(bookmarkRadId, start);
                            AddInline(start);
                        }
                    }
                    else if (bookmarkId.EndsWith(".end"))
                    {
                        var bookmarkRadId = bookmarkId.Substring(0, bookmarkId.Length - ".end".Length);
                        // Ends without a matching start are skipped.
                        if (_feedbackBookmarkRanges.ContainsKey(bookmarkRadId))
                        {
                            // The stored start's paired end is placed here. Removing the key marks
                            // the range as closed, so only starts that were never closed remain in
                            // the dictionary.
                            AddInline(_feedbackBookmarkRanges[bookmarkRadId].End);
                            _feedbackBookmarkRanges.Remove(bookmarkRadId);
                        }
                    }
                }
            }
            
            // Add any inline-level annotations to the current line/paragraph ...
            foreach (var annotation in currentInlineLevelAnnotations)
                AddInline(annotation);            

            // Process each of the inline's inlines...
            // (to prevent inlines that belong in subsequent inline groups from appearing earlier, say for inline html elements)
            foreach (var node in element.Nodes())
                ProcessInlines(node, newStyle);

            // Close/Undo any inline annotations...
            var rangeEnds = currentInlineLevelAnnotations.Select(s => s.End).Reverse();
            foreach (var rangeEnd in rangeEnds)
                AddInline(rangeEnd);

            // If we added speech tracking data, we need to pop the voiceCursorData now ...
            if (voiceCursorData != null)
                _voiceCursorData.Pop();
        }

        /// <summary>
        /// For example, if condensing gives " foo ", three spans are added: " ", "foo" and " ".
        /// AddInline then decides whether each lone space is kept. Empty input adds nothing.
        /// </summary>
        void ProcessText(string value, StyleDefinition? style)
        {
            if (string.IsNullOrEmpty(value))
                return;

            // Condense all whitespace into only a single space (without destroying original newlines)...
            var conText = StringExtensions.CondenseContiguousWhiteSpace(value);

            // Trim leading whitespace...
            var trimmedLText = conText.TrimStart(' ');
            // Leading spaces of any length become exactly one space span. Only ' ' is trimmed, so
            // other characters that remain after condensing stay in the text.
            if (!string.Equals(conText, trimmedLText))
            {
                var leadingSpan = CreateSpan(" ", style);
                AddInline(leadingSpan);
            }

            // Trim trailing ...
            var trimmedRText = trimmedLText.TrimEnd(' ');
            // This span is added even when it is empty, for example when the text held only
            // spaces. AddInline treats it as whitespace.
            var newSpan = CreateSpan(trimmedRText, style);
            AddInline(newSpan);

            // Trim trailing whitespace...
            if (!string.Equals(trimmedLText, trimmedRText))
            {
                var trailingSpace = CreateSpan(" ", style);
                AddInline(trailingSpace);
            }
        }

        /// <summary>
        /// Splits text into leading whitespace, content and trailing whitespace groups.
        /// </summary>
        private static readonly Regex _rxTrim = new(@"^(\s*)(.*?)(\s*)$", RegexOptions.Singleline);

        void ProcessInlines(XNode node, StyleDefinition style)
        {
            switch (node.NodeType)
            {
                case XmlNodeType.Element:
                    var element = (XElement)node;

                    // Only content, sub, sup and br are converted. Other elements inside inline
                    // content are dropped together with their text.
                    switch (element.Name.LocalName)
                    {
                        case "content":
                        case "sub":
                        case "sup":
                            ProcessInlineElement(element, style);
                            break;

                        case "br":
                            ProcessBRElement(element, style);
                            break;
                    }

                    break;
                case XmlNodeType.Text:
                    var text = (XText)node;
                    ProcessText(text.Value, style);
                    break;
            }
        }

        #region GetBlocks/GetTableBlocks/GetListBlocks

        IEnumerable<Block> GetBlocks(XNode node, StyleDefinition style)
        {
            // -1 means there is no list context. The list case above maps it to level 0.
            return GetBlocks(node, style, null, -1);
        }

        IEnumerable<Block> GetBlocks(XNode node, StyleDefinition style, DocumentList? list, int listLevel)
        {
            if (node is XElement element)
            {
                switch (element.Name.LocalName)
                {
                    case "paragraph":
                        var blocks = ProcessBlockElement(element, style);
                        foreach (var block in blocks)
                            yield return block;
                        break;

                    case "list":
                        // Handle cases where GetBlocks() is called from a non-List XML element...
                        list ??= new BulletedList(_radDocument);
                        // Make sure the starting list level is 0 or greater....
                        listLevel = listLevel < 0 ? 0 : listLevel;

                        var listBlocks = ProcessListElement(element, style, list, listLevel);
                        foreach (var block in listBlocks)
                            yield return block;
                        break;

                    case "table":
                        var table = ProcessTableElement(element, style);
                        yield return table;
                        break;
                }
            }
        }

        #endregion

        #region MergeSpanStyle

        /// <summary>
        /// Create a new style based on the passed-in style, but with any inline (span-level) style properties from the span/inline element merged...
        /// </summary>
        /// <param name="element"></param>
        /// <param name="currentStyle"></param>
        /// <returns></returns>
        StyleDefinition MergeSpanStyle(XElement element, StyleDefinition currentStyle)
        {
            // Create a new new style incorporating any parent styles (paragraph-level style) from our current style as well...
            var newStyle = new StyleDefinition(currentStyle);

            // Gather any stylecode codes from the element...
            var styleCode = element.Attributes(Literals.XNames.StyleCodeAttr).Select(a => a.Value).FirstOrDefault();
            if (!string.IsNullOrWhiteSpace(styleCode))
            {
                var styleCodes = styleCode.Split(' ');

                foreach (var code in styleCodes)
                {
                    // Codes are matched without regard to case. Unknown codes are ignored. Only
                    // the first styleCode attribute is read.
                    switch (code.ToUpperInvariant())
                    {
                        case "BOLD":
                            newStyle.SpanProperties.FontWeight = System.Windows.FontWeights.Bold;
                            break;
                        case "ITALIC":
                        case "EMPHASIS":
                            newStyle.SpanProperties.FontStyle = System.Windows.FontStyles.Italic;
                            break;
                        case "UNDERLINE":
                            newStyle.SpanProperties.UnderlineDecoration = Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders.UnderlineTypes.Line;
                            break;
                        default:
                            break;
                    }
                }
            }

            // Handle subscript and super script...
            if (element.Name.LocalName == "sub")
                newStyle.SpanProperties.BaselineAlignment = BaselineAlignment.Subscript;
            else if (element.Name.LocalName == "sup")
                newStyle.SpanProperties.BaselineAlignment = BaselineAlignment.Superscript;

            return newStyle;
        }

        #endregion

        Paragraph CreateParagraph()
        {
            return CreateParagraph(null, 0);
        }

        Paragraph CreateParagraph(DocumentList? list, int listLevel)
        {
            var paragraph = new Paragraph
            {
                StyleName = RadDocumentDefaultStyles.NormalStyleName
            };

            // if a list is specified, set the properties that marks this Paragraph as part of the list...
            if (list != null && listLevel >= 0)
            {
                paragraph.ListId = list.ID;
                paragraph.ListLevel = listLevel;
            }

            return paragraph;
        }

        readonly List<Inline> _currentBlockInlines = new();

        /// <summary>
        /// This resets all per-block inline state. It must run before each new paragraph's content
        /// is gathered, or inlines and pending whitespace would carry over from the previous block.
        /// </summary>
        void StartNewBlock()
        {
            _possiblySignificantWhiteSpace = null;
            _lastVisibleInline = null;
            _currentBlockInlines.Clear();
        }

        Span? _possiblySignificantWhiteSpace = null;

        Inline? _lastVisibleInline = null;

        /// <summary>
        /// Whitespace-only spans are held back rather than added at once, so spaces at the very
        /// start of a block are dropped and a run of spaces between two visible inlines is kept
        /// only once. Spans with visible text are merged into the previous span when their styles
        /// match, which keeps the inline list short.
        /// </summary>
        void AddInline(Inline inline)
        {
            if (inline is Span s)
            {
                // Handle nbsp's in spans...
                if (IsEmptyOrOnlyWhiteSpace(s))
                {
                    // A whitespace span is deferred only after something visible exists and
                    // nothing is already pending. Later whitespace-only spans reach the final add
                    // and are appended as they are, so trailing whitespace can still end up in the
                    // block.
                    if (_lastVisibleInline != null && _possiblySignificantWhiteSpace == null)
                    {
                        _possiblySignificantWhiteSpace = s;
                        return;
                    }
                }
                else
                {
                    // A pending whitespace span is committed only once a span with visible text
                    // follows it. The pending span goes directly after the last visible inline,
                    // ahead of any annotations added since then.
                    if (_possiblySignificantWhiteSpace != null && _lastVisibleInline != null)
                    {
                        // Non-breaking spaces become plain spaces when the text is committed. A
                        // span of nbsp's is not treated as empty, so it reaches this point as
                        // visible text.
                        _possiblySignificantWhiteSpace.Text = _possiblySignificantWhiteSpace.Text.Replace('\u00a0', ' ');

                        if (_lastVisibleInline is Span lastVisibleSpan && _possiblySignificantWhiteSpace.HasSameStyle(lastVisibleSpan, false, false))
                            lastVisibleSpan.Text += _possiblySignificantWhiteSpace.Text;
                        else
                        {
                            // IndexOf gives the slot just after the last visible inline. If that
                            // inline is the last item, the whitespace is appended. Otherwise it is
                            // inserted before the range starts or ends that came after it.
                            var possibleInsertionIndex = _currentBlockInlines.IndexOf(_lastVisibleInline) + 1;
                            if (possibleInsertionIndex < 0 || possibleInsertionIndex > _currentBlockInlines.Count - 1)
                                _currentBlockInlines.Add(_possiblySignificantWhiteSpace);
                            else
                                _currentBlockInlines.Insert(possibleInsertionIndex, _possiblySignificantWhiteSpace);
                        }
                        _possiblySignificantWhiteSpace = null;
                        // It's important that the (current) added span needs to not be considered when adding the possiblySignificantWhiteSpace...
                    }

                    s.Text = s.Text.Replace('\u00a0', ' ');

                    // Do merging...
                    var lastInline = _currentBlockInlines.LastOrDefault();
                    Span? lastInlineSpan = lastInline as Span;
                    if (lastInlineSpan != null && s.HasSameStyle(lastInlineSpan, false, false))
                    {
                        lastInlineSpan.Text += s.Text;
                        _lastVisibleInline = lastInlineSpan;
                    }
                    else
                    {
                        _currentBlockInlines.Add(s);
                        _lastVisibleInline = s;
                    }
                }
            }
            else
            {
                // We have an explicit inline and there are no "conflicting" inlines...
                if (_possiblySignificantWhiteSpace == null && _lastVisibleInline != null)
                    _lastVisibleInline = inline;
                _currentBlockInlines.Add(inline);
            }
        }

        static bool IsBlockNode(XNode? node)
        {
            if (node == null)
                return false;

            if (node is XElement element)
            {
                var localName = element.Name.LocalName;
                // Only paragraph, list and table are block nodes. Other elements are neither block
                // nor inline and are skipped by the content loops.
                if (localName == "paragraph" ||
                    localName == "list" ||
                    localName == "table" ||
                    false)
                {
                    return true;
                }
            }

            return false;
        }

        static bool IsInlineNode(XNode? node)
        {
            if (node == null)
                return false;

            // Raw text counts as inline, but the loops that call this handle XText before reaching
            // this check.
            if (node is XText)
                return true;

            if (node is XElement element)
            {
                var localName = element.Name.LocalName;
                if (localName == "content" ||
                    localName == "br" ||
                    localName == "sub" ||
                    localName == "sup" ||
                    false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sections with empty section titles show up like crap on MedComms View (they show up as new paragraphs)...
        /// NOTE: This _may_ be a bug in word2cda....
        /// </summary>
        /// <param name="titleText"></param>
        static public string NormalizeTitleText(string? titleText)
        {
            // A blank or null title becomes a single space, never an empty string, so the title
            // span always has content.
            if (string.IsNullOrWhiteSpace(titleText))
                return " ";

            return titleText;
        }

        Span CreateSpan(string text, StyleDefinition? style)
        {
            var span = new Span(text);

            if (style != null)
            {
                // Each span gets its own character style copied from the merged style, so later
                // changes to a shared parent style do not alter spans already created.
                span.Style = new StyleDefinition(StyleType.Character);
                span.Style.CopyPropertiesFrom(style);
                span.CopyPropertiesFromStyle(span.Style);
            }

            // Some nodes will have voice cursor tracking data on the stack (if this node is a Content instaced surrounded words that word2cda spoke when rendering the content to speech)....
            var voiceCursorData = _voiceCursorData.Count > 0 ? _voiceCursorData.Peek() : null;
            if (voiceCursorData != null)
            {
                span.Tag = VoiceCursor.RadVoiceFragment.GetSpanTag(voiceCursorData.StartMillis, voiceCursorData.EndMillis);
            }

            return span;
        }
    }
}
