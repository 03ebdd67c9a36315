namespace Solridex.InScribe.Subsystems.Localization.Entities
{
	/// <summary>
	/// MainWindowCommandBindings resource
	/// </summary>
	public class MainWindowCommandBindings
	{
		//	preview status
		/// <summary>
		/// PreviewTranscriptionStatus
		/// </summary>
		public string PreviewTranscriptionStatus { get; set; }

		/// <summary>
		/// PreviewTranscriptionComplete
		/// </summary>
		public string PreviewTranscriptionComplete { get; set; }

		/// <summary>
		/// PreviewTranscriptionFailed
		/// </summary>
		public string PreviewTranscriptionFailed { get; set; }

		//	complete job status
		/// <summary>
		/// CompleteJobStatus
		/// </summary>
		public string CompleteJobStatus { get; set; }

		/// <summary>
		/// CompleteJobSuccess
		/// </summary>
		public string CompleteJobSuccess { get; set; }

		/// <summary>
		/// CompleteJobFailed
		/// </summary>
		public string CompleteJobFailed { get; set; }

		/// <summary>
		/// CompleteJobUndoSuccess
		/// </summary>
		public string CompleteJobUndoSuccess { get; set; }

		/// <summary>
		/// CompleteJobUndoFailed
		/// </summary>
		public string CompleteJobUndoFailed { get; set; }

		//	char count status
		/// <summary>
		/// CharacterCountStatus
		/// </summary>
		public string CharacterCountStatus { get; set; }

		/// <summary>
		/// CharacterCountSuccess
		/// </summary>
		public string CharacterCountSuccess { get; set; }

		/// <summary>
		/// CharacterCountFailed
		/// </summary>
		public string CharacterCountFailed { get; set; }

		/// <summary>
		/// CharacterMapFailedMessage
		/// </summary>
		public string CharacterMapFailedMessage { get; set; }

		/// <summary>
		/// CharacterMapFailedCaption
		/// </summary>
		public string CharacterMapFailedCaption { get; set; }

		//	search appointments status
		/// <summary>
		/// SearchAppointmentsStatus
		/// </summary>
		public string SearchAppointmentsStatus { get; set; }

		/// <summary>
		/// SearchAppointmentsNotFound
		/// </summary>
		public string SearchAppointmentsNotFound { get; set; }

		/// <summary>
		/// SearchAppointmentsFailed
		/// </summary>
		public string SearchAppointmentsFailed { get; set; }

		/// <summary>
		/// SearchAppointmentsCancelled
		/// </summary>
		public string SearchAppointmentsCancelled { get; set; }

		/// <summary>
		/// NoAuthorAppointmentsCaption
		/// </summary>
		public string NoAuthorAppointmentsCaption { get; set; }

		/// <summary>
		/// NoAuthorAppointmentsMessage
		/// </summary>
		public string NoAuthorAppointmentsMessage { get; set; }

		//	dictation template status
		/// <summary>
		/// GetDictationTemplatesStatus
		/// </summary>
		public string GetDictationTemplatesStatus { get; set; }

		/// <summary>
		/// GetDictationTemplatesNoneAvailableCaption
		/// </summary>
		public string GetDictationTemplatesNoneAvailableCaption { get; set; }

		/// <summary>
		/// GetDictationTemplatesNoneAvailableMessage
		/// </summary>
		public string GetDictationTemplatesNoneAvailableMessage { get; set; }

		/// <summary>
		/// GetDictationTemplatesNoneStatus
		/// </summary>
		public string GetDictationTemplatesNoneStatus { get; set; }

		/// <summary>
		/// GetDictationTemplatesCancelled
		/// </summary>
		public string GetDictationTemplatesCancelled { get; set; }

		/// <summary>
		/// GetDictationTemplatesError
		/// </summary>
		public string GetDictationTemplatesError { get; set; }

		/// <summary>
		/// GetDictationTemplatesInserted
		/// </summary>
		public string GetDictationTemplatesInserted { get; set; }

		/// <summary>
		/// LoadDictationTemplateError
		/// </summary>
		public string LoadDictationTemplateError { get; set; }

		/// <summary>
		/// LoadDictationTemplateCompleted
		/// </summary>
		public string LoadDictationTemplateCompleted { get; set; }

		//	split transcription status
		/// <summary>
		/// SplitTranscriptionStatus
		/// </summary>
		public string SplitTranscriptionStatus { get; set; }

		/// <summary>
		/// SplitTranscriptionSuccess
		/// </summary>
		public string SplitTranscriptionSuccess { get; set; }

		/// <summary>
		/// SplitTranscriptionFailed
		/// </summary>
		public string SplitTranscriptionFailed { get; set; }

		/// <summary>
		/// SplitTranscriptionCancelled
		/// </summary>
		public string SplitTranscriptionCancelled { get; set; }

		/// <summary>
		/// SplitTranscriptionSourceComment
		/// </summary>
		public string SplitTranscriptionSourceComment { get; set; }

		/// <summary>
		/// SplitTranscriptionTargetComment
		/// </summary>
		public string SplitTranscriptionTargetComment { get; set; }

		//	personal files backup status
		/// <summary>
		/// PersonalFilesBackupOperation
		/// </summary>
		public string PersonalFilesBackupOperation { get; set; }

		/// <summary>
		/// PersonalFilesOverwrite
		/// </summary>
		public string PersonalFilesOverwrite { get; set; }

		/// <summary>
		/// PersonalFilesOverwriteCaption
		/// </summary>
		public string PersonalFilesOverwriteCaption { get; set; }

		/// <summary>
		/// PersonalFilesBackupComplete
		/// </summary>
		public string PersonalFilesBackupComplete { get; set; }

		/// <summary>
		/// PersonalFilesBackupCancelled
		/// </summary>
		public string PersonalFilesBackupCancelled { get; set; }

		/// <summary>
		/// PersonalFilesBackupFailed
		/// </summary>
		public string PersonalFilesBackupFailed { get; set; }

		/// <summary>
		/// PersonalFilesRestore
		/// </summary>
		public string PersonalFilesRestore { get; set; }

		/// <summary>
		/// PersonalFilesRestoreOperation
		/// </summary>
		public string PersonalFilesRestoreOperation { get; set; }

		/// <summary>
		/// PersonalFilesRestoreCaption
		/// </summary>
		public string PersonalFilesRestoreCaption { get; set; }

		/// <summary>
		/// PersonalFilesRestoreComplete
		/// </summary>
		public string PersonalFilesRestoreComplete { get; set; }
		/// <summary>
		/// PersonalFilesRestoreFailed
		/// </summary>
		public string PersonalFilesRestoreFailed { get; set; }
		/// <summary>
		/// PersonalFilesRestoreCancelled
		/// </summary>
		public string PersonalFilesRestoreCancelled { get; set; }

		//	canned comment status
		/// <summary>
		/// InsertCannedCommentOperation
		/// </summary>
		public string InsertCannedCommentOperation { get; set; }
		/// <summary>
		/// InsertCannedCommentComplete
		/// </summary>
		public string InsertCannedCommentComplete { get; set; }
		/// <summary>
		/// InsertCannedCommentFailed
		/// </summary>
		public string InsertCannedCommentFailed { get; set; }

		//	auto text status
		/// <summary>
		/// InsertAutoTextOperation
		/// </summary>
		public string InsertAutoTextOperation { get; set; }

		/// <summary>
		/// InsertAutoTextComplete
		/// </summary>
		public string InsertAutoTextComplete { get; set; }

		/// <summary>
		/// InsertAutoTextFailed
		/// </summary>
		public string InsertAutoTextFailed { get; set; }


		//	profile status
		/// <summary>
		/// PasswordChangedCaption
		/// </summary>
		public string PasswordChangedCaption { get; set; }

		/// <summary>
		/// PasswordChangedMessage
		/// </summary>
		public string PasswordChangedMessage { get; set; }

		/// <summary>
		/// ModifyAccountCaption
		/// </summary>
		public string ModifyAccountCaption { get; set; }

		/// <summary>
		/// ModifyAccountMessage
		/// </summary>
		public string ModifyAccountMessage { get; set; }
		//	job status
		/// <summary>
		/// WorkflowOverrideOperation
		/// </summary>
		public string WorkflowOverrideOperation { get; set; }

		/// <summary>
		/// WorkflowOverrideSucceeded
		/// </summary>
		public string WorkflowOverrideSucceeded { get; set; }

		/// <summary>
		/// WorkflowOverrideFailed
		/// </summary>
		public string WorkflowOverrideFailed { get; set; }

		/// <summary>
		/// GetNext
		/// </summary>
		public string GetNext { get; set; }

		/// <summary>
		/// GetNextTooMany
		/// </summary>
		public string GetNextTooMany { get; set; }

		/// <summary>
		/// GetNextNoJobs
		/// </summary>
		public string GetNextNoJobs { get; set; }

		/// <summary>
		/// GetNextDownloadsStopped
		/// </summary>
		public string GetNextDownloadsStopped { get; set; }

		/// <summary>
		/// GetNextGotOne
		/// </summary>
		public string GetNextGotOne { get; set; }

		/// <summary>
		/// GetNextGotSome
		/// </summary>
		public string GetNextGotSome { get; set; }

		/// <summary>
		/// GetNextHighPriority
		/// </summary>
		public string GetNextHighPriority { get; set; }

		/// <summary>
		/// GetNextHighPriorityCaption
		/// </summary>
		public string GetNextHighPriorityCaption { get; set; }

		/// <summary>
		/// GetNextFailed
		/// </summary>
		public string GetNextFailed { get; set; }

		//	search patients
		/// <summary>
		/// SearchPatients
		/// </summary>
		public string SearchPatients { get; set; }

		/// <summary>
		/// SearchAppointmentsAppointmentLoaded
		/// </summary>
		public string SearchAppointmentsAppointmentLoaded { get; set; }

		/// <summary>
		/// SearchPatientsPatientLoaded
		/// </summary>
		public string SearchPatientsPatientLoaded { get; set; }

		/// <summary>
		/// SearchPatientsPatientNotFound
		/// </summary>
		public string SearchPatientsPatientNotFound { get; set; }

		/// <summary>
		/// SearchPatientsUnableToSearch
		/// </summary>
		public string SearchPatientsUnableToSearch { get; set; }

		/// <summary>
		/// SearchPatientsSearchMessage
		/// </summary>
		public string SearchPatientsSearchMessage { get; set; }

		/// <summary>
		/// SearchPatientsSearchCaption
		/// </summary>
		public string SearchPatientsSearchCaption { get; set; }
		//	add associate
		/// <summary>
		/// AddAssociate
		/// </summary>
		public string AddAssociate { get; set; }

		/// <summary>
		/// AddAssociateCancelled
		/// </summary>
		public string AddAssociateCancelled { get; set; }

		/// <summary>
		/// AddAssociateAdded
		/// </summary>
		public string AddAssociateAdded { get; set; }

		/// <summary>
		/// AddAssociateUnableToAdd
		/// </summary>
		public string AddAssociateUnableToAdd { get; set; }

		/// <summary>
		/// SearchAssociate
		/// </summary>
		public string SearchAssociate { get; set; }

		/// <summary>
		/// SearchAssociateNotFound
		/// </summary>
		public string SearchAssociateNotFound { get; set; }

		/// <summary>
		/// SearchAssociateFound
		/// </summary>
		public string SearchAssociateFound { get; set; }

		/// <summary>
		/// SearchAssociateUnableToSearch
		/// </summary>
		public string SearchAssociateUnableToSearch { get; set; }

		//	clinical context
		/// <summary>
		/// CCDeleteMessage
		/// </summary>
		public string CCDeleteMessage { get; set; }

		/// <summary>
		/// CCDeleteMessageCaption
		/// </summary>
		public string CCDeleteMessageCaption { get; set; }

		/// <summary>
		/// CCPrimaryMessage
		/// </summary>
		public string CCPrimaryMessage { get; set; }

		/// <summary>
		/// CCPrimaryMessageCaption
		/// </summary>
		public string CCPrimaryMessageCaption { get; set; }
		/// <summary>
		/// CCEdit
		/// </summary>
		public string CCEdit { get; set; }

		/// <summary>
		/// CCEditCancelled
		/// </summary>
		public string CCEditCancelled { get; set; }

		/// <summary>
		/// CCEditUpdated
		/// </summary>
		public string CCEditUpdated { get; set; }

		/// <summary>
		/// CCEditFailed
		/// </summary>
		public string CCEditFailed { get; set; }

		/// <summary>
		/// CCAddPatientMessage
		/// </summary>
		public string CCAddPatientMessage { get; set; }

		/// <summary>
		/// CCAddPatientMessageCaption
		/// </summary>
		public string CCAddPatientMessageCaption { get; set; }

		//	discrete data
		/// <summary>
		/// DiscreteDataEditing
		/// </summary>
		public string DiscreteDataEditing { get; set; }

		/// <summary>
		/// DiscreteDataUpdated
		/// </summary>
		public string DiscreteDataUpdated { get; set; }

		/// <summary>
		/// DiscreteDataCancelled
		/// </summary>
		public string DiscreteDataCancelled { get; set; }

		/// <summary>
		/// DiscreteDataUnable
		/// </summary>
		public string DiscreteDataUnable { get; set; }

		/// <summary>
		/// DiscreteDataDeleteMessage
		/// </summary>
		public string DiscreteDataDeleteMessage { get; set; }

		/// <summary>
		/// DiscreteDataDeleteCaption
		/// </summary>
		public string DiscreteDataDeleteCaption { get; set; }

		//	invalidate
		/// <summary>
		/// InvalidateMessage
		/// </summary>
		public string InvalidateMessage { get; set; }

		/// <summary>
		/// InvalidateCaption
		/// </summary>
		public string InvalidateCaption { get; set; }

		/// <summary>
		/// InvalidateOperation
		/// </summary>
		public string InvalidateOperation { get; set; }

		/// <summary>
		/// InvalidateUnable
		/// </summary>
		public string InvalidateUnable { get; set; }

		/// <summary>
		/// InvalidateCompleted
		/// </summary>
		public string InvalidateCompleted { get; set; }

		//	repool
		/// <summary>
		/// RepoolMessage
		/// </summary>
		public string RepoolMessage { get; set; }

		/// <summary>
		/// RepoolCaption
		/// </summary>
		public string RepoolCaption { get; set; }

		/// <summary>
		/// RepoolOperation
		/// </summary>
		public string RepoolOperation { get; set; }

		/// <summary>
		/// RepoolFailed
		/// </summary>
		public string RepoolFailed { get; set; }

		/// <summary>
		/// RepoolCompleted
		/// </summary>
		public string RepoolCompleted { get; set; }

		//	revert
		/// <summary>
		/// RevertMessage
		/// </summary>
		public string RevertMessage { get; set; }

		/// <summary>
		/// RevertCaption
		/// </summary>
		public string RevertCaption { get; set; }

		//	edit patient
		/// <summary>
		/// EditPatientOperation
		/// </summary>
		public string EditPatientOperation { get; set; }

		/// <summary>
		/// EditPatientCancelled
		/// </summary>
		public string EditPatientCancelled { get; set; }

		/// <summary>
		/// EditPatientUpdated
		/// </summary>
		public string EditPatientUpdated { get; set; }

		/// <summary>
		/// EditPatientUnable
		/// </summary>
		public string EditPatientUnable { get; set; }

		//	insert author
		/// <summary>
		/// InsertAuthorOperation
		/// </summary>
		public string InsertAuthorOperation { get; set; }

		/// <summary>
		/// InsertAuthorCancelled
		/// </summary>
		public string InsertAuthorCancelled { get; set; }

		/// <summary>
		/// InsertAuthorCompleted
		/// </summary>
		public string InsertAuthorCompleted { get; set; }

		/// <summary>
		/// InsertAuthorUnable
		/// </summary>
		public string InsertAuthorUnable { get; set; }

		//	insert associate
		/// <summary>
		/// InsertAssociateOperation
		/// </summary>
		public string InsertAssociateOperation { get; set; }

		/// <summary>
		/// InsertAssociateCancelled
		/// </summary>
		public string InsertAssociateCancelled { get; set; }

		/// <summary>
		/// InsertAssociateCompleted
		/// </summary>
		public string InsertAssociateCompleted { get; set; }

		/// <summary>
		/// InsertAssociateUnable
		/// </summary>
		public string InsertAssociateUnable { get; set; }

		//	change author
		/// <summary>
		/// ChangeAuthorOperation
		/// </summary>
		public string ChangeAuthorOperation { get; set; }

		/// <summary>
		/// ChangeAuthorFieldChangeMessage
		/// </summary>
		public string ChangeAuthorFieldChangeMessage { get; set; }

		/// <summary>
		/// ChangeAuthorFieldChangeCaption
		/// </summary>
		public string ChangeAuthorFieldChangeCaption { get; set; }

		/// <summary>
		/// ChangeAuthorRemoveAuthorizerMessage
		/// </summary>
		public string ChangeAuthorRemoveAuthorizerMessage { get; set; }

		/// <summary>
		/// ChangeAuthorRemoveAuthorizerCaption
		/// </summary>
		public string ChangeAuthorRemoveAuthorizerCaption { get; set; }

		/// <summary>
		/// ChangeAuthorNoSecGroupMessage
		/// </summary>
		public string ChangeAuthorNoSecGroupMessage { get; set; }

		/// <summary>
		/// ChangeAuthorNoSecGroupCaption
		/// </summary>
		public string ChangeAuthorNoSecGroupCaption { get; set; }

		/// <summary>
		/// ChangeAuthorNoDocAccessMessage
		/// </summary>
		public string ChangeAuthorNoDocAccessMessage { get; set; }

		/// <summary>
		/// ChangeAuthorNoDocAccessCaption
		/// </summary>
		public string ChangeAuthorNoDocAccessCaption { get; set; }

		/// <summary>
		/// ChangeAuthorUpdated
		/// </summary>
		public string ChangeAuthorUpdated { get; set; }

		/// <summary>
		/// ChangeAuthorCancelled
		/// </summary>
		public string ChangeAuthorCancelled { get; set; }

		/// <summary>
		/// ChangeAuthorUnable
		/// </summary>
		public string ChangeAuthorUnable { get; set; }

		//	change location
		/// <summary>
		/// ChangeLocationOperation
		/// </summary>
		public string ChangeLocationOperation { get; set; }

		/// <summary>
		/// ChangeLocationUpdated
		/// </summary>
		public string ChangeLocationUpdated { get; set; }

		/// <summary>
		/// ChangeLocationUnable
		/// </summary>
		public string ChangeLocationUnable { get; set; }

		/// <summary>
		/// ChangeLocationCancelled
		/// </summary>
		public string ChangeLocationCancelled { get; set; }

		//	change type
		/// <summary>
		/// ChangeDocTypeOperation
		/// </summary>
		public string ChangeDocTypeOperation { get; set; }

		/// <summary>
		/// ChangeDocTypeChangeFeedbackMessage
		/// </summary>
		public string ChangeDocTypeChangeFeedbackMessage { get; set; }

		/// <summary>
		/// ChangeDocTypeChangeFeedbackCaption
		/// </summary>
		public string ChangeDocTypeChangeFeedbackCaption { get; set; }

		/// <summary>
		/// ChangeDocTypeUpdated
		/// </summary>
		public string ChangeDocTypeUpdated { get; set; }

		/// <summary>
		/// ChangeDocTypeCancelled
		/// </summary>
		public string ChangeDocTypeCancelled { get; set; }

		/// <summary>
		/// ChangeDocTypeError
		/// </summary>
		public string ChangeDocTypeError { get; set; }

		//	get doc template
		/// <summary>
		/// GetDocTemplateOperation
		/// </summary>
		public string GetDocTemplateOperation { get; set; }

		/// <summary>
		/// GetDocTemplateUpdated
		/// </summary>
		public string GetDocTemplateUpdated { get; set; }

		/// <summary>
		/// GetDocTemplateError
		/// </summary>
		public string GetDocTemplateError { get; set; }

		//	view prior
		/// <summary>
		/// ViewPriorOperation
		/// </summary>
		public string ViewPriorOperation { get; set; }

		/// <summary>
		/// ViewPriorCompleted
		/// </summary>
		public string ViewPriorCompleted { get; set; }

		/// <summary>
		/// ViewPriorError
		/// </summary>
		public string ViewPriorError { get; set; }
		//	load prior dictation
		/// <summary>
		/// LoadPriorDictationOperation
		/// </summary>
		public string LoadPriorDictationOperation { get; set; }

		//	jump
		/// <summary>
		/// JumpOperation
		/// </summary>
		public string JumpOperation { get; set; }

		/// <summary>
		/// JumpCompleted
		/// </summary>
		public string JumpCompleted { get; set; }

		/// <summary>
		/// JumpTimeOut
		/// </summary>
		public string JumpTimeOut { get; set; }

		/// <summary>
		/// JumpError
		/// </summary>
		public string JumpError { get; set; }

		//	auto text
		/// <summary>
		/// AutoTextRetrieving
		/// </summary>
		public string AutoTextRetrieving { get; set; }

		/// <summary>
		/// AutoTextCancelled
		/// </summary>
		public string AutoTextCancelled { get; set; }

		/// <summary>
		/// AutoTextJobIsDone
		/// </summary>
		public string AutoTextJobIsDone { get; set; }

		/// <summary>
		/// AutoTextInserted
		/// </summary>
		public string AutoTextInserted { get; set; }

		/// <summary>
		/// AutoTextError
		/// </summary>
		public string AutoTextError { get; set; }

		//	problem list
		/// <summary>
		/// ProbListEditing
		/// </summary>
		public string ProbListEditing { get; set; }

		/// <summary>
		/// ProbListInvalidateMessage
		/// </summary>
		public string ProbListInvalidateMessage { get; set; }

		/// <summary>
		/// ProbListInvalidateCaption
		/// </summary>
		public string ProbListInvalidateCaption { get; set; }

		/// <summary>
		/// ProbListInvalidated
		/// </summary>
		public string ProbListInvalidated { get; set; }

		/// <summary>
		/// ProbListInvalidateCancelled
		/// </summary>
		public string ProbListInvalidateCancelled { get; set; }

		/// <summary>
		/// ProbListUpdated
		/// </summary>
		public string ProbListUpdated { get; set; }

		/// <summary>
		/// ProbListCancelled
		/// </summary>
		public string ProbListCancelled { get; set; }

		/// <summary>
		/// ProbListError
		/// </summary>
		public string ProbListError { get; set; }

		/// <summary>
		/// ProbListInserting
		/// </summary>
		public string ProbListInserting { get; set; }

		/// <summary>
		/// ProbListInserted
		/// </summary>
		public string ProbListInserted { get; set; }

		/// <summary>
		/// ProbListInsertError
		/// </summary>
		public string ProbListInsertError { get; set; }

		//	view log
		/// <summary>
		/// ViewLogOperation
		/// </summary>
		public string ViewLogOperation { get; set; }

		/// <summary>
		/// ViewLogDateDelivered
		/// </summary>
		public string ViewLogDateDelivered { get; set; }

		/// <summary>
		/// ViewLogDateTranscribed
		/// </summary>
		public string ViewLogDateTranscribed { get; set; }

		/// <summary>
		/// ViewLogUpdated
		/// </summary>
		public string ViewLogUpdated { get; set; }

		/// <summary>
		/// ViewLogError
		/// </summary>
		public string ViewLogError { get; set; }

		//	log operations
		/// <summary>
		/// NotesOperation
		/// </summary>
		public string NotesOperation { get; set; }

		/// <summary>
		/// NotesUpdated
		/// </summary>
		public string NotesUpdated { get; set; }

		/// <summary>
		/// NotesNone
		/// </summary>
		public string NotesNone { get; set; }

		/// <summary>
		/// NotesError
		/// </summary>
		public string NotesError { get; set; }

		//	copy transcription
		/// <summary>
		/// CopyTranscriptionOperation
		/// </summary>
		public string CopyTranscriptionOperation { get; set; }

		/// <summary>
		/// CopyTranscriptionCompleted
		/// </summary>
		public string CopyTranscriptionCompleted { get; set; }

		/// <summary>
		/// CopyTranscriptionCancelled
		/// </summary>
		public string CopyTranscriptionCancelled { get; set; }

		/// <summary>
		/// CopyTranscriptionError
		/// </summary>
		public string CopyTranscriptionError { get; set; }

		//	copy dictation
		/// <summary>
		/// CopyDictationOperation
		/// </summary>
		public string CopyDictationOperation { get; set; }

		/// <summary>
		/// CopyDictationCompleted
		/// </summary>
		public string CopyDictationCompleted { get; set; }

		/// <summary>
		/// CopyDictationCancelled
		/// </summary>
		public string CopyDictationCancelled { get; set; }

		/// <summary>
		/// CopyDictationError
		/// </summary>
		public string CopyDictationError { get; set; }

		//copy dictation w header
		/// <summary>
		/// CopyDictationAndHeaderOperation
		/// </summary>
		public string CopyDictationAndHeaderOperation { get; set; }

		/// <summary>
		/// CopyDictationAndHeaderCompleted
		/// </summary>
		public string CopyDictationAndHeaderCompleted { get; set; }

		/// <summary>
		/// CopyDictationAndHeaderCancelled
		/// </summary>
		public string CopyDictationAndHeaderCancelled { get; set; }

		/// <summary>
		/// CopyDictationAndHeaderError
		/// </summary>
		public string CopyDictationAndHeaderError { get; set; }

		/// <summary>
		/// CopySourceComment
		/// </summary>
		public string CopySourceComment { get; set; }

		/// <summary>
		/// CopyTargetComment
		/// </summary>
		public string CopyTargetComment { get; set; }

		//	feedback
		/// <summary>
		/// FeedbackError
		/// </summary>
		public string FeedbackError { get; set; }

		/// <summary>
		/// FeedbackDeleteMessage
		/// </summary>
		public string FeedbackDeleteMessage { get; set; }

		/// <summary>
		/// FeedbackDeleteCaption
		/// </summary>
		public string FeedbackDeleteCaption { get; set; }

		//	no job
		/// <summary>
		/// NoActiveJob
		/// </summary>
		public string NoActiveJob { get; set; }

		//	user
		/// <summary>
		/// UpdateOptionsOperation
		/// </summary>
		public string UpdateOptionsOperation { get; set; }

		/// <summary>
		/// UpdateOptionsCancelled
		/// </summary>
		public string UpdateOptionsCancelled { get; set; }

		/// <summary>
		/// UpdateOptionsCompleted
		/// </summary>
		public string UpdateOptionsCompleted { get; set; }

		/// <summary>
		/// UpdateOptionsFailed
		/// </summary>
		public string UpdateOptionsFailed { get; set; }

		//	profile
		/// <summary>
		/// ChangePasswordCompleted
		/// </summary>
		public string ChangePasswordCompleted { get; set; }

		/// <summary>
		/// ChangePasswordCancelled
		/// </summary>
		public string ChangePasswordCancelled { get; set; }

		/// <summary>
		/// ChangePasswordFailed
		/// </summary>
		public string ChangePasswordFailed { get; set; }

		/// <summary>
		/// ModifyAccountCompleted
		/// </summary>
		public string ModifyAccountCompleted { get; set; }

		/// <summary>
		/// ModifyAccountCancelled
		/// </summary>
		public string ModifyAccountCancelled { get; set; }

		/// <summary>
		/// ModifyAccountFailed
		/// </summary>
		public string ModifyAccountFailed { get; set; }

		//	dictionary
		/// <summary>
		/// DictionariesOperation
		/// </summary>
		public string DictionariesOperation { get; set; }

		/// <summary>
		/// DictionariesCompleted
		/// </summary>
		public string DictionariesCompleted { get; set; }

		/// <summary>
		/// DictionariesFailed
		/// </summary>
		public string DictionariesFailed { get; set; }
		//	dictionary words
		/// <summary>
		/// DictionaryWordsOperation
		/// </summary>
		public string DictionaryWordsOperation { get; set; }

		/// <summary>
		/// DictionaryWordsComplete
		/// </summary>
		public string DictionaryWordsComplete { get; set; }

		/// <summary>
		/// DictionaryWordsFailed
		/// </summary>
		public string DictionaryWordsFailed { get; set; }
		//	personal files
		/// <summary>
		/// PersonalFilesOperation
		/// </summary>
		public string PersonalFilesOperation { get; set; }

		/// <summary>
		/// PersonalFilesCompleted
		/// </summary>
		public string PersonalFilesCompleted { get; set; }

		/// <summary>
		/// PersonalFilesFailed
		/// </summary>
		public string PersonalFilesFailed { get; set; }

		//	append

		/// <summary>
		/// AppendTranscriptionOperation
		/// </summary>
		public string AppendTranscriptionOperation { get; set; }

		/// <summary>
		/// AppendTranscriptionFailed
		/// </summary>
		public string AppendTranscriptionFailed { get; set; }

		/// <summary>
		/// AppendTranscriptionCancelled
		/// </summary>
		public string AppendTranscriptionCancelled { get; set; }

		/// <summary>
		/// AppendTranscriptionComplete
		/// </summary>
		public string AppendTranscriptionComplete { get; set; }

		/// <summary>
		/// AppendTranscriptionRemoved
		/// </summary>
		public string AppendTranscriptionRemoved { get; set; }

		/// <summary>
		/// AppendTranscriptionAlreadyLinkedCaption
		/// </summary>
		public string AppendTranscriptionAlreadyLinkedCaption { get; set; }

		/// <summary>
		/// AppendTranscriptionAlreadyLinkedMessage
		/// </summary>
		public string AppendTranscriptionAlreadyLinkedMessage { get; set; }

		/// <summary>
		/// AppendTranscriptionInvalidNumberCaption
		/// </summary>
		public string AppendTranscriptionInvalidNumberCaption { get; set; }

		/// <summary>
		/// AppendTranscriptionInvalidNumberMessage
		/// </summary>
		public string AppendTranscriptionInvalidNumberMessage { get; set; }

		/// <summary>
		/// AppendTranscriptionPatientMismatchCaption
		/// </summary>
		public string AppendTranscriptionPatientMismatchCaption { get; set; }

		/// <summary>
		/// AppendTranscriptionPatientMismatchMessage
		/// </summary>
		public string AppendTranscriptionPatientMismatchMessage { get; set; }

		/// <summary>
		/// AppendTranscriptionAppointmentOrderMismatchMessage
		/// </summary>
		public string AppendTranscriptionAppointmentOrderMismatchMessage { get; set; }

		/// <summary>
		/// AppendTranscriptionWarningCaption
		/// </summary>
		public string AppendTranscriptionWarningCaption { get; set; }

		//	remove job from the view
		/// <summary>
		/// RemoveJobTimerJobRemovedMessage
		/// </summary>
		public string RemoveJobTimerJobRemovedMessage { get; set; }

		/// <summary>
		/// RemoveJobTimerJobRemovedCaption
		/// </summary>
		public string RemoveJobTimerJobRemovedCaption { get; set; }

		/// <summary>
		/// RemoveJobTimerOperation
		/// </summary>
		public string RemoveJobTimerOperation { get; set; }

		/// <summary>
		/// RemoveJobTimerCompleted
		/// </summary>
		public string RemoveJobTimerCompleted { get; set; }

		/// <summary>
		/// RemoveJobTimerJobRemovedFailed
		/// </summary>
		public string RemoveJobTimerJobRemovedFailed { get; set; }

		/// <summary>
		/// AddSection
		/// </summary>
		public string AddSection { get; set; }

		/// <summary>
		/// AddSubsection
		/// </summary>
		public string AddSubsection { get; set; }

		/// <summary>
		/// ReprocessInstaNote
		/// </summary>
		public string ReprocessInstaNote { get; set; }

		/// <summary>
		/// HighlightMedicalTerms
		/// </summary>
		public string HighlightMedicalTerms { get; set; }

		/// <summary>
		/// HighlightPHITerms
		/// </summary>
		public string HighlightPHITerms { get; set; }

		/// <summary>
		/// GetDictationTemplatesPreparingMessage
		/// </summary>
		public string GetDictationTemplatesPreparingMessage { get; set; }

		/// <summary>
		/// GetDictationTemplatesAcquiringMessage
		/// </summary>
		public string GetDictationTemplatesAcquiringMessage { get; set; }

		/// <summary>
		/// GetDictationTemplatesCompletedMessage
		/// </summary>
		public string GetDictationTemplatesCompletedMessage { get; set; }

		/// <summary>
		/// GetDictationTemplatesNoRequiredHeaderSearch
		/// </summary>
		public string GetDictationTemplatesNoRequiredHeaderSearch { get; set; }

		/// <summary>
		/// GetDictationTemplatesNoTranscriptionMessage
		/// </summary>
		public string GetDictationTemplatesNoTranscriptionMessage { get; set; }

		/// <summary>
		/// DictationTemplatesOverwriteEmptyNoHtmlBodySectionMessage
		/// </summary>
		public string DictationTemplatesOverwriteEmptyNoHtmlBodySectionMessage { get; set; }

		/// <summary>
		/// DictationTemplatesOverwriteEmptyNoRtfBodySectionMessage
		/// </summary>
		public string DictationTemplatesOverwriteEmptyNoRtfBodySectionMessage { get; set; }

		/// <summary>
		/// DictationTemplatesReplaceSectionNotFoundMessage
		/// </summary>
		public string DictationTemplatesReplaceSectionNotFoundMessage { get; set; }

		/// <summary>
		/// GetDictationTemplatesNoTranscriptionCaption
		/// </summary>
		public string GetDictationTemplatesNoTranscriptionCaption { get; set; }

		/// <summary>
		/// DictationTemplatesOverwriteEmptyCaption
		/// </summary>
		public string DictationTemplatesOverwriteEmptyCaption { get; set; }

		/// <summary>
		/// GetDictationTemplatesReplaceSectionNotFoundCaption
		/// </summary>
		public string GetDictationTemplatesReplaceSectionNotFoundCaption { get; set; }

		/// <summary>
		/// GetDictationTemplatesReplaceSectionCancelled
		/// </summary>
		public string GetDictationTemplatesReplaceSectionCancelled { get; set; }

		/// <summary>
		/// PriorTranscriptionsSearch
		/// </summary>
		public string PriorTranscriptionsSearch { get; set; }

		/// <summary>
		/// PriorTranscriptionsView
		/// </summary>
		public string PriorTranscriptionsView { get; set; }

		/// <summary>
		/// PriorTranscriptionsAppend
		/// </summary>
		public string PriorTranscriptionsAppend { get; set; }

		/// <summary>
		/// PriorTranscriptionsUnappend
		/// </summary>
		public string PriorTranscriptionsUnappend { get; set; }

		/// <summary>
		/// PriorTranscriptionsCorrect
		/// </summary>
		public string PriorTranscriptionsCorrect { get; set; }

		/// <summary>
		/// PriorTranscriptionsCorrectError
		/// </summary>
		public string PriorTranscriptionsCorrectError { get; set; }

		/// <summary>
		/// PriorTranscriptionsLoadDictation
		/// </summary>
		public string PriorTranscriptionsLoadDictation { get; set; }

		/// <summary>
		/// PriorTranscriptionsUnloadDictation
		/// </summary>
		public string PriorTranscriptionsUnloadDictation { get; set; }

		/// <summary>
		/// PriorTranscriptionsPlayDictation
		/// </summary>
		public string PriorTranscriptionsPlayDictation { get; set; }

		/// <summary>
		/// PriorTranscriptionsPauseDictation
		/// </summary>
		public string PriorTranscriptionsPauseDictation { get; set; }

		/// <summary>
		/// PriorTranscriptionsRewind
		/// </summary>
		public string PriorTranscriptionsRewind { get; set; }

		/// <summary>
		/// PriorTranscriptionsForward
		/// </summary>
		public string PriorTranscriptionsForward { get; set; }

		/// <summary>
		/// PriorTranscriptionsRestart
		/// </summary>
		public string PriorTranscriptionsRestart { get; set; }
	}

}
