using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.Feedback
{
    /// <summary>
    /// Represents a range end of a text bookmark in a Telerik RadRichTextBox.
    /// </summary>
    public class FeedbackBookmarkRangeEnd : AnnotationRangeEnd
    {

        /// <summary>
        /// Gets a value indicating whether the marker should be skipped when positioning the document editing cursor at the element's boundary.
        /// </summary>
        public override bool SkipPositionBefore => false;

        public override AnnotationMarkerDeleteBehavior DeleteBehavior => AnnotationMarkerDeleteBehavior.Default;

        public override AnnotationMarkerDeleteBehavior BackspaceBehavior => AnnotationMarkerDeleteBehavior.Default;

        public override AnnotationMarkerDeleteBehavior DeleteSelectedBehavior => AnnotationMarkerDeleteBehavior.Default;

        protected override DocumentElement CreateNewElementInstance()
        {
            return new FeedbackBookmarkRangeEnd();
        }

        /// <summary>
        /// Creates the matching start marker type when the range is created from the end marker.
        /// </summary>
        protected override AnnotationRangeStart CreateRangeStartInstance()
        {
            return new FeedbackBookmarkRangeStart();
        }

        public override bool IsCopyable => true;

        /// <summary>
        /// Null when the paired start is not a feedback start.
        /// </summary>
        public FeedbackBookmarkRangeStart FeedbackBookmarkRangeStart => Start as FeedbackBookmarkRangeStart;

        /// <summary>
        /// Nothing extra is copied, because the end marker holds no state of its own.
        /// </summary>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
            // Intentionally empty to satisfy abstract method
        }
    }
}
