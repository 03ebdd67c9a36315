/*
 * Turns header configuration fields into the text shown as their labels, with one Visit overload
 * for each field kind. Each overload returns the label the caller passed in when it is non-empty.
 * Otherwise it switches on the field's Property value and takes the first non-null of three
 * sources: a client label from ClientLabelsViewModel, a localized default from
 * LocalizedStrings.GlobalStrings, and a built-in English string. Some properties skip the client
 * step, and property values not listed give an empty string. The two sources are set once in the
 * constructor and read again on every visit, so they are not copied or cached.
 */
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.ViewModels;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Fields;

namespace Solridex.InScribe.Windows.Visitors
{
    /// <summary>
    /// The two type arguments mean each Visit receives a string (the caller's label) and returns a
    /// string. Only UnknownField takes a different path: there is no lookup for it.
    /// </summary>
    public class InScribeLabelFieldVisitor : IFieldVisitor<string, string>
    {
        /// <summary>
        /// Per-client overrides; a null property here falls through to the localized default.
        /// </summary>
        private ClientLabelsViewModel clientLabels;
        /// <summary>
        /// Only GlobalStrings is read, and its null properties fall through to the English
        /// literals.
        /// </summary>
        private LocalizedStrings localizedStrings;

        /// <summary>
        /// Neither argument is checked for null. Both must be set before any Visit call whose label
        /// argument is empty, because every switch dereferences at least one of them.
        /// </summary>
        public InScribeLabelFieldVisitor( ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings )
        {
            this.clientLabels = clientLabels;
            this.localizedStrings = localizedStrings;
        }

        /// <summary>
        /// The field is ignored, so an unknown field with no label of its own displays nothing.
        /// Null becomes empty here, while an empty string passes through unchanged.
        /// </summary>
        public string Visit(
            UnknownField field,
            string columnLabel
        ) => columnLabel ?? string.Empty;

        public string Visit(
            HeaderField field,
            string state
        ) {
            // IsNullOrEmpty treats an empty label like a missing one, so both fall through to the
            // defaults. The ?? chains below only skip null, though: a client or localized label
            // set to "" is returned as the empty label and does not reach the next fallback.
            if( !string.IsNullOrEmpty( state ) ) {
                return state;
            }
            // Only Author and PatientLetter consult a client label here. The other header fields
            // go straight to the localized default, so client configuration cannot rename them.
            switch( field.Property ) {
                case HeaderFieldProperty.Author:
                    // For example, if Dictator is null and DefaultAuthorLabel is "Autor", the
                    // result is "Autor"; "Author" appears only when both are null.
                    return this.clientLabels.Dictator
                        ?? this.localizedStrings.GlobalStrings.DefaultAuthorLabel
                        ?? "Author";
                case HeaderFieldProperty.DateDictated:
                    return this.localizedStrings.GlobalStrings.DefaultDictationDateLabel
                        ?? "Date Dictated";
                case HeaderFieldProperty.DocumentType:
                    return this.localizedStrings.GlobalStrings.DefaultDocumentTypeLabel
                        ?? "Document Type";
                case HeaderFieldProperty.Location:
                    return this.localizedStrings.GlobalStrings.DefaultLocationLabel
                        ?? "Location";
                case HeaderFieldProperty.PatientLetter:
                    return this.clientLabels.PatientLetter
                        ?? this.localizedStrings.GlobalStrings.DefaultPatientLetterLabel
                        ?? "Patient Letter";
                // Header properties without a case, including any added later to the enum, get an
                // empty label rather than an error.
                default:
                    return string.Empty;
            }
        }

