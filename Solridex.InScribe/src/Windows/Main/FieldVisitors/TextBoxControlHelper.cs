/*
 * Creates the TextBox used for a text field: it sets length and read-only state, binds Text,
 * enables MoveFocusOnEnter and applies a one-unit margin. The string overload wraps a path in a
 * Binding and delegates to the BindingBase overload.
 */
namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using WpfPatterns.AttachedProperties;


    public static class TextBoxControlHelper
    {
        public static TextBox CreateControl(BindingBase binding, bool isReadOnly, int maxLength)
        {
            // A MaxLength of 0 is the WPF default and means no length limit, which is what the
            // string overload passes unless given a value.
            var control = new TextBox
            {
                MaxLength = maxLength,  
                IsReadOnly = isReadOnly,
            };

            // Read-only boxes also get the light system control background.
            if (isReadOnly)
                control.Background = SystemColors.ControlLightBrush;

            // bind the primary property
            control.SetBinding(TextBox.TextProperty, binding);

            // apply the default tab order attached property
            MoveFocusOnEnter.SetIsEnabled(control, true);

            control.Margin = new Thickness(1);

            return control;
        }

        public static TextBox CreateControl(string bindingPath, bool isReadOnly, int maxLength = 0, BindingMode mode = BindingMode.Default)
        {
            // PropertyChanged pushes each edit to the source as it is typed, and the binding has
            // no Source, so it resolves against the box's DataContext.
            return CreateControl(
                new Binding(bindingPath) {
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, 
                    Mode = mode, 
                },
                isReadOnly, maxLength);
        }
    }
}
