/*
 * Creates a Telerik time picker only for the appointment time of a patient visit. The picker is
 * two-way bound to CurrentJob.AppointmentTime and pushes its value back on lost focus; every other
 * field kind or property gets null. Read-only state disables the picker, and Enter is set to move
 * focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.WpfPatterns.AttachedProperties;
using Telerik.Windows.Controls;

namespace Solridex.InScribe.Windows.Main.FieldVisitors;

public class TimeDataFieldVisitor : IFieldVisitor<Control, DemographicControl>
{
    public Control? Visit(OrderField field, DemographicControl state) => null;
    public Control? Visit(UnknownField field, DemographicControl state) => null;
    public Control? Visit(HeaderField field, DemographicControl state) => null;

    public Control? Visit(PatientVisitField field, DemographicControl state) 
    {
        // The picker is built before the property check, so for any other property it is simply
        // dropped when null is returned.
        RadTimePicker? control = new();
        control.DateTimeWatermarkContent = null;

        if (field.Property == PatientVisitFieldProperty.AppointmentTime)
        {
            var binding = new Binding("CurrentJob.AppointmentTime")
            {
                UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                Mode = BindingMode.TwoWay
            };

            control.SetBinding(RadTimePicker.SelectedValueProperty, binding);
        }
        else
        {
            return null;
        }

        control.IsEnabled = !state.IsReadOnly;
        MoveFocusOnEnter.SetIsEnabled(control, true);
        control.Margin = new Thickness(1);

        return control;
    }

    public Control? Visit(PatientField field, DemographicControl state) => null;
}
