namespace Solridex.InScribe.Windows.Shortcuts
{
    /// <summary>
    /// Font size bounds of the shortcut list: ShortcutSettings starts at the default, and the main window's
    /// increase/decrease text size commands stay between the minimum and the maximum.
    /// </summary>
    public static class ShortcutFactory
    {
        public const double DEFAULT_FONT_SIZE = 12;

        public const double MIN_FONT_SIZE = 8;

        public const double MAX_FONT_SIZE = 24;
    }
}
