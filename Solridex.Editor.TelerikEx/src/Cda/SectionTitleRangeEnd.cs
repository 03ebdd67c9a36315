using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.Cda
{
    public class SectionTitleRangeEnd : AnnotationRangeEnd
    {
        public SectionTitleRangeEnd()
        {

        }

        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
            // Nothing to do here, we don't have any content to copy from the source element.
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            // Copies of the document create a fresh end marker of this type, so a copied range
            // stays a section title range rather than a generic annotation end.
            return new SectionTitleRangeEnd();
        }

        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            // Pairs this end with a SectionTitleRangeStart.
            return new SectionTitleRangeStart();
        }

        public override bool IsCopyable => true;

        /// <summary>
        /// The caret skips the position before this marker.
        /// </summary>
        public override bool SkipPositionBefore => true;
    }
}
