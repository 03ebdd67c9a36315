/*
 * Registers keyboard gestures as system-wide Windows hot keys on the sink's window and turns the
 * resulting WM_HOTKEY messages back into gestures for that sink. RegisterForHotKeyNotification
 * must run first: it stores the single sink and hooks HotKeyHook into the sink's HwndSource, and
 * without it registration quietly does nothing. Each gesture becomes a HotKey whose id is derived
 * from its key and modifiers, is registered through user32, and is kept in registeredKeys under
 * that id so the hook can find it. Failures are logged and reported to the sink one key at a time
 * rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Solridex.InScribe.Subsystems.HotKeys;

public class HotKeySubsystem
{
    public HotKeySubsystem()
    {
        traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
        registeredKeys = new Dictionary<int, HotKey>();
    }

    #region Public

    public void RegisterForHotKeyNotification(IHotKeySubsystemSink hotKeySink)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "RegisterForHotKeyNotification");
        try
        {
            // Only one sink is supported; a second call throws instead of replacing the first.
            if (sink != null)
            {
                throw new InvalidOperationException("Hot Key notification registered allready.");
            }
            sink = hotKeySink;
            sink.hwndSource.AddHook(HotKeyHook);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    #endregion Public

    #region Private

    #region RegisterHotKeyModifier

    /// <summary>
    /// Builds the id passed to RegisterHotKey, which is also the registeredKeys key, by adding a
    /// fixed offset for each modifier to the virtual key value. For example, a key value of 65 with
    /// Control and Shift gives 65 + 2000 + 4000 = 6065. The id is 0 only for key value 0 with no
    /// modifiers, and RegisterHotKey skips that id.
    /// </summary>
    int GenerateHotKeyId(System.Windows.Forms.Keys key, bool useAlt, bool useControl, bool useShift, bool useWindows)
    {
        int id = (int)key;
        if (useAlt)
        {
            id += 1000;
        }

        if (useControl)
        {
            id += 2000;
        }

        if (useShift)
        {
            id += 4000;
        }

        if (useWindows)
        {
            id += 8000;
        }

        return id;
    }

    HotKey CreateHotKey(KeyGesture keyGesture)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "CreateHotKey: {0}", keyGesture.Key);
        try
        {
            // WPF Key values are not Win32 virtual key codes, so the key is converted to the
            // virtual key code that RegisterHotKey expects and held as a Windows Forms Keys value.
            var key = (System.Windows.Forms.Keys)KeyInterop.VirtualKeyFromKey(keyGesture.Key);
            bool useAlt = keyGesture.Modifiers.HasFlag(ModifierKeys.Alt);
            bool useControl = keyGesture.Modifiers.HasFlag(ModifierKeys.Control);
            bool useShift = keyGesture.Modifiers.HasFlag(ModifierKeys.Shift);
            bool useWindows = keyGesture.Modifiers.HasFlag(ModifierKeys.Windows);

            int id = GenerateHotKeyId(key, useAlt, useControl, useShift, useWindows); 

            // Modifiers 
            int mod = 0;
            // The mask is built from the PInvokeHotKeys flag bits, so Alt with Control gives 1 | 2
            // = 3.
            if (useAlt)
                mod |= PInvokeHotKeys.ALT;
            if (useControl)
                mod |= PInvokeHotKeys.CTRL;
            if (useShift)
                mod |= PInvokeHotKeys.SHIFT;
            if (useWindows)
                mod |= PInvokeHotKeys.WIN;          

            return new HotKey { Id = id, Modifiers = mod, Key = key };
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    /// <summary>
    /// Reverses CreateHotKey: the virtual key goes back to a WPF Key, and each bit set in the mask
    /// adds the matching ModifierKeys flag, so a mask of 6 gives Control and Shift.
    /// </summary>
    KeyGesture CreateKeyGesture(HotKey hotKey)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "CreateKeyGesture: {0}", hotKey.Key);
        try
        {
            var key = KeyInterop.KeyFromVirtualKey((int)hotKey.Key);
            var modifiers = (ModifierKeys)0;

            if ((hotKey.Modifiers & PInvokeHotKeys.ALT) != 0)
                modifiers |= ModifierKeys.Alt;

            if ((hotKey.Modifiers & PInvokeHotKeys.CTRL) != 0)
                modifiers |= ModifierKeys.Control;

            if ((hotKey.Modifiers & PInvokeHotKeys.SHIFT) != 0)
                modifiers |= ModifierKeys.Shift;

            if ((hotKey.Modifiers & PInvokeHotKeys.WIN) != 0)
                modifiers |= ModifierKeys.Windows;

            return new KeyGesture(key, modifiers);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    void RegisterHotKey(HotKey hotKey)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "RegisterHotKey: {0}", hotKey.Key);
        try
        {
            // Each guard returns without registering and without error: no sink or window, a
            // window with no handle yet, an id of 0, or an id already registered, which makes
            // registering the same gesture again a no-op.
            if (sink == null || sink.hwndSource == null)
            {
                return;
            }
            if (sink.hwndSource.Handle == IntPtr.Zero)
            {
                return;
            }
            if (hotKey.Id == 0)
            {
                return;
            }
            if (registeredKeys.ContainsKey(hotKey.Id))
            {
                return;
            }

            // A false return from user32 becomes an exception, which RegisterHotKeys turns into a
            // sink callback.
            if (!PInvokeHotKeys.RegisterHotKey(sink.hwndSource.Handle, hotKey.Id, hotKey.Modifiers, (int)hotKey.Key))
            {
                throw new InvalidOperationException("PInvoke call to RegisterHotKey failed");
            }
            // Added only after the system call succeeds, so the dictionary holds only keys the
            // system accepted.
            registeredKeys.Add(hotKey.Id, hotKey);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    void UnregisterHotKey(HotKey hotKey)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "UnregisterHotKey: {0}", hotKey.Key);
        try
        {
            if (sink == null || sink.hwndSource == null)
            {
                return;
            }
            if (sink.hwndSource.Handle == IntPtr.Zero)
            {
                return;
            }
            if (hotKey.Id == 0)
            {
                return;
            }
            if (!registeredKeys.ContainsKey(hotKey.Id))
            {
                return;
            }
            if (!PInvokeHotKeys.UnregisterHotKey(sink.hwndSource.Handle, hotKey.Id))
            {
                throw new InvalidOperationException("PInvoke call to UnregisterHotKey failed");
            }
            // The entry stays if the call fails, so a later UnregisterHotKeys tries it again.
            registeredKeys.Remove(hotKey.Id);
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    private IntPtr HotKeyHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        // Other messages, and hot key ids not in registeredKeys, fall through with handled set to
        // false, so the window's other hooks and its procedure still get them.
        if (msg == PInvokeHotKeys.WM_HOTKEY_MSG_ID)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "HotKeyHook");
            try
            {
                // wParam carries the id given to RegisterHotKey, which is the registeredKeys key.
                if (registeredKeys.TryGetValue(wParam.ToInt32(), out HotKey? hotKey))
                {
                    var keyGesture = CreateKeyGesture(hotKey);
                    sink.OnHotKey(keyGesture);
                    handled = true;
                    return IntPtr.Zero;
                }
            }
            catch (Exception exc)
            {
                // An exception from the conversion or from the sink is logged and reported through
                // OnHotKeyFailed, and the message is then left unhandled.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in HotKeyHook: {0}", exc);
                sink.OnHotKeyFailed();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        handled = false;
        return IntPtr.Zero;
    }
    #endregion // RegisterHotKeyModifier

    public void RegisterHotKeys(List<KeyGesture> keyGestures)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "RegisterHotKeys");
        try
        {
            // Gestures are registered one by one; a key that fails to register is reported through
            // OnRegisterHotKeyFailed and the loop goes on to the next gesture.
            foreach (var kg in keyGestures)
            {
                var hotKey = CreateHotKey(kg);
                try
                {
                    RegisterHotKey(hotKey);
                }
                catch (Exception exc)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in RegisterHotKeys: {0}", exc);
                    sink.OnRegisterHotKeyFailed(kg);
                }
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
    #endregion // Private

    public void UnregisterHotKeys()
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "UnregisterHotKeys");
        try
        {
            // ToList copies the values first, because UnregisterHotKey removes entries and a
            // Dictionary cannot be changed while it is being enumerated.
            foreach (var hotKey in registeredKeys.Values.ToList())
            {
                try
                {
                    UnregisterHotKey(hotKey);
                }
                catch (Exception exc)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Exception in UnregisterHotKeys: {0}", exc);
                    // The failed key is converted back to a gesture, so the sink receives the same
                    // type it registered with.
                    var keyGesture = CreateKeyGesture(hotKey);
                    sink.OnUnregisterHotKeyFailed(keyGesture);
                }
            }
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    #region private
    private TraceSource traceSource;
    /// <summary>
    /// The only receiver of hot key and failure callbacks, set once by
    /// RegisterForHotKeyNotification.
    /// </summary>
    IHotKeySubsystemSink sink;

    /// <summary>
    /// Maps each registered id to its HotKey and is used to block duplicate registration, to
    /// resolve WM_HOTKEY ids and to unregister every key.
    /// </summary>
    Dictionary<int, HotKey> registeredKeys;

    #endregion // private
}
