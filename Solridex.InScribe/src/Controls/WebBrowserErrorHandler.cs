using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Controls;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// The url and HTTP (or WinINet) status code of a navigation the browser could not complete.
    /// </summary>
    public class NavigationErrorEventArgs : EventArgs
    {
        public NavigationErrorEventArgs(string url, int statusCode)
        {
            Url = url;
            StatusCode = statusCode;
        }

        public string Url { get; }

        public int StatusCode { get; }
    }

    /// <summary>
    /// Raises NavigateError for a WebBrowser, which WPF does not expose: once the browser's
    /// ActiveX control exists, a sink is connected to its DWebBrowserEvents2 connection point.
    /// </summary>
    public class WebBrowserErrorHandler
    {
        private static readonly Guid DWebBrowserEvents2Id = new Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D");

        private readonly WebBrowser browser;
        private IConnectionPoint connectionPoint;

        public event EventHandler<NavigationErrorEventArgs> NavigateError;

        public WebBrowserErrorHandler(WebBrowser browser)
        {
            this.browser = browser;
            browser.Navigating += (s, e) => Connect();
        }

        private void Connect()
        {
            if (connectionPoint != null)
                return;

            // WPF keeps the underlying control behind a non-public property; it exists from the
            // first navigation on.
            var activeX = typeof(WebBrowser).GetProperty("ActiveXInstance", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(browser);
            if (activeX is IConnectionPointContainer container)
            {
                var id = DWebBrowserEvents2Id;
                container.FindConnectionPoint(ref id, out connectionPoint);
                connectionPoint.Advise(new Sink(this), out _);
            }
        }

        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface DWebBrowserEvents2
        {
            [DispId(271)]
            void NavigateError([MarshalAs(UnmanagedType.IDispatch)] object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel);
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class Sink : DWebBrowserEvents2
        {
            private readonly WebBrowserErrorHandler owner;

            public Sink(WebBrowserErrorHandler owner) => this.owner = owner;

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                owner.NavigateError?.Invoke(owner, new NavigationErrorEventArgs(url as string, statusCode is int code ? code : 0));
            }
        }
    }
}
