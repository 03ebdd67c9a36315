/*
 * Bit flags for host UI options, with int as the underlying type and one distinct single bit per
 * member.
 */
using System;
using System.Security;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Because of the Flags attribute, members combine with the | operator and are tested with
    /// &amp; or HasFlag. For example, DIALOG | NO3DBORDER is 0x0005, and ToString on that value
    /// prints both names. Each value is a fixed power of two, so renumbering one changes the
    /// meaning of any combined value built from it.
    /// </summary>
    [Flags]
    enum HostUIFlags : int
    {
        DIALOG = 0x0001,

        DISABLE_HELP_MENU = 0x0002,

        NO3DBORDER = 0x0004,

        SCROLL_NO = 0x0008,

        DISABLE_SCRIPT_INACTIVE = 0x0010,

        OPENNEWWIN = 0x0020,

        DISABLE_OFFSCREEN = 0x0040,

        FLAT_SCROLLBAR = 0x0080,

        DIV_BLOCKDEFAULT = 0x0100,

        ACTIVATE_CLIENTHIT_ONLY = 0x0200,

        OVERRIDEBEHAVIORFACTORY = 0x0400,

        CODEPAGELINKEDFONTS = 0x0800,

        URL_ENCODING_DISABLE_UTF8 = 0x1000,

        URL_ENCODING_ENABLE_UTF8 = 0x2000,

        ENABLE_FORMS_AUTOCOMPLETE = 0x4000,

        ENABLE_INPLACE_NAVIGATION = 0x10000,

        IME_ENABLE_RECONVERSION = 0x20000,

        THEME = 0x40000,

        NOTHEME = 0x80000,

        NOPICS = 0x100000,

        NO3DOUTERBORDER = 0x200000,

        DISABLE_EDIT_NS_FIXUP = 0x400000,

        LOCAL_MACHINE_ACCESS_CHECK = 0x800000,

        DISABLE_UNTRUSTEDPROTOCOL = 0x1000000,

        HOST_NAVIGATES = 0x2000000,

        ENABLE_REDIRECT_NOTIFICATION = 0x4000000,

        USE_WINDOWLESS_SELECTCONTROL = 0x8000000,

        USE_WINDOWED_SELECTCONTROL = 0x10000000,

        ENABLE_ACTIVEX_INACTIVATE_MODE = 0x20000000,

        DPI_AWARE = 0x40000000,
    }
}
