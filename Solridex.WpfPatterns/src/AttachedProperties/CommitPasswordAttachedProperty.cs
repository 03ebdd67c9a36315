/*
 * Runs a routed command when a PasswordBox loses focus after its password was changed by typing.
 * Setting Command calls GetSubscription, which stores one CommitTextBehaviorData on the box and
 * hooks GotFocus, LostFocus, PreviewKeyUp and PasswordChanged the first time only. GotFocus saves
 * the password as PreviousValue, PasswordChanged clears IsKeyboardInput and PreviewKeyUp sets it
 * again. LostFocus compares the current password with PreviousValue and runs the command with the
 * old password as parameter and the box as target.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solridex.WpfPatterns.AttachedProperties.BehaviorData;

namespace Solridex.WpfPatterns.AttachedProperties;

/// <summary>
/// Attached property for binding a <see cref="RoutedCommand"/> to <see cref="PasswordBox.GotFocus"/>,
/// <see cref="PasswordBox.LostFocus"/>, and <see cref="PasswordBox.PasswordChanged"/> events.
/// </summary>
public class CommitPasswordAttachedProperty
{
    /// <summary>
    /// Per-box state shared by all four handlers; a non-null value also marks the box as already
    /// subscribed.
    /// </summary>
    private static readonly DependencyProperty BehaviorDataProperty =
        DependencyProperty.RegisterAttached("BehaviorData", typeof(CommitTextBehaviorData), typeof(CommitPasswordAttachedProperty), null);

    /// <summary>
    /// Attached property indicating if the <see cref="PasswordBox"/> should have the <paramref name="Command"/> executed.
    /// </summary>
    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.RegisterAttached("Command", typeof(RoutedCommand), typeof(CommitPasswordAttachedProperty), new FrameworkPropertyMetadata(null, OnChanged));

    private static void SetBehaviorData(PasswordBox element, CommitTextBehaviorData value)
    {
        element.SetValue(BehaviorDataProperty, value);
    }

    private static CommitTextBehaviorData GetBehaviorData(PasswordBox element)
    {
        return (CommitTextBehaviorData)element.GetValue(BehaviorDataProperty);
    }

    /// <summary>
    /// Sets the <see cref="RoutedCommand"/> to be bound to a <see cref="PasswordBox"/>'s
    /// <see cref="PasswordBox.GotFocus"/>, <see cref="PasswordBox.LostFocus"/>, and
    /// <see cref="PasswordBox.PasswordChanged"/> events.
    /// </summary>
    /// <param name="element"></param>
    /// <param name="value"></param>
    public static void SetCommand(PasswordBox element, RoutedCommand value)
    {
        element.SetValue(CommandProperty, value);
    }

    /// <summary>
    /// Gets the <see cref="RoutedCommand"/> bound to a <see cref="PasswordBox"/>'s
    /// <see cref="PasswordBox.GotFocus"/>, <see cref="PasswordBox.LostFocus"/>, and
    /// <see cref="PasswordBox.PasswordChanged"/> events.
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    public static RoutedCommand GetCommand(PasswordBox element)
    {
        return (RoutedCommand)element.GetValue(CommandProperty);
    }

    /// <summary>
    /// Every change of Command, including one to null, only reaches GetSubscription, so handlers
    /// are added on the first set and stay attached afterwards.
    /// </summary>
    private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        GetSubscription(d as PasswordBox);
    }

    /// <summary>
    /// Creates an event subscription.
    /// </summary>
    /// <param name="passwordBox"></param>
    /// <returns></returns>
    private static CommitTextBehaviorData GetSubscription(PasswordBox passwordBox)
    {
        var result = GetBehaviorData(passwordBox);
        // A stored instance means the handlers were already added; returning early keeps each
        // handler attached once per box.
        if (result != null)
        {
            return result;
        }

        // Until GotFocus runs, PreviousValue stays null and IsKeyboardInput stays true.
        result = new CommitTextBehaviorData { PreviousValue = null, IsKeyboardInput = true };
        SetBehaviorData(passwordBox, result);

        passwordBox.GotFocus += passwordBox_GotFocus;
        passwordBox.LostFocus += passwordBox_LostFocus;
        passwordBox.PreviewKeyUp += passwordBox_PreviewKeyUp;
        passwordBox.PasswordChanged += passwordBox_PasswordChanged;

        return result;
    }

    private static void passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
        // Only events whose OriginalSource is the box itself count; events routed from other
        // elements are ignored.
        if (sender is not PasswordBox passwordBox || passwordBox != e.OriginalSource)
        {
            return;
        }

        var eventInformation = GetSubscription(passwordBox);
        // A password change clears the flag; a change with no key release after it, such as one
        // made in code, leaves it false, so LostFocus will not commit.
        eventInformation.IsKeyboardInput = false;
    }

    private static void passwordBox_PreviewKeyUp(object sender, KeyEventArgs e)
    {
        if (sender is not PasswordBox passwordBox || passwordBox != e.OriginalSource)
        {
            return;
        }

        var eventInformation = GetSubscription(passwordBox);
        // A typed edit raises PasswordChanged before its key is released, so keyboard edits leave
        // the flag true.
        eventInformation.IsKeyboardInput = true;
    }

    private static void passwordBox_GotFocus(object sender, RoutedEventArgs e)
    {
        if (sender is not PasswordBox passwordBox || passwordBox != e.OriginalSource)
        {
            return;
        }

        // The password captured on focus entry is the baseline LostFocus compares against.
        var previousValue = GetSubscription(passwordBox);
        if (passwordBox.Password != null)
        {
            previousValue.PreviousValue = passwordBox.Password;
        }
        else
        {
            previousValue.PreviousValue = null;
        }

        // Focus entry alone leaves the flag false, so focusing and leaving without a key release
        // never commits.
        previousValue.IsKeyboardInput = false;
    }

    private static void passwordBox_LostFocus(object sender, RoutedEventArgs e)
    {
        if (sender is not PasswordBox passwordBox || passwordBox != e.OriginalSource)
        {
            return;
        }

        var eventInformation = GetSubscription(passwordBox);
        var currentValue = passwordBox.Password;
        var previousValue = eventInformation.PreviousValue;
        var isKeyboard = eventInformation.IsKeyboardInput;
        // Example: focus with "abc", type "d" to get "abcd": the values differ and the flag is
        // true, so the command runs with "abc"; leaving without typing keeps them equal and
        // nothing runs.
        if (currentValue != previousValue && isKeyboard)
        {
            // RoutedCommand.Execute routes the command with the password box as target; with no
            // Command set nothing runs.
            GetCommand(passwordBox)?.Execute(previousValue, passwordBox);
        }
    }
}
