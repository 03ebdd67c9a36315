// Stand-in for Telerik's UI layers (Telerik.Windows.Documents.UI.Layers): decoration layers that
// draw over the document view. With no rendering, a layer only collects the elements it adds;
// the update context hands it the laid-out boxes of the document.
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers
{
    public abstract class DecorationUILayerBase
    {
        public abstract string Name { get; }

        public Canvas Container { get; } = new Canvas();

        public virtual void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
        }

        protected void AddDecorationElement(UIElement element)
        {
            Container.Children.Add(element);
        }
    }

    public interface IUILayerPresenter
    {
        object Owner { get; }
    }

    public class UILayerUpdateContext
    {
        private readonly RadDocument _document;

        public UILayerUpdateContext(RadDocument document, IUILayerPresenter presenter, Rect viewPort)
        {
            _document = document;
            Presenter = presenter;
            ViewPort = viewPort;
        }

        public IUILayerPresenter Presenter { get; }

        public Rect ViewPort { get; }

        public SectionLayoutBox CurrentSectionBox => new() { AssociatedDocumentElement = _document?.Sections.First, BoundingRectangle = new RectangleF(0, 0, (float)ViewPort.Width, (float)ViewPort.Height) };

        /// <summary>Every laid-out box of type T (all boxes count as visible).</summary>
        public IEnumerable<T> GetVisibleLayoutBoxes<T>() where T : LayoutBox => GetVisibleLayoutBoxes<T>(_ => true);

        public IEnumerable<T> GetVisibleLayoutBoxes<T>(Func<T, bool> filter) where T : LayoutBox
        {
            if (_document == null) return Enumerable.Empty<T>();
            return _document.Layout.Lines.Values.SelectMany(l => l).OfType<T>().Where(filter).ToList();
        }
    }

    /// <summary>Builds the layers of a document presenter; derived builders add their own.</summary>
    public class UILayersBuilder
    {
        private readonly List<DecorationUILayerBase> _layers = new();

        public IEnumerable<DecorationUILayerBase> Layers => _layers;

        public event EventHandler UILayersChanged;

        /// <summary>Asks the builder for its layers again, as a presenter does when it is built.</summary>
        public void BuildUILayers()
        {
            _layers.Clear();
            BuildUILayersOverride(_layers);
            UILayersChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void BuildUILayersOverride(IList<DecorationUILayerBase> layers)
        {
        }
    }
}
