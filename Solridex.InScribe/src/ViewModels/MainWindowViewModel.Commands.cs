/*
 * Exposes each main-window command as an ICommand property with a private backing field, written
 * through Set and null until assigned. The list is sorted in ordinal order, where uppercase
 * letters come before lowercase, which is why InScribeWebsite precedes IncreaseEditorZoomLevel.
 * After the list, get-only alias properties return another property's current command, so one
 * command answers to two names. An alias has no field and no setter: it is null while its target
 * is null, and it changes only when its target is set.
 */
using System.Windows.Input;

namespace Solridex.InScribe.Windows.Main
{
    /// <summary>
    /// The main window's commands. MainWindow builds each one in InitializeCommandBindings (and the
    /// email verification one when the banner shows) and stores it here, where the ribbon, the foot
    /// pedals and the function keys pick it up.
    /// </summary>
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// Each property pairs a private field with a public accessor on one line; the getter
        /// returns the field as it stands, so code that reads a command before MainWindow assigns
        /// it gets null.
        /// </summary>
        private ICommand _AboutInScribe; public ICommand AboutInScribe { get => _AboutInScribe; set => Set(ref _AboutInScribe, value); }
        private ICommand _ActivateEmailVerification; public ICommand ActivateEmailVerification { get => _ActivateEmailVerification; set => Set(ref _ActivateEmailVerification, value); }
        private ICommand _AddAuthenticator; public ICommand AddAuthenticator { get => _AddAuthenticator; set => Set(ref _AddAuthenticator, value); }
        /// <summary>
        /// AddAssociate below returns this same command, so assigning here also changes what
        /// AddAssociate yields; AddAssociate has no setter, so this is the one place to set both
        /// names.
        /// </summary>
        private ICommand _AddCC; public ICommand AddCC { get => _AddCC; set => Set(ref _AddCC, value); }
        private ICommand _AddCommentTag; public ICommand AddCommentTag { get => _AddCommentTag; set => Set(ref _AddCommentTag, value); }
        private ICommand _AddOrSelectQARating; public ICommand AddOrSelectQARating { get => _AddOrSelectQARating; set => Set(ref _AddOrSelectQARating, value); }
        private ICommand _AddQARating; public ICommand AddQARating { get => _AddQARating; set => Set(ref _AddQARating, value); }
        private ICommand _AddSection; public ICommand AddSection { get => _AddSection; set => Set(ref _AddSection, value); }
        private ICommand _AddSubsection; public ICommand AddSubsection { get => _AddSubsection; set => Set(ref _AddSubsection, value); }
        private ICommand _AppendByTID; public ICommand AppendByTID { get => _AppendByTID; set => Set(ref _AppendByTID, value); }
        /// <summary>
        /// The alias AttachVoiceCursor reads this property on every get, so it stays null until
        /// this is assigned and afterwards always matches it.
        /// </summary>
        private ICommand _AttachVoiceCursorToEditCursor; public ICommand AttachVoiceCursorToEditCursor { get => _AttachVoiceCursorToEditCursor; set => Set(ref _AttachVoiceCursorToEditCursor, value); }
        private ICommand _AuthorChanged; public ICommand AuthorChanged { get => _AuthorChanged; set => Set(ref _AuthorChanged, value); }
        private ICommand _BackupPersonalFiles; public ICommand BackupPersonalFiles { get => _BackupPersonalFiles; set => Set(ref _BackupPersonalFiles, value); }
        private ICommand _ClearComments; public ICommand ClearComments { get => _ClearComments; set => Set(ref _ClearComments, value); }
        private ICommand _ClearDictationIndex; public ICommand ClearDictationIndex { get => _ClearDictationIndex; set => Set(ref _ClearDictationIndex, value); }
        private ICommand _ClearPatientLetter; public ICommand ClearPatientLetter { get => _ClearPatientLetter; set => Set(ref _ClearPatientLetter, value); }
        private ICommand _ClearRemainingFields; public ICommand ClearRemainingFields { get => _ClearRemainingFields; set => Set(ref _ClearRemainingFields, value); }
        private ICommand _CompleteTranscription; public ICommand CompleteTranscription { get => _CompleteTranscription; set => Set(ref _CompleteTranscription, value); }
        private ICommand _ConfigureFootPedal; public ICommand ConfigureFootPedal { get => _ConfigureFootPedal; set => Set(ref _ConfigureFootPedal, value); }
        private ICommand _CopyDictation; public ICommand CopyDictation { get => _CopyDictation; set => Set(ref _CopyDictation, value); }
        private ICommand _CopyDictationAndHeader; public ICommand CopyDictationAndHeader { get => _CopyDictationAndHeader; set => Set(ref _CopyDictationAndHeader, value); }
        private ICommand _CopyTranscription; public ICommand CopyTranscription { get => _CopyTranscription; set => Set(ref _CopyTranscription, value); }
        private ICommand _CreatePatientAssociate; public ICommand CreatePatientAssociate { get => _CreatePatientAssociate; set => Set(ref _CreatePatientAssociate, value); }
        /// <summary>
        /// Also reached as DecreaseZoomLevel; replacing the command here replaces it under both
        /// names at once, because the alias keeps no copy.
        /// </summary>
        private ICommand _DecreaseEditorZoomLevel; public ICommand DecreaseEditorZoomLevel { get => _DecreaseEditorZoomLevel; set => Set(ref _DecreaseEditorZoomLevel, value); }
        private ICommand _DeleteAuthenticator; public ICommand DeleteAuthenticator { get => _DeleteAuthenticator; set => Set(ref _DeleteAuthenticator, value); }
        /// <summary>
        /// DeleteAssociate returns this command; to give that name a different command, assign it
        /// here, since the alias itself is read-only.
        /// </summary>
        private ICommand _DeleteCC; public ICommand DeleteCC { get => _DeleteCC; set => Set(ref _DeleteCC, value); }
        private ICommand _DeleteCommentTag; public ICommand DeleteCommentTag { get => _DeleteCommentTag; set => Set(ref _DeleteCommentTag, value); }
        private ICommand _DeleteDiscreteData; public ICommand DeleteDiscreteData { get => _DeleteDiscreteData; set => Set(ref _DeleteDiscreteData, value); }
        private ICommand _DocumentTypeChanged; public ICommand DocumentTypeChanged { get => _DocumentTypeChanged; set => Set(ref _DocumentTypeChanged, value); }
        private ICommand _DownloadNextJob; public ICommand DownloadNextJob { get => _DownloadNextJob; set => Set(ref _DownloadNextJob, value); }
        /// <summary>
        /// Shared with EditAssociate, which reads this property's current value each time it is
        /// asked.
        /// </summary>
        private ICommand _EditCC; public ICommand EditCC { get => _EditCC; set => Set(ref _EditCC, value); }
        private ICommand _EditDiscreteData; public ICommand EditDiscreteData { get => _EditDiscreteData; set => Set(ref _EditDiscreteData, value); }
        private ICommand _EditPatient; public ICommand EditPatient { get => _EditPatient; set => Set(ref _EditPatient, value); }
        private ICommand _EditProblemList; public ICommand EditProblemList { get => _EditProblemList; set => Set(ref _EditProblemList, value); }
        private ICommand _Exit; public ICommand Exit { get => _Exit; set => Set(ref _Exit, value); }
        private ICommand _ExplorePersonalFiles; public ICommand ExplorePersonalFiles { get => _ExplorePersonalFiles; set => Set(ref _ExplorePersonalFiles, value); }
        private ICommand _FastForward; public ICommand FastForward { get => _FastForward; set => Set(ref _FastForward, value); }
        /// <summary>
        /// FindReplace does not lead here: that alias returns Replace, so setting Find leaves
        /// FindReplace unchanged.
        /// </summary>
        private ICommand _Find; public ICommand Find { get => _Find; set => Set(ref _Find, value); }
        private ICommand _FindExistingTranscription; public ICommand FindExistingTranscription { get => _FindExistingTranscription; set => Set(ref _FindExistingTranscription, value); }
        private ICommand _GetCharacterCount; public ICommand GetCharacterCount { get => _GetCharacterCount; set => Set(ref _GetCharacterCount, value); }
        private ICommand _GetDictationTemplates; public ICommand GetDictationTemplates { get => _GetDictationTemplates; set => Set(ref _GetDictationTemplates, value); }
        private ICommand _GetDocumentTemplates; public ICommand GetDocumentTemplates { get => _GetDocumentTemplates; set => Set(ref _GetDocumentTemplates, value); }
        private ICommand _HighlightMedicalTerms; public ICommand HighlightMedicalTerms { get => _HighlightMedicalTerms; set => Set(ref _HighlightMedicalTerms, value); }
        private ICommand _HighlightPHITerms; public ICommand HighlightPHITerms { get => _HighlightPHITerms; set => Set(ref _HighlightPHITerms, value); }
        private ICommand _InScribeWebsite; public ICommand InScribeWebsite { get => _InScribeWebsite; set => Set(ref _InScribeWebsite, value); }
        /// <summary>
        /// IncreaseZoomLevel returns whatever this holds when read; SetEditorZoomLevel and
        /// SetDefaultZoomLevel are separate commands with no alias.
        /// </summary>
        private ICommand _IncreaseEditorZoomLevel; public ICommand IncreaseEditorZoomLevel { get => _IncreaseEditorZoomLevel; set => Set(ref _IncreaseEditorZoomLevel, value); }
        private ICommand _InsertAssociate; public ICommand InsertAssociate { get => _InsertAssociate; set => Set(ref _InsertAssociate, value); }
        private ICommand _InsertAuthor; public ICommand InsertAuthor { get => _InsertAuthor; set => Set(ref _InsertAuthor, value); }
        private ICommand _InsertAutoText; public ICommand InsertAutoText { get => _InsertAutoText; set => Set(ref _InsertAutoText, value); }
        private ICommand _InsertCannedComment; public ICommand InsertCannedComment { get => _InsertCannedComment; set => Set(ref _InsertCannedComment, value); }
        private ICommand _InsertDictationIndex; public ICommand InsertDictationIndex { get => _InsertDictationIndex; set => Set(ref _InsertDictationIndex, value); }
        private ICommand _InsertProblemList; public ICommand InsertProblemList { get => _InsertProblemList; set => Set(ref _InsertProblemList, value); }
        private ICommand _InsertToWhom; public ICommand InsertToWhom { get => _InsertToWhom; set => Set(ref _InsertToWhom, value); }
        private ICommand _InvalidateTranscription; public ICommand InvalidateTranscription { get => _InvalidateTranscription; set => Set(ref _InvalidateTranscription, value); }
        /// <summary>
        /// Jump and the JumpTo commands that follow have no aliases; each is reached only by its
        /// own property name.
        /// </summary>
        private ICommand _Jump; public ICommand Jump { get => _Jump; set => Set(ref _Jump, value); }
        private ICommand _JumpToAppointmentDate; public ICommand JumpToAppointmentDate { get => _JumpToAppointmentDate; set => Set(ref _JumpToAppointmentDate, value); }
        private ICommand _JumpToAssociates; public ICommand JumpToAssociates { get => _JumpToAssociates; set => Set(ref _JumpToAssociates, value); }
        private ICommand _JumpToAuthor; public ICommand JumpToAuthor { get => _JumpToAuthor; set => Set(ref _JumpToAuthor, value); }
        private ICommand _JumpToBirthdate; public ICommand JumpToBirthdate { get => _JumpToBirthdate; set => Set(ref _JumpToBirthdate, value); }
        private ICommand _JumpToCommentTags; public ICommand JumpToCommentTags { get => _JumpToCommentTags; set => Set(ref _JumpToCommentTags, value); }
        private ICommand _JumpToComments; public ICommand JumpToComments { get => _JumpToComments; set => Set(ref _JumpToComments, value); }
        private ICommand _JumpToDictationIndex; public ICommand JumpToDictationIndex { get => _JumpToDictationIndex; set => Set(ref _JumpToDictationIndex, value); }
        private ICommand _JumpToDocumentType; public ICommand JumpToDocumentType { get => _JumpToDocumentType; set => Set(ref _JumpToDocumentType, value); }
        private ICommand _JumpToEditor; public ICommand JumpToEditor { get => _JumpToEditor; set => Set(ref _JumpToEditor, value); }
        private ICommand _JumpToFirstDataCommand; public ICommand JumpToFirstDataCommand { get => _JumpToFirstDataCommand; set => Set(ref _JumpToFirstDataCommand, value); }
        private ICommand _JumpToGender; public ICommand JumpToGender { get => _JumpToGender; set => Set(ref _JumpToGender, value); }
        private ICommand _JumpToLocation; public ICommand JumpToLocation { get => _JumpToLocation; set => Set(ref _JumpToLocation, value); }
        private ICommand _JumpToNextField; public ICommand JumpToNextField { get => _JumpToNextField; set => Set(ref _JumpToNextField, value); }
        private ICommand _JumpToOrderNumber; public ICommand JumpToOrderNumber { get => _JumpToOrderNumber; set => Set(ref _JumpToOrderNumber, value); }
        private ICommand _JumpToPatientID; public ICommand JumpToPatientID { get => _JumpToPatientID; set => Set(ref _JumpToPatientID, value); }
        private ICommand _JumpToPatientLetter; public ICommand JumpToPatientLetter { get => _JumpToPatientLetter; set => Set(ref _JumpToPatientLetter, value); }
        private ICommand _JumpToPatientName; public ICommand JumpToPatientName { get => _JumpToPatientName; set => Set(ref _JumpToPatientName, value); }
        private ICommand _JumpToQARatings; public ICommand JumpToQARatings { get => _JumpToQARatings; set => Set(ref _JumpToQARatings, value); }
        private ICommand _JumpToSTTDraft; public ICommand JumpToSTTDraft { get => _JumpToSTTDraft; set => Set(ref _JumpToSTTDraft, value); }
        private ICommand _JumpToSignatures; public ICommand JumpToSignatures { get => _JumpToSignatures; set => Set(ref _JumpToSignatures, value); }
        private ICommand _JumpToUserField1; public ICommand JumpToUserField1 { get => _JumpToUserField1; set => Set(ref _JumpToUserField1, value); }
        private ICommand _JumpToUserField2; public ICommand JumpToUserField2 { get => _JumpToUserField2; set => Set(ref _JumpToUserField2, value); }
        private ICommand _JumpToUserField3; public ICommand JumpToUserField3 { get => _JumpToUserField3; set => Set(ref _JumpToUserField3, value); }
        private ICommand _JumpToUserField4; public ICommand JumpToUserField4 { get => _JumpToUserField4; set => Set(ref _JumpToUserField4, value); }
        private ICommand _JumpToUserField5; public ICommand JumpToUserField5 { get => _JumpToUserField5; set => Set(ref _JumpToUserField5, value); }
        private ICommand _KnowledgeBase; public ICommand KnowledgeBase { get => _KnowledgeBase; set => Set(ref _KnowledgeBase, value); }
        private ICommand _ListDocumentTypesByDescriptionChanged; public ICommand ListDocumentTypesByDescriptionChanged { get => _ListDocumentTypesByDescriptionChanged; set => Set(ref _ListDocumentTypesByDescriptionChanged, value); }
        private ICommand _LoadJobFromDisk; public ICommand LoadJobFromDisk { get => _LoadJobFromDisk; set => Set(ref _LoadJobFromDisk, value); }
        private ICommand _LocationChanged; public ICommand LocationChanged { get => _LocationChanged; set => Set(ref _LocationChanged, value); }
        private ICommand _LockTranscription; public ICommand LockTranscription { get => _LockTranscription; set => Set(ref _LockTranscription, value); }
        private ICommand _MakeAssociatePrimary; public ICommand MakeAssociatePrimary { get => _MakeAssociatePrimary; set => Set(ref _MakeAssociatePrimary, value); }
        private ICommand _MarkDictationIndex; public ICommand MarkDictationIndex { get => _MarkDictationIndex; set => Set(ref _MarkDictationIndex, value); }
        private ICommand _MarkForQA; public ICommand MarkForQA { get => _MarkForQA; set => Set(ref _MarkForQA, value); }
        /// <summary>
        /// MarkForClientReview is a second name for this command; MarkForQA above is separate and
        /// has no alias.
        /// </summary>
        private ICommand _MarkForReview; public ICommand MarkForReview { get => _MarkForReview; set => Set(ref _MarkForReview, value); }
        private ICommand _MaximizeEditor; public ICommand MaximizeEditor { get => _MaximizeEditor; set => Set(ref _MaximizeEditor, value); }
        private ICommand _MoveAuthenticatorDown; public ICommand MoveAuthenticatorDown { get => _MoveAuthenticatorDown; set => Set(ref _MoveAuthenticatorDown, value); }
        private ICommand _MoveAuthenticatorUp; public ICommand MoveAuthenticatorUp { get => _MoveAuthenticatorUp; set => Set(ref _MoveAuthenticatorUp, value); }
        /// <summary>
        /// MoveToEditCursor returns this command; AttachVoiceCursor points at
        /// AttachVoiceCursorToEditCursor instead, so the two cursor aliases stay distinct.
        /// </summary>
        private ICommand _MoveVoiceToEditCursor; public ICommand MoveVoiceToEditCursor { get => _MoveVoiceToEditCursor; set => Set(ref _MoveVoiceToEditCursor, value); }
        private ICommand _NewTranscription; public ICommand NewTranscription { get => _NewTranscription; set => Set(ref _NewTranscription, value); }
        private ICommand _OnFocusAssociates; public ICommand OnFocusAssociates { get => _OnFocusAssociates; set => Set(ref _OnFocusAssociates, value); }
        private ICommand _OnFocusAuthenticators; public ICommand OnFocusAuthenticators { get => _OnFocusAuthenticators; set => Set(ref _OnFocusAuthenticators, value); }
        private ICommand _OnFocusCommentTags; public ICommand OnFocusCommentTags { get => _OnFocusCommentTags; set => Set(ref _OnFocusCommentTags, value); }
        private ICommand _OnFocusComments; public ICommand OnFocusComments { get => _OnFocusComments; set => Set(ref _OnFocusComments, value); }
        private ICommand _OnFocusDiscreteData; public ICommand OnFocusDiscreteData { get => _OnFocusDiscreteData; set => Set(ref _OnFocusDiscreteData, value); }
        private ICommand _OpenBenchMarkKBWebsite; public ICommand OpenBenchMarkKBWebsite { get => _OpenBenchMarkKBWebsite; set => Set(ref _OpenBenchMarkKBWebsite, value); }
        private ICommand _Pause; public ICommand Pause { get => _Pause; set => Set(ref _Pause, value); }
        private ICommand _Play; public ICommand Play { get => _Play; set => Set(ref _Play, value); }
        /// <summary>
        /// PreviewDemographics_ID returns this same command, so both names stay null until this one
        /// is assigned; PreviewTranscription has no alias.
        /// </summary>
        private ICommand _PreviewDemographics; public ICommand PreviewDemographics { get => _PreviewDemographics; set => Set(ref _PreviewDemographics, value); }
        private ICommand _PreviewTranscription; public ICommand PreviewTranscription { get => _PreviewTranscription; set => Set(ref _PreviewTranscription, value); }
        private ICommand _QARatingNotesChanged; public ICommand QARatingNotesChanged { get => _QARatingNotesChanged; set => Set(ref _QARatingNotesChanged, value); }
        private ICommand _RemoveQARating; public ICommand RemoveQARating { get => _RemoveQARating; set => Set(ref _RemoveQARating, value); }
        /// <summary>
        /// Also reached as FindReplace; assigning a command here is the only way to change what
        /// FindReplace returns.
        /// </summary>
        private ICommand _Replace; public ICommand Replace { get => _Replace; set => Set(ref _Replace, value); }
        /// <summary>
        /// Repool reads this on each get, so it follows any command later stored here.
        /// </summary>
        private ICommand _RepoolTranscription; public ICommand RepoolTranscription { get => _RepoolTranscription; set => Set(ref _RepoolTranscription, value); }
        private ICommand _ReprocessInstaNote; public ICommand ReprocessInstaNote { get => _ReprocessInstaNote; set => Set(ref _ReprocessInstaNote, value); }
        private ICommand _ResetPanelSizes; public ICommand ResetPanelSizes { get => _ResetPanelSizes; set => Set(ref _ResetPanelSizes, value); }
        private ICommand _RestartDictation; public ICommand RestartDictation { get => _RestartDictation; set => Set(ref _RestartDictation, value); }
        private ICommand _RestorePersonalFiles; public ICommand RestorePersonalFiles { get => _RestorePersonalFiles; set => Set(ref _RestorePersonalFiles, value); }
        private ICommand _Rewind; public ICommand Rewind { get => _Rewind; set => Set(ref _Rewind, value); }
        private ICommand _Save; public ICommand Save { get => _Save; set => Set(ref _Save, value); }
        /// <summary>
        /// AppointmentAuthorSearch returns this command. Each of the three appointment searches has
        /// its own alias, and no alias crosses from one to another.
        /// </summary>
        private ICommand _SearchAppointmentsByAuthor; public ICommand SearchAppointmentsByAuthor { get => _SearchAppointmentsByAuthor; set => Set(ref _SearchAppointmentsByAuthor, value); }
        /// <summary>
        /// AppointmentsOrderNumberSearch resolves to whatever is stored here at the time it is
        /// read.
        /// </summary>
        private ICommand _SearchAppointmentsByOrderNumber; public ICommand SearchAppointmentsByOrderNumber { get => _SearchAppointmentsByOrderNumber; set => Set(ref _SearchAppointmentsByOrderNumber, value); }
        /// <summary>
        /// AppointmentsPatientSearch resolves here, not to any of the patient searches below.
        /// </summary>
        private ICommand _SearchAppointmentsByPatient; public ICommand SearchAppointmentsByPatient { get => _SearchAppointmentsByPatient; set => Set(ref _SearchAppointmentsByPatient, value); }
        private ICommand _SearchAssociateByFullName; public ICommand SearchAssociateByFullName { get => _SearchAssociateByFullName; set => Set(ref _SearchAssociateByFullName, value); }
        /// <summary>
        /// PatientsFullNameSearch returns this; SearchAssociateByFullName just above has no alias.
        /// </summary>
        private ICommand _SearchPatientsByFullName; public ICommand SearchPatientsByFullName { get => _SearchPatientsByFullName; set => Set(ref _SearchPatientsByFullName, value); }
        /// <summary>
        /// PatientIDSearch returns this command, so it is null until this is set.
        /// </summary>
        private ICommand _SearchPatientsByID; public ICommand SearchPatientsByID { get => _SearchPatientsByID; set => Set(ref _SearchPatientsByID, value); }
        /// <summary>
        /// PatientNameSearch returns this one, which is kept apart from the full-name search.
        /// </summary>
        private ICommand _SearchPatientsByName; public ICommand SearchPatientsByName { get => _SearchPatientsByName; set => Set(ref _SearchPatientsByName, value); }
        /// <summary>
        /// NextTranscription is a second name for this command and follows any replacement made
        /// here.
        /// </summary>
        private ICommand _SelectNextJob; public ICommand SelectNextJob { get => _SelectNextJob; set => Set(ref _SelectNextJob, value); }
        /// <summary>
        /// PreviousTranscription is a second name for this command and follows any replacement made
        /// here.
        /// </summary>
        private ICommand _SelectPreviousJob; public ICommand SelectPreviousJob { get => _SelectPreviousJob; set => Set(ref _SelectPreviousJob, value); }
        private ICommand _SelectQARating; public ICommand SelectQARating { get => _SelectQARating; set => Set(ref _SelectQARating, value); }
        private ICommand _SelectTrainingLessons; public ICommand SelectTrainingLessons { get => _SelectTrainingLessons; set => Set(ref _SelectTrainingLessons, value); }
        private ICommand _SetDefaultZoomLevel; public ICommand SetDefaultZoomLevel { get => _SetDefaultZoomLevel; set => Set(ref _SetDefaultZoomLevel, value); }
        private ICommand _SetEditorZoomLevel; public ICommand SetEditorZoomLevel { get => _SetEditorZoomLevel; set => Set(ref _SetEditorZoomLevel, value); }
        /// <summary>
        /// No alias reads this or SetPlaybackRateToNormal; only the faster and slower commands
        /// below have second names.
        /// </summary>
        private ICommand _SetPlaybackRate; public ICommand SetPlaybackRate { get => _SetPlaybackRate; set => Set(ref _SetPlaybackRate, value); }
        /// <summary>
        /// IncreasePlaybackRate returns this command, so setting it here changes both names.
        /// </summary>
        private ICommand _SetPlaybackRateFaster; public ICommand SetPlaybackRateFaster { get => _SetPlaybackRateFaster; set => Set(ref _SetPlaybackRateFaster, value); }
        /// <summary>
        /// DecreasePlaybackRate returns this command, so setting it here changes both names.
        /// </summary>
        private ICommand _SetPlaybackRateSlower; public ICommand SetPlaybackRateSlower { get => _SetPlaybackRateSlower; set => Set(ref _SetPlaybackRateSlower, value); }
        private ICommand _SetPlaybackRateToNormal; public ICommand SetPlaybackRateToNormal { get => _SetPlaybackRateToNormal; set => Set(ref _SetPlaybackRateToNormal, value); }
        /// <summary>
        /// Only SetVolumeLouder and SetVolumeSofter below have aliases; this one is reached by its
        /// own name only.
        /// </summary>
        private ICommand _SetVolume; public ICommand SetVolume { get => _SetVolume; set => Set(ref _SetVolume, value); }
        /// <summary>
        /// IncreaseVolume returns this command and has no setter of its own.
        /// </summary>
        private ICommand _SetVolumeLouder; public ICommand SetVolumeLouder { get => _SetVolumeLouder; set => Set(ref _SetVolumeLouder, value); }
        /// <summary>
        /// DecreaseVolume returns this command and has no setter of its own.
        /// </summary>
        private ICommand _SetVolumeSofter; public ICommand SetVolumeSofter { get => _SetVolumeSofter; set => Set(ref _SetVolumeSofter, value); }
        private ICommand _ShowAutoText; public ICommand ShowAutoText { get => _ShowAutoText; set => Set(ref _ShowAutoText, value); }
        private ICommand _ShowCharacterMap; public ICommand ShowCharacterMap { get => _ShowCharacterMap; set => Set(ref _ShowCharacterMap, value); }
        private ICommand _ShowComments; public ICommand ShowComments { get => _ShowComments; set => Set(ref _ShowComments, value); }
        private ICommand _ShowDictationDetails; public ICommand ShowDictationDetails { get => _ShowDictationDetails; set => Set(ref _ShowDictationDetails, value); }
        private ICommand _ShowDiscreteData; public ICommand ShowDiscreteData { get => _ShowDiscreteData; set => Set(ref _ShowDiscreteData, value); }
        private ICommand _ShowMTNotes; public ICommand ShowMTNotes { get => _ShowMTNotes; set => Set(ref _ShowMTNotes, value); }
        private ICommand _ShowOptions; public ICommand ShowOptions { get => _ShowOptions; set => Set(ref _ShowOptions, value); }
        private ICommand _ShowPool; public ICommand ShowPool { get => _ShowPool; set => Set(ref _ShowPool, value); }
        private ICommand _ShowShortcutKeyList; public ICommand ShowShortcutKeyList { get => _ShowShortcutKeyList; set => Set(ref _ShowShortcutKeyList, value); }
        private ICommand _ShowTranscriptionLog; public ICommand ShowTranscriptionLog { get => _ShowTranscriptionLog; set => Set(ref _ShowTranscriptionLog, value); }
        private ICommand _SpellCheck; public ICommand SpellCheck { get => _SpellCheck; set => Set(ref _SpellCheck, value); }
        private ICommand _SplitTranscription; public ICommand SplitTranscription { get => _SplitTranscription; set => Set(ref _SplitTranscription, value); }
        private ICommand _Stop; public ICommand Stop { get => _Stop; set => Set(ref _Stop, value); }
        private ICommand _StopDownloads; public ICommand StopDownloads { get => _StopDownloads; set => Set(ref _StopDownloads, value); }
        private ICommand _Support; public ICommand Support { get => _Support; set => Set(ref _Support, value); }
        private ICommand _ToggleCorrectionPlayback; public ICommand ToggleCorrectionPlayback { get => _ToggleCorrectionPlayback; set => Set(ref _ToggleCorrectionPlayback, value); }
        private ICommand _ToggleSkipSilences; public ICommand ToggleSkipSilences { get => _ToggleSkipSilences; set => Set(ref _ToggleSkipSilences, value); }
        private ICommand _UploadJobs; public ICommand UploadJobs { get => _UploadJobs; set => Set(ref _UploadJobs, value); }
        private ICommand _ViewFeedback; public ICommand ViewFeedback { get => _ViewFeedback; set => Set(ref _ViewFeedback, value); }
        /// <summary>
        /// The last entry in the list; every alias that follows returns one of the properties
        /// declared above.
        /// </summary>
        private ICommand _ViewPriorTranscriptions; public ICommand ViewPriorTranscriptions { get => _ViewPriorTranscriptions; set => Set(ref _ViewPriorTranscriptions, value); }

