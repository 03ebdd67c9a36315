using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties;

/// <summary>
/// Attached property for binding a <see cref="ICommand"/> to <see cref="TextBox.LostFocus"/>
/// events.
/// </summary>
public class CommitText
{
    /// <summary>
    /// This flag only records that LostFocus is already attached, so a box gets one handler however
    /// often this runs.
    /// </summary>
    private static readonly DependencyProperty BehaviorDataProperty =
        DependencyProperty.RegisterAttached("BehaviorData", typeof(bool), typeof(CommitText), new PropertyMetadata(false));

    /// <summary>
    /// Attached property indicating if the <see cref="TextBox"/> should have the <paramref name="Command"/> executed.
    /// </summary>
    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(CommitText), new FrameworkPropertyMetadata(null, OnCommandChanged));

    /// <summary>
    /// Establishes the variable that binds the ModelView component to the view.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.RegisterAttached("Text", typeof(string), typeof(CommitText), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnViewModelTextChanged));

    private static void SetBehaviorData(TextBox element, bool value)
    {
        element.SetValue(BehaviorDataProperty, value);
    }

    private static bool GetBehaviorData(TextBox element)
    {
        return (bool)element.GetValue(BehaviorDataProperty);
    }

    /// <summary>
    /// Sets the <see cref="ICommand"/> to be bound to a <see cref="TextBox"/>'s <see cref="TextBox.LostFocus"/> events.
    /// </summary>
    /// <param name="element"></param>
    /// <param name="value">command to bind ModelView to View</param>
    public static void SetCommand(TextBox element, ICommand value)
    {
        element.SetValue(CommandProperty, value);
    }

    /// <summary>
    /// Gets the <see cref="ICommand"/> bound to a <see cref="TextBox"/>'s <see cref="TextBox.LostFocus"/> events.
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    public static ICommand GetCommand(TextBox element)
    {
        return (ICommand)element.GetValue(CommandProperty);
    }

    /// <summary>
    /// Setting Command attaches the LostFocus handler. The command itself is read again on each
    /// commit.
    /// </summary>
    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        GetSubscription(d as TextBox);
    }

    /// <summary>
    /// Try to change the viewmodel.
    /// </summary>
    /// <param name="element"></param>
    /// <param name="value">Variable bound to view element.</param>
    public static void SetText(TextBox element, string value)
    {
        element.SetValue(TextProperty, value);
    }

    /// <summary>
    /// Bound variable in the viewmodel.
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
        if (GetBehaviorData(textBox))
        {
            return;
        }

        SetBehaviorData(textBox, true);

        textBox.LostFocus += textBox_LostFocus;
    }

    /// <summary>
    /// A new view-model value is copied into the box's Text. Because the attached Text now equals
    /// TextBox.Text, a later LostFocus with no edits in between sees no change and does not run the
    /// command.
    /// </summary>
    private static void OnViewModelTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Here `d` is assumed to be a TextBox. On any other element the `as` cast gives null and
        // the calls below throw.
        var viewModelText = (string)e.NewValue;
        var textbox = d as TextBox;

        GetSubscription(textbox);

        textbox.Text = viewModelText;
    }

    private static void textBox_LostFocus(object sender, RoutedEventArgs e)
    {
        TryCommit((TextBox)sender);
    }

    /// <summary>
    /// Attempts to commit the changes between the textbox.text and the CommitText attached property.
    /// </summary>
    /// <param name="textBox"></param>
    /// <returns>True if there are changes.</returns>
    public static bool TryCommit(TextBox textBox)
    {
        // The subscription is made here as well, so a direct call to TryCommit also wires up
        // LostFocus.
        GetSubscription(textBox);

        var text = textBox.Text;
        var oldText = GetText(textBox);
        if (text == oldText)
        {
            return false;
        }

        // The attached Text is updated before the command runs, so the old text is captured first
        // and handed to the command. A second call with no edits in between returns false. For
        // example, with "a" stored and "ab" in the box, the command gets "a", the stored value
        // becomes "ab", and the method returns true.
        SetText(textBox, textBox.Text);
        GetCommand(textBox)?.Execute(oldText);
        return true;
    }
}
