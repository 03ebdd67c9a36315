using System.Windows;
using System.Windows.Controls.Ribbon;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Control for a stylized Ribbon radio button. 
    /// </summary>
    public class RibbonRadioButtonControl : RibbonRadioButton
    {
        /// <summary>
        /// DisplayText = the text displayed on the Button
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty =
            DependencyProperty.Register(
                "DisplayText",
                typeof(string),
                typeof(RibbonRadioButtonControl));

        /// <summary>
        /// ShortcutText = the string needed to activate the Shortcut.
        /// </summary>
        public static readonly DependencyProperty ShortcutTextProperty =
            DependencyProperty.Register(
                "ShortcutText",
                typeof(string),
                typeof(RibbonRadioButtonControl));

        /// <summary>
        /// ShowRibbonShortcut = Visibility of the Shortcut Block
        /// </summary>
        public static readonly DependencyProperty ShowRibbonShortcutProperty =
            DependencyProperty.Register(
                "ShowRibbonShortcut",
                typeof(bool),
                typeof(RibbonRadioButtonControl));

        /// <summary>
        /// TextOnTwoLines = Layout of the button controls
        /// </summary>
        public static readonly DependencyProperty TextOnTwoLinesProperty =
            DependencyProperty.Register(
                "TextOnTwoLines",
                typeof(bool),
                typeof(RibbonRadioButtonControl));

        /// <summary>
        /// Display text
        /// </summary>
        public string DisplayText
        {
            // The same four properties as RibbonButtonControl, registered on this type so a shared
            // template can bind the same names.
            get => (string)GetValue(DisplayTextProperty);
            set => SetValue(DisplayTextProperty, value);
        }

        /// <summary>
        /// Shortcut text
        /// </summary>
        public string ShortcutText
        {
            // Only shown when ShowRibbonShortcut is true; this class has no logic of its own.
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
            // Unset, this is false and the text uses one line.
            get => (bool)GetValue(TextOnTwoLinesProperty);
            set => SetValue(TextOnTwoLinesProperty, value);
        }
    }
}
