/*
 * Wraps another format provider so a paste goes through extra steps after parsing. Export passes
 * straight through to the wrapped provider. Import lets the wrapped provider parse the stream,
 * then clears the tag on every span that has a voice fragment. When MarkAsQT is set, it also
 * deletes any QT ranges already in the pasted content and adds one new QT range. That range runs
 * from the start of the first paragraph to the end of the last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Model;
using Solridex.Editor.TelerikEx.QT;
using Solridex.Editor.TelerikEx.VoiceCursor;

namespace Solridex.Editor.TelerikEx.FormatProviders.Generic
{
    // This class provides paste clean up and wrap pasted document in QT range if needed.
    public class SolridexPasteFormatProvider : DocumentFormatProviderBase
    {
        /// <summary>
        /// Read on each Import call, so changing it after construction affects the next paste made
        /// through this instance.
        /// </summary>
        public Boolean MarkAsQT { get; set; }

        DocumentFormatProviderBase _formatProvider;
        public SolridexPasteFormatProvider(DocumentFormatProviderBase formatProvider, bool markAsQT)
        {
            _formatProvider = formatProvider;
            MarkAsQT = markAsQT;
        }

        /// <summary>
        /// Pastes made through this constructor are not wrapped in a QT range.
        /// </summary>
        public SolridexPasteFormatProvider(DocumentFormatProviderBase formatProvider) : this(formatProvider, false) { }

        public override bool CanExport
        {
            get { return _formatProvider.CanExport; }
        }

        public override bool CanImport
        {
            get { return _formatProvider.CanImport; }
        }

        public override string Name
        {
            get { return "SolridexPasteFormatProvider"; }
        }

        public override IEnumerable<string> SupportedExtensions
        {
            get { return _formatProvider.SupportedExtensions; }
        }

        public override void Export(RadDocument document, Stream output)
        {
            _formatProvider.Export(document, output);
        }

        public override RadDocument Import(Stream input)
        {
            var doc = _formatProvider.Import(input);
            // The editor is used only to delete existing QT ranges below; the new range markers
            // are added to the paragraphs directly.
            RadDocumentEditor editor = new RadDocumentEditor(doc);

            // Enumerated without a snapshot because this loop only changes Tag and leaves the tree
            // as it is.
            foreach (var span in doc.EnumerateChildrenOfType<Span>())
            {
                if(span.GetVoiceFragment() != null)
                {
                    // remove tag to indicate voice fragment
                    span.Tag = null;
                }
            }

            if (MarkAsQT)
            {
                // delete QT ranges
                foreach (var qtRangeStart in doc.EnumerateChildrenOfType<QTRangeStart>().ToArray())
                {
                    // The ToArray snapshot above keeps these deletions from changing the sequence
                    // being enumerated, and removing every old range leaves only the single range
                    // added below.
                    editor.DeleteAnnotationRange(qtRangeStart);
                }

                // insert QT range
                QTRangeStart newQTRangeStart = new QTRangeStart();
                QTRangeEnd newQTRangeEnd = new QTRangeEnd();
                // The end is paired with the start before either is placed, so the two markers
                // form one range.
                newQTRangeEnd.PairWithStart(newQTRangeStart);

                // Collected once so the first and last paragraphs come from the same list; a
                // document with no paragraphs gets neither marker.
                var allParagraphs = doc.EnumerateChildrenOfType<Paragraph>().ToArray();
                var firstParagraph = allParagraphs.FirstOrDefault();
                if(firstParagraph != null)
                {
                    firstParagraph.AddAsFirst(newQTRangeStart);
                }

                // With a single paragraph, first and last are the same object, so the range spans
                // that paragraph from its first to its last inline.
                var lastParagraph = allParagraphs.LastOrDefault();
                if(lastParagraph != null)
                {
                    lastParagraph.AddAsLast(newQTRangeEnd);
                }
                
            }
            
            return doc;
        }
    }
}
