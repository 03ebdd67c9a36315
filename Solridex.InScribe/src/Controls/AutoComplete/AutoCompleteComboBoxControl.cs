using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solridex.InScribe.Controls.AutoComplete
{
    /// <summary>
    /// An editable combo box that completes the typed text from its items and runs
    /// SelectionChangedCommand when a new value is committed (the list closed, Enter, or the focus
    /// leaving the box), after the selected value is written to its binding, with the value it held
    /// before as the parameter, as ComboBoxBehaviors.CommitSelectionCommand does for the other
    /// demographic combo boxes. The value held as the focus enters is the one to compare with: an
    /// editable combo box hands its focus to its text box, so the behavior's focus baseline is not
    /// taken here.
    /// </summary>
    public class AutoCompleteComboBoxControl : ComboBox
    {
        public static readonly DependencyProperty SelectionChangedCommandProperty =
            DependencyProperty.Register(nameof(SelectionChangedCommand), typeof(ICommand), typeof(AutoCompleteComboBoxControl));

        private object committedValue;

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

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            if ((bool)e.NewValue)
            {
                committedValue = SelectedValue;
            }
            else
            {
                Commit();
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            Commit();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter && !IsDropDownOpen)
            {
                Commit();
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// A value the binding brings from its source is the committed one, as when the command,
        /// after it has run, writes the previous value back on a declined change.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            var binding = e.Property == SelectedValueProperty ? GetBindingExpression(SelectedValueProperty) : null;
            if (binding?.ResolvedSource != null
                && Equals(SelectedValue, binding.ResolvedSource.GetType().GetProperty(binding.ResolvedSourcePropertyName)?.GetValue(binding.ResolvedSource)))
            {
                committedValue = SelectedValue;
            }
        }

        private void Commit()
        {
            if (Equals(SelectedValue, committedValue))
            {
                return;
            }
            var previousValue = committedValue;
            committedValue = SelectedValue;
            GetBindingExpression(SelectedValueProperty)?.UpdateSource();
            SelectionChangedCommand?.Execute(previousValue);
        }
    }
}