        // Several commands are registered with ActionSubsystem under their action id rather than
        // under the property's own name; these names give each such id the same command.
        public ICommand IncreasePlaybackRate => SetPlaybackRateFaster;
        /// <summary>
        /// Computed on each read from SetPlaybackRateSlower, so it keeps no value of its own and
        /// can never disagree with that property.
        /// </summary>
        public ICommand DecreasePlaybackRate => SetPlaybackRateSlower;
        /// <summary>
        /// Returns SetVolumeLouder's current command, and null until that property is assigned.
        /// </summary>
        public ICommand IncreaseVolume => SetVolumeLouder;
        /// <summary>
        /// Follows SetVolumeSofter; assigning that property is the only way to change what this
        /// returns.
        /// </summary>
        public ICommand DecreaseVolume => SetVolumeSofter;
        /// <summary>
        /// Goes to MoveVoiceToEditCursor, not to AttachVoiceCursorToEditCursor, which has its own
        /// alias next.
        /// </summary>
        public ICommand MoveToEditCursor => MoveVoiceToEditCursor;
        /// <summary>
        /// The two cursor names share a command only if both targets are given the same one.
        /// </summary>
        public ICommand AttachVoiceCursor => AttachVoiceCursorToEditCursor;
        /// <summary>
        /// Returns Replace rather than Find, so this name and Replace always yield the same
        /// command.
        /// </summary>
        public ICommand FindReplace => Replace;
        /// <summary>
        /// MarkForQA is not reached through this name; only MarkForReview is.
        /// </summary>
        public ICommand MarkForClientReview => MarkForReview;
        /// <summary>
        /// Read at call time, so it is null if RepoolTranscription has not been assigned yet.
        /// </summary>
        public ICommand Repool => RepoolTranscription;
        /// <summary>
        /// The next-transcription name and the next-job name therefore act alike.
        /// </summary>
        public ICommand NextTranscription => SelectNextJob;
        /// <summary>
        /// The previous-transcription name follows SelectPreviousJob in the same way.
        /// </summary>
        public ICommand PreviousTranscription => SelectPreviousJob;
        /// <summary>
        /// Goes to the search by name, not to SearchPatientsByFullName, which has its own alias
        /// next.
        /// </summary>
        public ICommand PatientNameSearch => SearchPatientsByName;
        /// <summary>
        /// Kept apart from PatientNameSearch above; the two names reach two different commands.
        /// </summary>
        public ICommand PatientsFullNameSearch => SearchPatientsByFullName;
        /// <summary>
        /// Like every alias here, it is read at call time, so it is null until SearchPatientsByID
        /// is assigned.
        /// </summary>
        public ICommand PatientIDSearch => SearchPatientsByID;
        /// <summary>
        /// The author search here is an appointment search; no patient search is reached through
        /// it.
        /// </summary>
        public ICommand AppointmentAuthorSearch => SearchAppointmentsByAuthor;
        /// <summary>
        /// An appointment search, not one of the patient searches above.
        /// </summary>
        public ICommand AppointmentsPatientSearch => SearchAppointmentsByPatient;
        /// <summary>
        /// Follows any command later stored in SearchAppointmentsByOrderNumber.
        /// </summary>
        public ICommand AppointmentsOrderNumberSearch => SearchAppointmentsByOrderNumber;
        /// <summary>
        /// Null until DecreaseEditorZoomLevel is set; it follows that property after that.
        /// </summary>
        public ICommand DecreaseZoomLevel => DecreaseEditorZoomLevel;
        /// <summary>
        /// Neither zoom alias reaches SetEditorZoomLevel or SetDefaultZoomLevel.
        /// </summary>
        public ICommand IncreaseZoomLevel => IncreaseEditorZoomLevel;
        /// <summary>
        /// There is no separate command for this name; it gives the same command as
        /// PreviewDemographics.
        /// </summary>
        public ICommand PreviewDemographics_ID => PreviewDemographics;
        /// <summary>
        /// The associate names map to the CC properties, so assigning AddCC sets both AddCC and
        /// this name.
        /// </summary>
        public ICommand AddAssociate => AddCC;
        /// <summary>
        /// Changing what this returns means assigning DeleteCC.
        /// </summary>
        public ICommand DeleteAssociate => DeleteCC;
        /// <summary>
        /// None of the three associate aliases can be assigned directly; each changes only through
        /// its CC property.
        /// </summary>
        public ICommand EditAssociate => EditCC;
    }
}
