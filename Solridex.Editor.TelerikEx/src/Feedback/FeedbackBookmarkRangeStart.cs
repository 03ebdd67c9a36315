/*
 * Start marker of a feedback bookmark annotation range in a RadDocument; it carries a string Id
 * and is the start type that FeedbackBookmarkRangeEnd creates for its range. The overrides make
 * the range copyable, deletable and editable, and the cursor skips the position before this
 * marker.
 */
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx.Feedback
{
    public class FeedbackBookmarkRangeStart : AnnotationRangeStart
    {
        public string Id { get; set; }

        /// <summary>
        /// Id is copied here, so a copied marker keeps its Id.
        /// </summary>
        protected override void CopyContentFromOverride(DocumentElement fromElement)
        {
            // When the source is some other marker type, the cast yields null and this marker's Id
            // stays as it was.
            var source = fromElement as FeedbackBookmarkRangeStart;
            if (source != null)
            {
                Id = source.Id;
            }
        }

        protected override DocumentElement CreateNewElementInstance()
        {
            return new FeedbackBookmarkRangeStart();
        }

        public override bool IsCopyable => true;

        public override bool IsRangeDeletable => true;

        public override bool IsRangeEditable => true;

        public override bool SkipPositionsInRange => false;

        public override bool SkipPositionBefore => true;

        public override AnnotationMarkerDeleteBehavior BackspaceBehavior => AnnotationMarkerDeleteBehavior.Default;

        public override AnnotationMarkerDeleteBehavior DeleteBehavior => AnnotationMarkerDeleteBehavior.Default;

        public override AnnotationMarkerDeleteBehavior DeleteSelectedBehavior => AnnotationMarkerDeleteBehavior.Default;
    }
}