        public string Visit(
            PatientVisitField field,
            string columnLabel
        ) {
            // Same rule as for header fields: a non-empty column label always wins over every
            // default below.
            if( !string.IsNullOrEmpty( columnLabel ) ) {
                return columnLabel;
            }
            switch( field.Property ) {
                case PatientVisitFieldProperty.AccountNumber:
                    return this.clientLabels.AccountNumber
                        ?? this.localizedStrings.GlobalStrings.DefaultAccountNumberLabel
                        ?? "Account Number";
                case PatientVisitFieldProperty.AdmissionDate:
                    return this.clientLabels.AdmitDate
                        ?? this.localizedStrings.GlobalStrings.DefaultAdmitDateLabel
                        ?? "Admission Date";
                case PatientVisitFieldProperty.AdmittingPhysician:
                    return this.localizedStrings.GlobalStrings.DefaultAdmittingPhysicianLabel
                        ?? "Admitting Physician";
                // Both the date-only and the date-and-time properties resolve through the same
                // chain, so a client rename of AppointmentDate changes both labels, and the time
                // part gets no label of its own.
                case PatientVisitFieldProperty.AppointmentDate:
                case PatientVisitFieldProperty.AppointmentDateAndTime:
                    return this.clientLabels.AppointmentDate
                        ?? this.localizedStrings.GlobalStrings.DefaultAppointmentDateLabel
                        ?? "DOS";
                // Appointment time has no client override; only the localized default or "Time"
                // can label it.
                case PatientVisitFieldProperty.AppointmentTime:
                    return this.localizedStrings.GlobalStrings.DefaultAppointmentTimeLabel
                        ?? "Time";
                case PatientVisitFieldProperty.AttendingPhysician:
                    return this.localizedStrings.GlobalStrings.DefaultAttendingPhysicianLabel
                        ?? "Attending Physician";
                case PatientVisitFieldProperty.Bed:
                    return this.clientLabels.Bed
                        ?? this.localizedStrings.GlobalStrings.DefaultBedLabel
                        ?? "Bed";
                case PatientVisitFieldProperty.ClientLocationId:
                    return this.localizedStrings.GlobalStrings.DefaultClientLocationIdLabel
                        ?? "Location ID";
                case PatientVisitFieldProperty.ClientLocationName:
                    return this.localizedStrings.GlobalStrings.DefaultClientLocationNameLabel
                        ?? "Location Name";
                case PatientVisitFieldProperty.ConsultingPhysician:
                    return this.localizedStrings.GlobalStrings.DefaultConsultingPhysicianLabel
                        ?? "Consulting Physician";
                // This Description reads the appointment description default and has no client
                // step. OrderField's Description below uses OrderDescription instead, so the two
                // can show different text.
                case PatientVisitFieldProperty.Description:
                    return this.localizedStrings.GlobalStrings.DefaultAppointmentDescriptionLabel
                        ?? "Description";
                case PatientVisitFieldProperty.DischargeDate:
                    return this.clientLabels.DischargeDate
                        ?? this.localizedStrings.GlobalStrings.DefaultDischargeDateLabel
                        ?? "Discharge Date";
                case PatientVisitFieldProperty.Floor:
                    return this.clientLabels.Floor
                        ?? this.localizedStrings.GlobalStrings.DefaultFloorLabel
                        ?? "Floor";
                // The visit's order number uses clientLabels.OrderNumber, while
                // OrderField.OrderNumber further down uses OrdersOrderNumber. Renaming one does
                // not rename the other.
                case PatientVisitFieldProperty.OrderNumber:
                    return this.clientLabels.OrderNumber
                        ?? this.localizedStrings.GlobalStrings.DefaultOrderNumberLabel
                        ?? "Order";
                case PatientVisitFieldProperty.PatientAge:
                    return this.localizedStrings.GlobalStrings.DefaultPatientAgeLabel
                        ?? "Age";
                case PatientVisitFieldProperty.PatientClass:
                    return this.clientLabels.PatientClass
                        ?? this.localizedStrings.GlobalStrings.DefaultPatientClassLabel
                        ?? "Patient Class";
                case PatientVisitFieldProperty.PatientType:
                    return this.clientLabels.PatientType
                        ?? this.localizedStrings.GlobalStrings.DefaultPatientTypeLabel
                        ?? "Patient Type";
                case PatientVisitFieldProperty.PrimaryCarePhysician:
                    return this.localizedStrings.GlobalStrings.DefaultPrimaryCarePhysicianLabel
                        ?? "Primary Care Physician";
                case PatientVisitFieldProperty.ReferringPhysician:
                    return this.localizedStrings.GlobalStrings.DefaultReferringPhysicianLabel
                        ?? "Referring Physician";
                case PatientVisitFieldProperty.SchedulingResource:
                    return this.localizedStrings.GlobalStrings.DefaultSchedulingResourceLabel
                        ?? "Scheduling Resource";
                // Each of the five user fields has its own client label and localized default. The
                // short fallbacks "UF1" to "UF5" appear only when both are null.
                case PatientVisitFieldProperty.UserField1:
                    return this.clientLabels.UserField1
                        ?? this.localizedStrings.GlobalStrings.DefaultUserField1Label
                        ?? "UF1";
                case PatientVisitFieldProperty.UserField2:
                    return this.clientLabels.UserField2
                        ?? this.localizedStrings.GlobalStrings.DefaultUserField2Label
                        ?? "UF2";
                case PatientVisitFieldProperty.UserField3:
                    return this.clientLabels.UserField3
                        ?? this.localizedStrings.GlobalStrings.DefaultUserField3Label
                        ?? "UF3";
                case PatientVisitFieldProperty.UserField4:
                    return this.clientLabels.UserField4
                        ?? this.localizedStrings.GlobalStrings.DefaultUserField4Label
                        ?? "UF4";
                case PatientVisitFieldProperty.UserField5:
                    return this.clientLabels.UserField5
                        ?? this.localizedStrings.GlobalStrings.DefaultUserField5Label
                        ?? "UF5";
                // Unlisted visit properties yield an empty label, the same as in the other
                // overloads.
                default:
                    return string.Empty;
            }
        }

