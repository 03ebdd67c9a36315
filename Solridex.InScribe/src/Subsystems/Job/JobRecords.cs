/*
 * Holds the data records a job file carries besides the job itself: patient, associates,
 * authenticators, fields, pool and QA settings, orders, visit, dictation and drafts. Most are
 * plain auto-property bags with no checks or defaults, so a new instance has null strings, Uris
 * and lists, and false plain bools. Only Patient and PoolSettings implement
 * INotifyPropertyChanged. Patient raises PropertyChanged from every setter through SetField, and
 * only when the value differs. PoolSettings raises it only for CanViewPrior, on every assignment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Solridex.InScribe.Subsystems.Job
{
    // The records a job file holds besides the job itself (see JobXmlObjectSerializer, which reads
    // and writes each of these properties).

    /// <summary>An associate (copy recipient) of a job, as stored in the job file.</summary>
    public class Associate
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string FullName { get; set; }
        public string Greeting { get; set; }
        public string Specialty { get; set; }
        /// <summary>
        /// The identity is a Uri, while Code is a free string; nothing here ties the two together.
        /// </summary>
        public Uri Id { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Nullable, so an associate read without a delivery type stays null rather than 0.
        /// </summary>
        public int? DeliveryType { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Phone { get; set; }
        public string BusinessName { get; set; }
        public string Company { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Nullable enum: null means no creation type was recorded, which differs from any enum
        /// member.
        /// </summary>
        public AssociateCreationType? AssociateCreationType { get; set; }
        public Uri ReferralLocation { get; set; }
        public Uri ReferralUser { get; set; }
        /// <summary>
        /// These five flags are plain bools, so an absent value and an explicit false both read as
        /// false.
        /// </summary>
        public bool AutoFax { get; set; }
        public bool IsPrimary { get; set; }
        public bool IsInformal { get; set; }
        public bool AddAssociate { get; set; }
        public bool IsPCPForPatient { get; set; }
        /// <summary>
        /// Not initialized, so it is null on a new Associate until a list is assigned; callers must
        /// check before adding.
        /// </summary>
        public List<Uri> AssociateTypes { get; set; }
    }

    /// <summary>A person who signs the job's transcription.</summary>
    public class Authenticator
    {
        public string FullName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        /// <summary>
        /// Three states: null leaves the choice unset, distinct from an explicit true or false.
        /// </summary>
        public bool? UseCommaBeforeSuffix { get; set; }
        public Uri Uri { get; set; }
    }

    /// <summary>The job's patient; bound views follow its changes.</summary>
    public class Patient : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below; assigning one directly skips SetField and
        /// raises no PropertyChanged, so bound views would not update.
        /// </summary>
        private Uri _Id;
        private string _Gender;
        private string _Code;
        private DateTime? _AppointmentDate;
        private DateTime? _Birthdate;
        private string _HomePhone;
        private string _WorkPhone;
        private string _FullName;
        private string _MiddleName;
        private string _FirstName;
        private string _LastName;
        private string _Company;
        private string _Address1;
        private string _Address2;
        private string _Address3;
        private string _City;
        private string _State;
        private string _ZipCode;
        private string _OrderNumber;
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;
        private string _UserField4;
        private string _UserField5;
        private bool? _AddToDB;

        /// <summary>
        /// Uri equality in SetField uses Uri.Equals, so setting an equal Uri again raises nothing.
        /// </summary>
        public Uri Id { get => _Id; set => SetField(ref _Id, value); }
        public string Gender { get => _Gender; set => SetField(ref _Gender, value); }
        public string Code { get => _Code; set => SetField(ref _Code, value); }
        /// <summary>
        /// Nullable dates compare by value through the default comparer; null replaced by null
        /// raises nothing, null replaced by a date raises "AppointmentDate".
        /// </summary>
        public DateTime? AppointmentDate { get => _AppointmentDate; set => SetField(ref _AppointmentDate, value); }
        public DateTime? Birthdate { get => _Birthdate; set => SetField(ref _Birthdate, value); }
        public string HomePhone { get => _HomePhone; set => SetField(ref _HomePhone, value); }
        public string WorkPhone { get => _WorkPhone; set => SetField(ref _WorkPhone, value); }
        /// <summary>
        /// Strings compare ordinally by content, so assigning "Ann Lee" over an equal "Ann Lee"
        /// raises no event even when it is a different instance.
        /// </summary>
        public string FullName { get => _FullName; set => SetField(ref _FullName, value); }
        public string MiddleName { get => _MiddleName; set => SetField(ref _MiddleName, value); }
        public string FirstName { get => _FirstName; set => SetField(ref _FirstName, value); }
        public string LastName { get => _LastName; set => SetField(ref _LastName, value); }
        public string Company { get => _Company; set => SetField(ref _Company, value); }
        public string Address1 { get => _Address1; set => SetField(ref _Address1, value); }
        public string Address2 { get => _Address2; set => SetField(ref _Address2, value); }
        public string Address3 { get => _Address3; set => SetField(ref _Address3, value); }
        public string City { get => _City; set => SetField(ref _City, value); }
        public string State { get => _State; set => SetField(ref _State, value); }
        public string ZipCode { get => _ZipCode; set => SetField(ref _ZipCode, value); }
        public string OrderNumber { get => _OrderNumber; set => SetField(ref _OrderNumber, value); }
        public string UserField1 { get => _UserField1; set => SetField(ref _UserField1, value); }
        public string UserField2 { get => _UserField2; set => SetField(ref _UserField2, value); }
        public string UserField3 { get => _UserField3; set => SetField(ref _UserField3, value); }
        public string UserField4 { get => _UserField4; set => SetField(ref _UserField4, value); }
        public string UserField5 { get => _UserField5; set => SetField(ref _UserField5, value); }
        /// <summary>
        /// Nullable, so null (not stated) is kept apart from false.
        /// </summary>
        public bool? AddToDB { get => _AddToDB; set => SetField(ref _AddToDB, value); }

        /// <summary>
        /// Null until something subscribes; SetField invokes it with ?. so setters work without
        /// listeners.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChanged only when the value really changes.</summary>
        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // For nullable types the default comparer treats two nulls as equal, and for reference
            // types without their own Equals it falls back to reference equality.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            // The field is written before the event fires, so a handler that reads the property
            // back sees the new value.
            field = value;
            // propertyName comes from CallerMemberName, so a set of City raises the event with
            // "City" without passing the name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>One discrete data field of a job: a name and its value.</summary>
    public class Field
    {
        /// <summary>
        /// Nothing here enforces unique names; two Field records may share one Name.
        /// </summary>
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>The work pool's rules that came with the job; bound flows follow CanViewPrior.</summary>
    public class PoolSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// The only backing field in this class, because CanViewPrior is the only property that
        /// notifies.
        /// </summary>
        private bool? _CanViewPrior;

        /// <summary>
        /// This and the other auto-properties raise no PropertyChanged, so a bound flow sees
        /// changes to them only when it reads them again.
        /// </summary>
        public bool? QAIsOptional { get; set; }
        /// <summary>
        /// Nullable and unchecked: any int, including negatives or values over 100, is stored as
        /// given.
        /// </summary>
        public int? QAPercent { get; set; }
        public bool? CanCorrect { get; set; }
        public bool? CanChooseQALevel { get; set; }
        public bool? CanDeliverToClient { get; set; }
        /// <summary>
        /// Unlike Patient.SetField, this setter raises PropertyChanged on every assignment, even
        /// when the value is unchanged (for example true set to true again).
        /// </summary>
        public bool? CanViewPrior { get => _CanViewPrior; set { _CanViewPrior = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanViewPrior))); } }
        public bool? CanPrint { get; set; }
        public bool? MarkPriorAsQT { get; set; }
        public bool? CanInvalidate { get; set; }
        /// <summary>
        /// A Uri, null when the pool gives no override.
        /// </summary>
        public Uri DefaultWorkflowOverride { get; set; }
        public bool? AlwaysSearchForPatientRelatedArtifactsOnLoad { get; set; }
        public bool? AlwaysShowSinglePatientArtifact { get; set; }
        public bool? AlwaysShowSinglePatientRelatedArtifact { get; set; }
        public bool? AlwaysLoadFirstPatientVisitArtifact { get; set; }
        public bool? AlwaysShowSinglePatientArtifactFromAuthorListing { get; set; }

        /// <summary>
        /// Raised only by the CanViewPrior setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>One QA rating given to the job's transcription.</summary>
    public class QAFeedbackRating
    {
        public Uri Id { get; set; }
        public Uri RatingId { get; set; }
        public Uri CategoryId { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Nullable, so a rating without a dictation time keeps null instead of TimeSpan.Zero.
        /// </summary>
        public TimeSpan? DictationTime { get; set; }
        public string ErrorMarker { get; set; }
    }

    /// <summary>How QA feedback is graded for the job.</summary>
    public class QARatingSettings
    {
        public Uri Program { get; set; }
        public bool? IsFeedbackGraded { get; set; }
        public bool? CanChangeIsFeedbackGraded { get; set; }
        public bool? RatingsEnabled { get; set; }
    }

    /// <summary>An order of the job's patient.</summary>
    public class PatientOrder
    {
        public Uri Id { get; set; }
        public Uri Patient { get; set; }
        public Uri Appointment { get; set; }
        public string AccountNumber { get; set; }
        public string OrderNumber { get; set; }
        public string AccessionNumber { get; set; }
        public string OrderStatusCode { get; set; }
        /// <summary>
        /// DateTimeOffset keeps the UTC offset, while Patient uses plain DateTime for its dates.
        /// </summary>
        public DateTimeOffset? DateObserved { get; set; }
        public DateTimeOffset? DateRequested { get; set; }
        public string ItemCode { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string OrderingPhysician { get; set; }
    }

    /// <summary>The patient visit the job belongs to.</summary>
    public class PatientVisit
    {
        public Uri Id { get; set; }
        public Uri Type { get; set; }
        public Uri Location { get; set; }
        public Uri Patient { get; set; }
        /// <summary>
        /// Also a DateTimeOffset, unlike Patient.AppointmentDate, so the two hold the same moment
        /// with different types.
        /// </summary>
        public DateTimeOffset? AppointmentDate { get; set; }
        public string Description { get; set; }
        public string OrderNumber { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public DateTimeOffset? AdmitDate { get; set; }
        public DateTimeOffset? DischargeDate { get; set; }
        public string AccountNumber { get; set; }
        public string Room { get; set; }
        public string Bed { get; set; }
        public string Floor { get; set; }
        public string Facility { get; set; }
        public string PatientLocation { get; set; }
        public string PatientClass { get; set; }
        public string PatientType { get; set; }
        public string ReferringPhysician { get; set; }
        public string AttendingPhysician { get; set; }
        public string ConsultingPhysician { get; set; }
        public string AdmittingPhysician { get; set; }
        public string PrimaryCarePhysician { get; set; }
        public string AppointmentStatusID { get; set; }
        public string AppointmentClientCode { get; set; }
    }

    /// <summary>The dictation record the job was made from.</summary>
    public class Dictation
    {
        public string AccountNumber { get; set; }
        public DateTimeOffset? AppointmentDate { get; set; }
        public Uri Client { get; set; }
        public string Comment { get; set; }
        public Uri DictationSource { get; set; }
        public Uri DocumentType { get; set; }
        /// <summary>
        /// Null means the stat flag was not given, distinct from false.
        /// </summary>
        public bool? IsStat { get; set; }
        public Uri Location { get; set; }
        public string OrderNumber { get; set; }
        /// <summary>
        /// A plain string id, whereas Patient.Id and PatientVisit.Patient are Uris.
        /// </summary>
        public string PatientId { get; set; }
        public Uri User { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
    }

    /// <summary>A stretch of the dictation (Start to End) that the player may skip or speed up by SpeedUpFactor.</summary>
    public class DictationLatentInfo
    {
        /// <summary>
        /// All four values are nullable and unchecked against each other.
        /// </summary>
        public int? LatentId { get; set; }
        public TimeSpan? Start { get; set; }
        /// <summary>
        /// Nothing requires End to follow Start; a reader should not assume a non-negative length.
        /// </summary>
        public TimeSpan? End { get; set; }
        /// <summary>
        /// Not checked for zero or negative values.
        /// </summary>
        public int? SpeedUpFactor { get; set; }
    }

    /// <summary>The demographics as first dictated, kept apart from later edits.</summary>
    public class OriginalDictationInfo
    {
        public string Gender { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Date and time are kept as separate DateTime values here, whereas PatientVisit and
        /// Dictation use one DateTimeOffset.
        /// </summary>
        public DateTime? AppointmentDate { get; set; }
        public DateTime? AppointmentTime { get; set; }
        public DateTime? Birthdate { get; set; }
        public DateTime? DateDictated { get; set; }
        /// <summary>
        /// These two use DateTimeOffset while the other dates in this record use DateTime.
        /// </summary>
        public DateTimeOffset? AdmitDate { get; set; }
        public DateTimeOffset? DischargeDate { get; set; }
        public string FullName { get; set; }
        public string OrderNumber { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public string AccountNumber { get; set; }
        public string Description { get; set; }
        public string Bed { get; set; }
        public string Floor { get; set; }
        public Uri Author { get; set; }
        public Uri DocumentType { get; set; }
        public Uri Location { get; set; }
        public Uri PatientLetter { get; set; }
        public string ReferringPhysician { get; set; }
        public string AttendingPhysician { get; set; }
        public string ConsultingPhysician { get; set; }
        public string AdmittingPhysician { get; set; }
        public string PrimaryCarePhysician { get; set; }
        public string PatientClass { get; set; }
        public string PatientType { get; set; }
    }

    /// <summary>A speech-to-text draft of the transcription and its format.</summary>
    public class SpeechToTextDraft
    {
        public string Content { get; set; }
        /// <summary>
        /// Nullable, so a draft whose format id is absent keeps null rather than 0.
        /// </summary>
        public int? DraftFormatID { get; set; }
    }
}
