using System;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;

namespace Solridex.WpfPatterns.AttachedProperties;

/// <summary>
/// Attached property for binding a <see cref="ICommand"/> to a <see cref="RibbonMenuButton"/>'s <see cref="RibbonMenuButton.DropDownOpened"/>
/// event.
/// </summary>
public class CommandOnRibbonMenuButtonDropDownOpenedAttachedProperty
{
    /// <summary>
    /// Attached property indicating the <see cref="ICommand"/> to be bound to a <see cref="RibbonMenuButton"/>'s
    /// <see cref="RibbonMenuButton.DropDownOpened"/> event.
    /// </summary>
    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(CommandOnRibbonMenuButtonDropDownOpenedAttachedProperty), new FrameworkPropertyMetadata(null, OnChanged));

    /// <summary>
    /// Sets the <see cref="ICommand"/> to be bound to a <see cref="RibbonMenuButton"/>'s
    /// <see cref="RibbonMenuButton.DropDownOpened"/> event.
    /// </summary>
    /// <param name="element"></param>
    /// <param name="value"></param>
    public static void SetCommand(RibbonMenuButton element, ICommand value)
    {
        element.SetValue(CommandProperty, value);
    }

    /// <summary>
    /// Gets the <see cref="ICommand"/> bound to a <see cref="RibbonMenuButton"/>'s
    /// <see cref="RibbonMenuButton.DropDownOpened"/> event.
    /// </summary>
    /// <param name="element"></param>
    /// <returns></returns>
    public static ICommand GetCommand(RibbonMenuButton element)
    {
        return (ICommand)element.GetValue(CommandProperty);
    }

    /// <summary>
    /// Runs whenever the attached Command changes on a button. The handler is attached only when
    /// the value goes from null to non-null and detached when it goes back to null, so swapping one
    /// command for another keeps the existing single subscription.
    /// </summary>
    private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var ribbonMenuButton = (RibbonMenuButton)d;
        if (e.Property == CommandProperty)
        {
            if (e.NewValue == null)
            {
                ribbonMenuButton.DropDownOpened -= ribbonMenuButton_DropDownOpened;
            }
            else if (e.OldValue == null)
            {
                ribbonMenuButton.DropDownOpened += ribbonMenuButton_DropDownOpened;
            }
        }
    }

    /// <summary>
    /// The handler is static and shared by every button that uses this property, so the button has
    /// to be read back from the sender. The command is looked up at the moment the drop-down opens,
    /// so the current value is always the one that runs.
    /// </summary>
    private static void ribbonMenuButton_DropDownOpened(object sender, EventArgs e)
    {
        if (sender is not RibbonMenuButton ribbonMenuButton)
        {
            return;
        }

        // The button itself is passed as the command parameter.
        GetCommand(ribbonMenuButton)
            .Execute(ribbonMenuButton);
    }
}
