/*
 * The sink supplies an HwndSource and receives hot key presses and failures, including register
 * and unregister failures for each key.
 */
using System.Windows.Input;
using System.Windows.Interop;

namespace Solridex.InScribe.Subsystems.HotKeys
{
    public interface IHotKeySubsystemSink
    {
        HwndSource hwndSource { get; }

        void OnHotKey(KeyGesture key);

        void OnHotKeyFailed();

        void OnRegisterHotKeyFailed(KeyGesture key);

        void OnUnregisterHotKeyFailed(KeyGesture key);
    }
}
