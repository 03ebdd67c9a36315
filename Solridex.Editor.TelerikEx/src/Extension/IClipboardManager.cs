/*
 * Clipboard backend that ClipboardManagerEx routes through when copy/paste is disabled.
 * RegisterClipboardEvent hooks the backend into a given UI element, such as a dialog.
 */
using System.Windows;

namespace Solridex.Editor.TelerikEx.Extension
{
    public interface IClipboardManager
    {
        void Clear();
        void SetDataObject(IDataObject dataobject);
        void SetText(string textData, IDataObject dataobject);
        void SetText(string textData);
        string GetText();
        IDataObject GetDataObject();
        void RegisterClipboardEvent(DependencyObject element);

        static IClipboardManager Instance { get; } = null;
    }
}
