using System.Collections.Generic;
using System.Linq;
using Solridex.Editor.TelerikEx.Cda;
using Solridex.Editor.TelerikEx.Highlighter;
using Solridex.Editor.TelerikEx.Spellcheck.Scayt;
using Telerik.Windows.Documents.UI.Layers;

namespace Solridex.Editor.TelerikEx;

/// <summary>
/// The editor's layers on top of the document: section separators, highlighter boxes and the
/// SCAYT underlines.
/// </summary>
internal class CustomUILayersBuilder : UILayersBuilder
{
    private readonly TelerikEditor _editor;

    public CustomUILayersBuilder(TelerikEditor editor) => _editor = editor;

    protected override void BuildUILayersOverride(IList<DecorationUILayerBase> layers)
    {
        layers.Add(new CdaUILayer());
        layers.Add(new HightlighterUILayer());
        layers.Add(new ScaytUILayer(_editor));
    }

    /// <summary>The built layers that report view changes.</summary>
    public IEnumerable<IObservableUILayer> GetObservableUILayers() => Layers.OfType<IObservableUILayer>();
}
