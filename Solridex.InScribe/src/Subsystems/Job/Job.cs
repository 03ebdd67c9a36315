/*
 * Holds one transcription job as a change-notifying model. Each stored property has a private
 * backing field and is written through SetField, which raises PropertyChanged only when the new
 * value differs from the old one. The transcription, dictation and correction dictation are kept
 * as byte arrays: callers fill them from a stream with the Load methods and write them out with
 * the Save methods, and they stay null until a Load call or a clone fills them. CloneAsync builds
 * a child job whose ParentLocalId points back here and copies only the groups named by the
 * CloneOptions flags. Session and HighlightTerms sit outside this scheme: they raise nothing and
 * CloneAsync never copies them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Job
{
    /// <summary>
    /// One transcription job: its classification, demographics and lists (read and written by
    /// JobXmlObjectSerializer), plus the transcription document and the dictation audio, which are
    /// kept as bytes and handed on as streams. Every property raises PropertyChanged when its value
    /// changes, so the main window can follow edits.
    /// </summary>
    public class Job : INotifyPropertyChanged
    {
        /// <summary>
        /// Raw bytes of the transcription document. Null means no document. An empty array, as read
        /// from an empty stream, still counts as present, so HasDocument is true and Transcription
        /// returns an empty string.
        /// </summary>
        private byte[] document;
        /// <summary>
        /// Raw dictation audio bytes, filled only by LoadDictationAsync or by CloneAsync.
        /// HasDictation tests this field for null; it does not look at DictationURL or
        /// DictationLength.
        /// </summary>
        private byte[] dictation;
        /// <summary>
        /// Raw correction dictation bytes. No computed Has property reads this field;
        /// HasCorrectionDictation is a separate stored flag that callers set themselves.
        /// </summary>
        private byte[] correctionDictation;

        /// <summary>
        /// Every new job, each clone included, starts with its own fresh LocalId and a non-null
        /// empty Patient, so Patient is null only if a caller assigns null.
        /// </summary>
        public Job()
        {
            _LocalId = Guid.NewGuid();
            // Set through the backing fields, so construction raises no PropertyChanged. A clone
            // made without CopyPatient keeps this empty Patient.
            _Patient = new Patient();
        }

        /// <summary>
        /// Backing fields for the notifying properties below. The properties write them only
        /// through SetField, so each change is announced under the property's own name.
        /// </summary>
        private Guid _LocalId;
        private Guid? _ParentLocalId;
        private DateTime? _AppointmentDate;
        private DateTime? _AppointmentTime;
        private Uri _EditMediaURL;
        private Uri _TranscriptionURL;
        private Uri _QAProgramURL;
        private Uri _ClientURL;
        private Uri _DictationURL;
        private Uri _CorrectionDictationURL;
        private Uri _WorkItemHistoryURL;
        private Uri _RemoteId;
        private int? _TranscriptionID;
        private int? _OriginalTranscriptionID;
        private int? _AppendTranscriptionID;
        private int? _CorrectionTranscriptionID;
        private Uri _Author;
        private Uri _Client;
        private Uri _DocumentType;
        private Uri _Location;
        private Uri _HeaderConfiguration;
        private Uri _HeaderConfigurationURL;
        private Uri _PatientLetter;
        private string _OrderNumber;
        private string _UserField1;
        private string _UserField2;
        private string _UserField3;
        private string _UserField4;
        private string _UserField5;
        private string _Comments;
        private DateTime? _DateDictated;
        private TimeSpan? _DictationLength;
        private TimeSpan? _DictationIndex;
        private TimeSpan? _CorrectionDictationLength;
        private TimeSpan? _DictationMaxPlaybackPosition;
        private int? _Priority;
        private DateTimeOffset? _DateQueued;
        private DateTimeOffset? _DateDictationReceived;
        private DateTime? _DateCreated;
        private DateTimeOffset? _DueDate;
        private Uri _WorkflowOverride;
        private Uri _TranscriptionContentType;
        private string _DictationMediaType;
        private string _CorrectionDictationMediaType;
        private bool? _IsModified;
        private bool _IsDone;
        private bool _HasTranscription;
        private bool _HasCorrectionDictation;
        private bool _IsLocked;
        private bool _IsMarkedForQA;
        private bool _IsMarkedForClientReview;
        private bool _IsFirstLoad;
        private int _AutoTextCharacters;
        private int _TemplateQTVisibleCharacters;
        private int _TemplateQTNonVisibleCharacters;
        private Uri _TrainingProgram;
        private Uri _TrainingLesson;
        private bool _IsSplit;
        private bool _WasSplit;
        private string _RevisionHistoryInitials;
        private string _RevisionHistoryString;
        private TimeSpan? _InitialIdleTime;
        private TimeSpan? _TotalActiveTime;
        private TimeSpan? _TotalIdleTime;
        private bool? _AudioPlayed;
        private bool? _AudioPlayedFully;
        private Patient _Patient;
        private PoolSettings _PoolSettings;
        private MTNotesEntry _MTNotesEntry;
        private QARatingSettings _QARatingSettings;
        private ObservableCollection<Uri> _Tags;
        private List<Authenticator> _Authenticators;
        private List<Associate> _Associates;
        private List<Field> _DiscreteDataFields;
        private List<QAFeedbackRating> _QAFeedbackRatings;
        private PatientVisit _PatientVisit;
        private ObservableCollection<PatientOrder> _PatientOrders;
        private string _Description;
        private DateTimeOffset? _AdmitDate;
        private DateTimeOffset? _DischargeDate;
        private string _AccountNumber;
        private string _Bed;
        private string _Floor;
        private string _PatientLocation;
        private Dictation _Dictation;
        private Uri _LatentInformationURL;
        private bool _HasLatentInformation;
        private List<DictationLatentInfo> _DictationLatents;
        private OriginalDictationInfo _OriginalDictation;
        private Uri _STTDraftURL;
        private SpeechToTextDraft _STTDraft;
        private Uri _ReprocessInstaNoteJobURL;
        private Uri _FilterMedicalTermsURL;
        private Uri _FilterPHITermsURL;

        /// <summary>
        /// The job's local identity. It can be set, and setting it raises PropertyChanged like any
        /// other property; CloneAsync reads the source's current value to fill the clone's
        /// ParentLocalId.
        /// </summary>
        public Guid LocalId { get => _LocalId; set => SetField(ref _LocalId, value); }

        /// <summary>The session the job is worked in; set when it is activated, not stored.</summary>
        public Session.Session Session { get; set; }

        /// <summary>
        /// Null on a job built directly. CloneAsync sets it to the source job's LocalId, so a chain
        /// of clones can be followed back one step at a time.
        /// </summary>
        public Guid? ParentLocalId { get => _ParentLocalId; set => SetField(ref _ParentLocalId, value); }
        public DateTime? AppointmentDate { get => _AppointmentDate; set => SetField(ref _AppointmentDate, value); }
        public DateTime? AppointmentTime { get => _AppointmentTime; set => SetField(ref _AppointmentTime, value); }
        public Uri EditMediaURL { get => _EditMediaURL; set => SetField(ref _EditMediaURL, value); }
        public Uri TranscriptionURL { get => _TranscriptionURL; set => SetField(ref _TranscriptionURL, value); }
        public Uri QAProgramURL { get => _QAProgramURL; set => SetField(ref _QAProgramURL, value); }
        public Uri ClientURL { get => _ClientURL; set => SetField(ref _ClientURL, value); }
        public Uri DictationURL { get => _DictationURL; set => SetField(ref _DictationURL, value); }
        public Uri CorrectionDictationURL { get => _CorrectionDictationURL; set => SetField(ref _CorrectionDictationURL, value); }
        public Uri WorkItemHistoryURL { get => _WorkItemHistoryURL; set => SetField(ref _WorkItemHistoryURL, value); }
        public Uri RemoteId { get => _RemoteId; set => SetField(ref _RemoteId, value); }
        /// <summary>
        /// CloneAsync does not copy this id to the clone; it uses it as the clone's
        /// OriginalTranscriptionID instead.
        /// </summary>
        public int? TranscriptionID { get => _TranscriptionID; set => SetField(ref _TranscriptionID, value); }
        public int? OriginalTranscriptionID { get => _OriginalTranscriptionID; set => SetField(ref _OriginalTranscriptionID, value); }
        public int? AppendTranscriptionID { get => _AppendTranscriptionID; set => SetField(ref _AppendTranscriptionID, value); }
        public int? CorrectionTranscriptionID { get => _CorrectionTranscriptionID; set => SetField(ref _CorrectionTranscriptionID, value); }
        public Uri Author { get => _Author; set => SetField(ref _Author, value); }
        public Uri Client { get => _Client; set => SetField(ref _Client, value); }
        public Uri DocumentType { get => _DocumentType; set => SetField(ref _DocumentType, value); }
        public Uri Location { get => _Location; set => SetField(ref _Location, value); }
        public Uri HeaderConfiguration { get => _HeaderConfiguration; set => SetField(ref _HeaderConfiguration, value); }
        public Uri HeaderConfigurationURL { get => _HeaderConfigurationURL; set => SetField(ref _HeaderConfigurationURL, value); }
        public Uri PatientLetter { get => _PatientLetter; set => SetField(ref _PatientLetter, value); }
        public string OrderNumber { get => _OrderNumber; set => SetField(ref _OrderNumber, value); }
        public string UserField1 { get => _UserField1; set => SetField(ref _UserField1, value); }
        public string UserField2 { get => _UserField2; set => SetField(ref _UserField2, value); }
        public string UserField3 { get => _UserField3; set => SetField(ref _UserField3, value); }
        public string UserField4 { get => _UserField4; set => SetField(ref _UserField4, value); }
        public string UserField5 { get => _UserField5; set => SetField(ref _UserField5, value); }
        public string Comments { get => _Comments; set => SetField(ref _Comments, value); }
        public DateTime? DateDictated { get => _DateDictated; set => SetField(ref _DateDictated, value); }
        public TimeSpan? DictationLength { get => _DictationLength; set => SetField(ref _DictationLength, value); }
        public TimeSpan? DictationIndex { get => _DictationIndex; set => SetField(ref _DictationIndex, value); }
        public TimeSpan? CorrectionDictationLength { get => _CorrectionDictationLength; set => SetField(ref _CorrectionDictationLength, value); }
        public TimeSpan? DictationMaxPlaybackPosition { get => _DictationMaxPlaybackPosition; set => SetField(ref _DictationMaxPlaybackPosition, value); }
        public int? Priority { get => _Priority; set => SetField(ref _Priority, value); }
        public DateTimeOffset? DateQueued { get => _DateQueued; set => SetField(ref _DateQueued, value); }
        public DateTimeOffset? DateDictationReceived { get => _DateDictationReceived; set => SetField(ref _DateDictationReceived, value); }
        public DateTime? DateCreated { get => _DateCreated; set => SetField(ref _DateCreated, value); }
        public DateTimeOffset? DueDate { get => _DueDate; set => SetField(ref _DueDate, value); }
        public Uri WorkflowOverride { get => _WorkflowOverride; set => SetField(ref _WorkflowOverride, value); }
        /// <summary>
        /// Declares the format of the document bytes. CopyTranscription copies it together with
        /// them, so the bytes and their declared format stay paired.
        /// </summary>
        public Uri TranscriptionContentType { get => _TranscriptionContentType; set => SetField(ref _TranscriptionContentType, value); }
        public string DictationMediaType { get => _DictationMediaType; set => SetField(ref _DictationMediaType, value); }
        public string CorrectionDictationMediaType { get => _CorrectionDictationMediaType; set => SetField(ref _CorrectionDictationMediaType, value); }
        public bool? IsModified { get => _IsModified; set => SetField(ref _IsModified, value); }
        public bool IsDone { get => _IsDone; set => SetField(ref _IsDone, value); }
        public bool HasTranscription { get => _HasTranscription; set => SetField(ref _HasTranscription, value); }
        public bool HasCorrectionDictation { get => _HasCorrectionDictation; set => SetField(ref _HasCorrectionDictation, value); }
        public bool IsLocked { get => _IsLocked; set => SetField(ref _IsLocked, value); }
        public bool IsMarkedForQA { get => _IsMarkedForQA; set => SetField(ref _IsMarkedForQA, value); }
        public bool IsMarkedForClientReview { get => _IsMarkedForClientReview; set => SetField(ref _IsMarkedForClientReview, value); }
        public bool IsFirstLoad { get => _IsFirstLoad; set => SetField(ref _IsFirstLoad, value); }
        public int AutoTextCharacters { get => _AutoTextCharacters; set => SetField(ref _AutoTextCharacters, value); }
        public int TemplateQTVisibleCharacters { get => _TemplateQTVisibleCharacters; set => SetField(ref _TemplateQTVisibleCharacters, value); }
        public int TemplateQTNonVisibleCharacters { get => _TemplateQTNonVisibleCharacters; set => SetField(ref _TemplateQTNonVisibleCharacters, value); }
        public Uri TrainingProgram { get => _TrainingProgram; set => SetField(ref _TrainingProgram, value); }
        public Uri TrainingLesson { get => _TrainingLesson; set => SetField(ref _TrainingLesson, value); }
        public bool IsSplit { get => _IsSplit; set => SetField(ref _IsSplit, value); }
        public bool WasSplit { get => _WasSplit; set => SetField(ref _WasSplit, value); }
        public string RevisionHistoryInitials { get => _RevisionHistoryInitials; set => SetField(ref _RevisionHistoryInitials, value); }
        public string RevisionHistoryString { get => _RevisionHistoryString; set => SetField(ref _RevisionHistoryString, value); }
        public TimeSpan? InitialIdleTime { get => _InitialIdleTime; set => SetField(ref _InitialIdleTime, value); }
        public TimeSpan? TotalActiveTime { get => _TotalActiveTime; set => SetField(ref _TotalActiveTime, value); }
        public TimeSpan? TotalIdleTime { get => _TotalIdleTime; set => SetField(ref _TotalIdleTime, value); }
        public bool? AudioPlayed { get => _AudioPlayed; set => SetField(ref _AudioPlayed, value); }
        public bool? AudioPlayedFully { get => _AudioPlayedFully; set => SetField(ref _AudioPlayedFully, value); }
        /// <summary>
        /// Replacing Patient raises PropertyChanged for Patient only. PatientFirstName and
        /// PatientLastName are computed on each read and never announced, and edits made inside the
        /// Patient object raise nothing on the job.
        /// </summary>
        public Patient Patient { get => _Patient; set => SetField(ref _Patient, value); }
        /// <summary>The patient's first name, or null when the job has no patient.</summary>
        public string PatientFirstName => Patient?.FirstName;
        /// <summary>The patient's last name, or null when the job has no patient.</summary>
        public string PatientLastName => Patient?.LastName;
        public PoolSettings PoolSettings { get => _PoolSettings; set => SetField(ref _PoolSettings, value); }
        public MTNotesEntry MTNotesEntry { get => _MTNotesEntry; set => SetField(ref _MTNotesEntry, value); }
        public QARatingSettings QARatingSettings { get => _QARatingSettings; set => SetField(ref _QARatingSettings, value); }
        /// <summary>
        /// SetField compares collections by reference. Adding or removing tags, associates or other
        /// list entries raises no PropertyChanged on the job; only assigning a different collection
        /// does.
        /// </summary>
        public ObservableCollection<Uri> Tags { get => _Tags; set => SetField(ref _Tags, value); }
        public List<Authenticator> Authenticators { get => _Authenticators; set => SetField(ref _Authenticators, value); }
        public List<Associate> Associates { get => _Associates; set => SetField(ref _Associates, value); }
        public List<Field> DiscreteDataFields { get => _DiscreteDataFields; set => SetField(ref _DiscreteDataFields, value); }
        public List<QAFeedbackRating> QAFeedbackRatings { get => _QAFeedbackRatings; set => SetField(ref _QAFeedbackRatings, value); }
        public PatientVisit PatientVisit { get => _PatientVisit; set => SetField(ref _PatientVisit, value); }
        public ObservableCollection<PatientOrder> PatientOrders { get => _PatientOrders; set => SetField(ref _PatientOrders, value); }
        public string Description { get => _Description; set => SetField(ref _Description, value); }
        public DateTimeOffset? AdmitDate { get => _AdmitDate; set => SetField(ref _AdmitDate, value); }
        public DateTimeOffset? DischargeDate { get => _DischargeDate; set => SetField(ref _DischargeDate, value); }
        public string AccountNumber { get => _AccountNumber; set => SetField(ref _AccountNumber, value); }
        public string Bed { get => _Bed; set => SetField(ref _Bed, value); }
        public string Floor { get => _Floor; set => SetField(ref _Floor, value); }
        public string PatientLocation { get => _PatientLocation; set => SetField(ref _PatientLocation, value); }
        public Dictation Dictation { get => _Dictation; set => SetField(ref _Dictation, value); }
        public Uri LatentInformationURL { get => _LatentInformationURL; set => SetField(ref _LatentInformationURL, value); }
        public bool HasLatentInformation { get => _HasLatentInformation; set => SetField(ref _HasLatentInformation, value); }
        public List<DictationLatentInfo> DictationLatents { get => _DictationLatents; set => SetField(ref _DictationLatents, value); }
        public OriginalDictationInfo OriginalDictation { get => _OriginalDictation; set => SetField(ref _OriginalDictation, value); }
        public Uri STTDraftURL { get => _STTDraftURL; set => SetField(ref _STTDraftURL, value); }
        public SpeechToTextDraft STTDraft { get => _STTDraft; set => SetField(ref _STTDraft, value); }
        public Uri ReprocessInstaNoteJobURL { get => _ReprocessInstaNoteJobURL; set => SetField(ref _ReprocessInstaNoteJobURL, value); }
        public Uri FilterMedicalTermsURL { get => _FilterMedicalTermsURL; set => SetField(ref _FilterMedicalTermsURL, value); }
        public Uri FilterPHITermsURL { get => _FilterPHITermsURL; set => SetField(ref _FilterPHITermsURL, value); }

        /// <summary>Terms to highlight in the editor, by term type (HighlightTermTypes.MEDICAL, PHI); not stored.</summary>
        public Dictionary<string, List<string>> HighlightTerms { get; } = new Dictionary<string, List<string>>();

        /// <summary>
        /// True as soon as any document bytes are held, even zero of them. It does not depend on
        /// the HasTranscription flag, which is stored separately.
        /// </summary>
        public bool HasDocument => document != null;

        /// <summary>The transcription document as text (UTF-8); null when there is none.</summary>
        public string Transcription => document == null ? null : System.Text.Encoding.UTF8.GetString(document);

        /// <summary>
        /// Tests only whether dictation bytes are held in memory, so a job with a DictationURL but
        /// no loaded audio reports false.
        /// </summary>
        public bool HasDictation => dictation != null;

        /// <summary>Replaces the transcription document with the rest of the stream.</summary>
        public async Task LoadDocumentAsync(Stream stream) => document = await ReadAllAsync(stream);

        /// <summary>Writes the transcription document (nothing when there is none) to the stream.</summary>
        public Task SaveDocumentAsync(Stream stream) => WriteAsync(document, stream);

        /// <summary>
        /// The field is assigned only after the whole stream has been read, so if reading fails the
        /// earlier dictation bytes stay in place.
        /// </summary>
        public async Task LoadDictationAsync(Stream stream) => dictation = await ReadAllAsync(stream);

        /// <summary>
        /// Writes the held audio unchanged; with no audio loaded it writes nothing and completes
        /// normally.
        /// </summary>
        public Task SaveDictationAsync(Stream stream) => WriteAsync(dictation, stream);

        /// <summary>
        /// Same read-everything-then-assign pattern as the document and the dictation. A second
        /// call replaces the earlier bytes; it does not append to them.
        /// </summary>
        public async Task LoadCorrectionDictationAsync(Stream stream) => correctionDictation = await ReadAllAsync(stream);

        /// <summary>
        /// Writes the held correction dictation bytes, or nothing when none were loaded. The
        /// destination stream is neither flushed nor closed here.
        /// </summary>
        public Task SaveCorrectionDictationAsync(Stream stream) => WriteAsync(correctionDictation, stream);

        /// <summary>
        /// Makes a new job (new LocalId, ParentLocalId = this job) holding the parts the options name.
        /// </summary>
        public Task<Job> CloneAsync(CloneOptions options)
        {
            // The object initializer runs after the constructor. The clone therefore already has
            // its own new LocalId and an empty Patient when ParentLocalId is set from this job's
            // LocalId.
            var job = new Job { ParentLocalId = LocalId };
            // Each flag is tested on its own, so any combination works. With no flags set, the
            // clone holds only its new LocalId, ParentLocalId, an empty Patient and an empty
            // HighlightTerms.
            if (options.HasFlag(CloneOptions.CopyBasicClassification))
            {
                job.Author = Author;
                job.Client = Client;
                job.ClientURL = ClientURL;
                job.DocumentType = DocumentType;
                job.Location = Location;
                job.HeaderConfiguration = HeaderConfiguration;
                job.HeaderConfigurationURL = HeaderConfigurationURL;
                job.PatientLetter = PatientLetter;
                job.Priority = Priority;
                job.DueDate = DueDate;
                job.DateDictated = DateDictated;
                job.DateQueued = DateQueued;
                job.DateDictationReceived = DateDictationReceived;
                // The clone records this job's own id as its original, or this job's original when
                // it has no id. With TranscriptionID 5012 and OriginalTranscriptionID 4000 it gets
                // 5012; with TranscriptionID null it gets 4000; with both null it stays null.
                job.OriginalTranscriptionID = TranscriptionID ?? OriginalTranscriptionID;
                // Dictation, OriginalDictation, PoolSettings and QARatingSettings are assigned by
                // reference, so changes made inside these objects are seen by both jobs.
                job.Dictation = Dictation;
                job.OriginalDictation = OriginalDictation;
                job.PoolSettings = PoolSettings;
                job.QARatingSettings = QARatingSettings;
                job.QAProgramURL = QAProgramURL;
                job.TrainingProgram = TrainingProgram;
                job.TrainingLesson = TrainingLesson;
            }
            if (options.HasFlag(CloneOptions.CopyDemographics))
            {
                job.AppointmentDate = AppointmentDate;
                job.AppointmentTime = AppointmentTime;
                job.OrderNumber = OrderNumber;
                job.AccountNumber = AccountNumber;
                job.AdmitDate = AdmitDate;
                job.DischargeDate = DischargeDate;
                job.Bed = Bed;
                job.Floor = Floor;
                job.PatientLocation = PatientLocation;
                job.Description = Description;
                job.UserField1 = UserField1;
                job.UserField2 = UserField2;
                job.UserField3 = UserField3;
                job.UserField4 = UserField4;
                job.UserField5 = UserField5;
            }
            // ToList makes a new list holding the same Associate objects. Adding or removing
            // entries on one job leaves the other alone, while the items themselves stay shared. A
            // null source leaves the clone's list null.
            if (options.HasFlag(CloneOptions.CopyAssociates) && Associates != null)
                job.Associates = Associates.ToList();
            if (options.HasFlag(CloneOptions.CopySignatures) && Authenticators != null)
                job.Authenticators = Authenticators.ToList();
            // The tags go into a new collection, so membership changes and collection events on
            // the clone are separate from the source's.
            if (options.HasFlag(CloneOptions.CopyTags) && Tags != null)
                job.Tags = new ObservableCollection<Uri>(Tags);
            if (options.HasFlag(CloneOptions.CopyDiscreteData) && DiscreteDataFields != null)
                job.DiscreteDataFields = DiscreteDataFields.ToList();
            // The Patient object is shared, not copied. Without this flag the clone keeps the
            // empty Patient its constructor made.
            if (options.HasFlag(CloneOptions.CopyPatient))
                job.Patient = Patient;
            if (options.HasFlag(CloneOptions.CopyArtifacts))
            {
                // PatientVisit is shared by reference. PatientOrders gets a new collection holding
                // the same order objects, and a null PatientOrders leaves the clone's null.
                job.PatientVisit = PatientVisit;
                if (PatientOrders != null)
                    job.PatientOrders = new ObservableCollection<PatientOrder>(PatientOrders);
            }
            if (options.HasFlag(CloneOptions.CopyTranscription))
            {
                // The byte array is shared, not copied. Nothing here writes into an existing
                // array; loads only replace the field, so a later load on either job does not
                // affect the other.
                job.document = document;
                job.HasTranscription = HasTranscription;
                job.TranscriptionContentType = TranscriptionContentType;
            }
            if (options.HasFlag(CloneOptions.CopyDictation))
            {
                job.dictation = dictation;
                job.DictationURL = DictationURL;
                job.DictationLength = DictationLength;
                job.DictationMediaType = DictationMediaType;
                job.HasLatentInformation = HasLatentInformation;
                job.LatentInformationURL = LatentInformationURL;
                // DictationLatents gets a new list of the same entries when present and stays null
                // otherwise. The audio bytes are shared, as the document's are.
                job.DictationLatents = DictationLatents?.ToList();
            }
            if (options.HasFlag(CloneOptions.CopyCorrectionDictation))
            {
                job.correctionDictation = correctionDictation;
                job.CorrectionDictationURL = CorrectionDictationURL;
                job.CorrectionDictationLength = CorrectionDictationLength;
                job.CorrectionDictationMediaType = CorrectionDictationMediaType;
                job.HasCorrectionDictation = HasCorrectionDictation;
            }
            // Session and HighlightTerms are never copied, so the clone has no session and an
            // empty term dictionary until a caller fills them.
            if (options.HasFlag(CloneOptions.CopyWorkflowOverride))
                job.WorkflowOverride = WorkflowOverride;
            // Nothing here is awaited, so the finished clone is returned in an already completed
            // task.
            return Task.FromResult(job);
        }

        /// <summary>
        /// Reads from the stream's current position to its end into memory. The caller's stream is
        /// left open and is not rewound, so a stream already read to its end yields an empty array,
        /// not null.
        /// </summary>
        private static async Task<byte[]> ReadAllAsync(Stream stream)
        {
            using var memoryStream = new MemoryStream();
            await stream.CopyToAsync(memoryStream);
            return memoryStream.ToArray();
        }

        /// <summary>
        /// A null array writes nothing, and an empty one writes zero bytes. Writing starts at the
        /// stream's current position, and the stream is left open.
        /// </summary>
        private static async Task WriteAsync(byte[] data, Stream stream)
        {
            if (data != null)
                await stream.WriteAsync(data, 0, data.Length);
        }

        /// <summary>
        /// Raised by SetField for stored properties only. Computed properties such as
        /// Transcription, HasDocument and HasDictation change with the byte fields but are never
        /// announced.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChanged only when the value really changes.</summary>
        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // The default comparer uses value equality for Guid, DateTime, TimeSpan, numbers,
            // strings and Uri, but reference identity for lists and collections. Assigning a new
            // list with the same contents therefore still raises the event.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            // The field is written before the event is raised, so handlers that read the property
            // see the new value.
            field = value;
            // The null-conditional call raises nothing when no one is subscribed. CallerMemberName
            // supplies the calling property's name as the event's property name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
