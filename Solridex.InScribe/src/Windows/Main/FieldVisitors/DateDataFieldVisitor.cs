/*
 * Creates a date picker bound to one of the job's date properties, or returns null when a field
 * has no date value. The patient-visit overload covers the appointment, admission and discharge
 * dates, and the patient overload covers only the birthdate. Each binding is two-way and updates
 * on every change. A read-only field disables the picker instead of weakening the binding. Order,
 * unknown and header fields never get a picker.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.Controls;
using Solridex.InScribe.ValueConverters;
using Solridex.InScribe.Subsystems.Job;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.WpfPatterns.AttachedProperties;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class DateDataFieldVisitor : IFieldVisitor<CustomDatePicker, DemographicControl>
    {
        /// <summary>
        /// Null means this field kind gets no date control.
        /// </summary>
        public CustomDatePicker Visit(OrderField field, DemographicControl state)
        {
            return null;
        }

        public CustomDatePicker Visit(UnknownField field, DemographicControl state)
        {
            return null;
        }

        public CustomDatePicker Visit(HeaderField field, DemographicControl state)
        {
            return null;
        }

        public CustomDatePicker Visit(PatientVisitField field, DemographicControl state)
        {
            // The picker is created before the property is known; for an unsupported property the
            // default case discards it and returns null.
            CustomDatePicker control = new CustomDatePicker();
            switch (field.Property)
            {
                case PatientVisitFieldProperty.AppointmentDate:
                    // The appointment date is bound without a converter, unlike the admission and
                    // discharge dates below.
                    Binding appointmentDateBinding = new Binding("CurrentJob.AppointmentDate")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay
                    };
                    control.SetBinding(DatePicker.SelectedDateProperty, appointmentDateBinding);
                    break;
                case PatientVisitFieldProperty.AdmissionDate:
                    // Admission and discharge bindings each get their own converter instance. Note
                    // that the admission property binds to the path CurrentJob.AdmitDate, not
                    // AdmissionDate.
                    var admitDateConverter = new DateTimeOffsetToDateTimeValueConverter();
                    Binding admitDateBinding = new Binding("CurrentJob.AdmitDate")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay,
                        Converter = admitDateConverter
                    };
                    control.SetBinding(DatePicker.SelectedDateProperty, admitDateBinding);
                    break;
                case PatientVisitFieldProperty.DischargeDate:
                    var dischargeDateConverter = new DateTimeOffsetToDateTimeValueConverter();
                    Binding dischargeDateBinding = new Binding("CurrentJob.DischargeDate")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay,
                        Converter = dischargeDateConverter
                    };
                    control.SetBinding(DatePicker.SelectedDateProperty, dischargeDateBinding);
                    break;
                default:
                    return null;
            }
            // The binding stays TwoWay here, so read-only is enforced only by disabling the
            // control.
            control.IsEnabled = !state.IsReadOnly;
            MoveFocusOnEnter.SetIsEnabled(control, true);
            control.Margin = new Thickness(1);
            return control;
        }

        public CustomDatePicker Visit(PatientField field, DemographicControl state)
        {
            var control = new CustomDatePicker();
            // The path goes through CurrentJob.Patient; any patient property other than Birthdate
            // returns null.
            if (field.Property == PatientFieldProperty.Birthdate)
            {
                Binding birthdateBinding = new Binding("CurrentJob.Patient.Birthdate")
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Mode = BindingMode.TwoWay
                };
                control.SetBinding(DatePicker.SelectedDateProperty, birthdateBinding);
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
    }
}
