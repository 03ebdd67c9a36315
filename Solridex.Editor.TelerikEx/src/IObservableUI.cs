/*
 * A UI layer exposes its document and visibility and reports view changes to a registered sink.
 */
using Telerik.Windows.Documents.Model;

namespace Solridex.Editor.TelerikEx;

interface IObservableUILayer
{
    RadDocument GetDocument();
    void SetNotificationSink(IObservableUILayerSink sink);
    bool IsVisible();
}

interface IObservableUILayerSink
{
    void OnViewChanged(IObservableUILayer layer);
}
