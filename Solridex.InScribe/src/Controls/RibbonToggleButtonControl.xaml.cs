using System.Windows;
using System.Windows.Controls.Ribbon;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Control for a stylized Ribbon toggle button. 
    /// </summary>
    public class RibbonToggleButtonControl : RibbonToggleButton
    {
        /// <summary>
        /// DisplayText = the text displayed on the Button
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty =
            DependencyProperty.Register(
                "DisplayText",
                typeof(string),
                typeof(RibbonToggleButtonControl));

        /// <summary>
        /// ShortcutText = the string needed to activate the Shortcut.
        /// </summary>
        public static readonly DependencyProperty ShortcutTextProperty =
            DependencyProperty.Register(
                "ShortcutText",
                typeof(string),
                typeof(RibbonToggleButtonControl));

        /// <summary>
        /// ShowRibbonShortcut = Visibility of the Shortcut Block
        /// </summary>
        public static readonly DependencyProperty ShowRibbonShortcutProperty =
            DependencyProperty.Register(
                "ShowRibbonShortcut",
                typeof(bool),
                typeof(RibbonToggleButtonControl));

        /// <summary>
        /// TextOnTwoLines = Layout of the button controls
        /// </summary>
        public static readonly DependencyProperty TextOnTwoLinesProperty =
            DependencyProperty.Register(
                "TextOnTwoLines",
                typeof(bool),
                typeof(RibbonToggleButtonControl));

        /// <summary>
        /// Display text
        /// </summary>
        public string DisplayText
        {
            // The same four properties as the other ribbon controls, registered on this type so
            // shared styles bind the same names.
            get => (string)GetValue(DisplayTextProperty);
            set => SetValue(DisplayTextProperty, value);
        }

        /// <summary>
        /// Shortcut text
        /// </summary>
        public string ShortcutText
        {
            // A display label only. Nothing here handles the key itself.
            get => (string)GetValue(ShortcutTextProperty);
            set => SetValue(ShortcutTextProperty, value);
        }

        /// <summary>
        /// Whether to show the ribbon shortcut
        /// </summary>
        public bool ShowRibbonShortcut
        {
            // Unset, this is false.
            get => (bool)GetValue(ShowRibbonShortcutProperty);
            set => SetValue(ShowRibbonShortcutProperty, value);
        }

        /// <summary>
        /// Whether to display the text on two lines
        /// </summary>
        public bool TextOnTwoLines
        {
            // Unset, this is false.
            get => (bool)GetValue(TextOnTwoLinesProperty);
            set => SetValue(TextOnTwoLinesProperty, value);
        }
    }
}
