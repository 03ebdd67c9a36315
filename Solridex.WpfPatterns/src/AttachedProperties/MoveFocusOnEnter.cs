/*
 * Turns the Enter key into "move focus to the next element" for Controls that have IsEnabled set
 * to true. The property inherits, so setting it on a container reaches its descendant Controls.
 * The change callback subscribes or unsubscribes a PreviewKeyDown handler on each affected
 * Control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
    [Obsolete("This should be replaced by input bindings")]
    public static class MoveFocusOnEnter
    {
        /// <summary>
        /// A nullable bool whose default is null. Both null and false mean off.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool?), typeof(MoveFocusOnEnter),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnChanged));

        public static void SetIsEnabled(Control element, bool? value)
        {
            element.SetValue(IsEnabledProperty, value);
        }

        public static bool? GetIsEnabled(Control element)
        {
            return (bool?)element.GetValue(IsEnabledProperty);
        }

        /// <summary>
        /// Called when [changed].
        /// </summary>
        /// <param name="d">The d.</param>
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Control control = d as Control;

            if (control != null && e.Property == IsEnabledProperty)
            {
                if (e.NewValue == null || ((bool)e.NewValue) == false)
                {
                    control.PreviewKeyDown -= control_PreviewKeyDown;
                }
                else
                {
                    // The callback fires only when the effective value changes, so each false/null
                    // to true transition adds the handler once.
                    control.PreviewKeyDown += control_PreviewKeyDown;
                }
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the control control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        static void control_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Element with that has focus
            UIElement element = Keyboard.FocusedElement as UIElement;

            if (e.Key == Key.Enter)
            {
                // Marking the key handled stops the Enter key from reaching the control. It also
                // stops any inner enabled controls' handlers, which are not registered for handled
                // events, so focus moves only one step.
                e.Handled = true;
                element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}
