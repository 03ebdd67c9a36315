/*
 * Builds a WPF ComboBox that lets the user pick one of a field's configured choices for the
 * current job. CreateControl wraps each string in state.Choices in a ChoiceViewModel, sorts the
 * list and puts a blank entry first. It then binds the combo's SelectedValue to a property path
 * under CurrentJob on the DataContext. Only the PatientVisitField overload builds a control, and
 * only for OrderNumber and UserField1 to UserField5. Every other field kind or property throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Solridex.InScribe.Subsystems.Job;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.WpfPatterns.AttachedProperties;
using Telerik.Windows.Controls;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class ChoiceDataFieldSelector : IFieldVisitor<ComboBox, DemographicControl>
    {
        /// <summary>
        /// Item wrapper whose StringValue is both the shown text and the selected value, through
        /// DisplayMemberPath and SelectedValuePath.
        /// </summary>
        class ChoiceViewModel : INotifyPropertyChanged
        {
            string _StringValue;
            public string StringValue 
            { 
                get => _StringValue;
                set 
                {
                    // PropertyChanged is raised only when the value really changes, so setting the
                    // same string again notifies no one.
                    if (_StringValue != value)
                    {
                        _StringValue = value;
                        OnPropertyChanged(nameof(StringValue));
                    }
                } 
            }

            public event PropertyChangedEventHandler PropertyChanged;

            private void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private ComboBox CreateControl(string bindingPath, DemographicControl state)
        {
            var ctrl = new ComboBox();
            // One view model per configured choice, kept in the order state.Choices yields them
            // until the sort below.
            var items = new List<ChoiceViewModel>(
                from i in state.Choices
                select new ChoiceViewModel 
                { 
                    StringValue = i
                });
            // string.Compare is culture-sensitive, so { "Zeta", "alpha" } sorts to alpha, Zeta,
            // where ordinal order would put Zeta first.
            items.Sort(delegate (ChoiceViewModel a, ChoiceViewModel b)
            {
                return string.Compare(a.StringValue, b.StringValue);
            });
            // The blank entry is inserted after the sort so it always stays at index 0; its
            // StringValue is null, so picking it writes null to the job property.
            items.Insert(0, new());
            ctrl.ItemsSource = items;
            // The path resolves against the combo's DataContext. The PropertyChanged trigger
            // pushes each selection to the job at once, and read-only fields get a OneWay binding
            // that never writes back.
            var binding = new Binding(bindingPath)
            {
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Mode = state.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay
            };
            ctrl.SetBinding(Selector.SelectedValueProperty, binding);
            // With this path SelectedValue is the string, not the view model, so the job's string
            // is matched against the items. A stored value that is not among the choices matches
            // no item.
            ctrl.SelectedValuePath = "StringValue";
            ctrl.DisplayMemberPath = "StringValue";
            ComboBoxBehaviors.SetSuppressCommitOnBlur(ctrl, false);
            ComboBoxBehaviors.SetEnterKeyMovesFocus(ctrl, true);
            ComboBoxBehaviors.SetIsScrollingHackEnabled(ctrl, true);
            // Delete clears the selection, which sets SelectedValue to null and, through the
            // two-way binding, clears the job property; the IsReadOnly check keeps read-only
            // fields unchanged.
            var clearValueCommand = new ActionCommand(delegate (object i) 
            { 
                if (!ctrl.IsReadOnly)
                    ctrl.SelectedItem = null;
            });
            ctrl.InputBindings.Add(new KeyBinding(clearValueCommand, Key.Delete, ModifierKeys.None));
            ctrl.Margin = new Thickness(1);
            // IsReadOnly on a ComboBox only blocks typed text; selecting from the list still
            // works, so a read-only field also ignores the mouse and binds one-way.
            ctrl.IsReadOnly = state.IsReadOnly;
            ctrl.IsHitTestVisible = !state.IsReadOnly;
            return ctrl;
        }

        public ComboBox Visit(OrderField field, DemographicControl state)
        {
            throw new InvalidOperationException($"OrderField.{field.Property} does not support choices");
        }

        public ComboBox Visit(UnknownField field, DemographicControl state)
        {
            throw new InvalidOperationException($"{field.Source}.{field.Attribute} does not support choices");
        }

        public ComboBox Visit(HeaderField field, DemographicControl state)
        {
            throw new InvalidOperationException($"HeaderField.{field.Property} does not support choices");
        }

        public ComboBox Visit(PatientVisitField field, DemographicControl state)
        {
            // Each supported property maps to the job property of the same name; any other
            // property drops out of the switch to the throw below.
            switch (field.Property)
            {
                case PatientVisitFieldProperty.OrderNumber:
                    return this.CreateControl("CurrentJob.OrderNumber", state);
                case PatientVisitFieldProperty.UserField1:
                    return this.CreateControl("CurrentJob.UserField1", state);
                case PatientVisitFieldProperty.UserField2:
                    return this.CreateControl("CurrentJob.UserField2", state);
                case PatientVisitFieldProperty.UserField3:
                    return this.CreateControl("CurrentJob.UserField3", state);
                case PatientVisitFieldProperty.UserField4:
                    return this.CreateControl("CurrentJob.UserField4", state);
                case PatientVisitFieldProperty.UserField5:
                    return this.CreateControl("CurrentJob.UserField5", state);
            }
            throw new InvalidOperationException($"PatientVisit.{field.Property} does not support choices");
        }

        public ComboBox Visit(PatientField field, DemographicControl state)
        {
            throw new InvalidOperationException($"Patient.{field.Property} does not support choices");
        }
    }
}
