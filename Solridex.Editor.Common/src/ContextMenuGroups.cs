/*
 * Bit flags for groups of context-menu commands. Each member holds its own single bit, from 0x01
 * up to 0x8000, so groups combine with bitwise OR and are tested with AND or HasFlag.
 */
using System;

namespace Solridex.Editor.Common
{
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
        ListCommands           = 0x200,
        ParagraphsOperations   = 0x400,
        Custom                 = 0x800,
        Spelling               = 0x1000,
        Identifiers            = 0x2000,
        SpellweaverPronunciation = 0x4000,
        ExperimentalBuild      = 0x8000
    }
}
