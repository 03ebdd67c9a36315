/*
 * Hooks the browser's host UI through COM so that two switches can suppress the context menu and
 * the Ctrl+P print shortcut. Every LoadCompleted hands this object to the new document through
 * ICustomDoc.SetUIHandler, and the browser then calls the IDocHostUIHandler members. The switches
 * are read at each call, so changing them takes effect without attaching again. Most members give
 * a fixed answer that leaves the browser's own behavior in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Hosts the UI of a WebBrowser's document: once each page loads it installs itself as the
    /// document's host UI handler, which hides the browser's context menu and blocks Ctrl+P
    /// printing when those are turned off.
    /// </summary>
    public class WebBrowserHostUIHandler : WebBrowserHostUIHandler.IDocHostUIHandler
    {
        /// <summary>
        /// These are the HRESULTs handed back to the browser: S_OK says the host handled the call,
        /// and S_FALSE lets the browser carry on with its default.
        /// </summary>
        private const int S_OK = 0;
        private const int S_FALSE = 1;
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        private const int WM_KEYDOWN = 0x0100;
        private const int VK_CONTROL = 0x11;
        private const int VK_P = 0x50;

        private readonly WebBrowser browser;

        public WebBrowserHostUIHandler(WebBrowser browser)
        {
            this.browser = browser;
            browser.LoadCompleted += (s, e) => Attach();
        }

        public bool IsWebBrowserContextMenuEnabled { get; set; } = true;

        public bool IsPrintingEnabled { get; set; } = true;

        private const HostUIFlags Flags = HostUIFlags.DPI_AWARE | HostUIFlags.NO3DBORDER;

        /// <summary>
        /// This runs on every LoadCompleted, so each new document gets the handler; a document that
        /// is not an ICustomDoc is left as it is.
        /// </summary>
        private void Attach()
        {
            if (browser.Document is ICustomDoc customDoc)
            {
                customDoc.SetUIHandler(this);
            }
        }

        [DllImport("user32.dll")]
        private static extern short GetKeyState(int virtualKey);

        /// <summary>
        /// S_OK tells the browser the menu was dealt with, so none appears; S_FALSE lets the
        /// browser show its own menu.
        /// </summary>
        int IDocHostUIHandler.ShowContextMenu(int dwID, IntPtr ppt, object pcmdtReserved, object pdispReserved)
            => IsWebBrowserContextMenuEnabled ? S_FALSE : S_OK;

        /// <summary>
        /// Only the flags are written; the other fields keep what the browser passed in.
        /// </summary>
        int IDocHostUIHandler.GetHostInfo(ref DOCHOSTUIINFO info)
        {
            info.dwFlags = (int)Flags;
            return S_OK;
        }

        int IDocHostUIHandler.ShowUI(int dwID, object activeObject, object commandTarget, object frame, object doc) => S_FALSE;
        int IDocHostUIHandler.HideUI() => S_OK;
        int IDocHostUIHandler.UpdateUI() => S_OK;
        int IDocHostUIHandler.EnableModeless(bool fEnable) => S_OK;
        int IDocHostUIHandler.OnDocWindowActivate(bool fActivate) => S_OK;
        int IDocHostUIHandler.OnFrameWindowActivate(bool fActivate) => S_OK;
        int IDocHostUIHandler.ResizeBorder(IntPtr prcBorder, object pUIWindow, bool fRameWindow) => S_OK;

        /// <summary>
        /// GetKeyState sets the high bit while a key is down, which makes the short negative. For
        /// example, with printing off, a WM_KEYDOWN with wParam 0x50 while Ctrl is held makes
        /// isPrintKey true and returns S_OK, so the browser never sees the key; with printing on,
        /// the same key returns S_FALSE.
        /// </summary>
        int IDocHostUIHandler.TranslateAccelerator(ref MSG msg, ref Guid group, int nCmdID)
        {
            // Ctrl+P is swallowed while printing is off; every other key goes to the browser.
            bool isPrintKey = msg.message == WM_KEYDOWN && (int)msg.wParam == VK_P && GetKeyState(VK_CONTROL) < 0;
            return !IsPrintingEnabled && isPrintKey ? S_OK : S_FALSE;
        }

        /// <summary>
        /// Each of these returns null outputs with S_FALSE or E_NOTIMPL, so the browser keeps its
        /// own defaults.
        /// </summary>
        int IDocHostUIHandler.GetOptionKeyPath(out string pchKey, int dw) { pchKey = null; return S_FALSE; }
        int IDocHostUIHandler.GetDropTarget(object pDropTarget, out object ppDropTarget) { ppDropTarget = null; return E_NOTIMPL; }
        int IDocHostUIHandler.GetExternal(out object ppDispatch) { ppDispatch = null; return S_FALSE; }
        int IDocHostUIHandler.TranslateUrl(int dwTranslate, string pchURLIn, out string ppchURLOut) { ppchURLOut = null; return S_FALSE; }
        int IDocHostUIHandler.FilterDataObject(object pDO, out object ppDORet) { ppDORet = null; return S_FALSE; }

        /// <summary>
        /// Mirrors the native structure field by field in the same order, because the browser reads
        /// and writes it through a ref parameter.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DOCHOSTUIINFO
        {
            public int cbSize;
            public int dwFlags;
            public int dwDoubleClick;
            public IntPtr pchHostCss;
            public IntPtr pchHostNS;
        }

        /// <summary>
        /// For an IUnknown-based interface the declaration order sets the vtable slots, so the
        /// members must not be reordered. PreserveSig returns each HRESULT as an int instead of
        /// turning failures into exceptions.
        /// </summary>
        [ComImport, Guid("BD3F23C0-D43E-11CF-893B-00AA00BDCE1A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IDocHostUIHandler
        {
            [PreserveSig] int ShowContextMenu(int dwID, IntPtr ppt, [MarshalAs(UnmanagedType.IUnknown)] object pcmdtReserved, [MarshalAs(UnmanagedType.IDispatch)] object pdispReserved);
            [PreserveSig] int GetHostInfo(ref DOCHOSTUIINFO info);
            [PreserveSig] int ShowUI(int dwID, [MarshalAs(UnmanagedType.IUnknown)] object activeObject, [MarshalAs(UnmanagedType.IUnknown)] object commandTarget, [MarshalAs(UnmanagedType.IUnknown)] object frame, [MarshalAs(UnmanagedType.IUnknown)] object doc);
            [PreserveSig] int HideUI();
            [PreserveSig] int UpdateUI();
            [PreserveSig] int EnableModeless(bool fEnable);
            [PreserveSig] int OnDocWindowActivate(bool fActivate);
            [PreserveSig] int OnFrameWindowActivate(bool fActivate);
            [PreserveSig] int ResizeBorder(IntPtr prcBorder, [MarshalAs(UnmanagedType.IUnknown)] object pUIWindow, bool fRameWindow);
            [PreserveSig] int TranslateAccelerator(ref MSG msg, ref Guid group, int nCmdID);
            [PreserveSig] int GetOptionKeyPath([MarshalAs(UnmanagedType.LPWStr)] out string pchKey, int dw);
            [PreserveSig] int GetDropTarget([MarshalAs(UnmanagedType.IUnknown)] object pDropTarget, [MarshalAs(UnmanagedType.IUnknown)] out object ppDropTarget);
            [PreserveSig] int GetExternal([MarshalAs(UnmanagedType.IDispatch)] out object ppDispatch);
            [PreserveSig] int TranslateUrl(int dwTranslate, [MarshalAs(UnmanagedType.LPWStr)] string pchURLIn, [MarshalAs(UnmanagedType.LPWStr)] out string ppchURLOut);
            [PreserveSig] int FilterDataObject([MarshalAs(UnmanagedType.IUnknown)] object pDO, [MarshalAs(UnmanagedType.IUnknown)] out object ppDORet);
        }

        /// <summary>
        /// Attach reaches this interface through a cast of the document, which succeeds only if the
        /// document supports this interface id.
        /// </summary>
        [ComImport, Guid("3050F3F0-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ICustomDoc
        {
            void SetUIHandler(IDocHostUIHandler pUIHandler);
        }
    }
}
