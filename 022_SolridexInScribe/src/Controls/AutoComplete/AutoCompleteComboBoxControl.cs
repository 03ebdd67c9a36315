using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.InScribe.Controls.AutoComplete
{
    /// <summary>
    /// An editable combo box that completes the typed text from its items and runs
    /// SelectionChangedCommand (with the selected item) whenever the selection changes.
    /// </summary>
    public class AutoCompleteComboBoxControl : ComboBox
    {
        public static readonly DependencyProperty SelectionChangedCommandProperty =
            DependencyProperty.Register(nameof(SelectionChangedCommand), typeof(ICommand), typeof(AutoCompleteComboBoxControl));

        public AutoCompleteComboBoxControl()
        {
            IsEditable = true;
            IsTextSearchEnabled = true;
        }

        public ICommand SelectionChangedCommand
        {
            get => (ICommand)GetValue(SelectionChangedCommandProperty);
            set => SetValue(SelectionChangedCommandProperty, value);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            var command = SelectionChangedCommand;
            if (command != null && command.CanExecute(SelectedItem))
            {
                command.Execute(SelectedItem);
            }
        }
    }
}
