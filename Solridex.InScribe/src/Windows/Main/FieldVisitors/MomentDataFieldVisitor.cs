/*
 * Supplies an editable date picker for one header field and null for everything else. Only the
 * DateDictated header property gets a control: a CustomDatePicker whose SelectedDate is bound
 * two-way to CurrentJob.DateDictated on the inherited DataContext. The binding updates the source
 * on every change, and the picker is enabled only when the DemographicControl is not read-only.
 * Order, unknown, patient-visit and patient fields, and any other header property, yield null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.Controls;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.WpfPatterns.AttachedProperties;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class MomentDataFieldVisitor : IFieldVisitor<Control, DemographicControl>
    {
        #region IFieldVisitor<Control> Members

        public Control Visit(OrderField field, DemographicControl state)
        {
            return null;
        }

        public Control Visit(UnknownField field, DemographicControl state)
        {
            return null;
        }

        public Control Visit(HeaderField field, DemographicControl state)
        {
            // The picker is built before the property is checked, and on the default branch it is
            // discarded and null returned.
            var datePicker = new CustomDatePicker();

            switch (field.Property)
            {
                case HeaderFieldProperty.DateDictated:
                {
                    var binding = new Binding("CurrentJob.DateDictated")
                    {
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                        Mode = BindingMode.TwoWay,
                    };
                    datePicker.SetBinding(DatePicker.SelectedDateProperty, binding);
                }
                break;

                default:
                {
                    return null;
                }
            };

            // Read-only state is shown by disabling the picker, since the state object's flag is
            // inverted into IsEnabled.
            datePicker.IsEnabled = !state.IsReadOnly;
            MoveFocusOnEnter.SetIsEnabled(datePicker, true);
            datePicker.Margin = new Thickness(1);

            return datePicker;
        }

        public Control Visit(PatientVisitField field, DemographicControl state)
        {
            return null;
        }

        public Control Visit(PatientField field, DemographicControl state)
        {
            return null;
        }

        #endregion
    }
}
