/*
 * Obsolete variant that runs an ICommand when a TextBox loses focus after its text was changed by
 * typing. Setting Command calls GetSubscription, which stores one CommitTextBehaviorData on the
 * box and hooks GotFocus, LostFocus, PreviewKeyUp and TextChanged the first time only. GotFocus
 * snapshots Text into PreviousValue, TextChanged clears IsKeyboardInput and PreviewKeyUp sets it
 * again. On LostFocus a changed, typed value is first pushed to the source of the Text binding,
 * then the command runs with the old text as parameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;

namespace Solridex.WpfPatterns.AttachedProperties
{
    /// <summary>
    /// PLEASE USE AND EXTEND THE <see cref="CommitText"/>.
    /// Attached property for binding a <see cref="ICommand"/> to <see cref="TextBox.GotFocus"/>, <see cref="TextBox.LostFocus"/>, and
    /// <see cref="TextBox.TextChanged"/> events.
    /// </summary>
    [Obsolete("Consider using CommitText instead.", false)]
    public class CommitTextAttachedProperty
    {
        /// <summary>
        /// Holds the per-box snapshot and input flag; a non-null value also marks that the handlers
        /// are attached.
        /// </summary>
        private static readonly DependencyProperty BehaviorDataProperty =
            DependencyProperty.RegisterAttached("BehaviorData", typeof(CommitTextBehaviorData), typeof(CommitTextAttachedProperty), null);

        /// <summary>
        /// Attached property indicating if the <see cref="TextBox"/> should have the <paramref name="Command"/> executed.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(CommitTextAttachedProperty), new FrameworkPropertyMetadata(null, OnChanged));

        private static void SetBehaviorData(TextBox element, CommitTextBehaviorData value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }

        private static CommitTextBehaviorData GetBehaviorData(TextBox element)
        {
            return (CommitTextBehaviorData)element.GetValue(BehaviorDataProperty);
        }

        /// <summary>
        /// Sets the <see cref="ICommand"/> to be bound to a <see cref="TextBox"/>'s
        /// <see cref="TextBox.GotFocus"/>, <see cref="TextBox.LostFocus"/>, and
        /// <see cref="TextBox.TextChanged"/> events.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        public static void SetCommand(TextBox element, ICommand value)
        {
            element.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Gets the <see cref="ICommand"/> bound to a <see cref="TextBox"/>'s
        /// <see cref="TextBox.GotFocus"/>, <see cref="TextBox.LostFocus"/>, and
        /// <see cref="TextBox.TextChanged"/> events.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ICommand GetCommand(TextBox element)
        {
            return (ICommand)element.GetValue(CommandProperty);
        }

        /// <summary>
        /// Any Command change, including one to null, only makes sure the subscription exists;
        /// handlers are never removed here.
        /// </summary>
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetSubscription(d as TextBox);
        }

        /// <summary>
        /// Creates an event subscription.
        /// </summary>
        /// <param name="textBox"></param>
        /// <returns></returns>
        private static CommitTextBehaviorData GetSubscription(TextBox textBox)
        {
            var result = GetBehaviorData(textBox);
            // Returning the existing instance prevents a second set of handlers on the same box.
            if (result != null)
            {
                return result;
            }

            // Until GotFocus runs, PreviousValue is null and IsKeyboardInput is true.
            result = new CommitTextBehaviorData { PreviousValue = null, IsKeyboardInput = true };
            SetBehaviorData(textBox, result);

            textBox.GotFocus += textBox_GotFocus;
            textBox.LostFocus += textBox_LostFocus;
            textBox.PreviewKeyUp += textBox_PreviewKeyUp;
            textBox.TextChanged += textBox_TextChanged;

            return result;
        }

        private static void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Ignores events whose OriginalSource is not the box itself, such as ones routed from
            // other elements.
            if (sender is not TextBox textBox || textBox != e.OriginalSource)
            {
                return;
            }

            var eventInformation = GetSubscription(textBox);
            // Any text change clears the flag; text set through a binding or in code with no key
            // release after it keeps the flag false and blocks the commit.
            eventInformation.IsKeyboardInput = false;
        }

        private static void textBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (sender is not TextBox textBox || textBox != e.OriginalSource)
            {
                return;
            }

            var eventInformation = GetSubscription(textBox);
            // A typed edit raises TextChanged before its key is released, so keyboard edits leave
            // the flag true.
            eventInformation.IsKeyboardInput = true;
        }

        private static void textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is not TextBox textBox || textBox != e.OriginalSource)
            {
                return;
            }

            // The text captured on focus entry is the baseline LostFocus compares against.
            var previousValue = GetSubscription(textBox);
            if (textBox.Text != null)
            {
                previousValue.PreviousValue = textBox.Text;
            }
            else
            {
                previousValue.PreviousValue = null;
            }

            // Focus entry alone leaves the flag false, so focusing and leaving without a key
            // release does nothing.
            previousValue.IsKeyboardInput = false;
        }

        private static void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender is not TextBox textBox || textBox != e.OriginalSource)
            {
                return;
            }

            var eventInformation = GetSubscription(textBox);
            var currentValue = textBox.Text;
            var previousValue = eventInformation.PreviousValue;
            var isKeyboard = eventInformation.IsKeyboardInput;
            // Example: focus with "10", type "5" to get "105": the text differs and the flag is
            // true, so it commits with "10"; focusing and leaving without typing keeps the text
            // equal and skips.
            if (currentValue != previousValue && isKeyboard)
            {
                // Pushes the edited text to the bound source before the command runs, so the
                // source already holds the new text; with no binding on Text this step is skipped.
                textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();

                var command = GetCommand(textBox);

                // The parameter is the text captured at focus entry; a null Command skips
                // execution.
                command?.Execute(previousValue);
            }
        }
    }
}
