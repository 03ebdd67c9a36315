using System;

namespace Solridex.Editor.Common
{
    /// <summary>
    /// Bit flags, so groups can be combined with | and tested with HasFlag; each new member needs
    /// the next unused power of two.
    /// </summary>
    [Flags]
    public enum ContextMenuGroups
    {
        ClipboardCommands      = 0x01,
        TableCommands          = 0x02,
        HyperlinkCommands      = 0x04,
        TextEditCommands       = 0x08,
        ImageCommands          = 0x10,
        FloatingBlockCommands  = 0x20,
        FieldCommands          = 0x40,
        HeaderFooterCommands   = 0x80,
        TrackChangesCommands   = 0x100,
        ListCommands           = 0x200
    }
}
