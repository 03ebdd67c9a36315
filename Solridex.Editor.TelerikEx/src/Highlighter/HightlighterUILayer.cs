/*
 * Paints a coloured box behind each visible text span whose text matches one of the editor's
 * highlighter words, taking the colour from that word's tag. Matching runs once per viewport
 * update and goes span by span. It first tries an exact match of one span. If that fails, it tries
 * to build a word from this span and the spans after it, and when it succeeds the loop index jumps
 * past the spans it used. Colours come only from the owning TelerikEditor's HighlighterTags
 * entries that are visible, and the most recently updated one wins.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Solridex.Editor.TelerikEx.Extension;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.UI.Layers;

namespace Solridex.Editor.TelerikEx.Highlighter;
/// <summary>
/// For pink/purple box, needs this added to TelerikEditor.xaml file(s) under telerik:RadDocumentContentPresenter.UILayers
/// <telerikEx:HightlighterUILayer/>
/// </summary>
public class HightlighterUILayer : DecorationUILayerBase
{
    private const string UILayerName = "HightlighterUILayer";

    public override string Name => UILayerName;

    /// <summary>
    /// Gets a value indicating whether should update UI.
    /// </summary>
    /// <returns>True/ false.</returns>
    protected virtual bool ShouldUpdateUI()
    {
        return true;
    }

    private static readonly double StrokeThickness = 1;

    /// <inheritdoc />
    public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
    {
        // ShouldUpdateUI is a virtual hook: a subclass that returns false skips drawing for the
        // whole pass.
        if (this.ShouldUpdateUI())
        {
            // Only a TelerikEditor owner has HighlighterWords and HighlighterTags, so presenters
            // with any other owner get no highlights.
            if (context.Presenter.Owner is TelerikEditor telerikCVEditor)
            {
                var visibleSpanLayouts = context.GetVisibleLayoutBoxes<SpanLayoutBox>();

                // The loop uses an index instead of foreach because the multi-span path below
                // moves i forward past the spans it consumed.
                for (var i = 0; i < visibleSpanLayouts.Count(); i++)
                {
                    var spanLayoutBox = visibleSpanLayouts.ElementAt(i);

                    var sanitizedSpanText = spanLayoutBox.Text.Sanitize();

                    // Both sides go through Sanitize and are compared case-insensitively with the
                    // invariant culture, so several words with different tags can match the same
                    // span.
                    var words = telerikCVEditor.HighlighterWords.Where(w => string.Equals(w.Text.Sanitize(), sanitizedSpanText, StringComparison.InvariantCultureIgnoreCase));
                    
                    //Expected happy path, an exact single word match in SPAN element
                    if (words.Any())
                    {
                        // Keeps visible tags used by any matched word, newest LastUpdated first.
                        // For example, two visible matching tags with different LastUpdated values
                        // give the colour of the later one, and a hidden tag is ignored however
                        // new it is.
                        var tags = telerikCVEditor.HighlighterTags
                            .Where(t => t.Value.IsVisible && words.Any(w => w.Tag == t.Value.Tag))
                            .OrderByDescending(t => t.Value.LastUpdated);

                        if (tags.Any())
                        {
                            this.DrawHighlighterRange(spanLayoutBox, context, tags.First().Value.Color);
                        }
                    }
                    //Not-as-expected sad path: Word processed into multiple SPAN elements following the same formatting
                    else if (!string.IsNullOrWhiteSpace(sanitizedSpanText))
                    {
                        // The candidates are words whose sanitized text begins with this span's
                        // text, which covers a word split into "team" and "work" spans when the
                        // cursor is on "team".
                        var possibleMatches = telerikCVEditor
                                .HighlighterWords
                                .Where(w => w.Text.Sanitize().StartsWith(sanitizedSpanText, StringComparison.InvariantCultureIgnoreCase));

                        foreach(var segment in possibleMatches)
                        {
                            var runningIndex = i;
                            var matchedSpanLayoutBoxes = new List<SpanLayoutBox>();
                            var runningString = new System.Text.StringBuilder();
                            var sanitizedWordText = segment.Text.Sanitize();

                            // Keeps appending the following spans while the word still starts with
                            // the text gathered so far. For "teamwork" it appends "team", then
                            // "work", reaches an equal string and stops.
                            while (sanitizedWordText.StartsWith(runningString.ToString().Sanitize(), StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Stops at the last visible span, so a word cut off by the
                                // viewport edge is never completed.
                                if (runningIndex >= visibleSpanLayouts.Count())
                                {
                                    break;
                                }
                                var matchedSpanLayoutBox = visibleSpanLayouts.ElementAt(runningIndex);
                                runningString.Append(matchedSpanLayoutBox.Text);
                                matchedSpanLayoutBoxes.Add(matchedSpanLayoutBox);
                                runningIndex++;

                                if (sanitizedWordText.Equals(runningString.ToString().Sanitize(), StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Points i at the last consumed span so that the for loop's
                                    // increment resumes at the span after the word.
                                    i = runningIndex - 1;
                                    break;
                                }
                            }

                            // The run diverged or ran out of spans without reaching the whole
                            // word, so nothing from this candidate is drawn.
                            if (!sanitizedWordText.Equals(runningString.ToString().Sanitize(), StringComparison.InvariantCultureIgnoreCase))
                            {
                                matchedSpanLayoutBoxes.Clear();
                                continue;
                            }

                            if (matchedSpanLayoutBoxes.Any())
                            {
                                // Unlike the single-span path, only this candidate's own tag is
                                // considered.
                                var tags = telerikCVEditor.HighlighterTags.Where(t => t.Value.IsVisible && segment.Tag == t.Value.Tag)
                                .OrderByDescending(t => t.Value.LastUpdated);

                                if (tags.Any())
                                {
                                    matchedSpanLayoutBoxes.ForEach(matchedSpanLayoutBox =>
                                    {
                                        this.DrawHighlighterRange(matchedSpanLayoutBox, context, tags.First().Value.Color);
                                    });
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws nothing for boxes that lie outside the current viewport.
    /// </summary>
    protected void DrawHighlighterRange(
        SpanLayoutBox spanLayoutBox,
        UILayerUpdateContext context,
        Color color)
    {
        var viewPort = context.ViewPort;
        var boundingRectangle = spanLayoutBox.BoundingRectangle;

        if (viewPort.IntersectsWith(boundingRectangle))
        {
            this.DrawRectangle(boundingRectangle, color);
        }
    }

    protected void DrawRectangle(RectangleF rectF, Color color)
    {
        // The rectangle takes the span's bounding size and is placed by Canvas attached
        // properties. Fill and stroke share one brush, so the outline does not show as a separate
        // colour.
        Rectangle rectangle = new()
        {
            Width = rectF.Width,
            Height = rectF.Height
        };

        Canvas.SetLeft(rectangle, rectF.Left);
        Canvas.SetTop(rectangle, rectF.Top);
        SolidColorBrush brush = new(color);

        rectangle.Fill = brush;
        rectangle.Stroke = brush;
        rectangle.StrokeThickness = StrokeThickness;
        this.AddDecorationElement(rectangle);
    }
}
