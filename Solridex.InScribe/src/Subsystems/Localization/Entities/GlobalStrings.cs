namespace Solridex.InScribe.Subsystems.Localization.Entities
{
    /// <summary>
    /// Represents global localized strings used throughout the application.
    /// </summary>
    public class GlobalStrings
    {
        /// <summary>
        /// Gets or sets the default label for the patient ID field.
        /// </summary>
        public string DefaultPatientIDLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient name field.
        /// </summary>
        public string DefaultPatientNameLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient gender field.
        /// </summary>
        public string DefaultGenderLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient birth date field.
        /// </summary>
        public string DefaultBirthDateLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the appointment date field.
        /// </summary>
        public string DefaultAppointmentDateLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the author field.
        /// </summary>
        public string DefaultAuthorLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the order number field.
        /// </summary>
        public string DefaultOrderNumberLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the user-defined field 1.
        /// </summary>
        public string DefaultUserField1Label { get; set; }

        /// <summary>
        /// Gets or sets the default label for the user-defined field 2.
        /// </summary>
        public string DefaultUserField2Label { get; set; }

        /// <summary>
        /// Gets or sets the default label for the user-defined field 3.
        /// </summary>
        public string DefaultUserField3Label { get; set; }

        /// <summary>
        /// Gets or sets the default label for the user-defined field 4.
        /// </summary>
        public string DefaultUserField4Label { get; set; }

        /// <summary>
        /// Gets or sets the default label for the user-defined field 5.
        /// </summary>
        public string DefaultUserField5Label { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient letter field.
        /// </summary>
        public string DefaultPatientLetterLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient field.
        /// </summary>
        public string DefaultPatientLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patients field.
        /// </summary>
        public string DefaultPatientsLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the account number field.
        /// </summary>
        public string DefaultAccountNumberLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the admit date field.
        /// </summary>
        public string DefaultAdmitDateLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the discharge date field.
        /// </summary>
        public string DefaultDischargeDateLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient class field.
        /// </summary>
        public string DefaultPatientClassLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient type field.
        /// </summary>
        public string DefaultPatientTypeLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the floor field.
        /// </summary>
        public string DefaultFloorLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the bed field.
        /// </summary>
        public string DefaultBedLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the orders field.
        /// </summary>
        public string DefaultOrdersLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the order's order number field.
        /// </summary>
        public string DefaultOrdersOrderNumberLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the order description field.
        /// </summary>
        public string DefaultOrderDescriptionLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the appointments field.
        /// </summary>
        public string DefaultAppointmentsLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the appointment field.
        /// </summary>
        public string DefaultAppointmentLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the order field.
        /// </summary>
        public string DefaultOrderLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the admitting physician field.
        /// </summary>
        public string DefaultAdmittingPhysicianLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the attending physician field.
        /// </summary>
        public string DefaultAttendingPhysicianLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the client location ID field.
        /// </summary>
        public string DefaultClientLocationIdLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the client location name field.
        /// </summary>
        public string DefaultClientLocationNameLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the consulting physician field.
        /// </summary>
        public string DefaultConsultingPhysicianLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the appointment description field.
        /// </summary>
        public string DefaultAppointmentDescriptionLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient age field.
        /// </summary>
        public string DefaultPatientAgeLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the primary care physician field.
        /// </summary>
        public string DefaultPrimaryCarePhysicianLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the referring physician field.
        /// </summary>
        public string DefaultReferringPhysicianLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the scheduling resource field.
        /// </summary>
        public string DefaultSchedulingResourceLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the ordering physician field.
        /// </summary>
        public string DefaultOrderingPhysicianLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the order status field.
        /// </summary>
        public string DefaultOrderStatusLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient first name field.
        /// </summary>
        public string DefaultPatientFirstNameLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient last name field.
        /// </summary>
        public string DefaultPatientLastNameLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the patient full name field.
        /// </summary>
        public string DefaultPatientFullNameLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the client field.
        /// </summary>
        public string DefaultClientLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the document type field.
        /// </summary>
        public string DefaultDocumentTypeLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the location field.
        /// </summary>
        public string DefaultLocationLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the dictation date field.
        /// </summary>
        public string DefaultDictationDateLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the appointment time field.
        /// </summary>
        public string DefaultAppointmentTimeLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the accession number field.
        /// </summary>
        public string DefaultAccessionNumberLabel { get; set; }

        /// <summary>
        /// Gets or sets the default label for the date observed field.
        /// </summary>
        public string DefaultDateObservedLabel { get; set; }
    }
}
