using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties
{
    /// <summary>
    /// Attached property for binding a <see cref="ICommand"/> to <see cref="TextBox.GotFocus"/> and <see cref="TextBox.LostFocus"/>
    /// events.
    /// </summary>
    public class CommitTextOnGotAndLostFocusAttachedProperty
    {
        private static readonly DependencyProperty BehaviorDataProperty =
            DependencyProperty.RegisterAttached("BehaviorData", typeof(bool), typeof(CommitTextOnGotAndLostFocusAttachedProperty), new PropertyMetadata(false));

        /// <summary>
        /// Attached property indicating if the <see cref="TextBox"/> should have the <paramref name="Command"/> executed.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(CommitTextOnGotAndLostFocusAttachedProperty), new FrameworkPropertyMetadata(null, OnCommandChanged));

        /// <summary>
        /// Establishes the variable that binds the ModelView component to the view.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(CommitTextOnGotAndLostFocusAttachedProperty), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnViewModelTextChanged));

        private static void SetBehaviorData(TextBox element, bool value)
        {
            element.SetValue(BehaviorDataProperty, value);
        }

        private static bool GetBehaviorData(TextBox element)
        {
            return (bool)element.GetValue(BehaviorDataProperty);
        }

        /// <summary>
        /// Sets the <see cref="ICommand"/> to be bound to a <see cref="TextBox"/>'s
        /// <see cref="TextBox.GotFocus"/> and <see cref="TextBox.LostFocus"/> events.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        public static void SetCommand(TextBox element, ICommand value)
        {
            element.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Gets the <see cref="ICommand"/> bound to a <see cref="TextBox"/>'s
        /// <see cref="TextBox.GotFocus"/> and <see cref="TextBox.LostFocus"/> events.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static ICommand GetCommand(TextBox element)
        {
            return (ICommand)element.GetValue(CommandProperty);
        }

        /// <summary>
        /// Setting Command attaches the GotFocus and LostFocus handlers. The command itself is read
        /// again on each commit.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GetSubscription(d as TextBox);
        }

        /// <summary>
        /// Sets the <see cref="string"/> bound to a <see cref="TextBox"/>'s
        /// <see cref="TextBox.Text"/> property.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        public static void SetText(TextBox element, string value)
        {
            element.SetValue(TextProperty, value);
        }

        /// <summary>
        /// Gets the <see cref="string"/> bound to a <see cref="TextBox"/>'s
        /// <see cref="TextBox.Text"/> property.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static string GetText(TextBox element)
        {
            return (string)element.GetValue(TextProperty);
        }

        /// <summary>
        /// Creates an event subscription.
        /// </summary>
        /// <param name="textBox"></param>
        private static void GetSubscription(TextBox textBox)
        {
            // This flag only records that the handlers are already attached, so each one is added
            // once per box.
            if (GetBehaviorData(textBox))
            {
                return;
            }

            SetBehaviorData(textBox, true);

            textBox.LostFocus += textBox_LostFocus;
            textBox.GotFocus += TextBox_GotFocus;
        }

        /// <summary>
        /// The text held when focus arrives is copied into the attached Text. This makes it the
        /// baseline for TryCommit, even if it was changed while the box was not focused. Setting it
        /// also raises OnViewModelTextChanged, which writes the same text back into the box.
        /// </summary>
        private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)sender;
            // The event is routed, so any copy raised by an element other than the box itself is
            // ignored.
            if (textBox == null || textBox != e.OriginalSource)
            {
                return;
            }

            if (textBox.Text != null)
            {
                SetText(textBox, textBox.Text);
            }
        }

        /// <summary>
        /// A new view-model value is copied into the box's Text. Because the two then match,
        /// LostFocus sees no change unless the user edits the text.
        /// </summary>
        private static void OnViewModelTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewModelText = (string)e.NewValue;
            var textbox = d as TextBox;

            // Here `d` is assumed to be a TextBox. On any other element the `as` cast gives null
            // and the calls below throw.
            GetSubscription(textbox);

            textbox.Text = viewModelText;
        }

        private static void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TryCommit((TextBox)sender);
        }

        /// <summary>
        /// Attempts to commit the changes between the textbox.text and the attached Text property.
        /// </summary>
        /// <param name="textBox"></param>
        /// <returns>True if there are changes.</returns>
        public static bool TryCommit(TextBox textBox)
        {
            // The subscription is made here as well, so a direct call to TryCommit also wires up
            // both focus handlers.
            GetSubscription(textBox);

            var text = textBox.Text;
            var oldText = GetText(textBox);
            if (text == oldText)
            {
                return false;
            }

            // The old text is captured before the attached Text is updated, so the command
            // receives the value held before the edit. For example, with "x" captured on focus and
            // "xy" in the box on LostFocus, the command gets "x" and the method returns true.
            SetText(textBox, textBox.Text);
            GetCommand(textBox)?.Execute(oldText);
            return true;
        }
    }
}
