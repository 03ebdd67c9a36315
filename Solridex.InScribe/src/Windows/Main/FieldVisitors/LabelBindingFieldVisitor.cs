/*
 * Builds the WPF binding that supplies the caption for each header or demographic field, with the
 * Visit overload chosen by field kind. A label already set on the DemographicControl wins
 * outright. Otherwise each known field property maps to three values: a view-model path under
 * Labels, a localized path under GlobalStrings, and a literal default. CreateMultiBinding turns
 * those into a plain Binding or a MultiBinding, and field properties with no case get a null
 * binding. Every binding carries its own Source, so none depends on the DataContext of the element
 * it is applied to.
 */
using System;
using System.Windows.Data;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.ValueConverters;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Main.FieldVisitors
{
    public class LabelBindingFieldVisitor : IFieldVisitor<BindingBase, DemographicControl>
    {
        /// <summary>
        /// Source of every Labels path bound here.
        /// </summary>
        private readonly MainWindowViewModel vm;
        /// <summary>
        /// Source of every GlobalStrings path bound here.
        /// </summary>
        private readonly LocalizedStrings localizedStrings;
        /// <summary>
        /// Created once in the constructor and shared by every MultiBinding this visitor builds.
        /// </summary>
        private readonly NonEmptyStringMultiConverter converter;

        public LabelBindingFieldVisitor(MainWindowViewModel vm, LocalizedStrings localizedStrings)
        {
            this.vm = vm;
            this.localizedStrings = localizedStrings;
            this.converter = new NonEmptyStringMultiConverter();
        }

        /// <summary>
        /// Chooses the binding shape from which paths are given. With no view-model path, only the
        /// localized string is bound. With no localized path, only the view-model label is bound.
        /// With both, a MultiBinding hands the two values to the shared converter. For example, the
        /// Author header field passes Labels.Dictator, GlobalStrings.DefaultAuthorLabel and
        /// "Author", so both children are built. Every call in this class passes a localized path,
        /// so only the first and third shapes occur here.
        /// </summary>
        private BindingBase CreateMultiBinding(string vmPath, string lsPath, string fallback)
        {
            if (vmPath == null)
                return CreateBinding(localizedStrings, lsPath, fallback);

            if (lsPath == null)
                return CreateBinding(vm, vmPath, fallback);

            // The view-model child is added first and has a null fallback, so the literal default
            // rides only on the localized child. The converter receives the values in this child
            // order.
            return new MultiBinding
            {
                Converter = converter,
                Bindings =
                {
                    CreateBinding(vm, vmPath, null),
                    CreateBinding(localizedStrings,lsPath, fallback)
                }
            };
        }

        /// <summary>
        /// Wraps one path on an explicit source. FallbackValue is what WPF uses when the path
        /// cannot be resolved on that source, and passing null makes that value null.
        /// </summary>
        private BindingBase CreateBinding(object source, string path, string fallback)
        {
            return new Binding(path)
            {
                Source = source,
                FallbackValue = fallback
            };
        }

        #region IFieldVisitor<BindingBase> Members

        /// <summary>
        /// For order fields, Description and OrderNumber combine a view-model label with a
        /// localized default. OrderingPhysician and OrderStatus use the localized default alone.
        /// Any other order property, such as AccessionNumber, gets no binding.
        /// </summary>
        public BindingBase Visit(OrderField field, DemographicControl state)
        {
            // The null check runs once, when the binding is built. A control that has a label is
            // bound to its own Label property. A control without one gets the default captions
            // below, even if it is given a label afterwards.
            if(state.Label != null) return new Binding("Label")
            {
                Source = state                
            };

            switch(field.Property)
            {
                case OrderFieldProperty.Description: return CreateMultiBinding("Labels.OrderDescription", "GlobalStrings.DefaultOrderDescriptionLabel", "Description");
                case OrderFieldProperty.OrderingPhysician: return CreateMultiBinding(null, "GlobalStrings.DefaultOrderingPhysicianLabel", "Ordering Physician");
                case OrderFieldProperty.OrderNumber: return CreateMultiBinding("Labels.OrdersOrderNumber", "GlobalStrings.DefaultOrdersOrderNumberLabel", "Order Number");
                case OrderFieldProperty.OrderStatus: return CreateMultiBinding(null, "GlobalStrings.DefaultOrderStatusLabel", "Order Status");
            }

            return null;
        }

        /// <summary>
        /// Unknown fields skip the null check and always bind to the control's own Label, so they
        /// have no default caption.
        /// </summary>
        public BindingBase Visit(UnknownField field, DemographicControl state)
        {
            return new Binding("Label")
            {
                Source = state
            };
        }

        /// <summary>
        /// Only Author and PatientLetter consult a view-model label, and Author's path is
        /// Labels.Dictator rather than a name matching the property. DateDictated, DocumentType and
        /// Location bind only their localized default.
        /// </summary>
        public BindingBase Visit(HeaderField field, DemographicControl state)
        {
            if(state.Label != null) return new Binding("Label")
            {
                Source = state
            };

            switch (field.Property)
            {
                case HeaderFieldProperty.Author: return CreateMultiBinding("Labels.Dictator", "GlobalStrings.DefaultAuthorLabel", "Author");
                case HeaderFieldProperty.DateDictated: return CreateMultiBinding(null, "GlobalStrings.DefaultDictationDateLabel", "Date Dictated");
                case HeaderFieldProperty.DocumentType: return CreateMultiBinding(null, "GlobalStrings.DefaultDocumentTypeLabel", "Document Type");
                case HeaderFieldProperty.Location: return CreateMultiBinding(null, "GlobalStrings.DefaultLocationLabel", "Location");
                case HeaderFieldProperty.PatientLetter: return CreateMultiBinding("Labels.PatientLetter", "GlobalStrings.DefaultPatientLetterLabel", "Patient Letter");
            }

            return null;
        }

        /// <summary>
        /// AppointmentDate and AppointmentDateAndTime pass identical paths, so both show one
        /// caption, with "DOS" as the literal default.
        /// </summary>
        public BindingBase Visit(PatientVisitField field, DemographicControl state)
        {
            if (state.Label != null) return new Binding("Label")
            {
                Source = state
            };

            switch (field.Property)
            {
                case PatientVisitFieldProperty.AccountNumber: return CreateMultiBinding("Labels.AccountNumber", "GlobalStrings.DefaultAccountNumberLabel", "Account Number");
                case PatientVisitFieldProperty.AdmissionDate: return CreateMultiBinding("Labels.AdmitDate", "GlobalStrings.DefaultAdmitDateLabel", "Admission Date");
                case PatientVisitFieldProperty.AdmittingPhysician: return CreateMultiBinding(null, "GlobalStrings.DefaultAdmittingPhysicianLabel", "Admitting Physician");
                case PatientVisitFieldProperty.AppointmentDate: return CreateMultiBinding("Labels.AppointmentDate", "GlobalStrings.DefaultAppointmentDateLabel", "DOS");
                case PatientVisitFieldProperty.AppointmentDateAndTime: return CreateMultiBinding("Labels.AppointmentDate", "GlobalStrings.DefaultAppointmentDateLabel", "DOS");
                case PatientVisitFieldProperty.AppointmentTime: return CreateMultiBinding(null, "GlobalStrings.DefaultAppointmentTimeLabel", "Time");
                case PatientVisitFieldProperty.AttendingPhysician: return CreateMultiBinding(null, "GlobalStrings.DefaultAttendingPhysicianLabel", "Attending Physician");
                case PatientVisitFieldProperty.Bed: return CreateMultiBinding("Labels.Bed", "GlobalStrings.DefaultBedLabel", "Bed");
                case PatientVisitFieldProperty.ClientLocationId: return CreateMultiBinding(null, "GlobalStrings.DefaultClientLocationIdLabel", "Location ID");
                case PatientVisitFieldProperty.ClientLocationName: return CreateMultiBinding(null, "GlobalStrings.DefaultClientLocationNameLabel", "Location Name");
                case PatientVisitFieldProperty.ConsultingPhysician: return CreateMultiBinding(null, "GlobalStrings.DefaultConsultingPhysicianLabel", "Consulting Physician");
                case PatientVisitFieldProperty.Description: return CreateMultiBinding(null, "GlobalStrings.DefaultAppointmentDescriptionLabel", "Description");
                case PatientVisitFieldProperty.DischargeDate: return CreateMultiBinding("Labels.DischargeDate", "GlobalStrings.DefaultDischargeDateLabel", "Discharge Date");
                case PatientVisitFieldProperty.Floor: return CreateMultiBinding("Labels.Floor", "GlobalStrings.DefaultFloorLabel", "Floor");
                case PatientVisitFieldProperty.OrderNumber: return CreateMultiBinding("Labels.OrderNumber", "GlobalStrings.DefaultOrderNumberLabel", "Order");
                case PatientVisitFieldProperty.PatientAge: return CreateMultiBinding(null, "GlobalStrings.DefaultPatientAgeLabel", "Age");
                case PatientVisitFieldProperty.PatientClass: return CreateMultiBinding("Labels.PatientClass", "GlobalStrings.DefaultPatientClassLabel", "Patient Class");
                case PatientVisitFieldProperty.PatientType: return CreateMultiBinding("Labels.PatientType", "GlobalStrings.DefaultPatientTypeLabel", "Patient Type");
                case PatientVisitFieldProperty.PrimaryCarePhysician: return CreateMultiBinding(null, "GlobalStrings.DefaultPrimaryCarePhysicianLabel", "Primary Care Physician");
                case PatientVisitFieldProperty.ReferringPhysician: return CreateMultiBinding(null, "GlobalStrings.DefaultReferringPhysicianLabel", "Referring Physician");
                case PatientVisitFieldProperty.SchedulingResource: return CreateMultiBinding(null, "GlobalStrings.DefaultSchedulingResourceLabel", "Scheduling Resource");
                // The five user fields each have their own label and localized paths, with literal
                // defaults UF1 to UF5.
                case PatientVisitFieldProperty.UserField1: return CreateMultiBinding("Labels.UserField1", "GlobalStrings.DefaultUserField1Label", "UF1");
                case PatientVisitFieldProperty.UserField2: return CreateMultiBinding("Labels.UserField2", "GlobalStrings.DefaultUserField2Label", "UF2");
                case PatientVisitFieldProperty.UserField3: return CreateMultiBinding("Labels.UserField3", "GlobalStrings.DefaultUserField3Label", "UF3");
                case PatientVisitFieldProperty.UserField4: return CreateMultiBinding("Labels.UserField4", "GlobalStrings.DefaultUserField4Label", "UF4");
                case PatientVisitFieldProperty.UserField5: return CreateMultiBinding("Labels.UserField5", "GlobalStrings.DefaultUserField5Label", "UF5");
            }

            return null;
        }

        /// <summary>
        /// FirstName and LastName bind only their localized defaults, while the other mapped
        /// properties also consult the view model. AppointmentDate uses the same paths as the
        /// patient-visit AppointmentDate, so the two field kinds share one caption.
        /// </summary>
        public BindingBase Visit(PatientField field, DemographicControl state)
        {
            if (state.Label != null) return new Binding("Label")
            {
                Source = state
            };

            switch (field.Property)
            {
                case PatientFieldProperty.AppointmentDate: return CreateMultiBinding("Labels.AppointmentDate", "GlobalStrings.DefaultAppointmentDateLabel", "DOS");
                case PatientFieldProperty.Birthdate: return CreateMultiBinding("Labels.BirthDate", "GlobalStrings.DefaultBirthDateLabel", "DOB");
                case PatientFieldProperty.FirstName: return CreateMultiBinding(null, "GlobalStrings.DefaultFirstNameLabel", "First Name");
                case PatientFieldProperty.FullName: return CreateMultiBinding("Labels.PatientName", "GlobalStrings.DefaultPatientNameLabel", "Name");
                case PatientFieldProperty.Gender: return CreateMultiBinding("Labels.Gender", "GlobalStrings.DefaultGenderLabel", "Gender");
                case PatientFieldProperty.Id: return CreateMultiBinding("Labels.PatientId", "GlobalStrings.DefaultPatientIDLabel", "ID");
                case PatientFieldProperty.LastName: return CreateMultiBinding(null, "GlobalStrings.DefaultLastNameLabel", "Last Name");
            }

            return null;
        }

        #endregion
    }
}
