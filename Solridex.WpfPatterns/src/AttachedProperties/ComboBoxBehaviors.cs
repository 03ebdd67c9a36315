using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;

namespace Solridex.WpfPatterns.AttachedProperties
{
    /// <summary>
    /// Attached behaviours for ComboBox: run a command when a new selection is committed (drop-down
    /// closed, Enter, or optionally focus lost), move focus on Enter, and pass the mouse wheel to the
    /// parent while the drop-down is closed.
    /// </summary>
    public class ComboBoxBehaviors
    {
        private static readonly DependencyProperty BehaviorDataProperty =
            DependencyProperty.RegisterAttached("BehaviorData", typeof(ComboBoxBehaviorData), typeof(ComboBoxBehaviors), null);

        /// <summary>
        /// Run with the previously committed SelectedValue as its parameter.
        /// </summary>
        public static readonly DependencyProperty CommitSelectionCommandProperty =
            DependencyProperty.RegisterAttached("CommitSelectionCommand", typeof(ICommand), typeof(ComboBoxBehaviors), new FrameworkPropertyMetadata(null, OnChanged));

        /// <summary>
        /// True (the default) keeps a lost focus from committing.
        /// </summary>
        public static readonly DependencyProperty SuppressCommitOnBlurProperty =
            DependencyProperty.RegisterAttached("SuppressCommitOnBlur", typeof(bool), typeof(ComboBoxBehaviors), new FrameworkPropertyMetadata(true, OnChanged));

        public static readonly DependencyProperty EnterKeyMovesFocusProperty =
            DependencyProperty.RegisterAttached("EnterKeyMovesFocus", typeof(bool), typeof(ComboBoxBehaviors), new FrameworkPropertyMetadata(false, OnChanged));

        public static readonly DependencyProperty IsScrollingHackEnabledProperty =
            DependencyProperty.RegisterAttached("IsScrollingHackEnabled", typeof(bool), typeof(ComboBoxBehaviors), new FrameworkPropertyMetadata(false, OnChanged));

        public static ICommand GetCommitSelectionCommand(ComboBox element) => (ICommand)element.GetValue(CommitSelectionCommandProperty);
        public static void SetCommitSelectionCommand(ComboBox element, ICommand value) => element.SetValue(CommitSelectionCommandProperty, value);
        public static bool GetSuppressCommitOnBlur(ComboBox element) => (bool)element.GetValue(SuppressCommitOnBlurProperty);
        public static void SetSuppressCommitOnBlur(ComboBox element, bool value) => element.SetValue(SuppressCommitOnBlurProperty, value);
        public static bool GetEnterKeyMovesFocus(ComboBox element) => (bool)element.GetValue(EnterKeyMovesFocusProperty);
        public static void SetEnterKeyMovesFocus(ComboBox element, bool value) => element.SetValue(EnterKeyMovesFocusProperty, value);
        public static bool GetIsScrollingHackEnabled(ComboBox element) => (bool)element.GetValue(IsScrollingHackEnabledProperty);
        public static void SetIsScrollingHackEnabled(ComboBox element, bool value) => element.SetValue(IsScrollingHackEnabledProperty, value);

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The flags and the command are read when the events come, so any change only has to
            // make sure the handlers are attached.
            if (d is ComboBox comboBox)
            {
                GetSubscription(comboBox);
            }
        }

        private static ComboBoxBehaviorData GetSubscription(ComboBox comboBox)
        {
            var result = (ComboBoxBehaviorData)comboBox.GetValue(BehaviorDataProperty);
            if (result != null)
            {
                return result;
            }

            result = new ComboBoxBehaviorData { PreviousComboBoxValue = comboBox.SelectedValue };
            comboBox.SetValue(BehaviorDataProperty, result);

            comboBox.GotFocus += comboBox_GotFocus;
            comboBox.LostFocus += comboBox_LostFocus;
            comboBox.DropDownOpened += comboBox_DropDownOpened;
            comboBox.DropDownClosed += comboBox_DropDownClosed;
            comboBox.PreviewKeyDown += comboBox_PreviewKeyDown;
            comboBox.PreviewMouseWheel += comboBox_PreviewMouseWheel;
            return result;
        }

        /// <summary>
        /// Runs the command when SelectedValue differs from the last committed value. The selected
        /// value binding is pushed first, so the command sees the new value in its source.
        /// </summary>
        private static void TryCommit(ComboBox comboBox)
        {
            var data = GetSubscription(comboBox);
            var previousValue = data.PreviousComboBoxValue;
            if (data.SuppressCommit || Equals(comboBox.SelectedValue, previousValue))
            {
                return;
            }

            data.PreviousComboBoxValue = comboBox.SelectedValue;
            BindingOperations.GetBindingExpression(comboBox, Selector.SelectedValueProperty)?.UpdateSource();
            GetCommitSelectionCommand(comboBox)?.Execute(previousValue);
        }

        /// <summary>
        /// Focus arriving from outside takes the current value as the baseline; focus coming back
        /// from the open drop-down does not.
        /// </summary>
        private static void comboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            var data = GetSubscription(comboBox);
            if (comboBox == e.OriginalSource && !data.SuppressCommit)
            {
                data.PreviousComboBoxValue = comboBox.SelectedValue;
            }
        }

        private static void comboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            if (!GetSuppressCommitOnBlur(comboBox) && !comboBox.IsKeyboardFocusWithin)
            {
                TryCommit(comboBox);
            }
        }

        /// <summary>
        /// While the list is open, focus moves to its items; SuppressCommit keeps that from
        /// committing until the list closes.
        /// </summary>
        private static void comboBox_DropDownOpened(object sender, System.EventArgs e)
        {
            GetSubscription((ComboBox)sender).SuppressCommit = true;
        }

        private static void comboBox_DropDownClosed(object sender, System.EventArgs e)
        {
            var comboBox = (ComboBox)sender;
            GetSubscription(comboBox).SuppressCommit = false;
            TryCommit(comboBox);
        }

        private static void comboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // With the list open, Enter picks the item and closes it, which commits.
            if (e.Key != Key.Enter || comboBox.IsDropDownOpen)
            {
                return;
            }

            TryCommit(comboBox);
            if (GetEnterKeyMovesFocus(comboBox))
            {
                e.Handled = true;
                (Keyboard.FocusedElement as UIElement)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// A closed combo box would change its selection on the wheel; the wheel is handed to the
        /// parent instead so the surrounding view scrolls.
        /// </summary>
        private static void comboBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            if (!GetIsScrollingHackEnabled(comboBox) || comboBox.IsDropDownOpen)
            {
                return;
            }

            e.Handled = true;
            if (VisualTreeHelper.GetParent(comboBox) is UIElement parent)
            {
                parent.RaiseEvent(new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                {
                    RoutedEvent = UIElement.MouseWheelEvent,
                    Source = comboBox
                });
            }
        }
    }
}
