/*
 * Builds and serves a registry of named actions for the editor and the application. Each action is
 * an ActionViewModel keyed by a string ID and carries a display label, a group name, a hot-key
 * flag, an editor-command flag and an optional command. Initialize fills the private dictionary
 * from the constant tables, passing every entry through CreateActionViewModel and then
 * AddToDictionary. AddToDictionary refuses an ID that is already present, and also a non-null
 * command that is already bound to another action. After that, GetAction resolves an ID to its
 * shared view model or to the UnassignedAction placeholder, GetAllActions returns detached
 * ActionReference summaries, and TryOverrideCommandForAction swaps the command on a registered
 * entry in place. Initialize has to run before the lookups; otherwise every ID resolves to the
 * placeholder and the list comes back empty.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Solridex.Editor.Common;
using Solridex.InScribe.Subsystems.Action.Entities;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Subsystems.Action;

/// <summary>
/// Each instance owns its own trace source, dictionary and placeholder, so two instances build
/// separate registries. Within one instance, the view models returned by GetAction are the stored
/// objects themselves, so a change made through one caller is seen by every other caller.
/// </summary>
public class ActionSubsystem
{
    /// <summary>
    /// Group names are stored on each ActionViewModel and copied into every ActionReference by
    /// GetAllActions. They are plain strings and match only on their exact value. Initialize passes
    /// these constants for most entries, but the Help entries pass a literal string and the Jump_*
    /// actions are registered under Transcription_Group.
    /// </summary>
    public const string Associate_Group = "Associate";
    public const string Demographics_Group = "Demographics";
    public const string Dictation_Group = "Dictation";
    public const string Edit_Group = "Edit";
    public const string Format_Group = "Format";
    public const string Help_Group = "Help";
    /// <summary>
    /// InScribe_Group collects the application-level actions, such as personal-file backup and
    /// restore, panel reset, options and exit. None of them is given a command at registration.
    /// </summary>
    public const string InScribe_Group = "InScribe";
    public const string MT_Group = "MT";
    public const string Templates_Group = "Templates";
    public const string Transcription_Group = "Transcription";
    /// <summary>
    /// Jump_Group holds the same value, "Jump", as InScribe_Jump_ID. The two never collide, because
    /// this class never compares group names with dictionary keys; groups are only carried along as
    /// data.
    /// </summary>
    public const string Jump_Group = "Jump";

    /// <summary>
    /// The dictionary keys are the string values of these constants, not their names.
    /// AddToDictionary, GetAction and TryOverrideCommandForAction all compare keys ordinally and
    /// case-sensitively. The prefix before the first underscore shows the group the action is
    /// usually registered in, but the value itself has no group. Two constants in different groups
    /// must therefore still hold different values, or the later registration is dropped with an
    /// error trace.
    /// </summary>
    public const string Associate_AddAssociate_ID = "AddAssociate";
    public const string Associate_DeleteAssociate_ID = "DeleteAssociate";
    public const string Associate_EditAssociate_ID = "EditAssociate";
    /// <summary>
    /// From here on, the Demographics IDs have no group prefix in their values either. For example,
    /// "EditPatient" is the whole key, and that exact string is what a caller must pass to
    /// GetAction.
    /// </summary>
    public const string Demographics_AddAuthenticator_ID = "AddAuthenticator";
    public const string Demographics_AddCommentTag_ID = "AddCommentTag";
    public const string Demographics_AppointmentAuthorSearch_ID = "AppointmentAuthorSearch";
    public const string Demographics_AppointmentsOrderNumberSearch_ID = "AppointmentsOrderNumberSearch";
    public const string Demographics_AppointmentsPatientSearch_ID = "AppointmentsPatientSearch";
    /// <summary>
    /// The value's word order ("SearchAssociateByFullName") differs from the constant name. Any
    /// stored reference to this action has to use the value; a key rebuilt from the constant name
    /// would not match.
    /// </summary>
    public const string Demographics_AssociateByFullNameSearch_ID = "SearchAssociateByFullName";
    public const string Demographics_ClearComments_ID = "ClearComments";
    public const string Demographics_CreatePatientAssociate_ID = "CreatePatientAssociate";
    public const string Demographics_DeleteAuthenticator_ID = "DeleteAuthenticator";
    public const string Demographics_DeleteCommentTag_ID = "DeleteCommentTag";
    public const string Demographics_DeleteDiscreteData_ID = "DeleteDiscreteData";
    public const string Demographics_EditDiscreteData_ID = "EditDiscreteData";
    public const string Demographics_EditPatient_ID = "EditPatient";
    public const string Demographics_EditProblemList_ID = "EditProblemList";
    public const string Demographics_InsertAutoText_ID = "InsertAutoText";
    public const string Demographics_InsertCannedComment_ID = "InsertCannedComment";
    public const string Demographics_InsertProblemList_ID = "InsertProblemList";
    public const string Demographics_InsertToWhom_ID = "InsertToWhom";
    /// <summary>
    /// The value keeps the trailing "Changed" from the constant name, while its label below drops
    /// it. Label and key therefore cannot be derived from each other by removing spaces.
    /// </summary>
    public const string Demographics_ListDocumentTypesByDescriptionChanged_ID = "ListDocumentTypesByDescriptionChanged";
    public const string Demographics_MoveAuthenticatorUp_ID = "MoveAuthenticatorUp";
    public const string Demographics_MoveAuthenticatorDown_ID = "MoveAuthenticatorDown";
    public const string Demographics_MakeAssociatePrimary_ID = "MakeAssociatePrimary";
    public const string Demographics_PatientIDSearch_ID = "PatientIDSearch";
    public const string Demographics_PatientNameSearch_ID = "PatientNameSearch";
    public const string Demographics_PatientsFullNameSearch_ID = "PatientsFullNameSearch";
    public const string Demographics_ShowComments_ID = "ShowComments";
    public const string Demographics_ShowDiscreteData_ID = "ShowDiscreteData";
    /// <summary>
    /// These are the dictation playback and index actions. In Initialize, FastForward, Pause, Play,
    /// Rewind and RestartDictation are registered with the hot-key flag set; the other entries in
    /// this block are registered with it cleared.
    /// </summary>
    public const string Dictation_AttachVoiceCursor_ID = "AttachVoiceCursor";
    public const string Dictation_ClearIndex_ID = "ClearIndex";
    public const string Dictation_DecreasePlaybackRate_ID = "DecreasePlaybackRate";
    public const string Dictation_DecreaseVolume_ID = "DecreaseVolume";
    public const string Dictation_FastForward_ID = "FastForward";
    public const string Dictation_IncreasePlaybackRate_ID = "IncreasePlaybackRate";
    public const string Dictation_IncreaseVolume_ID = "IncreaseVolume";
    public const string Dictation_InsertDictationIndex_ID = "InsertDictationIndex";
    public const string Dictation_JumpToDictationIndex_ID = "JumpToDictationIndex";
    public const string Dictation_MarkDictationIndex_ID = "MarkDictationIndex";
    /// <summary>
    /// The value is "MoveToEditCursor", without the "Voice" that appears in the constant name.
    /// Lookups and overrides must use the shorter string.
    /// </summary>
    public const string Dictation_MoveVoiceToEditCursor_ID = "MoveToEditCursor";
    public const string Dictation_Pause_ID = "Pause";
    public const string Dictation_Play_ID = "Play";
    public const string Dictation_Rewind_ID = "Rewind";
    public const string Dictation_RestartDictation_ID = "RestartDictation";
    public const string Dictation_SetPlaybackRateToNormal_ID = "SetPlaybackRateToNormal";
    public const string Dictation_ToggleCorrectionPlayback_ID = "ToggleCorrectionPlayback";
    public const string Dictation_ToggleSkipSilences_ID = "ToggleSkipSilences";
    /// <summary>
    /// These are the Edit actions. Many of them are bound in Initialize to a RoutedCommand from
    /// ApplicationCommands or EditorCommands. Each such command object can back only one registered
    /// ID, because AddToDictionary rejects a second action that carries the same command.
    /// </summary>
    public const string Edit_ClearPatientLetter_ID = "ClearPatientLetter";
    public const string Edit_Copy_ID = "Copy";
    public const string Edit_Cut_ID = "Cut";
    public const string Edit_DeleteTable_ID = "DeleteTable";
    public const string Edit_DeleteRow_ID = "DeleteRow";
    public const string Edit_DeleteColumn_ID = "DeleteColumn";
    public const string Edit_DeleteCell_ID = "DeleteCell";
    public const string Edit_DeletePreviousWord_ID = "DeletePreviousWord";
    public const string Edit_DeleteNextWord_ID = "DeleteNextWord";
    public const string Edit_EditWithWord_ID = "EditWithWord";
    public const string Edit_Find_ID = "Find";
    public const string Edit_GoToStart_ID = "GoToStart";
    public const string Edit_GoToEnd_ID = "GoToEnd";
    public const string Edit_InsertCellBefore_ID = "InsertCellBefore";
    public const string Edit_InsertCellAfter_ID = "InsertCellAfter";
    public const string Edit_InsertColumnBefore_ID = "InsertColumnBefore";
    public const string Edit_InsertColumnAfter_ID = "InsertColumnAfter";
    public const string Edit_InsertHorizontalRule_ID = "InsertHorizontalRule";
    public const string Edit_InsertPageBreak_ID = "InsertPageBreak";
    public const string Edit_InsertRowBefore_ID = "InsertRowBefore";
    public const string Edit_InsertRowAfter_ID = "InsertRowAfter";
    public const string Edit_InsertTable_ID = "InsertTable";
    public const string Edit_MergeCell_ID = "MergeCell";
    public const string Edit_MergeCellRight_ID = "MergeCellRight";
    public const string Edit_MergeCellDown_ID = "MergeCellDown";
    public const string Edit_MoveToBottomOfReportOrSection_ID = "MoveToBottomOfReportOrSection";
    public const string Edit_MoveToEndOfLine_ID = "MoveToEndOfLine";
    public const string Edit_MoveToNextParagraph_ID = "MoveToNextParagraph";
    public const string Edit_MoveToNextWord_ID = "MoveToNextWord";
    public const string Edit_MoveToPreviousParagraph_ID = "MoveToPreviousParagraph";
    public const string Edit_MoveToPreviousWord_ID = "MoveToPreviousWord";
    public const string Edit_MoveToStartOfLine_ID = "MoveToStartOfLine";
    public const string Edit_MoveToTopOfReportOrSection_ID = "MoveToTopOfReportOrSection";
    public const string Edit_Paste_ID = "Paste";
    public const string Edit_Redo_ID = "Redo";
    /// <summary>
    /// The value is "FindReplace". In Initialize this action is paired with
    /// ApplicationCommands.Replace, so the name of the command and the name of the ID differ.
    /// </summary>
    public const string Edit_FindReplace_ID = "FindReplace";
    public const string Edit_RemoveContentAfterCursor_ID = "RemoveContentAfterCursor";
    public const string Edit_SelectAll_ID = "SelectAll";
    public const string Edit_SelectPreviousParagraph_ID = "SelectPreviousParagraph";
    public const string Edit_SelectNextParagraph_ID = "SelectNextParagraph";
    public const string Edit_SelectNextWord_ID = "SelectNextWord";
    public const string Edit_SelectPreviousWord_ID = "SelectPreviousWord";
    public const string Edit_SelectStartOfLine_ID = "SelectStartOfLine";
    public const string Edit_SelectEndOfLine_ID = "SelectEndOfLine";
    public const string Edit_SetBackgroundColor_ID = "SetBackgroundColor";
    public const string Edit_SetFontFamily_ID = "SetFontFamily";
    public const string Edit_SetFontSize_ID = "SetFontSize";
    public const string Edit_SetStyle_ID = "SetStyle";
    public const string Edit_SetTextColor_ID = "SetTextColor";
    public const string Edit_ShowCellProperties_ID = "ShowCellProperties";
    public const string Edit_ShowGlyphs_ID = "ShowGlyphs";
    public const string Edit_ShowTableBorderProperties_ID = "ShowTableBorderProperties";
    public const string Edit_ShowTableProperties_ID = "ShowTableProperties";
    public const string Edit_SplitCellVertically_ID = "SplitCellVertically";
    public const string Edit_SplitCellHorizontally_ID = "SplitCellHorizontally";
    /// <summary>
    /// "Stop" is a short, generic value. Because IDs share one key space across every group, no
    /// other action in any group can use "Stop" as its ID.
    /// </summary>
    public const string Edit_Stop_ID = "Stop";
    public const string Edit_ToggleCase_ID = "ToggleCase";
    public const string Edit_ToggleScayt_ID = "ToggleScayt";
    public const string Edit_Undo_ID = "Undo";
    /// <summary>
    /// These are the Format actions. Every one of them is registered in Initialize with an
    /// EditorCommands routed command and with the editor-command flag set.
    /// </summary>
    public const string Format_AlignLeft_ID = "AlignLeft";
    public const string Format_AlignCenter_ID = "AlignCenter";
    public const string Format_AlignRight_ID = "AlignRight";
    public const string Format_AlignJustify_ID = "AlignJustify";
    public const string Format_Bold_ID = "Bold";
    public const string Format_BulletedList_ID = "BulletedList";
    public const string Format_Italic_ID = "Italic";
    public const string Format_Indent_ID = "Indent";
    public const string Format_NumberedList_ID = "NumberedList";
    /// <summary>
    /// In Initialize this ID is bound to EditorCommands.Outdent. The ID and the label say Unindent
    /// while the command has a different name, so a search by command name will not find this
    /// constant.
    /// </summary>
    public const string Format_Unindent_ID = "Unindent";
    public const string Format_RemoveFormat_ID = "RemoveFormat";
    public const string Format_Strike_ID = "Strike";
    public const string Format_Superscript_ID = "Superscript";
    public const string Format_Subscript_ID = "Subscript";
    public const string Format_Underline_ID = "Underline";
    /// <summary>
    /// Initialize registers the three Help actions with literal label and group strings, not with
    /// the Help_*_Label constants. Those literals currently equal the constants' values, but
    /// editing one of these label constants does not change what is registered.
    /// </summary>
    public const string Help_InScribeWebsite_ID = "InScribeWebsite";
    public const string Help_Knowledgebase_ID = "Knowledgebase";
    public const string Help_Support_ID = "Support";
    /// <summary>
    /// The InScribe actions are registered with no command. A handler can be attached to one of
    /// them later through TryOverrideCommandForAction, using the same ID value.
    /// </summary>
    public const string InScribe_AddQARating_ID = "AddQARating";
    public const string InScribe_BackupPersonalFiles_ID = "BackupPersonalFiles";
    public const string InScribe_Exit_ID = "Exit";
    public const string InScribe_ExplorePersonalFiles_ID = "ExplorePersonalFiles";
    /// <summary>
    /// "Jump" is registered in Initialize with the literal label "Jump", which has the same value
    /// as InScribe_Jump_Label.
    /// </summary>
    public const string InScribe_Jump_ID = "Jump";
    public const string InScribe_RemoveQARating_ID = "RemoveQARating";
    public const string InScribe_ResetPanelSizes_ID = "ResetPanelSizes";
    public const string InScribe_RestorePersonalFiles_ID = "RestorePersonalFiles";
    public const string InScribe_ShowAutoText_ID = "ShowAutoText";
    public const string InScribe_ShowOptions_ID = "ShowOptions";
    public const string InScribe_ShowShortcutKeyList_ID = "ShowShortcutKeyList";
    public const string InScribe_StopDownloads_ID = "StopDownloads";
    public const string InScribe_ToggleRibbonShortcuts_ID = "ToggleRibbonShortcuts";
    public const string InScribe_ViewFeedback_ID = "ViewFeedback";
    /// <summary>
    /// Despite their prefix, Initialize registers every Jump_* action under Transcription_Group.
    /// Code that groups actions by Group finds them alongside the transcription actions, and finds
    /// no entry under Jump_Group.
    /// </summary>
    public const string Jump_JumpToAppointmentDate_ID = "JumpToAppointmentDate";
    public const string Jump_JumpToAssociates_ID = "JumpToAssociates";
    public const string Jump_JumpToAuthor_ID = "JumpToAuthor";
    /// <summary>
    /// The value ends in "Birthdate" with a lowercase d, while the constant name uses "BirthDate".
    /// Since key matching is case-sensitive, "JumpToBirthDate" would resolve to UnassignedAction.
    /// </summary>
    public const string Jump_JumpToBirthDate_ID = "JumpToBirthdate";
    public const string Jump_JumpToCommentTags_ID = "JumpToCommentTags";
    public const string Jump_JumpToComments_ID = "JumpToComments";
    public const string Jump_JumpToDocumentType_ID = "JumpToDocumentType";
    public const string Jump_JumpToGender_ID = "JumpToGender";
    public const string Jump_JumpToLocation_ID = "JumpToLocation";
    public const string Jump_JumpToNextField_ID = "JumpToNextField";
    public const string Jump_JumpToOrderNumber_ID = "JumpToOrderNumber";
    public const string Jump_JumpToPatientID_ID = "JumpToPatientID";
    public const string Jump_JumpToPatientName_ID = "JumpToPatientName";
    public const string Jump_JumpToPatientLetter_ID = "JumpToPatientLetter";
    public const string Jump_JumpToQARatings_ID = "JumpToQARatings";
    public const string Jump_JumpToSignatures_ID = "JumpToSignatures";
    /// <summary>
    /// There are five numbered user-field jumps, and each is its own key. Supporting another field
    /// needs a new ID constant, a label constant and an Initialize entry; nothing derives them from
    /// a count.
    /// </summary>
    public const string Jump_JumpToUserField1_ID = "JumpToUserField1";
    public const string Jump_JumpToUserField2_ID = "JumpToUserField2";
    public const string Jump_JumpToUserField3_ID = "JumpToUserField3";
    public const string Jump_JumpToUserField4_ID = "JumpToUserField4";
    public const string Jump_JumpToUserField5_ID = "JumpToUserField5";
    public const string Jump_JumpToSTTDraft_ID = "JumpToSTTDraft";
    /// <summary>
    /// These are the MT actions. They are registered under MT_Group without commands.
    /// </summary>
    public const string MT_ShowTranscriptionLog_ID = "ShowTranscriptionLog";
    public const string MT_ShowPool_ID = "ShowPool";
    public const string MT_ShowMTNotes_ID = "ShowMTNotes";
    /// <summary>
    /// These are the template actions. They are registered under Templates_Group without commands.
    /// </summary>
    public const string Templates_GetDictationTemplates_ID = "GetDictationTemplates";
    public const string Templates_GetDocumentTemplates_ID = "GetDocumentTemplates";
    /// <summary>
    /// These are the Transcription actions. The section-structure actions, together with
    /// SetZoomLevel and SpellCheck, carry EditorCommands routed commands in Initialize. The rest
    /// start with no command until one is supplied through TryOverrideCommandForAction.
    /// </summary>
    public const string Transcription_AddSection_ID = "AddSection";
    public const string Transcription_AddSubsection_ID = "AddSubsection";
    public const string Transcription_AppendByTID_ID = "AppendByTID";
    public const string Transcription_ClearRemainingFields_ID = "ClearRemainingFields";
    public const string Transcription_CompleteTranscription_ID = "CompleteTranscription";
    public const string Transcription_CopyDictation_ID = "CopyDictation";
    public const string Transcription_CopyDictationAndHeader_ID = "CopyDictationAndHeader";
    public const string Transcription_CopyTranscription_ID = "CopyTranscription";
    public const string Transcription_DecreaseZoomLevel_ID = "DecreaseZoomLevel";
    public const string Transcription_DemoteSection_ID = "DemoteSection";
    public const string Transcription_DownloadNextJob_ID = "DownloadNextJob";
    public const string Transcription_FindExistingTranscription_ID = "FindExistingTranscription";
    public const string Transcription_GetCharacterCount_ID = "GetCharacterCount";
    public const string Transcription_IncreaseZoomLevel_ID = "IncreaseZoomLevel";
    public const string Transcription_InsertAuthor_ID = "InsertAuthor";
    public const string Transcription_InsertAssociate_ID = "InsertAssociate";
    public const string Transcription_InvalidateTranscription_ID = "InvalidateTranscription";
    public const string Transcription_JumpToEditor_ID = "JumpToEditor";
    public const string Transcription_LockTranscription_ID = "LockTranscription";
    public const string Transcription_MarkForClientReview_ID = "MarkForClientReview";
    public const string Transcription_MarkForQA_ID = "MarkForQA";
    public const string Transcription_MaximizeEditor_ID = "MaximizeEditor";
    public const string Transcription_MoveSectionUp_ID = "MoveSectionUp";
    public const string Transcription_MoveSectionDown_ID = "MoveSectionDown";
    public const string Transcription_MoveSectionContentUp_ID = "MoveSectionContentUp";
    public const string Transcription_MoveSectionContentDown_ID = "MoveSectionContentDown";
    public const string Transcription_NewTranscription_ID = "NewTranscription";
    public const string Transcription_NextTranscription_ID = "NextTranscription";
    public const string Transcription_PreviousTranscription_ID = "PreviousTranscription";
    public const string Transcription_PreviewTranscription_ID = "PreviewTranscription";
    /// <summary>
    /// In Initialize this ID is bound to EditorCommands.PromoteSection, so the ID's "Subsection"
    /// and the command's "Section" differ.
    /// </summary>
    public const string Transcription_PromoteSubsection_ID = "PromoteSubsection";
    public const string Transcription_RemoveSection_ID = "RemoveSection";
    public const string Transcription_RemoveSectionContents_ID = "RemoveSectionContents";
    public const string Transcription_Repool_ID = "Repool";
    public const string Transcription_Save_ID = "Save";
    public const string Transcription_SetDefaultZoomLevel_ID = "SetDefaultZoomLevel";
    public const string Transcription_SetZoomLevel_ID = "SetZoomLevel";
    public const string Transcription_SectionProperties_ID = "SectionProperties";
    public const string Transcription_SetPlaybackRate_ID = "SetPlaybackRate";
    public const string Transcription_SetVolume_ID = "SetVolume";
    public const string Transcription_ShowCharacterMap_ID = "ShowCharacterMap";
    public const string Transcription_ShowDictationDetails_ID = "ShowDictationDetails";
    public const string Transcription_SpellCheck_ID = "SpellCheck";
    public const string Transcription_SpellCheckOptions_ID = "SpellCheckOptions";
    public const string Transcription_SplitTranscription_ID = "SplitTranscription";
    public const string Transcription_Upload_ID = "Upload";
    public const string Transcription_ViewPriorTranscriptions_ID = "ViewPriorTranscriptions";
    public const string Transcription_ReprocessInstaNote_ID = "ReprocessInstaNote";
    public const string Transcription_HighlightMedicalTerms_ID = "HighlightMedicalTerms";
    public const string Transcription_HighlightPHITerms_ID = "HighlightPHITerms";

    /// <summary>
    /// These are the display labels, normally one per ID constant. They are stored as
    /// ActionViewModel.Label and copied into ActionReference.Label. Unlike the IDs, labels are
    /// never used as keys, so two actions may share a label and neither registration is rejected.
    /// </summary>
    public const string Associate_AddAssociate_Label = "Add Associate";
    public const string Associate_DeleteAssociate_Label = "Delete Associate";
    public const string Associate_EditAssociate_Label = "Edit Associate";
    public const string Demographics_AddAuthenticator_Label = "Add Authenticator";
    public const string Demographics_AddCommentTag_Label = "Add Comment Tag";
    /// <summary>
    /// The label says "Clinician" where the ID says "Author"; Transcription_InsertAuthor_Label does
    /// the same. Someone looking for "Author" in the displayed labels will not find either action.
    /// </summary>
    public const string Demographics_AppointmentAuthorSearch_Label = "Appointment Clinician Search";
    public const string Demographics_AppointmentsPatientSearch_Label = "Appointment Patient Search";
    public const string Demographics_AppointmentsOrderNumberSearch_Label = "Appointment Order Number";
    public const string Demographics_AssociateByFullNameSearch_Label = "Search Associate By Full Name";
    public const string Demographics_CreatePatientAssociate_Label = "Create Patient Associate";
    public const string Demographics_ClearComments_Label = "Clear Comments";
    public const string Demographics_DeleteAuthenticator_Label = "Delete Authenticator";
    public const string Demographics_DeleteCommentTag_Label = "Delete Comment Tag";
    public const string Demographics_DeleteDiscreteData_Label = "Delete Discrete Data";
    public const string Demographics_EditPatient_Label = "Edit Patient Information";
    public const string Demographics_EditProblemList_Label = "Edit Problem List";
    public const string Demographics_EditDiscreteData_Label = "Edit Discrete Data";
    public const string Demographics_InsertAutoText_Label = "Insert Auto Text";
    public const string Demographics_InsertCannedComment_Label = "Insert Canned Comment";
    public const string Demographics_InsertProblemList_Label = "Insert Problem List";
    public const string Demographics_InsertToWhom_Label = "Insert To Whom";
    public const string Demographics_ListDocumentTypesByDescriptionChanged_Label = "List Document Types By Description";
    public const string Demographics_MakeAssociatePrimary_Label = "Make Associate Primary";
    public const string Demographics_MoveAuthenticatorUp_Label = "Move Authenticator Up";
    public const string Demographics_MoveAuthenticatorDown_Label = "Move Authenticator Down";
    public const string Demographics_PatientIDSearch_Label = "Patient ID Search";
    public const string Demographics_PatientNameSearch_Label = "Patient Name Search";
    public const string Demographics_PatientsFullNameSearch_Label = "Patient Full Name Search";
    /// <summary>
    /// This label is just "Comments", without the "Show" that appears in the ID. The displayed text
    /// is therefore shorter than the key.
    /// </summary>
    public const string Demographics_ShowComments_Label = "Comments";
    public const string Demographics_ShowDiscreteData_Label = "Show Discrete Data";
    public const string Dictation_AttachVoiceCursor_Label = "Attach Voice Cursor";
    public const string Dictation_ClearIndex_Label = "Clear Index";
    public const string Dictation_DecreasePlaybackRate_Label = "Decrease Playback Rate";
    public const string Dictation_DecreaseVolume_Label = "Decrease Volume";
    public const string Dictation_FastForward_Label = "Fast Forward";
    public const string Dictation_IncreasePlaybackRate_Label = "Increase Playback Rate";
    public const string Dictation_IncreaseVolume_Label = "Increase Volume";
    /// <summary>
    /// The label describes the effect ("Insert Time Into Transcription") rather than repeating the
    /// ID, so the displayed name and "InsertDictationIndex" share no words except "Insert".
    /// </summary>
    public const string Dictation_InsertDictationIndex_Label = "Insert Time Into Transcription";
    public const string Dictation_JumpToDictationIndex_Label = "Jump To Index";
    public const string Dictation_MarkDictationIndex_Label = "Mark Index";
    public const string Dictation_Pause_Label = "Pause";
    public const string Dictation_Play_Label = "Play";
    public const string Dictation_RestartDictation_Label = "Restart Dictation";
    public const string Dictation_Rewind_Label = "Rewind";
    public const string Dictation_SetPlaybackRateToNormal_Label = "Set Playback Rate to Normal";
    public const string Dictation_ToggleCorrectionPlayback_Label = "Toggle Correction Playback";
    public const string Dictation_MoveVoiceToEditCursor_Label = "Move to Edit Cursor";
    public const string Dictation_ToggleSkipSilences_Label = "Toggle Skip Silences";
    public const string Edit_ClearPatientLetter_Label = "Clear Patient Letter";
    public const string Edit_Copy_Label = "Copy";
    public const string Edit_Cut_Label = "Cut";
    public const string Edit_DeleteTable_Label = "Delete Table";
    public const string Edit_DeleteRow_Label = "Delete Row";
    public const string Edit_DeleteColumn_Label = "Delete Column";
    public const string Edit_DeleteCell_Label = "Delete Cell";
    public const string Edit_DeletePreviousWord_Label = "Delete Previous Word";
    public const string Edit_DeleteNextWord_Label = "Delete Next Word";
    public const string Edit_EditWithWord_Label = "Edit With Word";
    public const string Edit_Find_Label = "Find";
    public const string Edit_GoToStart_Label = "Go To Start";
    public const string Edit_GoToEnd_Label = "Go To End";
    public const string Edit_InsertPageBreak_Label = "Insert Page Break";
    public const string Edit_InsertHorizontalRule_Label = "Insert Horizontal Rule";
    public const string Edit_InsertTable_Label = "Insert Table";
    public const string Edit_InsertRowBefore_Label = "Insert Row Before";
    public const string Edit_InsertRowAfter_Label = "Insert Row After";
    public const string Edit_InsertColumnBefore_Label = "Insert Column Before";
    public const string Edit_InsertColumnAfter_Label = "Insert Column After";
    public const string Edit_InsertCellBefore_Label = "Insert Cell Before";
    public const string Edit_InsertCellAfter_Label = "Insert Cell After";
    public const string Edit_MergeCell_Label = "Merge Cell";
    public const string Edit_MergeCellRight_Label = "Merge Cell Right";
    public const string Edit_MergeCellDown_Label = "Merge Cell Down";
    public const string Edit_MoveToPreviousParagraph_Label = "Move To Previous Paragraph";
    public const string Edit_MoveToNextParagraph_Label = "Move To Next Paragraph";
    public const string Edit_MoveToPreviousWord_Label = "Move To Previous Word";
    public const string Edit_MoveToNextWord_Label = "Move To Next Word";
    public const string Edit_MoveToTopOfReportOrSection_Label = "Move To Top Of Report Or Section";
    public const string Edit_MoveToBottomOfReportOrSection_Label = "Move To Bottom Of Report Or Section";
    public const string Edit_MoveToStartOfLine_Label = "Move To Start Of Line";
    public const string Edit_MoveToEndOfLine_Label = "Move To End Of Line";
    public const string Edit_Paste_Label = "Paste";
    public const string Edit_Redo_Label = "Redo";
    public const string Edit_RemoveContentAfterCursor_Label = "Remove Content After Cursor";
    public const string Edit_FindReplace_Label = "Find and Replace";
    public const string Edit_ScrollToBottomOfReport_Label = "ScrollToBottomOfReport";
    public const string Edit_ScrollToTopOfReport_Label = "ScrollToTopOfReport";
    public const string Edit_SelectAll_Label = "Select All";
    public const string Edit_SelectPreviousParagraph_Label = "Select Previous Paragraph";
    public const string Edit_SelectNextParagraph_Label = "Select Next Paragraph";
    public const string Edit_SelectNextWord_Label = "Select Next Word";
    public const string Edit_SelectPreviousWord_Label = "Select Previous Word";
    public const string Edit_SelectStartOfLine_Label = "Select Start Of Line";
    public const string Edit_SelectEndOfLine_Label = "Select End Of Line";
    public const string Edit_SetBackgroundColor_Label = "Set Background Color";
    public const string Edit_SetFontFamily_Label = "Set Font Family";
    public const string Edit_SetFontSize_Label = "Set Font Size";
    public const string Edit_SetStyle_Label = "Set Style";
    public const string Edit_SetTextColor_Label = "Set Text Color";
    public const string Edit_ShowGlyphs_Label = "Show Glyphs";
    public const string Edit_ShowTableProperties_Label = "Show Table Properties";
    public const string Edit_ShowTableBorderProperties_Label = "Show Table Border Properties";
    public const string Edit_ShowCellProperties_Label = "Show Cell Properties";
    public const string Edit_SplitCellVertically_Label = "Split Cell Vertically";
    public const string Edit_SplitCellHorizontally_Label = "Split Cell Horizontally";
    public const string Edit_Stop_Label = "Stop";
    public const string Edit_ToggleCase_Label = "Toggle Case";
    /// <summary>
    /// The label spells out the action in words and shares no text with the "ToggleScayt" key.
    /// </summary>
    public const string Edit_ToggleScayt_Label = "Spellcheck as you type";
    public const string Edit_Undo_Label = "Undo";
    public const string Format_AlignLeft_Label = "Align Left";
    public const string Format_AlignCenter_Label = "Align Center";
    public const string Format_AlignRight_Label = "Align Right";
    public const string Format_AlignJustify_Label = "Align Justify";
    public const string Format_Bold_Label = "Bold";
    public const string Format_BulletedList_Label = "Bulleted List";
    public const string Format_Indent_Label = "Indent";
    public const string Format_Italic_Label = "Italic";
    public const string Format_NumberedList_Label = "Numbered List";
    public const string Format_Unindent_Label = "Unindent";
    public const string Format_RemoveFormat_Label = "Remove Format";
    public const string Format_Strike_Label = "Strike";
    public const string Format_Subscript_Label = "Subscript";
    public const string Format_Superscript_Label = "Superscript";
    public const string Format_Underline_Label = "Underline";
    /// <summary>
    /// The value "Help" equals both Help_Group and the literal label that Initialize passes for the
    /// Help_InScribeWebsite_ID entry.
    /// </summary>
    public const string Help_InScribeWebsite_Label = "Help";
    public const string Help_Knowledgebase_Label = "Knowledgebase";
    public const string Help_Support_Label = "Support";
    public const string InScribe_AddQARating_Label = "Add QA Rating";
    public const string InScribe_BackupPersonalFiles_Label = "Backup Personal Files";
    public const string InScribe_Exit_Label = "Exit";
    public const string InScribe_ExplorePersonalFiles_Label = "Explore Personal Files";
    public const string InScribe_Jump_Label = "Jump";
    public const string InScribe_RemoveQARating_Label = "Remove QA Rating";
    public const string InScribe_ResetPanelSizes_Label = "Reset Panel Sizes";
    public const string InScribe_RestorePersonalFiles_Label = "Resore Personal Files";
    public const string InScribe_ShowAutoText_Label = "Auto Text";
    public const string InScribe_ShowOptions_Label = "Show Options";
    public const string InScribe_ShowShortcutKeyList_Label = "Show Shortcut Key List";
    public const string InScribe_StopDownloads_Label = "Stop Downloads";
    public const string InScribe_ToggleRibbonShortcuts_Label = "Toggle Ribbon Shortcuts";
    public const string InScribe_ViewFeedback_Label = "View Feedback";
    public const string Jump_JumpToAppointmentDate_Label = "Jump To Appointment Date";
    public const string Jump_JumpToAssociates_Label = "Jump To Associates";
    public const string Jump_JumpToAuthor_Label = "Jump To Author";
    public const string Jump_JumpToBirthDate_Label = "Jump To Birthdate";
    public const string Jump_JumpToComments_Label = "Jump To Comments";
    public const string Jump_JumpToCommentTags_Label = "Jump To Comment Tags";
    public const string Jump_JumpToDocumentType_Label = "Jump To Document Type";
    public const string Jump_JumpToGender_Label = "Jump To Gender";
    public const string Jump_JumpToLocation_Label = "Jump To Location";
    public const string Jump_JumpToNextField_Label = "Jump To Next Field";
    public const string Jump_JumpToOrderNumber_Label = "Jump To Order Number";
    public const string Jump_JumpToPatientID_Label = "Jump To Patient ID";
    public const string Jump_JumpToPatientName_Label = "Jump To Patient Name";
    public const string Jump_JumpToPatientLetter_Label = "Jump To Patient Letter";
    public const string Jump_JumpToQARatings_Label = "Jump To QA Ratings";
    public const string Jump_JumpToSignatures_Label = "Jump To Signatures";
    public const string Jump_JumpToUserField1_Label = "Jump To User Field 1";
    public const string Jump_JumpToUserField2_Label = "Jump To User Field 2";
    public const string Jump_JumpToUserField3_Label = "Jump To User Field 3";
    public const string Jump_JumpToUserField4_Label = "Jump To User Field 4";
    public const string Jump_JumpToUserField5_Label = "Jump To User Field 5";
    /// <summary>
    /// The label spells out the short form used in the ID and constant name, so the displayed text
    /// is longer than the key it belongs to.
    /// </summary>
    public const string Jump_JumpToSTTDraft_Label = "Jump to Speech-to-Text Draft";
    public const string MT_ShowMTNotes_Label = "Show MT Notes";
    public const string MT_ShowPool_Label = "Show Pool";
    public const string MT_ShowTranscriptionLog_Label = "Show Transcription Log";
    public const string Templates_GetDictationTemplates_Label = "Get Dictation Templates";
    public const string Templates_GetDocumentTemplates_Label = "Get Document Templates";
    public const string Templates_NextField_Label = "Next Field";
    
    /// <summary>
    /// These are the Transcription labels. Several are shorter than their IDs, for example
    /// "Complete" for CompleteTranscription and "Download Next" for DownloadNextJob.
    /// </summary>
    public const string Transcription_AddSubsection_Label = "Add Subsection";
    public const string Transcription_AddSection_Label = "Add Section";
    public const string Transcription_AppendByTID_Label = "Append by TID";
    public const string Transcription_ClearRemainingFields_Label = "Clear Remaining Fields";
    public const string Transcription_CompleteTranscription_Label = "Complete";
    public const string Transcription_CopyDictation_Label = "Copy Dictation";
    public const string Transcription_CopyDictationAndHeader_Label = "Copy Dictation w/Header";
    public const string Transcription_CopyTranscription_Label = "Copy Transcription";
    public const string Transcription_DecreaseZoomLevel_Label = "Decrease Zoom Level";
    public const string Transcription_DemoteSection_Label = "Demote Section";
    public const string Transcription_DownloadNextJob_Label = "Download Next";
    public const string Transcription_FindExistingTranscription_Label = "Find Existing Transcription";
    public const string Transcription_GetCharacterCount_Label = "Get Character Count";
    public const string Transcription_InvalidateTranscription_Label = "Invalidate Transcription";
    public const string Transcription_IncreaseZoomLevel_Label = "Increase Zoom Level";
    /// <summary>
    /// "Insert Clinician" is displayed for the InsertAuthor ID, which matches the Clinician wording
    /// used for the appointment author search label.
    /// </summary>
    public const string Transcription_InsertAuthor_Label = "Insert Clinician";
    public const string Transcription_InsertAssociate_Label = "Insert Associate";
    public const string Transcription_JumpToEditor_Label = "Jump To Editor";
    public const string Transcription_LockTranscription_Label = "Lock Transcription";
    public const string Transcription_NewTranscription_Label = "New Transcription";
    public const string Transcription_Next_Label = "Next";
    public const string Transcription_NextTranscription_Label = "Next Transcription";
    public const string Transcription_MarkForClientReview_Label = "Mark for Review";
    public const string Transcription_MarkForQA_Label = "Mark for QA";
    public const string Transcription_MaximizeEditor_Label = "Maximize Editor";
    public const string Transcription_MoveSectionUp_Label = "Move Section Up";
    public const string Transcription_MoveSectionDown_Label = "Move Section Down";
    public const string Transcription_MoveSectionContentUp_Label = "Move Section and Content Up";
    public const string Transcription_MoveSectionContentDown_Label = "Move Section and Content Down";
    public const string Transcription_PreviousTranscription_Label = "Previous Transcription";
    public const string Transcription_PreviewTranscription_Label = "Preview Transcription";
    public const string Transcription_PromoteSubsection_Label = "Promote Subsection";
    public const string Transcription_RemoveSection_Label = "Remove Section";
    public const string Transcription_RemoveSectionContents_Label = "Remove Section and Contents";
    public const string Transcription_Repool_Label = "Repool Transcription";
    public const string Transcription_Save_Label = "Save";
    public const string Transcription_SetDefaultZoomLevel_Label = "Set Default Zoom Level";
    public const string Transcription_SetZoomLevel_Label = "Set Zoom Level";
    public const string Transcription_SectionProperties_Label = "Section Properties";
    public const string Transcription_SetPlaybackRate_Label = "Set Playback Rate";
    public const string Transcription_SetVolume_Label = "Set Volume";
    public const string Transcription_ShowCharacterMap_Label = "Show Character Map";
    public const string Transcription_ShowDictationDetails_Label = "Show Dictation Details";
    public const string Transcription_SpellCheck_Label = "Spell Check";
    public const string Transcription_SpellCheckOptions_Label = "Spell Check Options";
    public const string Transcription_SplitTranscription_Label = "Split Transcription";
    public const string Transcription_Upload_Label = "Upload Transcriptions";
    public const string Transcription_ViewPriorTranscriptions_Label = "View Prior Transcriptions";
    public const string Transcription_ReprocessInstaNote_Label = "Reprocess InstaNote";
    public const string Transcription_HighlightMedicalTerms_Label = "Highlight Medical Terms";
    public const string Transcription_HighlightPHITerms_Label = "Highlight PHI Terms";

    /// <summary>
    /// This is the trace source named after this class's full type name. Every public and private
    /// method here writes a Start event on entry and a Stop event in a finally block, so the Start
    /// and Stop events stay paired even on early returns or exceptions.
    /// </summary>
    private TraceSource traceSource = InScribeLoggerFactory.GetLogger(typeof(ActionSubsystem).FullName);
    /// <summary>
    /// The dictionary maps each action ID to its single ActionViewModel and uses the default
    /// ordinal, case-sensitive string comparer. It is filled only through AddToDictionary. Entries
    /// are never removed here; only their Command can change later, through
    /// TryOverrideCommandForAction.
    /// </summary>
    private Dictionary<string, ActionViewModel> actionDictionary = new Dictionary<string, ActionViewModel>();
    /// <summary>
    /// GetAction returns this placeholder for a blank or unknown ID, so callers receive a usable
    /// object instead of null. It is one shared, publicly writable instance, so a change to it is
    /// seen by every caller that got it. Its null Id and null Command mean it cannot be registered
    /// through AddToDictionary.
    /// </summary>
    public ActionViewModel UnassignedAction = new ActionViewModel { Id = null, Label = "None", Command = null, Group = null, IsValidHotKey = false};

    /// <summary>
    /// Initialize registers every known action, in the order written. It has no catch, so an
    /// exception stops the remaining registrations, although the Stop trace still runs. A second
    /// call would find each ID already present, log one error per entry, and leave the dictionary
    /// unchanged.
    /// </summary>
    public void Initialize()
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "ActionSubsystem");
        try
        {
            // Each call builds a new view model and hands it to AddToDictionary. A rejected entry
            // is only traced; the loop of calls carries on with the next line. The two booleans
            // are the hot-key flag and then the editor-command flag, and these Associate entries
            // clear both and pass no command.
            AddToDictionary(CreateActionViewModel(Associate_AddAssociate_ID, Associate_AddAssociate_Label, Associate_Group, false, false));
            AddToDictionary(CreateActionViewModel(Associate_DeleteAssociate_ID, Associate_DeleteAssociate_Label, Associate_Group, false, false));
            AddToDictionary(CreateActionViewModel(Associate_EditAssociate_ID, Associate_EditAssociate_Label, Associate_Group, false, false));
            // The Demographics entries clear both flags and pass no command, so AddToDictionary
            // skips its command-uniqueness check for each of them.
            AddToDictionary(CreateActionViewModel(Demographics_AddAuthenticator_ID, Demographics_AddAuthenticator_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_AddCommentTag_ID, Demographics_AddCommentTag_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_AppointmentAuthorSearch_ID, Demographics_AppointmentAuthorSearch_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_AppointmentsOrderNumberSearch_ID, Demographics_AppointmentsOrderNumberSearch_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_AppointmentsPatientSearch_ID, Demographics_AppointmentsPatientSearch_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_AssociateByFullNameSearch_ID, Demographics_AssociateByFullNameSearch_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_ClearComments_ID, Demographics_ClearComments_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_CreatePatientAssociate_ID, Demographics_CreatePatientAssociate_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_DeleteAuthenticator_ID, Demographics_DeleteAuthenticator_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_DeleteCommentTag_ID, Demographics_DeleteCommentTag_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_DeleteDiscreteData_ID, Demographics_DeleteDiscreteData_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_EditDiscreteData_ID, Demographics_EditDiscreteData_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_EditPatient_ID, Demographics_EditPatient_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_EditProblemList_ID, Demographics_EditProblemList_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_InsertAutoText_ID, Demographics_InsertAutoText_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_InsertCannedComment_ID, Demographics_InsertCannedComment_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_InsertProblemList_ID, Demographics_InsertProblemList_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_InsertToWhom_ID, Demographics_InsertToWhom_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_ListDocumentTypesByDescriptionChanged_ID, Demographics_ListDocumentTypesByDescriptionChanged_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_MakeAssociatePrimary_ID, Demographics_MakeAssociatePrimary_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_MoveAuthenticatorDown_ID, Demographics_MoveAuthenticatorDown_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_MoveAuthenticatorUp_ID, Demographics_MoveAuthenticatorUp_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_PatientIDSearch_ID, Demographics_PatientIDSearch_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_PatientNameSearch_ID, Demographics_PatientNameSearch_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_PatientsFullNameSearch_ID, Demographics_PatientsFullNameSearch_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_ShowComments_ID, Demographics_ShowComments_Label, Demographics_Group, false, false));
            AddToDictionary(CreateActionViewModel(Demographics_ShowDiscreteData_ID, Demographics_ShowDiscreteData_Label, Demographics_Group, false, false));
            // The Dictation entries carry no command. Only the playback transport actions below
            // set the hot-key flag.
            AddToDictionary(CreateActionViewModel(Dictation_AttachVoiceCursor_ID, Dictation_AttachVoiceCursor_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_ClearIndex_ID, Dictation_ClearIndex_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_DecreasePlaybackRate_ID, Dictation_DecreasePlaybackRate_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_DecreaseVolume_ID, Dictation_DecreaseVolume_Label, Dictation_Group, false, false));
            // FastForward is registered with the hot-key flag true, while its neighbours in this
            // group pass false. The flag is copied as-is onto ActionViewModel.IsValidHotKey.
            AddToDictionary(CreateActionViewModel(Dictation_FastForward_ID, Dictation_FastForward_Label, Dictation_Group, true, false));
            AddToDictionary(CreateActionViewModel(Dictation_IncreasePlaybackRate_ID, Dictation_IncreasePlaybackRate_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_IncreaseVolume_ID, Dictation_IncreaseVolume_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_InsertDictationIndex_ID, Dictation_InsertDictationIndex_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_JumpToDictationIndex_ID, Dictation_JumpToDictationIndex_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_MarkDictationIndex_ID, Dictation_MarkDictationIndex_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_MoveVoiceToEditCursor_ID, Dictation_MoveVoiceToEditCursor_Label, Dictation_Group, false, false));
            // Pause, Play, Rewind and RestartDictation join FastForward as Dictation actions
            // flagged as valid hot keys. Volume, rate and index actions stay false.
            AddToDictionary(CreateActionViewModel(Dictation_Pause_ID, Dictation_Pause_Label, Dictation_Group, true, false));
            AddToDictionary(CreateActionViewModel(Dictation_Play_ID, Dictation_Play_Label, Dictation_Group, true, false));
            AddToDictionary(CreateActionViewModel(Dictation_Rewind_ID, Dictation_Rewind_Label, Dictation_Group, true, false));
            AddToDictionary(CreateActionViewModel(Dictation_RestartDictation_ID, Dictation_RestartDictation_Label, Dictation_Group, true, false));
            AddToDictionary(CreateActionViewModel(Dictation_SetPlaybackRateToNormal_ID, Dictation_SetPlaybackRateToNormal_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_ToggleCorrectionPlayback_ID, Dictation_ToggleCorrectionPlayback_Label, Dictation_Group, false, false));
            AddToDictionary(CreateActionViewModel(Dictation_ToggleSkipSilences_ID, Dictation_ToggleSkipSilences_Label, Dictation_Group, false, false));
            // The Edit entries begin here. From now on, in the entries of this method, the
            // editor-command flag is true exactly when an EditorCommands command is passed.
            // ApplicationCommands entries and entries without a command pass false.
            AddToDictionary(CreateActionViewModel(Edit_ClearPatientLetter_ID, Edit_ClearPatientLetter_Label, Edit_Group, false, false));
            // Copy and Cut are bound to ApplicationCommands singletons with the editor-command
            // flag cleared. Because those command objects are shared statics, no later entry may
            // reuse them without being rejected.
            AddToDictionary(CreateActionViewModel(Edit_Copy_ID, Edit_Copy_Label, Edit_Group, false, false, ApplicationCommands.Copy));
            AddToDictionary(CreateActionViewModel(Edit_Cut_ID, Edit_Cut_Label, Edit_Group, false, false, ApplicationCommands.Cut));
            // The table and word-deletion entries pass an EditorCommands routed command with the
            // editor-command flag set. Each command must be distinct from every command already
            // registered, or AddToDictionary drops the entry.
            AddToDictionary(CreateActionViewModel(Edit_DeleteTable_ID, Edit_DeleteTable_Label, Edit_Group, false, true, EditorCommands.DeleteTable));
            AddToDictionary(CreateActionViewModel(Edit_DeleteRow_ID, Edit_DeleteRow_Label, Edit_Group, false, true, EditorCommands.DeleteRow));
            AddToDictionary(CreateActionViewModel(Edit_DeleteColumn_ID, Edit_DeleteColumn_Label, Edit_Group, false, true, EditorCommands.DeleteColumn));
            AddToDictionary(CreateActionViewModel(Edit_DeleteCell_ID, Edit_DeleteCell_Label, Edit_Group, false, true, EditorCommands.DeleteCell));
            AddToDictionary(CreateActionViewModel(Edit_DeletePreviousWord_ID, Edit_DeletePreviousWord_Label, Edit_Group, false, true, EditorCommands.DeletePreviousWord));
            AddToDictionary(CreateActionViewModel(Edit_DeleteNextWord_ID, Edit_DeleteNextWord_Label, Edit_Group, false, true, EditorCommands.DeleteNextWord));
            AddToDictionary(CreateActionViewModel(Edit_EditWithWord_ID, Edit_EditWithWord_Label, Edit_Group, false, true, EditorCommands.EditWithWord));
            AddToDictionary(CreateActionViewModel(Edit_Find_ID, Edit_Find_Label, Edit_Group, false, false, ApplicationCommands.Find));
            AddToDictionary(CreateActionViewModel(Edit_GoToStart_ID, Edit_GoToStart_Label, Edit_Group, false, true, EditorCommands.GoToStart));
            AddToDictionary(CreateActionViewModel(Edit_GoToEnd_ID, Edit_GoToEnd_Label, Edit_Group, false, true, EditorCommands.GoToEnd));
            AddToDictionary(CreateActionViewModel(Edit_InsertCellBefore_ID, Edit_InsertCellBefore_Label, Edit_Group, false, true, EditorCommands.InsertCellBefore));
            AddToDictionary(CreateActionViewModel(Edit_InsertCellAfter_ID, Edit_InsertCellAfter_Label, Edit_Group, false, true, EditorCommands.InsertCellAfter));
            AddToDictionary(CreateActionViewModel(Edit_InsertColumnBefore_ID, Edit_InsertColumnBefore_Label, Edit_Group, false, true, EditorCommands.InsertColumnBefore));
            AddToDictionary(CreateActionViewModel(Edit_InsertColumnAfter_ID, Edit_InsertColumnAfter_Label, Edit_Group, false, true, EditorCommands.InsertColumnAfter));
            AddToDictionary(CreateActionViewModel(Edit_InsertHorizontalRule_ID, Edit_InsertHorizontalRule_Label, Edit_Group, false, true, EditorCommands.InsertHorizontalRule));
            AddToDictionary(CreateActionViewModel(Edit_InsertPageBreak_ID, Edit_InsertPageBreak_Label, Edit_Group, false, true, EditorCommands.InsertPageBreak));
            AddToDictionary(CreateActionViewModel(Edit_InsertRowAfter_ID, Edit_InsertRowAfter_Label, Edit_Group, false, true, EditorCommands.InsertRowAfter));
            AddToDictionary(CreateActionViewModel(Edit_InsertRowBefore_ID, Edit_InsertRowBefore_Label, Edit_Group, false, true, EditorCommands.InsertRowBefore));
            AddToDictionary(CreateActionViewModel(Edit_InsertTable_ID, Edit_InsertTable_Label, Edit_Group, false, true, EditorCommands.InsertTable));
            AddToDictionary(CreateActionViewModel(Edit_MergeCell_ID, Edit_MergeCell_Label, Edit_Group, false, true, EditorCommands.MergeCell));
            AddToDictionary(CreateActionViewModel(Edit_MergeCellRight_ID, Edit_MergeCellRight_Label, Edit_Group, false, true, EditorCommands.MergeCellRight));
            AddToDictionary(CreateActionViewModel(Edit_MergeCellDown_ID, Edit_MergeCellDown_Label, Edit_Group, false, true, EditorCommands.MergeCellDown));
            // These cursor-movement entries pass no command, so they start with Command null. The
            // word-movement entries just below are the exception and carry EditorCommands.
            AddToDictionary(CreateActionViewModel(Edit_MoveToBottomOfReportOrSection_ID, Edit_MoveToBottomOfReportOrSection_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_MoveToEndOfLine_ID, Edit_MoveToEndOfLine_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_MoveToNextParagraph_ID, Edit_MoveToNextParagraph_Label, Edit_Group, false, false));
            // MoveToNextWord and MoveToPreviousWord are the only cursor-movement entries here
            // bound to an EditorCommands command, so only they set the editor-command flag.
            AddToDictionary(CreateActionViewModel(Edit_MoveToNextWord_ID, Edit_MoveToNextWord_Label, Edit_Group, false, true, EditorCommands.MoveToNextWord));
            AddToDictionary(CreateActionViewModel(Edit_MoveToPreviousParagraph_ID, Edit_MoveToPreviousParagraph_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_MoveToPreviousWord_ID, Edit_MoveToPreviousWord_Label, Edit_Group, false, true, EditorCommands.MoveToPreviousWord));
            AddToDictionary(CreateActionViewModel(Edit_MoveToStartOfLine_ID, Edit_MoveToStartOfLine_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_MoveToTopOfReportOrSection_ID, Edit_MoveToTopOfReportOrSection_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_Paste_ID, Edit_Paste_Label, Edit_Group, false,  false, ApplicationCommands.Paste));
            AddToDictionary(CreateActionViewModel(Edit_Redo_ID, Edit_Redo_Label, Edit_Group, false, false, ApplicationCommands.Redo));
            // FindReplace is bound to ApplicationCommands.Replace, and Find above is bound to
            // ApplicationCommands.Find. These are two distinct command objects, so both entries
            // pass the uniqueness check.
            AddToDictionary(CreateActionViewModel(Edit_FindReplace_ID, Edit_FindReplace_Label, Edit_Group, false, false, ApplicationCommands.Replace));
            AddToDictionary(CreateActionViewModel(Edit_RemoveContentAfterCursor_ID, Edit_RemoveContentAfterCursor_Label, Edit_Group, false, true, EditorCommands.RemoveContentAfterCursor));
            // The selection entries carry no command and clear both flags.
            AddToDictionary(CreateActionViewModel(Edit_SelectAll_ID, Edit_SelectAll_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_SelectPreviousParagraph_ID, Edit_SelectPreviousParagraph_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_SelectNextParagraph_ID, Edit_SelectNextParagraph_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_SelectNextWord_ID, Edit_SelectNextWord_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_SelectPreviousWord_ID, Edit_SelectPreviousWord_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_SelectStartOfLine_ID, Edit_SelectStartOfLine_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_SelectEndOfLine_ID, Edit_SelectEndOfLine_Label, Edit_Group, false, false));
            AddToDictionary(CreateActionViewModel(Edit_SetBackgroundColor_ID, Edit_SetBackgroundColor_Label, Edit_Group, false, true, EditorCommands.SetBackgroundColor));
            AddToDictionary(CreateActionViewModel(Edit_SetFontFamily_ID, Edit_SetFontFamily_Label, Edit_Group, false, true, EditorCommands.SetFontFamily));
            AddToDictionary(CreateActionViewModel(Edit_SetFontSize_ID, Edit_SetFontSize_Label, Edit_Group, false, true, EditorCommands.SetFontSize));
            AddToDictionary(CreateActionViewModel(Edit_SetStyle_ID, Edit_SetStyle_Label, Edit_Group, false, true, EditorCommands.SetStyle));
            AddToDictionary(CreateActionViewModel(Edit_SetTextColor_ID, Edit_SetTextColor_Label, Edit_Group, false, true, EditorCommands.SetTextColor));
            AddToDictionary(CreateActionViewModel(Edit_ShowCellProperties_ID, Edit_ShowCellProperties_Label, Edit_Group, false, true, EditorCommands.ShowCellProperties));
            AddToDictionary(CreateActionViewModel(Edit_ShowGlyphs_ID, Edit_ShowGlyphs_Label, Edit_Group, false, true, EditorCommands.ShowGlyphs));
            AddToDictionary(CreateActionViewModel(Edit_ShowTableProperties_ID, Edit_ShowTableProperties_Label, Edit_Group, false, true, EditorCommands.ShowTableProperties));
            AddToDictionary(CreateActionViewModel(Edit_ShowTableBorderProperties_ID, Edit_ShowTableBorderProperties_Label, Edit_Group, false, true, EditorCommands.ShowTableBorderProperties));
            AddToDictionary(CreateActionViewModel(Edit_SplitCellVertically_ID, Edit_SplitCellVertically_Label, Edit_Group, false, true, EditorCommands.SplitCellVertically));
            AddToDictionary(CreateActionViewModel(Edit_SplitCellHorizontally_ID, Edit_SplitCellHorizontally_Label, Edit_Group, false, true, EditorCommands.SplitCellHorizontally));
            // Stop, like Undo further down, uses an ApplicationCommands singleton and therefore
            // clears the editor-command flag.
            AddToDictionary(CreateActionViewModel(Edit_Stop_ID, Edit_Stop_Label, Edit_Group, false, false, ApplicationCommands.Stop));
            AddToDictionary(CreateActionViewModel(Edit_ToggleCase_ID, Edit_ToggleCase_Label, Edit_Group, false, true, EditorCommands.ToggleCase));
            AddToDictionary(CreateActionViewModel(Edit_ToggleScayt_ID, Edit_ToggleScayt_Label, Edit_Group, false, true, EditorCommands.ToggleScayt));
            AddToDictionary(CreateActionViewModel(Edit_Undo_ID, Edit_Undo_Label, Edit_Group, false, false, ApplicationCommands.Undo));
            // Every Format entry passes an EditorCommands command with the editor-command flag set
            // and the hot-key flag cleared.
            AddToDictionary(CreateActionViewModel(Format_AlignLeft_ID, Format_AlignLeft_Label, Format_Group, false, true, EditorCommands.AlignLeft));
            AddToDictionary(CreateActionViewModel(Format_AlignCenter_ID, Format_AlignCenter_Label, Format_Group, false, true, EditorCommands.AlignCenter));
            AddToDictionary(CreateActionViewModel(Format_AlignRight_ID, Format_AlignRight_Label, Format_Group, false, true, EditorCommands.AlignRight));
            AddToDictionary(CreateActionViewModel(Format_AlignJustify_ID, Format_AlignJustify_Label, Format_Group, false, true, EditorCommands.AlignJustify));
            AddToDictionary(CreateActionViewModel(Format_Bold_ID, Format_Bold_Label, Format_Group, false, true, EditorCommands.Bold));
            AddToDictionary(CreateActionViewModel(Format_BulletedList_ID, Format_BulletedList_Label, Format_Group, false, true, EditorCommands.BulletedList));
            AddToDictionary(CreateActionViewModel(Format_Italic_ID, Format_Italic_Label, Format_Group, false, true, EditorCommands.Italic));
            AddToDictionary(CreateActionViewModel(Format_Indent_ID, Format_Indent_Label, Format_Group, false, true, EditorCommands.Indent));
            AddToDictionary(CreateActionViewModel(Format_NumberedList_ID, Format_NumberedList_Label, Format_Group, false, true, EditorCommands.NumberedList));
            // The Unindent ID is paired with EditorCommands.Outdent. The key and the label stay
            // "Unindent" while the command object is Outdent.
            AddToDictionary(CreateActionViewModel(Format_Unindent_ID, Format_Unindent_Label, Format_Group, false, true, EditorCommands.Outdent));
            AddToDictionary(CreateActionViewModel(Format_RemoveFormat_ID, Format_RemoveFormat_Label, Format_Group, false, true, EditorCommands.RemoveFormat));
            AddToDictionary(CreateActionViewModel(Format_Strike_ID, Format_Strike_Label, Format_Group, false, true, EditorCommands.Strike));
            AddToDictionary(CreateActionViewModel(Format_Superscript_ID, Format_Superscript_Label, Format_Group, false, true, EditorCommands.Superscript));
            AddToDictionary(CreateActionViewModel(Format_Subscript_ID, Format_Subscript_Label, Format_Group, false, true, EditorCommands.Subscript));
            AddToDictionary(CreateActionViewModel(Format_Underline_ID, Format_Underline_Label, Format_Group, false, true, EditorCommands.Underline));
            // The three Help entries pass literal strings for label and group. "Help" here has the
            // same value as Help_Group, so these actions still group with anything keyed on that
            // constant.
            AddToDictionary(CreateActionViewModel(Help_InScribeWebsite_ID, "Help", "Help", false, false));
            AddToDictionary(CreateActionViewModel(Help_Knowledgebase_ID, "Knowledgebase", "Help", false, false));
            AddToDictionary(CreateActionViewModel(Help_Support_ID, "Support", "Help", false, false));
            // The InScribe entries carry no command. Exit and Jump below use literal labels that
            // equal their label constants.
            AddToDictionary(CreateActionViewModel(InScribe_AddQARating_ID, InScribe_AddQARating_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_BackupPersonalFiles_ID, InScribe_BackupPersonalFiles_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_Exit_ID, "Exit", InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_ExplorePersonalFiles_ID, InScribe_ExplorePersonalFiles_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_Jump_ID, "Jump", InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_RemoveQARating_ID, InScribe_RemoveQARating_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_ResetPanelSizes_ID, InScribe_ResetPanelSizes_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_RestorePersonalFiles_ID, InScribe_RestorePersonalFiles_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_ShowAutoText_ID, InScribe_ShowAutoText_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_ShowOptions_ID, InScribe_ShowOptions_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_ShowShortcutKeyList_ID, InScribe_ShowShortcutKeyList_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_StopDownloads_ID, InScribe_StopDownloads_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_ToggleRibbonShortcuts_ID, InScribe_ToggleRibbonShortcuts_Label, InScribe_Group, false, false));
            AddToDictionary(CreateActionViewModel(InScribe_ViewFeedback_ID, InScribe_ViewFeedback_Label, InScribe_Group, false, false));
            // The Jump_* actions are registered with Transcription_Group, not Jump_Group.
            // GetAllActions therefore reports "Transcription" as the Group of each of them.
            AddToDictionary(CreateActionViewModel(Jump_JumpToAppointmentDate_ID, Jump_JumpToAppointmentDate_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToAssociates_ID, Jump_JumpToAssociates_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToAuthor_ID, Jump_JumpToAuthor_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToBirthDate_ID, Jump_JumpToBirthDate_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToComments_ID, Jump_JumpToComments_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToCommentTags_ID, Jump_JumpToCommentTags_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToDocumentType_ID, Jump_JumpToDocumentType_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToGender_ID, Jump_JumpToGender_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToLocation_ID, Jump_JumpToLocation_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToNextField_ID, Jump_JumpToNextField_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToOrderNumber_ID, Jump_JumpToOrderNumber_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToPatientID_ID, Jump_JumpToPatientID_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToPatientName_ID, Jump_JumpToPatientName_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToPatientLetter_ID, Jump_JumpToPatientLetter_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToQARatings_ID, Jump_JumpToQARatings_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToSignatures_ID, Jump_JumpToSignatures_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToUserField1_ID, Jump_JumpToUserField1_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToUserField2_ID, Jump_JumpToUserField2_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToUserField3_ID, Jump_JumpToUserField3_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToUserField4_ID, Jump_JumpToUserField4_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToUserField5_ID, Jump_JumpToUserField5_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Jump_JumpToSTTDraft_ID, Jump_JumpToSTTDraft_Label, Transcription_Group, false, false));
            // The MT and Templates entries that follow carry no command and clear both flags.
            AddToDictionary(CreateActionViewModel(MT_ShowMTNotes_ID, MT_ShowMTNotes_Label, MT_Group, false, false));
            AddToDictionary(CreateActionViewModel(MT_ShowPool_ID, MT_ShowPool_Label, MT_Group, false, false));
            AddToDictionary(CreateActionViewModel(MT_ShowTranscriptionLog_ID, MT_ShowTranscriptionLog_Label, MT_Group, false, false));
            AddToDictionary(CreateActionViewModel(Templates_GetDictationTemplates_ID, Templates_GetDictationTemplates_Label, Templates_Group, false, false));
            AddToDictionary(CreateActionViewModel(Templates_GetDocumentTemplates_ID, Templates_GetDocumentTemplates_Label, Templates_Group, false, false));
            // AddSection is the one Transcription entry registered with both flags true. It is
            // bound to EditorCommands.AddSection; AddSubsection next to it is not flagged as a hot
            // key.
            AddToDictionary(CreateActionViewModel(Transcription_AddSection_ID, Transcription_AddSection_Label, Transcription_Group, true, true, EditorCommands.AddSection));
            AddToDictionary(CreateActionViewModel(Transcription_AddSubsection_ID, Transcription_AddSubsection_Label, Transcription_Group, false, true, EditorCommands.AddSubsection));
            AddToDictionary(CreateActionViewModel(Transcription_AppendByTID_ID, Transcription_AppendByTID_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_ClearRemainingFields_ID, Transcription_ClearRemainingFields_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_CompleteTranscription_ID, Transcription_CompleteTranscription_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_CopyDictation_ID, Transcription_CopyDictation_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_CopyDictationAndHeader_ID, Transcription_CopyDictationAndHeader_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_CopyTranscription_ID, Transcription_CopyTranscription_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_DecreaseZoomLevel_ID, Transcription_DecreaseZoomLevel_Label, Transcription_Group, false, false));
            // DemoteSection is an editor command, while the surrounding zoom, copy and download
            // entries pass no command and clear the editor-command flag.
            AddToDictionary(CreateActionViewModel(Transcription_DemoteSection_ID, Transcription_DemoteSection_Label, Transcription_Group, false, true, EditorCommands.DemoteSection));
            AddToDictionary(CreateActionViewModel(Transcription_DownloadNextJob_ID, Transcription_DownloadNextJob_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_FindExistingTranscription_ID, Transcription_FindExistingTranscription_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_GetCharacterCount_ID, Transcription_GetCharacterCount_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_IncreaseZoomLevel_ID, Transcription_IncreaseZoomLevel_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_InsertAuthor_ID, Transcription_InsertAuthor_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_InsertAssociate_ID, Transcription_InsertAssociate_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_InvalidateTranscription_ID, Transcription_InvalidateTranscription_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_JumpToEditor_ID, Transcription_JumpToEditor_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_LockTranscription_ID, Transcription_LockTranscription_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_MarkForClientReview_ID, Transcription_MarkForClientReview_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_MarkForQA_ID, Transcription_MarkForQA_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_MaximizeEditor_ID, Transcription_MaximizeEditor_Label, Transcription_Group, false, false));
            // The four section-move entries each pass a distinct EditorCommands command, so all
            // four pass the command-uniqueness check.
            AddToDictionary(CreateActionViewModel(Transcription_MoveSectionUp_ID, Transcription_MoveSectionUp_Label, Transcription_Group, false, true, EditorCommands.MoveSectionUp));
            AddToDictionary(CreateActionViewModel(Transcription_MoveSectionDown_ID, Transcription_MoveSectionDown_Label, Transcription_Group, false, true, EditorCommands.MoveSectionDown));
            AddToDictionary(CreateActionViewModel(Transcription_MoveSectionContentUp_ID, Transcription_MoveSectionContentUp_Label, Transcription_Group, false, true, EditorCommands.MoveSectionContentUp));
            AddToDictionary(CreateActionViewModel(Transcription_MoveSectionContentDown_ID, Transcription_MoveSectionContentDown_Label, Transcription_Group, false, true, EditorCommands.MoveSectionContentDown));
            AddToDictionary(CreateActionViewModel(Transcription_NewTranscription_ID, Transcription_NewTranscription_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_NextTranscription_ID, Transcription_NextTranscription_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_DownloadNextJob_ID, Transcription_Next_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_PreviousTranscription_ID, Transcription_PreviousTranscription_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_PreviewTranscription_ID, Transcription_PreviewTranscription_Label, Transcription_Group, false, false));
            // PromoteSubsection is registered with EditorCommands.PromoteSection. Renaming either
            // side does not affect the other, because the link exists only in this call.
            AddToDictionary(CreateActionViewModel(Transcription_PromoteSubsection_ID, Transcription_PromoteSubsection_Label, Transcription_Group, false, true, EditorCommands.PromoteSection));
            AddToDictionary(CreateActionViewModel(Transcription_RemoveSection_ID, Transcription_RemoveSection_Label, Transcription_Group, false, true, EditorCommands.RemoveSection));
            AddToDictionary(CreateActionViewModel(Transcription_RemoveSectionContents_ID, Transcription_RemoveSectionContents_Label, Transcription_Group, false, true, EditorCommands.RemoveSectionContents));
            AddToDictionary(CreateActionViewModel(Transcription_Repool_ID, Transcription_Repool_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_Save_ID, Transcription_Save_Label, Transcription_Group, false, false));
            // SectionProperties and SetZoomLevel are editor commands. SetDefaultZoomLevel between
            // them carries no command.
            AddToDictionary(CreateActionViewModel(Transcription_SectionProperties_ID, Transcription_SectionProperties_Label, Transcription_Group, false, true, EditorCommands.SectionProperties));
            AddToDictionary(CreateActionViewModel(Transcription_SetDefaultZoomLevel_ID, Transcription_SetDefaultZoomLevel_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_SetZoomLevel_ID, Transcription_SetZoomLevel_Label, Transcription_Group, false, true, EditorCommands.SetZoomLevel));
            AddToDictionary(CreateActionViewModel(Transcription_SetPlaybackRate_ID, Transcription_SetPlaybackRate_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_SetVolume_ID, Transcription_SetVolume_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_ShowCharacterMap_ID, Transcription_ShowCharacterMap_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_ShowDictationDetails_ID, Transcription_ShowDictationDetails_Label, Transcription_Group, false, false));
            // SpellCheck is bound to EditorCommands.SpellCheck, while SpellCheckOptions on the
            // next line has no command. Of the two, only SpellCheck sets the editor-command flag.
            AddToDictionary(CreateActionViewModel(Transcription_SpellCheck_ID, Transcription_SpellCheck_Label, Transcription_Group, false, true, EditorCommands.SpellCheck));
            AddToDictionary(CreateActionViewModel(Transcription_SpellCheckOptions_ID, Transcription_SpellCheckOptions_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_SplitTranscription_ID, Transcription_SplitTranscription_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_Upload_ID, Transcription_Upload_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_ViewPriorTranscriptions_ID, Transcription_ViewPriorTranscriptions_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_ReprocessInstaNote_ID, Transcription_ReprocessInstaNote_Label, Transcription_Group, false, false));
            AddToDictionary(CreateActionViewModel(Transcription_HighlightMedicalTerms_ID, Transcription_HighlightMedicalTerms_Label, Transcription_Group, false, false));
            // This is the last registration. After it the dictionary holds every accepted entry,
            // and GetAllActions reports them.
            AddToDictionary(CreateActionViewModel(Transcription_HighlightPHITerms_ID, Transcription_HighlightPHITerms_Label, Transcription_Group, false, false));
        }
        finally
        {
            // Runs whether registration finished or threw, so every Start written above is matched
            // by a Stop.
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Copies its arguments onto a new ActionViewModel and does nothing else: no validation and no
    /// tracing. When no command is given, the view model's Command stays null, and AddToDictionary
    /// then skips its command-uniqueness check.
    /// </summary>
    private static ActionViewModel CreateActionViewModel(string id, string label, string group, bool isValidHotKey, bool isEditorCommand, RoutedCommand? command = null)
    {
        return new ActionViewModel
        {
            Id = id,
            Label = label,
            Group = group,
            Command = command,
            IsValidHotKey = isValidHotKey,
            IsEditorCommand = isEditorCommand
        };
    }

    /// <summary>
    /// Adds the view model under its Id unless that Id or its non-null Command is already present.
    /// A rejection only writes an Error trace and returns, so Initialize never sees a failure. The
    /// Id must not be null, because Dictionary.Add throws ArgumentNullException for a null key.
    /// </summary>
    private void AddToDictionary(ActionViewModel actionViewModel)
    {
        // Writes the Start event before any check, so even a rejected entry leaves a Start/Stop
        // pair in the trace naming its Id.
        traceSource.TraceEvent(TraceEventType.Start, 0, "addToDictionary: {0}", actionViewModel.Id);
        try
        {
            // This scans every existing pair and compares keys with string ==, which is ordinal
            // and case-sensitive like the dictionary's comparer. For example, a second "Copy" is
            // rejected, while "copy" would be accepted as a different key.
            if (actionDictionary.Any(i => i.Key == actionViewModel.Id))
            {
                // The first registration wins. The later view model is discarded, and only this
                // Error trace records that it was refused.
                traceSource.TraceEvent(TraceEventType.Error, 0, "Action ID already exists: {0}", actionViewModel.Id);
                return;
            }

            // The check runs only for a non-null command. Otherwise every command-less action
            // after the first would be rejected as a duplicate of null. Matching uses == on the
            // command objects, which compares references. For example, after Edit_Copy_ID
            // registers ApplicationCommands.Copy, any other ID passed with
            // ApplicationCommands.Copy is refused, and the message names the refused ID, not the
            // one that holds the command. Both scans together make registration cost grow with the
            // square of the number of entries.
            if (actionViewModel.Command != null && actionDictionary.Any(i => i.Value.Command == actionViewModel.Command))
            {
                traceSource.TraceEvent(TraceEventType.Error, 0, "Command already exists for Action ID: {0}", actionViewModel.Id);
                return;
            }
            // This is reached only when both checks passed. The key is therefore new, and Add
            // cannot throw a duplicate-key exception here.
            actionDictionary.Add(actionViewModel.Id, actionViewModel);
        }
        finally
        {
            // Runs on both early returns and on an exception from Add, keeping the trace pairs
            // balanced.
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Resolves an ID to its registered view model, or to UnassignedAction otherwise. The shown
    /// paths never return null despite the nullable return type. The returned object is the stored
    /// instance, not a copy.
    /// </summary>
    public ActionViewModel? GetAction(string? id)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "GetAction: {0}", id);
        try
        {
            // A null, empty or whitespace-only ID short-circuits to the placeholder. This also
            // keeps a null ID away from TryGetValue, which would throw ArgumentNullException. For
            // example, GetAction("   ") returns UnassignedAction without any lookup.
            if (string.IsNullOrWhiteSpace(id))
            {
                return UnassignedAction;
            }

            // The lookup is exact and case-sensitive. For example, GetAction("Bold") returns the
            // Format_Bold_ID entry, while GetAction("bold") falls through to the placeholder.
            if (actionDictionary.TryGetValue(id, out var actionViewModel))
            {
                return actionViewModel;
            }

            // An unknown ID yields the same shared placeholder as a blank one. Callers therefore
            // cannot tell "never registered" from "no ID given" by the result alone.
            return UnassignedAction;
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Returns a summary of every registered action. The placeholder and the command are left out.
    /// The result is a new list, so adding to or removing from it does not touch the dictionary.
    /// </summary>
    public IEnumerable<ActionReference> GetAllActions()
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "GetAllActions");
        try
        {
            // Each call builds a fresh list. The caller owns the result, and later registrations
            // or overrides are not reflected in a list obtained earlier.
            List<ActionReference> actions = new List<ActionReference>();
            foreach (var pair in actionDictionary)
            {
                // Each ActionReference is a new object holding the key, group, label and FullLabel
                // read from the view model at this moment. Its order follows dictionary
                // enumeration, which Dictionary does not guarantee to match insertion order.
                actions.Add(new ActionReference
                {
                    Id = pair.Key,
                    Group = pair.Value.Group,
                    Label = pair.Value.Label,
                    FullLabel = pair.Value.FullLabel
                });
            }

            // The result is empty if Initialize has not run, because no other code shown fills the
            // dictionary.
            return actions;
        }
        finally
        {
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }

    /// <summary>
    /// Replaces the command on a registered action in place and ignores an unknown ID. It takes any
    /// ICommand, including null to clear one, and, unlike registration, makes no check for that
    /// command already being bound elsewhere. The ID must not be null, because TryGetValue throws
    /// ArgumentNullException for a null key.
    /// </summary>
    public void TryOverrideCommandForAction(string id, ICommand? command)
    {
        traceSource.TraceEvent(TraceEventType.Start, 0, "OverrideCommandForAction: {0}", id);
        try
        {
            // An ID that is not registered is a silent no-op: nothing is added, and no error is
            // traced, only the Start/Stop pair.
            if (actionDictionary.TryGetValue(id, out var actionViewModel))
            {
                // The assignment mutates the stored view model. Any caller already holding it from
                // GetAction sees the new command without fetching it again.
                actionViewModel.Command = command;
            }
        }
        finally
        {
            // Closes the trace pair for both outcomes, whether the ID was found or not.
            traceSource.TraceEvent(TraceEventType.Stop, 0);
        }
    }
}
