/*
 * Defines annotation markers for a horizontal rule and a decoration layer that draws each rule as
 * a black line across the viewport. The caret cannot stop inside a rule range, and every delete
 * path removes the markers together with their content. When Delete or Backspace reaches the end
 * marker, the getter first selects the whole range from its start, so the entire rule is removed
 * as a unit. The layer finds the visible start markers and draws at each one's end marker's first
 * layout box.
 */
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Solridex.Editor.TelerikEx.HorizontalRule;

public class HorizontalRuleRangeStart : AnnotationRangeStart
{
    protected override DocumentElement CreateNewElementInstance()
    {
        return new HorizontalRuleRangeStart();
    }

    protected override void CopyContentFromOverride(DocumentElement fromElement)
    {
    }

    public override bool SkipPositionBefore
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// True keeps the caret out of the positions between the two markers, so the range cannot be
    /// edited from inside.
    /// </summary>
    public override bool SkipPositionsInRange
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Each of the three delete paths removes the markers and whatever lies between them, never
    /// leaving a lone marker behind.
    /// </summary>
    public override AnnotationMarkerDeleteBehavior DeleteBehavior
    {
        get
        {
            return AnnotationMarkerDeleteBehavior.DeleteAnnotationMarkerWithContent;
        }
    }

    public override AnnotationMarkerDeleteBehavior BackspaceBehavior
    {
        get
        {
            return AnnotationMarkerDeleteBehavior.DeleteAnnotationMarkerWithContent;
        }
    }

    public override AnnotationMarkerDeleteBehavior DeleteSelectedBehavior
    {
        get
        {
            return AnnotationMarkerDeleteBehavior.DeleteAnnotationMarkerWithContent;
        }
    }
}

public class HorizontalRuleRangeEnd : AnnotationRangeEnd
{
    protected override AnnotationRangeStart CreateRangeStartInstance()
    {
        return new HorizontalRuleRangeStart();
    }

    protected override DocumentElement CreateNewElementInstance()
    {
        return new HorizontalRuleRangeEnd();
    }

    protected override void CopyContentFromOverride(DocumentElement fromElement)
    {
    }

    public override bool SkipPositionBefore
    {
        get
        {
            return false;
        }
    }

    public override AnnotationMarkerDeleteBehavior DeleteBehavior
    {
        get
        {
            // Reading this property changes the document: it selects the range from its start
            // marker, so the delete that follows acts on the whole rule rather than on the end
            // marker alone.
            GetRootDocument().Selection.SelectAnnotationRange(Start);
            return AnnotationMarkerDeleteBehavior.DeleteAnnotationMarkerWithContent;
        }
    }

    public override AnnotationMarkerDeleteBehavior BackspaceBehavior
    {
        get
        {
            // Backspace gets the same select-whole-range step as Delete, so removing the rule from
            // either side deletes all of it.
            GetRootDocument().Selection.SelectAnnotationRange(Start);
            return AnnotationMarkerDeleteBehavior.DeleteAnnotationMarkerWithContent;
        }
    }

    public override AnnotationMarkerDeleteBehavior DeleteSelectedBehavior
    {
        get
        {
            return AnnotationMarkerDeleteBehavior.DeleteAnnotationMarkerWithContent;
        }
    }
}


public class HorizontalRuleUILayer : DecorationUILayerBase
{
    private const string UILayerName = "HorizontalRuleUILayer";

    public HorizontalRuleUILayer()
    {
    }

    public override string Name => UILayerName;

    /// <summary>
    /// Gets a value indicating whether should update UI.
    /// </summary>
    /// <returns>True/ false.</returns>
    protected virtual bool ShouldUpdateUI()
    {
        return true;
    }

    /// <inheritdoc />
    public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
    {
        // ShouldUpdateUI is a virtual hook; a subclass that returns false stops drawing the rules
        // for that pass.
        if (this.ShouldUpdateUI())
        {
            this.DrawHorizontalLine(context);
        }
    }

    protected void DrawHorizontalLine(UILayerUpdateContext context)
    {
        // Only start markers pass the filter, so each visible rule is drawn once even though it
        // has two markers.
        var visibleMarkerBoxes = context.GetVisibleLayoutBoxes<AnnotationMarkerLayoutBox>(i => i.AssociatedAnnotationMarker is HorizontalRuleRangeStart);

        foreach (var box in visibleMarkerBoxes)
        {
            var startMarker = box.AssociatedAnnotationMarker as HorizontalRuleRangeStart;
            if (startMarker == null)
            {
                throw new InvalidOperationException("HorizontalRuleRange Start Marker");
            }

            var endMarker = startMarker.End as HorizontalRuleRangeEnd;
            // A start marker whose End is not a HorizontalRuleRangeEnd throws, which aborts
            // drawing of every remaining rule on this pass.
            if (endMarker == null)
            {
                throw new InvalidOperationException("HorizontalRuleRange End Marker");
            }

            // The rule is positioned at the end marker's first layout box, not at the start
            // marker.
            var rectF = endMarker.FirstLayoutBox.BoundingRectangle;
            this.DrawHorizontalLine(rectF, context.ViewPort.Width);
        }
    }

    private static readonly double strokeThickness = 1;

    /// <summary>
    /// Draws the line
    /// </summary>
    protected void DrawHorizontalLine(RectangleF rectF, double viewPortWidth)
    {
        // The line starts at the box's left and extends viewPortWidth minus 2 to the right,
        // vertically centred in the box. For a box 14 high at top 100, it is drawn at y 107.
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
        Canvas.SetTop(line, rectF.Top);

        this.AddDecorationElement(line);
    }
}
