/*
 * Extends RibbonButton with four extra dependency properties: display text, shortcut text, whether
 * the shortcut is shown, and a two-line layout flag. It adds no behaviour of its own; each CLR
 * property just reads or writes its registered value, so styles or templates can bind to these
 * values.
 */
using System.Windows;
using System.Windows.Controls.Ribbon;

namespace Solridex.InScribe.Controls
{
    /// <summary>
    /// Control for a stylized Ribbon Button. 
    /// </summary>
    public class RibbonButtonControl : RibbonButton
    {
        /// <summary>
        /// Registered without metadata, so the string properties default to null and the bool
        /// properties to false.
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty =
            DependencyProperty.Register(
                "DisplayText", //DisplayText = the text displayed on the Button
                typeof(string),
                typeof(RibbonButtonControl));

        public static readonly DependencyProperty ShortcutTextProperty =
            DependencyProperty.Register(
                "ShortcutText", //ShortcutText = the string needed to activate the Shortcut.
                typeof(string),
                typeof(RibbonButtonControl));

        public static readonly DependencyProperty ShowRibbonShortcutProperty =
            DependencyProperty.Register(
                "ShowRibbonShortcut", //ShowRibbonShortcut = Visibility of the Shortcut Block
                typeof(bool),
                typeof(RibbonButtonControl));

        /// <summary>
        /// Unlike the other three registrations, this one carries no inline description of its
        /// purpose.
        /// </summary>
        public static readonly DependencyProperty TextOnTwoLinesProperty =
            DependencyProperty.Register(
                "TextOnTwoLines",
                typeof(bool),
                typeof(RibbonButtonControl));

        public string DisplayText
        {
            get => (string)GetValue(DisplayTextProperty);
            set => SetValue(DisplayTextProperty, value);
        }

        public string ShortcutText
        {
            get => (string)GetValue(ShortcutTextProperty);
            set => SetValue(ShortcutTextProperty, value);
        }

        public bool ShowRibbonShortcut
        {
            get => (bool)GetValue(ShowRibbonShortcutProperty);
            set => SetValue(ShowRibbonShortcutProperty, value);
        }

        public bool TextOnTwoLines
        {
            get => (bool)GetValue(TextOnTwoLinesProperty);
            set => SetValue(TextOnTwoLinesProperty, value);
        }
    }
}
