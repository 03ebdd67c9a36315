using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Model;
using Solridex.Editor.TelerikEx.VoiceCursor;

namespace Solridex.Editor.TelerikEx.FormatProviders.Generic
{
    // This class is used to keep voice fragments in exported documents so they can be restored on import.
    // On export, the document is cloned and each voice fragment span is wrapped in a bookmark range named after its tag.
    // On import, span tags are restored from those bookmark ranges and the bookmark ranges are removed.
    public class SolridexGenericFormatProvider : DocumentFormatProviderBase
    {
        DocumentFormatProviderBase _formatProvider;
        public SolridexGenericFormatProvider(DocumentFormatProviderBase formatProvider)
        {
            _formatProvider = formatProvider;
        }
        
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
            get { return "SolridexGenericFormatProvider"; }
        }

        public override IEnumerable<string> SupportedExtensions
        {
            get { return _formatProvider.SupportedExtensions; }
        }

        /// <summary>
        /// Exports a deep copy so the bookmarks added here never reach the document being edited.
        /// </summary>
        public override void Export(RadDocument document, Stream output)
        {
            RadDocument copyDoc = document.CreateDeepCopy() as RadDocument;
            
            // A copy without a style is given the default document style before export.
            if (copyDoc.Style == null)
            {
                copyDoc.Style = copyDoc.StyleRepository[RadDocumentDefaultStyles.DefaultDocumentStyleName];
            }

            // create annotation for voice fragment.
            foreach(Span span in copyDoc.EnumerateChildrenOfType<Span>().ToArray())
            {
                if(span.GetVoiceFragment() != null)
                {
                    // The bookmark name is the span tag, which Import matches against the voice
                    // bookmark pattern to restore it.
                    var bookmarkRangeStart = new BookmarkRangeStart(span.Tag);
                    var bookmarkRangeEnd = new BookmarkRangeEnd();
                    bookmarkRangeEnd.PairWithStart(bookmarkRangeStart);

                    span.Parent.Children.AddBefore(span, bookmarkRangeStart);
                    span.Parent.Children.AddAfter(span, bookmarkRangeEnd);
                }
            }
            _formatProvider.Export(copyDoc, output);
        }

        public override RadDocument Import(Stream input)
        {
            var doc = _formatProvider.Import(input);

            // convert back from bookmark to voice fragment.
            foreach (var bookmark in doc.GetAnnotationMarkersOfType<BookmarkRangeStart>().ToList())
            {
                if (RadVoiceFragment.VOICE_BOOKMARK_REGEX.Match(bookmark.Name).Success)
                {
                    var spans = bookmark.GetSpans();
                    if(spans != null)
                    {
                        foreach(var span in spans)
                        {
                            // set tag to indicate voice fragment
                            span.Tag = bookmark.Name;
                        }
                    }
                    // remove annotation ranges
                    bookmark.End.RemoveFromParent();
                    bookmark.RemoveFromParent();
                }
            }

            return doc;
        }
    }
}
