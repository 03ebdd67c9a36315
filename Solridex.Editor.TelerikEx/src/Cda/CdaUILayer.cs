/*
 * Draws horizontal separator lines in the editor's decoration layer above and below each visible
 * section title marker, spanning the width of the current section box. For every visible
 * AnnotationMarkerLayoutBox whose marker is a SectionTitleRangeStart, one line goes under the
 * marker's first layout box. A second line goes at its top when some inline precedes the marker.
 * Mapped sections get gray dashed lines and unmapped ones get red solid lines. Subclasses can
 * override ShouldUpdateUI to stop the drawing.
 */
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;

namespace Solridex.Editor.TelerikEx.Cda
{
    public class CdaUILayer : DecorationUILayerBase
    {
        private const string UILayerName = "CdaUILayer";
        private static readonly Brush UnmappedStrokeBrush = new SolidColorBrush(Colors.Red);
        private static readonly Brush MappedStrokeBrush = new SolidColorBrush(Colors.Gray);
        /// <summary>
        /// Dash pattern of 4 drawn and 4 blank; WPF measures StrokeDashArray entries in multiples
        /// of the stroke thickness.
        /// </summary>
        private static readonly double[] MappedSeparatorStrokeDashArray = new[] { 4d, 4d };
        private const double StrokeThickness = 1d;
        private const double HorizontalPadding = 6d;

        public CdaUILayer()
        {
        }
        public override string Name => UILayerName;
        /// <summary>
        /// Hook checked on every viewport update; returning false skips all drawing for that pass.
        /// </summary>
        protected virtual bool ShouldUpdateUI()
        {
            return true;
        }
        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            if (ShouldUpdateUI())
            {
                // Every line starts at x = 0 and ends at this width, so it spans the whole current
                // section box.
                float width = context.CurrentSectionBox.BoundingRectangle.Width;

                foreach (AnnotationMarkerLayoutBox? layout in context.GetVisibleLayoutBoxes<AnnotationMarkerLayoutBox>(box => box.AssociatedAnnotationMarker is SectionTitleRangeStart))
                {
                    var association = layout.AssociatedAnnotationMarker as SectionTitleRangeStart;
                    // The bottom edge of the first layout box is Y + Height, so a box at Y = 100
                    // with Height = 20 gets its line at y = 120.
                    DrawLine(association.FirstLayoutBox.BoundingRectangle.Y + association.FirstLayoutBox.BoundingRectangle.Height, width, association.IsMapped);

                    // A section with no inline before it, such as the first one in the document,
                    // gets no top line. The top line takes its style from the previous section,
                    // and a missing previous section counts as unmapped (red).
                    if (association.FindPreviousInlineOfType<Inline>() is not null)
                    {
                        SectionTitleRangeStart? pPrevSection = association.GetPreviousSection();
                        DrawLine(association.FirstLayoutBox.BoundingRectangle.Y, width, pPrevSection?.IsMapped ?? false);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new Line on each call. Y1 equals Y2, so the line is always horizontal.
        /// </summary>
        private void DrawLine(float y, float width, bool isMapped)
        {
            var seperator = new Line();
            if (isMapped)
            {

                // Only mapped lines are dashed; unmapped lines keep a solid stroke.
                seperator.StrokeDashArray = new System.Windows.Media.DoubleCollection(MappedSeparatorStrokeDashArray);
            }
            seperator.Stroke = isMapped ? MappedStrokeBrush : UnmappedStrokeBrush;

            seperator.X1 = 0;
            seperator.Y1 = y;
            seperator.X2 = width;
            seperator.Y2 = y;

            base.AddDecorationElement(seperator);
        }
    }
}
