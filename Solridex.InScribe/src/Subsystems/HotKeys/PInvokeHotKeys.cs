/*
 * Declares the user32 RegisterHotKey and UnregisterHotKey calls, together with the WM_HOTKEY
 * message id and the modifier flags these calls use.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Solridex.InScribe.Subsystems.HotKeys;

public class PInvokeHotKeys
{
    #region Const

    /// <summary>
    /// Each flag is a single bit, so flags combine by OR, matching the Win32 MOD_ values.
    /// </summary>
    public const int NOMOD = 0;
    public const int ALT = 1;
    public const int CTRL = 2;
    public const int SHIFT = 4;
    public const int WIN = 8;
    public const int WM_HOTKEY_MSG_ID = 0x0312;

    #endregion Const

    #region Private

    [DllImport("user32.dll")]
    public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

    [DllImport("user32.dll")]
    public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

    #endregion Private
}
