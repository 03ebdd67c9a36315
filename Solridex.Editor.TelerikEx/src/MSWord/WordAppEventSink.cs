/*
 * Connects to the Word application COM object as an event sink through its connection point for
 * ApplicationEvents3. Only Quit and DocumentBeforeClose are raised as .NET events; the other
 * callbacks do nothing. Construction connects at once, and Dispose disconnects.
 */
namespace Solridex.Editor.TelerikEx.MSWord
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Queries IConnectionPointContainer of the Word application object
    /// and receives its application events.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ApplicationEvents3))]
    internal class WordAppEventSink : StandardOleMarshalObject, ApplicationEvents3, IDisposable
    {
        private IConnectionPoint _sinkCP;
        /// <summary>
        /// int.MaxValue marks the sink as not connected; Connect and Disconnect check this value to
        /// decide whether an Advise cookie is held.
        /// </summary>
        private int _sinkCookie = int.MaxValue;

        public WordAppEventSink(object wordAppOleObject)
        {
            this.Connect(wordAppOleObject);
        }

        private void Connect(object wordAppOleObject)
        {
            // A second Connect while a cookie is held throws, so one sink advises only once.
            if (this._sinkCookie != int.MaxValue)
            {
                throw new InvalidOperationException();
            }

            // QueryInterface for the IConnectionPointContainer interface.
            IConnectionPointContainer connectionPointContainer = (IConnectionPointContainer)wordAppOleObject;

            Guid interfaceId = typeof(ApplicationEvents3).GUID;
            // The connection point is kept in a field because Unadvise must be called on the same
            // object with the cookie returned by Advise.
            connectionPointContainer.FindConnectionPoint(ref interfaceId, out this._sinkCP);
            this._sinkCP.Advise(this, out this._sinkCookie);
        }

        private void Disconnect()
        {
            // Disconnect from the agent's standard outgoing interface.
            if (this._sinkCookie != int.MaxValue)
            {
                this._sinkCP.Unadvise(this._sinkCookie);
                // The cookie and field are reset before the release so that a repeated Disconnect
                // or Dispose does nothing.
                this._sinkCookie = int.MaxValue;
                Marshal.ReleaseComObject(this._sinkCP);
                this._sinkCP = null;
            }
        }

        public void Dispose()
        {
            try
            {
                this.Disconnect();
            }
            catch (COMException ex)
            {
                // A COMException during disconnect is written to Diagnostics and not rethrown, so
                // Dispose does not throw for COM failures.
                Diagnostics.OutputLine(ex.Message);
            }
        }

        /// <inheritdoc/>
        void ApplicationEvents3.Startup()
        {
        }

        /// <inheritdoc/>
        void ApplicationEvents3.Quit()
        {
            this.Quit?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> Quit;

        /// <inheritdoc/>
        void ApplicationEvents3.DocumentChange()
        {
        }

        /// <inheritdoc/>
        void ApplicationEvents3.DocumentOpen(object doc)
        {
        }

        public event EventHandler<DocumentBeforeCloseEventArgs> DocumentBeforeClose;

        /// <inheritdoc/>
        void ApplicationEvents3.DocumentBeforeClose(object doc, ref bool cancel)
        {
            // The incoming cancel flag is copied into the event args so that handlers see Word's
            // current value and can change it.
            var eventArgs = new DocumentBeforeCloseEventArgs { Document = doc, Cancel = cancel };
            this.DocumentBeforeClose?.Invoke(this, eventArgs);

            // Propagate the handlers possible modification of the flag.
            cancel = eventArgs.Cancel;
        }

        /// <inheritdoc/>
        void ApplicationEvents3.DocumentBeforeSave(object doc, ref bool saveAsUI, ref bool cancel)
        {
        }

        public class DocumentBeforeCloseEventArgs : EventArgs
        {
            public object Document { get; set; }

            public bool Cancel { get; set; }
        }
    }
}
