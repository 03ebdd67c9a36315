using System.Windows;
using System.Windows.Controls;

namespace Solridex.WpfPatterns.AttachedProperties
{
    /// <summary>
    /// Selects all text when a TextBox or PasswordBox receives focus.
    /// </summary>
    public class SelectAllBehavior
    {
        static readonly DependencyProperty BehaviorDataProperty =
                DependencyProperty.RegisterAttached("BehaviorData", typeof(BehaviorData.EmptyBehaviorData), typeof(SelectAllBehavior), null);

        static void SetBehaviorData(Control element, BehaviorData.EmptyBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }

        static BehaviorData.EmptyBehaviorData GetBehaviorData(Control element)
        {
            return (BehaviorData.EmptyBehaviorData)element.GetValue(BehaviorDataProperty);
        }

        #region Command Property

        /// <summary>
        /// Registered under the name GotFocus, so XAML uses SelectAllBehavior.GotFocus despite the
        /// field's name.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("GotFocus", typeof(bool), typeof(SelectAllBehavior),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, OnChanged));

        public static void SetGotFocus(Control element, bool value)
        {
            element.SetValue(CommandProperty, value);
        }

        public static bool GetGotFocus(Control element)
        {
            return (bool)element.GetValue(CommandProperty);
        }

        #endregion Command Property

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // this updates the running subscription.
            if (d is Control control)
            {
                // Every property change passes through here, which both creates the state and adds
                // or removes handlers.
                GetSubscription(control);
            }
        }

        /// <summary>
        /// Gets the subscription.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns></returns>
        static BehaviorData.EmptyBehaviorData GetSubscription(Control control)
        {
            bool gotFocus = GetGotFocus(control);

            BehaviorData.EmptyBehaviorData subscription = GetBehaviorData(control);

            // On first sight handlers are added whatever the value, since OnChanged only runs when
            // the value differs from false.
            if (subscription == null)
            {
                subscription = new BehaviorData.EmptyBehaviorData();
                SetBehaviorData(control, subscription);

                // Controls other than TextBox and PasswordBox get the state object but no handler.
                if (control is TextBox)
                {
                    control.GotFocus += textBox_GotFocus;
                }
                else if (control is PasswordBox)
                {
                    control.GotFocus += passwordBox_GotFocus;
                }
            }
            else
            {
                // update the behavior - remove the subscription and
                // if it is supposed to be set (true) then add it back.
                if (gotFocus == false)
                {
                    if (control is TextBox)
                    {
                        control.GotFocus -= textBox_GotFocus;
                    }
                    else if (control is PasswordBox)
                    {
                        control.GotFocus -= passwordBox_GotFocus;
                    }
                }
                else
                {
                    if (control is TextBox)
                    {
                        control.GotFocus += textBox_GotFocus;
                    }
                    else if (control is PasswordBox)
                    {
                        control.GotFocus += passwordBox_GotFocus;
                    }
                }
            }

            return subscription;
        }

        /// <summary>
        /// Handles the GotFocus event of the textBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private static void textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            textBox.SelectAll();
        }

        /// <summary>
        /// Handles the GotFocus event of the passwordBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private static void passwordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;
            passwordBox.SelectAll();
        }
    }
}