        public string Visit(
            PatientField field,
            string columnLabel
        ) {
            if( !string.IsNullOrEmpty( columnLabel ) ) {
                return columnLabel;
            }
            switch( field.Property ) {
                // This uses the same chain as PatientVisitField's AppointmentDate, so one client
                // setting labels the appointment date in both field kinds.
                case PatientFieldProperty.AppointmentDate:
                    return this.clientLabels.AppointmentDate
                        ?? this.localizedStrings.GlobalStrings.DefaultAppointmentDateLabel
                        ?? "DOS";
                case PatientFieldProperty.Birthdate:
                    return this.clientLabels.BirthDate
                        ?? this.localizedStrings.GlobalStrings.DefaultBirthDateLabel
                        ?? "DOB";
                // First and last name have no client override; only FullName can be renamed per
                // client, through PatientName.
                case PatientFieldProperty.FirstName:
                    return this.localizedStrings.GlobalStrings.DefaultPatientFirstNameLabel
                        ?? "First Name";
                case PatientFieldProperty.FullName:
                    return this.clientLabels.PatientName
                        ?? this.localizedStrings.GlobalStrings.DefaultPatientNameLabel
                        ?? "Name";
                case PatientFieldProperty.Gender:
                    return this.clientLabels.Gender
                        ?? this.localizedStrings.GlobalStrings.DefaultGenderLabel
                        ?? "Gender";
                case PatientFieldProperty.Id:
                    return this.clientLabels.PatientId
                        ?? this.localizedStrings.GlobalStrings.DefaultPatientIDLabel
                        ?? "ID";
                case PatientFieldProperty.LastName:
                    return this.localizedStrings.GlobalStrings.DefaultPatientLastNameLabel
                        ?? "Last Name";
                // Shares the AppointmentTime default with the visit fields and likewise has no
                // client step.
                case PatientFieldProperty.AppointmentTime:
                    return this.localizedStrings.GlobalStrings.DefaultAppointmentTimeLabel
                        ?? "Time";
                // Any other patient property gets an empty label.
                default:
                    return string.Empty;
            }
        }

        public string Visit(
            OrderField field,
            string columnLabel
        ) {
            // A non-empty column label is returned as is, so none of the order defaults apply.
            if( !string.IsNullOrEmpty( columnLabel ) ) {
                return columnLabel;
            }
            switch( field.Property ) {
                // Order description is one of only two order properties a client can rename; the
                // other is OrderNumber.
                case OrderFieldProperty.Description:
                    return this.clientLabels.OrderDescription
                        ?? this.localizedStrings.GlobalStrings.DefaultOrderDescriptionLabel
                        ?? "Description";
                case OrderFieldProperty.OrderingPhysician:
                    return this.localizedStrings.GlobalStrings.DefaultOrderingPhysicianLabel
                        ?? "Ordering Physician";
                case OrderFieldProperty.OrderNumber:
                    return this.clientLabels.OrdersOrderNumber
                        ?? this.localizedStrings.GlobalStrings.DefaultOrdersOrderNumberLabel
                        ?? "Order Number";
                case OrderFieldProperty.OrderStatus:
                    return this.localizedStrings.GlobalStrings.DefaultOrderStatusLabel
                        ?? "Order Status";
                case OrderFieldProperty.AccessionNumber:
                    return this.localizedStrings.GlobalStrings.DefaultAccessionNumberLabel
                        ?? "Accession Number";
                case OrderFieldProperty.DateObserved:
                    return this.localizedStrings.GlobalStrings.DefaultDateObservedLabel
                        ?? "Date Observed";
                // Properties not listed, including any new OrderFieldProperty value, return an
                // empty string.
                default:
                    return string.Empty;
            }
        }
    }
}
