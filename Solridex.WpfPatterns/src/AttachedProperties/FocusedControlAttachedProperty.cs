/*
 * Recolors a "highlight" control's Foreground while another control has keyboard focus. Setting
 * FocusedControl on the highlight control, with the target control as the value, stores the
 * highlight control in the target's FocusedControlBehaviorData. It also subscribes the target's
 * keyboard focus events, once per target. On gain or loss of focus the highlight control gets
 * FocusedBrush or UnfocusedBrush. Each brush is resolved from the highlight control or its nearest
 * logical ancestor that sets it, with a system brush as the fallback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Solridex.WpfPatterns.AttachedProperties
{
    public class FocusedControlAttachedProperty
    {
        /// <summary>
        /// A private attached slot on the focus target that holds its FocusedControlBehaviorData,
        /// created by GetSubscription.
        /// </summary>
        static readonly DependencyProperty BehaviorDataProperty =
                DependencyProperty.RegisterAttached("BehaviorData", typeof(BehaviorData.FocusedControlBehaviorData), typeof(FocusedControlAttachedProperty), null);

        static void SetBehaviorData(Control element, BehaviorData.FocusedControlBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }
        static BehaviorData.FocusedControlBehaviorData GetBehaviorData(Control element)
        {
            return (BehaviorData.FocusedControlBehaviorData)element.GetValue(BehaviorDataProperty);
        }

        #region Focused Brush
        public static readonly DependencyProperty FocusedBrushProperty =
            DependencyProperty.RegisterAttached("FocusedBrush", typeof(Brush), typeof(FocusedControlAttachedProperty),
                new FrameworkPropertyMetadata(null, OnChanged));

        public static void SetFocusedBrush(Control element, Brush value)
        {
            element.SetValue(FocusedBrushProperty, value);
        }

        /// <summary>
        /// A brush set on a container, such as a Window, therefore applies to every highlight
        /// control inside it unless a closer element overrides it.
        /// </summary>
        public static Brush GetFocusedBrush(Control element)
        {
            DependencyObject obj = element;

            // walk up the tree to find a value do a GetValue based
            // on the node.  Essentially we are searching up the tree
            // for a FocusedBrush attribute
            while (obj != null)
            {
                object value = obj.GetValue(FocusedBrushProperty);

                if (value != null)
                {
                    if (value is Brush)
                        return (Brush)value;
                }

                // Logical parents are followed, so elements reached only through a template's
                // visual tree are not searched.
                obj = LogicalTreeHelper.GetParent(obj);
            }

            // This fallback is used when no element from the highlight control up to the logical
            // root sets FocusedBrush.
            return SystemColors.HotTrackBrush;
        }

        #endregion Focused Brush

        #region Unfocused Brush

        public static readonly DependencyProperty UnfocusedBrushProperty =
            DependencyProperty.RegisterAttached("UnfocusedBrush", typeof(Brush), typeof(FocusedControlAttachedProperty),
                new FrameworkPropertyMetadata(null, OnChanged));
        public static void SetUnfocusedBrush(Control element, Brush value)
        {
            element.SetValue(UnfocusedBrushProperty, value);
        }
        public static Brush GetUnfocusedBrush(Control element)
        {
            DependencyObject obj = element;

            while (obj != null)
            {
                object value = obj.GetValue(UnfocusedBrushProperty);

                if (value != null)
                {
                    if (value is Brush)
                        return (Brush)value;
                }

                obj = LogicalTreeHelper.GetParent(obj);
            }

            // This fallback is used when no element from the highlight control up to the logical
            // root sets UnfocusedBrush.
            return SystemColors.ControlTextBrush;
        }
        #endregion Unfocused Brush

        #region Focused Control

        public static readonly DependencyProperty FocusedControlProperty =
        DependencyProperty.RegisterAttached("FocusedControl", typeof(Control),
        typeof(FocusedControlAttachedProperty), new FrameworkPropertyMetadata(null, OnChanged));

        public static void SetFocusedControl(Control element, Control value)
        {
            element.SetValue(FocusedControlProperty, value);
        }

        public static Control GetFocusedControl(Control element)
        {
            return (Control)element.GetValue(FocusedControlProperty);
        }
        #endregion Focused Control

        /// <summary>
        /// Called when [changed].
        /// </summary>
        /// <param name="d">The d.</param>
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Control control = d as Control;

            // Changes to the two brush properties also arrive here but do nothing. A new brush is
            // applied at the next focus change, not immediately.
            if (e.Property == FocusedControlProperty)
            {
                if (e.NewValue != null)
                {
                    if (e.NewValue is Control)
                    {
                        Control valueControl = e.NewValue as Control;
                        // The subscription lives on the target, not on the control that declared
                        // the property. If two controls name the same target, the later assignment
                        // wins and only that one is recolored.
                        var subscription = GetSubscription(valueControl);
                        subscription.HighlightControl = control;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the subscription.
        /// </summary>
        /// <param name="focusedControl">The focused control.</param>
        /// <returns></returns>
        static BehaviorData.FocusedControlBehaviorData GetSubscription(Control focusedControl)
        {
            BehaviorData.FocusedControlBehaviorData subscription = GetBehaviorData(focusedControl);

            if (subscription == null)
            {
                subscription = new BehaviorData.FocusedControlBehaviorData();
                SetBehaviorData(focusedControl, subscription);

                // These handlers are attached only when the state is first created, so repeated
                // assignments never stack duplicate handlers. GotKeyboardFocus and
                // LostKeyboardFocus bubble, so focus moving into or out of a child of the target
                // also fires them.
                focusedControl.GotKeyboardFocus += focusedControl_GotKeyboardFocus;
                focusedControl.LostKeyboardFocus += focusedControl_LostKeyboardFocus;
            }
            return subscription;
        }

        /// <summary>
        /// Handles the LostKeyboardFocus event of the focusedControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyboardFocusChangedEventArgs"/> instance containing the event data.</param>
        static void focusedControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Control focusedControl = sender as Control;

            var subscription = GetSubscription(focusedControl);
            // The subscription already exists here because these handlers are attached only inside
            // GetSubscription.
            Control highlightControl = subscription.HighlightControl;

            highlightControl.Foreground = GetUnfocusedBrush(highlightControl);
        }

        /// <summary>
        /// Handles the GotKeyboardFocus event of the focusedControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyboardFocusChangedEventArgs"/> instance containing the event data.</param>
        static void focusedControl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Control focusedControl = sender as Control;
            var subscription = GetSubscription(focusedControl);
            Control highlightControl = subscription.HighlightControl;

            highlightControl.Foreground = GetFocusedBrush(highlightControl);
        }
    }
}
