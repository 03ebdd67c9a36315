/*
 * Defines a pair of annotation markers that enclose a horizontal line, plus a decoration layer
 * that draws the lines. On each viewport update the layer finds the visible start markers and
 * looks up each one's end marker. It then draws a black line spanning the viewport width, placed
 * at the start marker's first layout rectangle. The caret can move inside the range because
 * SkipPositionsInRange is false.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Solridex.Editor.TelerikEx.HorizontalLine;
public class HorizontalLineRangeStart : AnnotationRangeStart
{
    public HorizontalLineRangeStart() { }

    protected override void CopyContentFromOverride(DocumentElement fromElement)
    {

    }

    /// <summary>
    /// The copy and clone paths produce a new marker of this same type; CopyContentFromOverride
    /// copies nothing because the marker holds no state.
    /// </summary>
    protected override DocumentElement CreateNewElementInstance()
    {
        return new HorizontalLineRangeStart();
    }

    public override bool IsCopyable => true;
    public override bool IsRangeDeletable => true;
    public override bool IsRangeEditable => true;
    public override bool SkipPositionsInRange => false;
    /// <summary>
    /// The caret skips the position before the start marker, while the end marker keeps the
    /// position before it.
    /// </summary>
    public override bool SkipPositionBefore => true;
}

public class HorizontalLineRangeEnd : AnnotationRangeEnd
{
    public HorizontalLineRangeEnd() { }
    public override bool SkipPositionBefore => false;
    protected override DocumentElement CreateNewElementInstance()
    {
        return new HorizontalLineRangeEnd();
    }

    /// <summary>
    /// Lets the end marker build the matching start marker type, so the pair is always line-range
    /// markers.
    /// </summary>
    protected override AnnotationRangeStart CreateRangeStartInstance()
    {
        return new HorizontalLineRangeStart();
    }

    public override bool IsCopyable => true;

    protected override void CopyContentFromOverride(DocumentElement fromElement)
    {
    }
}

public class HorizontalLineRangeUILayer : DecorationUILayerBase
{
    private static readonly string UILayerName = "HorizontalLineRangeUILayer";
    public override string Name => UILayerName;

    public HorizontalLineRangeUILayer() { }

    /// <summary>
    /// Gets a value indicating whether should update UI.
    /// </summary>
    /// <returns>True/ false.</returns>
    protected virtual bool ShouldUpdateUI()
    {
        return true;
    }

    private static readonly double strokeThickness = 1;

    private UILayerUpdateContext lastUpdateContext;


    /// <inheritdoc />
    public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
    {
        // Stores the latest context on every pass, including passes where ShouldUpdateUI returns
        // false.
        lastUpdateContext = context;
        if (this.ShouldUpdateUI())
        {
            this.DrawHorizontalLineRange(context);

        }
    }

    protected void DrawHorizontalLineRange(UILayerUpdateContext context)
    {
        // The filter keeps only start markers, so each range is drawn once, whatever the number of
        // layout boxes its end marker has.
        var visibleMarkerBoxes = context.GetVisibleLayoutBoxes<AnnotationMarkerLayoutBox>(i => i.AssociatedAnnotationMarker is HorizontalLineRangeStart);

        foreach (var box in visibleMarkerBoxes)
        {
            var startMarker = box.AssociatedAnnotationMarker as HorizontalLineRangeStart;
            if (startMarker == null)
            {
                throw new InvalidOperationException("startMarker");
            }

            var endMarker = startMarker.End as HorizontalLineRangeEnd;
            if (endMarker == null)
            {
                // A start marker without a HorizontalLineRangeEnd partner stops the whole update
                // with an exception instead of skipping that range.
                throw new InvalidOperationException("endMarker");
            }

            // Takes the start marker's first layout rectangle; the end marker's position is not
            // used for drawing.
            var rectF = startMarker.GetLayoutRectangles().FirstOrDefault();
            this.DrawHorizontalLine(rectF, context.ViewPort.Width);

        }
    }

    /// <summary>
    /// Draws the line
    /// </summary>
    protected void DrawHorizontalLine(RectangleF rectF, double viewPortWidth)
    {
        var line = new Line
        {
            Stroke = Brushes.Black,
            StrokeThickness = strokeThickness,
            X1 = 0,
            X2 = viewPortWidth - 2,
            Y1 = rectF.Height / 2,
            Y2 = rectF.Height / 2,
            VerticalAlignment = VerticalAlignment.Bottom
        };

        Canvas.SetLeft(line, rectF.Left);
        Canvas.SetTop(line, rectF.Top+2); //+2 for a little bit of margin/padding removal

        this.AddDecorationElement(line);
    }
}
