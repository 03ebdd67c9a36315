using System.Windows.Shapes;
using System.Windows.Media;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI.Layers;

namespace Solridex.Editor.TelerikEx.Spellcheck.Scayt;

/// <summary>
/// Underlines the words SCAYT found. It keeps the last update context, so the manager knows the
/// visible paragraphs, and tells its sink when the view it draws changes.
/// </summary>
internal class ScaytUILayer : DecorationUILayerBase, IObservableUILayer
{
    private static readonly Brush UnderlineBrush = new SolidColorBrush(Colors.Red);
    private readonly TelerikEditor _editor;
    private IObservableUILayerSink _sink;

    public ScaytUILayer(TelerikEditor editor) => _editor = editor;

    public override string Name => "ScaytUILayer";

    public UILayerUpdateContext LastUpdateContext { get; private set; }

    public RadDocument GetDocument() => _editor.Document;

    public void SetNotificationSink(IObservableUILayerSink sink) => _sink = sink;

    /// <summary>A layer counts as shown once it has been updated for a view port.</summary>
    public bool IsVisible() => LastUpdateContext != null;

    public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
    {
        var changed = LastUpdateContext?.ViewPort != context.ViewPort;
        LastUpdateContext = context;
        foreach (var box in _editor.GetSpellingErrorLayoutBoxes())
        {
            var r = box.BoundingRectangle;
            AddDecorationElement(new Line { X1 = r.Left, Y1 = r.Bottom, X2 = r.Right, Y2 = r.Bottom, Stroke = UnderlineBrush, StrokeThickness = 1 });
        }
        if (changed)
        {
            _sink?.OnViewChanged(this);
        }
    }
}
