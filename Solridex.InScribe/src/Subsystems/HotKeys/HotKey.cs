namespace Solridex.InScribe.Subsystems.HotKeys
{
    /// <summary>
    /// A system-wide hot key as registered with Windows: its id, the native modifier bits
    /// (PInvokeHotKeys.ALT/CTRL/SHIFT/WIN) and the virtual key.
    /// </summary>
    public class HotKey
    {
        public int Id { get; set; }

        public int Modifiers { get; set; }

        public System.Windows.Forms.Keys Key { get; set; }
    }
}
