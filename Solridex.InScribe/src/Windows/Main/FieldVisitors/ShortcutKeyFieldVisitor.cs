/*
 * Builds a binding to a JumpTo property on the main window view model for fields that have a
 * shortcut, and null for fields that don't. Each binding has the view model as its explicit
 * Source, so it does not depend on the target's DataContext. Order and unknown fields never get
 * one. Among header, patient-visit and patient fields, only the listed properties do, so
 * DateDictated, FirstName and LastName, for example, fall to the default null.
 */
using System.Windows.Data;
using Solridex.InScribe.ValueConverters;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class ShortcutKeyFieldVisitor : IFieldVisitor<BindingBase>
    {
        /// <summary>
        /// Source of every binding returned by this visitor.
        /// </summary>
        private readonly MainWindowViewModel vm;

        public ShortcutKeyFieldVisitor(MainWindowViewModel vm)
        {
            this.vm = vm;
        }

        #region IFieldVisitor<BindingBase> Members

        public BindingBase Visit(OrderField field)
        {
            return null;
        }

        public BindingBase Visit(UnknownField field)
        {
            return null;
        }

        public BindingBase Visit(HeaderField field)
        {
            // Holds the view-model property name picked by the switch; unmatched properties return
            // before it is used.
            string binding;
            switch (field.Property)
            {
                case HeaderFieldProperty.Author: binding = "JumpToAuthor"; break;
                case HeaderFieldProperty.DocumentType: binding = "JumpToDocumentType"; break;
                case HeaderFieldProperty.Location: binding = "JumpToLocation"; break;
                case HeaderFieldProperty.PatientLetter: binding = "JumpToPatientLetter"; break;
                default:
                    return null;
            }

            return new Binding(binding) { Source = vm };
        }

        public BindingBase Visit(PatientVisitField field)
        {
            string binding;
            switch (field.Property)
            {
                // This and the patient field's AppointmentDate both bind JumpToAppointmentDate, so
                // the two field kinds share one shortcut.
                case PatientVisitFieldProperty.AppointmentDate: binding = "JumpToAppointmentDate"; break;
                case PatientVisitFieldProperty.OrderNumber: binding = "JumpToOrderNumber"; break;
                case PatientVisitFieldProperty.UserField1: binding = "JumpToUserField1"; break;
                case PatientVisitFieldProperty.UserField2: binding = "JumpToUserField2"; break;
                case PatientVisitFieldProperty.UserField3: binding = "JumpToUserField3"; break;
                case PatientVisitFieldProperty.UserField4: binding = "JumpToUserField4"; break;
                case PatientVisitFieldProperty.UserField5: binding = "JumpToUserField5"; break;
                // PatientAge is listed explicitly, although the default branch would also return
                // null.
                case PatientVisitFieldProperty.PatientAge:
                { 
                    // Do not Jump to age field.
                    return null;
                }
                default:
                    return null;
            }

            return new Binding(binding) { Source = vm };
        }

        public BindingBase Visit(PatientField field)
        {
            string binding;
            switch (field.Property)
            {
                case PatientFieldProperty.AppointmentDate: binding = "JumpToAppointmentDate"; break;
                case PatientFieldProperty.Birthdate: binding = "JumpToBirthDate"; break;
                case PatientFieldProperty.FullName: binding = "JumpToPatientName"; break;
                case PatientFieldProperty.Gender: binding = "JumpToGender"; break;
                case PatientFieldProperty.Id: binding = "JumpToPatientID"; break;
                default:
                    return null;
            }

            return new Binding(binding) { Source = vm };
        }

        #endregion
    }
}
