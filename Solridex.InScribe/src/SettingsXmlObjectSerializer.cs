/*
 * Writes a ShortcutSettings object as XML child elements inside an element its caller has already
 * opened, then closes that element. It first makes sure NAMESPACE_Settings has a prefix in scope.
 * It then checks the object's properties in a fixed order and skips every one that is null. Simple
 * values become complete elements holding their ToString text. Shortcuts, FontSize,
 * CustomShortcuts and SelectedShortcuts are opened here and passed, with the same XmlWriter, to
 * serializer fields of this class that write their content. The order of the checks is the order
 * of the elements in the output.
 */
using System ;
using System . Collections . Generic ;
using System . Linq ;
using System . Text ;
using System . Runtime . InteropServices ;
using System . Xml ;
using System . Xml . Serialization ;
using System . Threading . Tasks ;
using Solridex . Core ;
using Solridex . InScribe . Subsystems . Settings . Entities ;
namespace Solridex . InScribe . Subsystems . Settings {
public partial class SettingsXmlObjectSerializer : IXmlSerializer < AuthorPlaybackSettings > , IXmlSerializer < AutoTextSettings > , IXmlSerializer < FootPedalDeviceButtonMapping > , IXmlSerializer < FootPedalSettings > , IXmlSerializer < FunctionKeyAssignments > , IXmlSerializer < MTNoteSettings > , IXmlSerializer < PlaybackSettings > , IXmlSerializer < ProblemListSettings > , IXmlSerializer < PromptSettings > , IXmlSerializer < QAFeedbackSettings > , IXmlSerializer < SearchSettings > , IXmlSerializer < global::Solridex . InScribe . Subsystems . Settings . Entities . Settings > , IXmlSerializer < PriorTranscriptionsSettings > , IXmlSerializer < PreviewTranscriptionSettings > , IXmlSerializer < DictationTemplateSettings > , IXmlSerializer < ArtifactSearchSettings > , IXmlSerializer < AssociateDetailsSettings > , IXmlSerializer < AssociateSearchSettings > , IXmlSerializer < PatientDetailsSettings > , IXmlSerializer < TranscriptionPoolSettings > , IXmlSerializer < Solridex . InScribe . Subsystems . Shortcuts . Entities . Shortcut > , IXmlSerializer < ShortcutSettings > , IXmlSerializer < DictionaryFileSettings > , IXmlSerializer < SpellcheckSettings > , IXmlSerializer < ToolBarConfiguration > , IXmlSerializer < TranscriptionistFeedbackView > , IXmlSerializer < AssociateSettings > , IXmlSerializer < User > , IXmlSerializer < WindowConfiguration > , IXmlSerializer < DataGridColumnSettings > , IXmlSerializer < DataGridSettings > , IXmlSerializer < HeaderConfigurationSettings > {
/// <summary>
/// Explicit interface implementation, so it can only be reached through an
/// IXmlSerializer&lt;ShortcutSettings&gt; reference, not as a public method of the class.
/// Precondition: the start tag for this object must still be open on xmlWriter. The method may add
/// an attribute first, and it ends with WriteEndElement without writing a start tag of its own. A
/// null element throws NullReferenceException at element.Shortcuts, and the namespace declaration
/// may already have been written by then.
/// </summary>
async Task IXmlSerializer<ShortcutSettings>.SerializeAsync(ShortcutSettings element, XmlWriter xmlWriter)
{
// LookupPrefix returns null when no prefix is bound to NAMESPACE_Settings in the current scope.
// Declaring the namespace only in that case avoids a redundant xmlns attribute when an enclosing
// element already carries the binding, and keeps whatever prefix that element chose.
if (xmlWriter . LookupPrefix ( NAMESPACE_Settings ) == null) {
// With "xmlns" as the prefix and "Settings" as the local name, this writes xmlns:Settings="…" on
// the open start tag, binding the prefix Settings to NAMESPACE_Settings. Every element below names
// that namespace, so the writer emits each one as Settings:Name. This must come before the first
// child element, because attributes can only be added while the start tag is still open.
xmlWriter . WriteAttributeString ( "xmlns" , "Settings" , null , NAMESPACE_Settings );
}
// A null Shortcuts produces no element at all, not an empty one. Every property below follows the
// same rule, so absence in the output is how null is stored.
if (element . Shortcuts != null)
{
// The start tag opened here is not closed in this method. The called serializer writes the content
// and must write the matching end tag. This is the same contract this method keeps with its own
// caller by ending with WriteEndElement.
xmlWriter . WriteStartElement ( "Shortcuts" , NAMESPACE_Settings );
// Awaited before the next property is checked, so the nested output is complete before anything
// else goes to the shared writer and elements never interleave. externalSerializer11 receives the
// same writer, now positioned inside the Shortcuts element.
await externalSerializer11 . SerializeAsync ( element . Shortcuts , xmlWriter );
}
// FontSize is the one font-related value handed to a serializer rather than written with ToString,
// so its text form is decided by externalSerializer2. The null test here still decides whether the
// element exists.
if (element . FontSize != null)
{
xmlWriter . WriteStartElement ( "FontSize" , NAMESPACE_Settings );
// Like the Shortcuts call, this leaves the FontSize element for externalSerializer2 to close. If
// it stayed open, DisableShortcutsforRepoolAndInvalidate and every later element would be nested
// inside FontSize.
await externalSerializer2 . SerializeAsync ( element . FontSize , xmlWriter );
}
// From here most properties follow one pattern: a null test that guards the .Value read, then
// WriteElementString. That call writes the start tag, the text and the end tag at once, so these
// blocks leave nothing open.
if (element . DisableShortcutsforRepoolAndInvalidate != null)
{
// The element names are string literals, not taken from the property names. Renaming a property
// leaves the XML unchanged, while editing a literal changes the element that is written. Example:
// a value printing as True gives
// <Settings:DisableShortcutsforRepoolAndInvalidate>True</Settings:DisableShortcutsforRepoolAndInvalidate>
// when the prefix was declared above.
xmlWriter . WriteElementString ( "DisableShortcutsforRepoolAndInvalidate" , NAMESPACE_Settings , element . DisableShortcutsforRepoolAndInvalidate . Value . ToString ());
}
if (element . ShowFavorites != null)
{
// The text is whatever .Value.ToString() returns, not an XmlConvert form. For a bool that is
// "True" or "False" with a capital letter, and for numeric types it follows the current culture.
xmlWriter . WriteElementString ( "ShowFavorites" , NAMESPACE_Settings , element . ShowFavorites . Value . ToString ());
}
// The section-expanded values through JumpSectionExpanded are independent of one another. Each is
// written or skipped on its own, so any subset may appear, always in this relative order.
if (element . NavigationSectionExpanded != null)
{
xmlWriter . WriteElementString ( "NavigationSectionExpanded" , NAMESPACE_Settings , element . NavigationSectionExpanded . Value . ToString ());
}
if (element . EditingSectionExpanded != null)
{
xmlWriter . WriteElementString ( "EditingSectionExpanded" , NAMESPACE_Settings , element . EditingSectionExpanded . Value . ToString ());
}
if (element . FormattingSectionExpanded != null)
{
xmlWriter . WriteElementString ( "FormattingSectionExpanded" , NAMESPACE_Settings , element . FormattingSectionExpanded . Value . ToString ());
}
if (element . PlaybackSectionExpanded != null)
{
xmlWriter . WriteElementString ( "PlaybackSectionExpanded" , NAMESPACE_Settings , element . PlaybackSectionExpanded . Value . ToString ());
}
if (element . AdditionalOptionsSectionExpanded != null)
{
xmlWriter . WriteElementString ( "AdditionalOptionsSectionExpanded" , NAMESPACE_Settings , element . AdditionalOptionsSectionExpanded . Value . ToString ());
}
// JumpSectionExpanded is the last of the section-expanded values and is followed by
// CustomShortcuts, a delegated property, so the output switches here from flat elements back to a
// nested one.
if (element . JumpSectionExpanded != null)
{
xmlWriter . WriteElementString ( "JumpSectionExpanded" , NAMESPACE_Settings , element . JumpSectionExpanded . Value . ToString ());
}
// Handled like Shortcuts but through internalSerializer17. Only null is skipped, so a non-null but
// empty collection still opens the CustomShortcuts element and leaves its content, possibly none,
// to that serializer.
if (element . CustomShortcuts != null)
{
xmlWriter . WriteStartElement ( "CustomShortcuts" , NAMESPACE_Settings );
// Awaited for the same reason as the Shortcuts call: the shared writer must not receive
// SelectedShortcuts until this nested content and its end tag are written.
await internalSerializer17 . SerializeAsync ( element . CustomShortcuts , xmlWriter );
}
// SelectedShortcuts is the last delegated property. The method awaits exactly four calls: this one
// and those for Shortcuts, FontSize and CustomShortcuts. Every later block is plain synchronous
// writing.
if (element . SelectedShortcuts != null)
{
xmlWriter . WriteStartElement ( "SelectedShortcuts" , NAMESPACE_Settings );
// Once this await completes, the rest of the method runs to the end without yielding, since no
// further await follows.
await internalSerializer21 . SerializeAsync ( element . SelectedShortcuts , xmlWriter );
}
// The long run of values ending in Selected starts here. Each block maps one property to one
// element whose literal matches its name. Nothing sorts or groups them, so a new value appears in
// the output exactly where its block is inserted.
if (element . MoveToPreviousParagraphSelected != null)
{
xmlWriter . WriteElementString ( "MoveToPreviousParagraphSelected" , NAMESPACE_Settings , element . MoveToPreviousParagraphSelected . Value . ToString ());
}
if (element . MoveToNextParagraphSelected != null)
{
xmlWriter . WriteElementString ( "MoveToNextParagraphSelected" , NAMESPACE_Settings , element . MoveToNextParagraphSelected . Value . ToString ());
}
if (element . MoveToNextWordSelected != null)
{
xmlWriter . WriteElementString ( "MoveToNextWordSelected" , NAMESPACE_Settings , element . MoveToNextWordSelected . Value . ToString ());
}
if (element . MoveToPreviousWordSelected != null)
{
xmlWriter . WriteElementString ( "MoveToPreviousWordSelected" , NAMESPACE_Settings , element . MoveToPreviousWordSelected . Value . ToString ());
}
// The writer uses the exact casing of each literal, and XML names are case-sensitive, so a literal
// that differs only in case from an existing one produces a different element.
if (element . MoveToTopOfReportOrSectionSelected != null)
{
xmlWriter . WriteElementString ( "MoveToTopOfReportOrSectionSelected" , NAMESPACE_Settings , element . MoveToTopOfReportOrSectionSelected . Value . ToString ());
}
if (element . MoveToBottomOfReportOrSectionSelected != null)
{
xmlWriter . WriteElementString ( "MoveToBottomOfReportOrSectionSelected" , NAMESPACE_Settings , element . MoveToBottomOfReportOrSectionSelected . Value . ToString ());
}
if (element . ScrollToTopOfReportSelected != null)
{
xmlWriter . WriteElementString ( "ScrollToTopOfReportSelected" , NAMESPACE_Settings , element . ScrollToTopOfReportSelected . Value . ToString ());
}
if (element . ScrollToBottomOfReportSelected != null)
{
xmlWriter . WriteElementString ( "ScrollToBottomOfReportSelected" , NAMESPACE_Settings , element . ScrollToBottomOfReportSelected . Value . ToString ());
}
if (element . MoveToStartOfLineSelected != null)
{
xmlWriter . WriteElementString ( "MoveToStartOfLineSelected" , NAMESPACE_Settings , element . MoveToStartOfLineSelected . Value . ToString ());
}
if (element . MoveToEndOfLineSelected != null)
{
xmlWriter . WriteElementString ( "MoveToEndOfLineSelected" , NAMESPACE_Settings , element . MoveToEndOfLineSelected . Value . ToString ());
}
// Example: if MoveToEndOfLineSelected is null and this value is set, the output goes straight from
// the MoveToStartOfLineSelected element, if present, to this one. No placeholder marks the gap, so
// an element's position does not show how many values were skipped.
if (element . SelectPreviousParagraphSelected != null)
{
xmlWriter . WriteElementString ( "SelectPreviousParagraphSelected" , NAMESPACE_Settings , element . SelectPreviousParagraphSelected . Value . ToString ());
}
if (element . SelectNextParagraphSelected != null)
{
xmlWriter . WriteElementString ( "SelectNextParagraphSelected" , NAMESPACE_Settings , element . SelectNextParagraphSelected . Value . ToString ());
}
if (element . SelectNextWordSelected != null)
{
xmlWriter . WriteElementString ( "SelectNextWordSelected" , NAMESPACE_Settings , element . SelectNextWordSelected . Value . ToString ());
}
if (element . SelectPreviousWordSelected != null)
{
xmlWriter . WriteElementString ( "SelectPreviousWordSelected" , NAMESPACE_Settings , element . SelectPreviousWordSelected . Value . ToString ());
}
if (element . SelectStartOfLineSelected != null)
{
xmlWriter . WriteElementString ( "SelectStartOfLineSelected" , NAMESPACE_Settings , element . SelectStartOfLineSelected . Value . ToString ());
}
if (element . SelectEndOfLineSelected != null)
{
xmlWriter . WriteElementString ( "SelectEndOfLineSelected" , NAMESPACE_Settings , element . SelectEndOfLineSelected . Value . ToString ());
}
// WriteElementString escapes characters such as < and & in the text it is given. ToString output
// therefore needs no escaping of its own here to keep the document well formed.
if (element . SaveSelected != null)
{
xmlWriter . WriteElementString ( "SaveSelected" , NAMESPACE_Settings , element . SaveSelected . Value . ToString ());
}
if (element . ExitSelected != null)
{
xmlWriter . WriteElementString ( "ExitSelected" , NAMESPACE_Settings , element . ExitSelected . Value . ToString ());
}
if (element . CompleteTranscriptionSelected != null)
{
xmlWriter . WriteElementString ( "CompleteTranscriptionSelected" , NAMESPACE_Settings , element . CompleteTranscriptionSelected . Value . ToString ());
}
// Edge case: if every property is null, only the xmlns attribute, when needed, is written between
// the caller's start tag and the end tag, so the object's element ends up empty.
if (element . ShowPoolSelected != null)
{
xmlWriter . WriteElementString ( "ShowPoolSelected" , NAMESPACE_Settings , element . ShowPoolSelected . Value . ToString ());
}
if (element . ShowOptionsSelected != null)
{
xmlWriter . WriteElementString ( "ShowOptionsSelected" , NAMESPACE_Settings , element . ShowOptionsSelected . Value . ToString ());
}
if (element . NewTranscriptionSelected != null)
{
xmlWriter . WriteElementString ( "NewTranscriptionSelected" , NAMESPACE_Settings , element . NewTranscriptionSelected . Value . ToString ());
}
if (element . MarkForQASelected != null)
{
xmlWriter . WriteElementString ( "MarkForQASelected" , NAMESPACE_Settings , element . MarkForQASelected . Value . ToString ());
}
if (element . MarkForReviewSelected != null)
{
xmlWriter . WriteElementString ( "MarkForReviewSelected" , NAMESPACE_Settings , element . MarkForReviewSelected . Value . ToString ());
}
if (element . DownloadNextJobSelected != null)
{
xmlWriter . WriteElementString ( "DownloadNextJobSelected" , NAMESPACE_Settings , element . DownloadNextJobSelected . Value . ToString ());
}
if (element . UploadJobsSelected != null)
{
xmlWriter . WriteElementString ( "UploadJobsSelected" , NAMESPACE_Settings , element . UploadJobsSelected . Value . ToString ());
}
// Only null counts as absent. A value equal to its type's default, such as false or 0, is still
// written, so an unset value and a stored default stay distinct in the output.
if (element . SearchPatientsByIDSelected != null)
{
xmlWriter . WriteElementString ( "SearchPatientsByIDSelected" , NAMESPACE_Settings , element . SearchPatientsByIDSelected . Value . ToString ());
}
if (element . SearchPatientsByNameSelected != null)
{
xmlWriter . WriteElementString ( "SearchPatientsByNameSelected" , NAMESPACE_Settings , element . SearchPatientsByNameSelected . Value . ToString ());
}
if (element . SearchPatientsByFullNameSelected != null)
{
xmlWriter . WriteElementString ( "SearchPatientsByFullNameSelected" , NAMESPACE_Settings , element . SearchPatientsByFullNameSelected . Value . ToString ());
}
if (element . SearchAppointmentsByAuthorSelected != null)
{
xmlWriter . WriteElementString ( "SearchAppointmentsByAuthorSelected" , NAMESPACE_Settings , element . SearchAppointmentsByAuthorSelected . Value . ToString ());
}
if (element . SearchAppointmentsByPatientSelected != null)
{
xmlWriter . WriteElementString ( "SearchAppointmentsByPatientSelected" , NAMESPACE_Settings , element . SearchAppointmentsByPatientSelected . Value . ToString ());
}
if (element . SearchAppointmentsByOrderNumberSelected != null)
{
xmlWriter . WriteElementString ( "SearchAppointmentsByOrderNumberSelected" , NAMESPACE_Settings , element . SearchAppointmentsByOrderNumberSelected . Value . ToString ());
}
// Every block here is closed within the same call by WriteElementString, so the writer's nesting
// depth is the same before and after each block.
if (element . EditPatientSelected != null)
{
xmlWriter . WriteElementString ( "EditPatientSelected" , NAMESPACE_Settings , element . EditPatientSelected . Value . ToString ());
}
if (element . SelectNextJobSelected != null)
{
xmlWriter . WriteElementString ( "SelectNextJobSelected" , NAMESPACE_Settings , element . SelectNextJobSelected . Value . ToString ());
}
if (element . SelectPreviousJobSelected != null)
{
xmlWriter . WriteElementString ( "SelectPreviousJobSelected" , NAMESPACE_Settings , element . SelectPreviousJobSelected . Value . ToString ());
}
// Each literal is only the local part of the name, and the writer supplies the prefix bound to
// NAMESPACE_Settings. Changing the prefix declared at the top therefore changes every element's
// qualified name without touching these strings.
if (element . MarkDictationIndexSelected != null)
{
xmlWriter . WriteElementString ( "MarkDictationIndexSelected" , NAMESPACE_Settings , element . MarkDictationIndexSelected . Value . ToString ());
}
if (element . JumpToDictationIndexSelected != null)
{
xmlWriter . WriteElementString ( "JumpToDictationIndexSelected" , NAMESPACE_Settings , element . JumpToDictationIndexSelected . Value . ToString ());
}
if (element . ClearDictationIndexSelected != null)
{
xmlWriter . WriteElementString ( "ClearDictationIndexSelected" , NAMESPACE_Settings , element . ClearDictationIndexSelected . Value . ToString ());
}
// DisableShortcutsforRepoolAndInvalidate near the top, this value and RepoolTranscriptionSelected
// below are separate properties, each tested and written on its own; nothing in this method
// relates them.
if (element . InvalidateTranscriptionSelected != null)
{
xmlWriter . WriteElementString ( "InvalidateTranscriptionSelected" , NAMESPACE_Settings , element . InvalidateTranscriptionSelected . Value . ToString ());
}
if (element . RepoolTranscriptionSelected != null)
{
xmlWriter . WriteElementString ( "RepoolTranscriptionSelected" , NAMESPACE_Settings , element . RepoolTranscriptionSelected . Value . ToString ());
}
if (element . ResetPanelSizesSelected != null)
{
xmlWriter . WriteElementString ( "ResetPanelSizesSelected" , NAMESPACE_Settings , element . ResetPanelSizesSelected . Value . ToString ());
}
if (element . InsertAuthorSelected != null)
{
xmlWriter . WriteElementString ( "InsertAuthorSelected" , NAMESPACE_Settings , element . InsertAuthorSelected . Value . ToString ());
}
if (element . ListDocumentTypesByDescriptionChangedSelected != null)
{
xmlWriter . WriteElementString ( "ListDocumentTypesByDescriptionChangedSelected" , NAMESPACE_Settings , element . ListDocumentTypesByDescriptionChangedSelected . Value . ToString ());
}
// The playback values start here. Like every simple value in the method, they use the synchronous
// WriteElementString rather than an async variant; only the delegated serializers are awaited.
if (element . PlaySelected != null)
{
xmlWriter . WriteElementString ( "PlaySelected" , NAMESPACE_Settings , element . PlaySelected . Value . ToString ());
}
if (element . PauseSelected != null)
{
xmlWriter . WriteElementString ( "PauseSelected" , NAMESPACE_Settings , element . PauseSelected . Value . ToString ());
}
if (element . StopSelected != null)
{
xmlWriter . WriteElementString ( "StopSelected" , NAMESPACE_Settings , element . StopSelected . Value . ToString ());
}
if (element . RewindSelected != null)
{
xmlWriter . WriteElementString ( "RewindSelected" , NAMESPACE_Settings , element . RewindSelected . Value . ToString ());
}
if (element . FastForwardSelected != null)
{
xmlWriter . WriteElementString ( "FastForwardSelected" , NAMESPACE_Settings , element . FastForwardSelected . Value . ToString ());
}
if (element . RestartDictationSelected != null)
{
xmlWriter . WriteElementString ( "RestartDictationSelected" , NAMESPACE_Settings , element . RestartDictationSelected . Value . ToString ());
}
// The rate values are written in the order normal, set, faster, slower. Moving a block changes
// only that order in the output, not what is written.
if (element . SetPlaybackRateToNormalSelected != null)
{
xmlWriter . WriteElementString ( "SetPlaybackRateToNormalSelected" , NAMESPACE_Settings , element . SetPlaybackRateToNormalSelected . Value . ToString ());
}
if (element . SetPlaybackRateSelected != null)
{
xmlWriter . WriteElementString ( "SetPlaybackRateSelected" , NAMESPACE_Settings , element . SetPlaybackRateSelected . Value . ToString ());
}
if (element . SetPlaybackRateFasterSelected != null)
{
xmlWriter . WriteElementString ( "SetPlaybackRateFasterSelected" , NAMESPACE_Settings , element . SetPlaybackRateFasterSelected . Value . ToString ());
}
if (element . SetPlaybackRateSlowerSelected != null)
{
xmlWriter . WriteElementString ( "SetPlaybackRateSlowerSelected" , NAMESPACE_Settings , element . SetPlaybackRateSlowerSelected . Value . ToString ());
}
// With the prefix declared at the top and a value printing as True, this emits
// <Settings:SetVolumeSelected>True</Settings:SetVolumeSelected>. If an enclosing element had bound
// NAMESPACE_Settings to a different prefix, that prefix would appear instead, since no declaration
// was written here.
if (element . SetVolumeSelected != null)
{
xmlWriter . WriteElementString ( "SetVolumeSelected" , NAMESPACE_Settings , element . SetVolumeSelected . Value . ToString ());
}
if (element . SetVolumeSofterSelected != null)
{
xmlWriter . WriteElementString ( "SetVolumeSofterSelected" , NAMESPACE_Settings , element . SetVolumeSofterSelected . Value . ToString ());
}
if (element . SetVolumeLouderSelected != null)
{
xmlWriter . WriteElementString ( "SetVolumeLouderSelected" , NAMESPACE_Settings , element . SetVolumeLouderSelected . Value . ToString ());
}
if (element . InsertDictationIndexSelected != null)
{
xmlWriter . WriteElementString ( "InsertDictationIndexSelected" , NAMESPACE_Settings , element . InsertDictationIndexSelected . Value . ToString ());
}
// Each call passes NAMESPACE_Settings explicitly, so every element stays in that namespace even
// when the caller's element declared a different default namespace.
if (element . CopyTranscriptionSelected != null)
{
xmlWriter . WriteElementString ( "CopyTranscriptionSelected" , NAMESPACE_Settings , element . CopyTranscriptionSelected . Value . ToString ());
}
if (element . CopyDictationSelected != null)
{
xmlWriter . WriteElementString ( "CopyDictationSelected" , NAMESPACE_Settings , element . CopyDictationSelected . Value . ToString ());
}
if (element . CopyDictationAndHeaderSelected != null)
{
xmlWriter . WriteElementString ( "CopyDictationAndHeaderSelected" , NAMESPACE_Settings , element . CopyDictationAndHeaderSelected . Value . ToString ());
}
if (element . ViewFeedbackSelected != null)
{
xmlWriter . WriteElementString ( "ViewFeedbackSelected" , NAMESPACE_Settings , element . ViewFeedbackSelected . Value . ToString ());
}
if (element . JumpSelected != null)
{
xmlWriter . WriteElementString ( "JumpSelected" , NAMESPACE_Settings , element . JumpSelected . Value . ToString ());
}
// An absent element is the only representation of null in this format. No xsi:nil attribute and no
// empty element is written for a null value.
if (element . AddAuthenticatorSelected != null)
{
xmlWriter . WriteElementString ( "AddAuthenticatorSelected" , NAMESPACE_Settings , element . AddAuthenticatorSelected . Value . ToString ());
}
if (element . DeleteAuthenticatorSelected != null)
{
xmlWriter . WriteElementString ( "DeleteAuthenticatorSelected" , NAMESPACE_Settings , element . DeleteAuthenticatorSelected . Value . ToString ());
}
if (element . MoveAuthenticatorUpSelected != null)
{
xmlWriter . WriteElementString ( "MoveAuthenticatorUpSelected" , NAMESPACE_Settings , element . MoveAuthenticatorUpSelected . Value . ToString ());
}
if (element . MoveAuthenticatorDownSelected != null)
{
xmlWriter . WriteElementString ( "MoveAuthenticatorDownSelected" , NAMESPACE_Settings , element . MoveAuthenticatorDownSelected . Value . ToString ());
}
if (element . DeleteCommentTagSelected != null)
{
xmlWriter . WriteElementString ( "DeleteCommentTagSelected" , NAMESPACE_Settings , element . DeleteCommentTagSelected . Value . ToString ());
}
if (element . AddCommentTagSelected != null)
{
xmlWriter . WriteElementString ( "AddCommentTagSelected" , NAMESPACE_Settings , element . AddCommentTagSelected . Value . ToString ());
}
// Each block writes at most one element, for its own property, and reads nothing written by the
// blocks before it. Blocks can be moved without affecting one another, except for where their
// elements land.
if (element . AddCCSelected != null)
{
xmlWriter . WriteElementString ( "AddCCSelected" , NAMESPACE_Settings , element . AddCCSelected . Value . ToString ());
}
if (element . DeleteCCSelected != null)
{
xmlWriter . WriteElementString ( "DeleteCCSelected" , NAMESPACE_Settings , element . DeleteCCSelected . Value . ToString ());
}
if (element . EditCCSelected != null)
{
xmlWriter . WriteElementString ( "EditCCSelected" , NAMESPACE_Settings , element . EditCCSelected . Value . ToString ());
}
if (element . InsertToWhomSelected != null)
{
xmlWriter . WriteElementString ( "InsertToWhomSelected" , NAMESPACE_Settings , element . InsertToWhomSelected . Value . ToString ());
}
if (element . MakeAssociatePrimarySelected != null)
{
xmlWriter . WriteElementString ( "MakeAssociatePrimarySelected" , NAMESPACE_Settings , element . MakeAssociatePrimarySelected . Value . ToString ());
}
if (element . CreatePatientAssociateSelected != null)
{
xmlWriter . WriteElementString ( "CreatePatientAssociateSelected" , NAMESPACE_Settings , element . CreatePatientAssociateSelected . Value . ToString ());
}
if (element . SearchAssociateByFullNameSelected != null)
{
xmlWriter . WriteElementString ( "SearchAssociateByFullNameSelected" , NAMESPACE_Settings , element . SearchAssociateByFullNameSelected . Value . ToString ());
}
if (element . ClearCommentsSelected != null)
{
xmlWriter . WriteElementString ( "ClearCommentsSelected" , NAMESPACE_Settings , element . ClearCommentsSelected . Value . ToString ());
}
// Each condition tests only its own property, so the output for one value never changes because
// another value was set or left null.
if (element . ShowDiscreteDataSelected != null)
{
xmlWriter . WriteElementString ( "ShowDiscreteDataSelected" , NAMESPACE_Settings , element . ShowDiscreteDataSelected . Value . ToString ());
}
if (element . InsertCannedCommentSelected != null)
{
xmlWriter . WriteElementString ( "InsertCannedCommentSelected" , NAMESPACE_Settings , element . InsertCannedCommentSelected . Value . ToString ());
}
if (element . InsertAutoTextSelected != null)
{
xmlWriter . WriteElementString ( "InsertAutoTextSelected" , NAMESPACE_Settings , element . InsertAutoTextSelected . Value . ToString ());
}
if (element . EditDiscreteDataSelected != null)
{
xmlWriter . WriteElementString ( "EditDiscreteDataSelected" , NAMESPACE_Settings , element . EditDiscreteDataSelected . Value . ToString ());
}
if (element . DeleteDiscreteDataSelected != null)
{
xmlWriter . WriteElementString ( "DeleteDiscreteDataSelected" , NAMESPACE_Settings , element . DeleteDiscreteDataSelected . Value . ToString ());
}
if (element . ShowCommentsSelected != null)
{
xmlWriter . WriteElementString ( "ShowCommentsSelected" , NAMESPACE_Settings , element . ShowCommentsSelected . Value . ToString ());
}
// If the writer throws partway, for example because a value's text holds a character XML does not
// allow, the elements already written stay in the writer. The closing WriteEndElement is then not
// reached, and nothing here catches the exception.
if (element . JumpToNextFieldSelected != null)
{
xmlWriter . WriteElementString ( "JumpToNextFieldSelected" , NAMESPACE_Settings , element . JumpToNextFieldSelected . Value . ToString ());
}
if (element . ClearRemainingFieldsSelected != null)
{
xmlWriter . WriteElementString ( "ClearRemainingFieldsSelected" , NAMESPACE_Settings , element . ClearRemainingFieldsSelected . Value . ToString ());
}
if (element . AddQARatingSelected != null)
{
xmlWriter . WriteElementString ( "AddQARatingSelected" , NAMESPACE_Settings , element . AddQARatingSelected . Value . ToString ());
}
if (element . RemoveQARatingSelected != null)
{
xmlWriter . WriteElementString ( "RemoveQARatingSelected" , NAMESPACE_Settings , element . RemoveQARatingSelected . Value . ToString ());
}
if (element . GetDictationTemplatesSelected != null)
{
xmlWriter . WriteElementString ( "GetDictationTemplatesSelected" , NAMESPACE_Settings , element . GetDictationTemplatesSelected . Value . ToString ());
}
if (element . GetDocumentTemplatesSelected != null)
{
xmlWriter . WriteElementString ( "GetDocumentTemplatesSelected" , NAMESPACE_Settings , element . GetDocumentTemplatesSelected . Value . ToString ());
}
if (element . ViewPriorTranscriptionsSelected != null)
{
xmlWriter . WriteElementString ( "ViewPriorTranscriptionsSelected" , NAMESPACE_Settings , element . ViewPriorTranscriptionsSelected . Value . ToString ());
}
if (element . ShowAutoTextSelected != null)
{
xmlWriter . WriteElementString ( "ShowAutoTextSelected" , NAMESPACE_Settings , element . ShowAutoTextSelected . Value . ToString ());
}
if (element . EditProblemListSelected != null)
{
xmlWriter . WriteElementString ( "EditProblemListSelected" , NAMESPACE_Settings , element . EditProblemListSelected . Value . ToString ());
}
if (element . InsertProblemListSelected != null)
{
xmlWriter . WriteElementString ( "InsertProblemListSelected" , NAMESPACE_Settings , element . InsertProblemListSelected . Value . ToString ());
}
if (element . ShowTranscriptionLogSelected != null)
{
xmlWriter . WriteElementString ( "ShowTranscriptionLogSelected" , NAMESPACE_Settings , element . ShowTranscriptionLogSelected . Value . ToString ());
}
if (element . ShowMTNotesSelected != null)
{
xmlWriter . WriteElementString ( "ShowMTNotesSelected" , NAMESPACE_Settings , element . ShowMTNotesSelected . Value . ToString ());
}
// Each test evaluates the property getter once for the null check and again for .Value. A getter
// that computes its result therefore runs twice for every value that is written.
if (element . ExplorePersonalFilesSelected != null)
{
xmlWriter . WriteElementString ( "ExplorePersonalFilesSelected" , NAMESPACE_Settings , element . ExplorePersonalFilesSelected . Value . ToString ());
}
if (element . BackupPersonalFilesSelected != null)
{
xmlWriter . WriteElementString ( "BackupPersonalFilesSelected" , NAMESPACE_Settings , element . BackupPersonalFilesSelected . Value . ToString ());
}
if (element . RestorePersonalFilesSelected != null)
{
xmlWriter . WriteElementString ( "RestorePersonalFilesSelected" , NAMESPACE_Settings , element . RestorePersonalFilesSelected . Value . ToString ());
}
if (element . SpellCheckSelected != null)
{
xmlWriter . WriteElementString ( "SpellCheckSelected" , NAMESPACE_Settings , element . SpellCheckSelected . Value . ToString ());
}
if (element . AppendByTIDSelected != null)
{
xmlWriter . WriteElementString ( "AppendByTIDSelected" , NAMESPACE_Settings , element . AppendByTIDSelected . Value . ToString ());
}
if (element . PreviewTranscriptionSelected != null)
{
xmlWriter . WriteElementString ( "PreviewTranscriptionSelected" , NAMESPACE_Settings , element . PreviewTranscriptionSelected . Value . ToString ());
}
if (element . GetCharacterCountSelected != null)
{
xmlWriter . WriteElementString ( "GetCharacterCountSelected" , NAMESPACE_Settings , element . GetCharacterCountSelected . Value . ToString ());
}
if (element . ShowCharacterMapSelected != null)
{
xmlWriter . WriteElementString ( "ShowCharacterMapSelected" , NAMESPACE_Settings , element . ShowCharacterMapSelected . Value . ToString ());
}
// The three zoom values here and SetZoomLevelSelected further down are separate elements and are
// not adjacent in the output, because each block's position in this method, not its name, fixes
// where it lands.
if (element . SetDefaultZoomLevelSelected != null)
{
xmlWriter . WriteElementString ( "SetDefaultZoomLevelSelected" , NAMESPACE_Settings , element . SetDefaultZoomLevelSelected . Value . ToString ());
}
if (element . IncreaseZoomLevelSelected != null)
{
xmlWriter . WriteElementString ( "IncreaseZoomLevelSelected" , NAMESPACE_Settings , element . IncreaseZoomLevelSelected . Value . ToString ());
}
if (element . DecreaseZoomLevelSelected != null)
{
xmlWriter . WriteElementString ( "DecreaseZoomLevelSelected" , NAMESPACE_Settings , element . DecreaseZoomLevelSelected . Value . ToString ());
}
if (element . StopDownloadsSelected != null)
{
xmlWriter . WriteElementString ( "StopDownloadsSelected" , NAMESPACE_Settings , element . StopDownloadsSelected . Value . ToString ());
}
// LockTranscriptionSelected and MaximizeEditorSelected end the run before the formatting values
// that begin with BoldSelected. The XML marks no boundary between the two runs; they are plain
// siblings.
if (element . LockTranscriptionSelected != null)
{
xmlWriter . WriteElementString ( "LockTranscriptionSelected" , NAMESPACE_Settings , element . LockTranscriptionSelected . Value . ToString ());
}
if (element . MaximizeEditorSelected != null)
{
xmlWriter . WriteElementString ( "MaximizeEditorSelected" , NAMESPACE_Settings , element . MaximizeEditorSelected . Value . ToString ());
}
// Example: with BoldSelected and UnderlineSelected set and ItalicSelected null, the output holds
// the BoldSelected element followed directly by the UnderlineSelected element.
if (element . BoldSelected != null)
{
xmlWriter . WriteElementString ( "BoldSelected" , NAMESPACE_Settings , element . BoldSelected . Value . ToString ());
}
if (element . ItalicSelected != null)
{
xmlWriter . WriteElementString ( "ItalicSelected" , NAMESPACE_Settings , element . ItalicSelected . Value . ToString ());
}
if (element . UnderlineSelected != null)
{
xmlWriter . WriteElementString ( "UnderlineSelected" , NAMESPACE_Settings , element . UnderlineSelected . Value . ToString ());
}
if (element . StrikeSelected != null)
{
xmlWriter . WriteElementString ( "StrikeSelected" , NAMESPACE_Settings , element . StrikeSelected . Value . ToString ());
}
if (element . SuperscriptSelected != null)
{
xmlWriter . WriteElementString ( "SuperscriptSelected" , NAMESPACE_Settings , element . SuperscriptSelected . Value . ToString ());
}
if (element . SubscriptSelected != null)
{
xmlWriter . WriteElementString ( "SubscriptSelected" , NAMESPACE_Settings , element . SubscriptSelected . Value . ToString ());
}
if (element . RemoveFormatSelected != null)
{
xmlWriter . WriteElementString ( "RemoveFormatSelected" , NAMESPACE_Settings , element . RemoveFormatSelected . Value . ToString ());
}
// Nothing checks combinations. NumberedListSelected and BulletedListSelected, like the alignment
// values below, are each written whenever they are non-null, so several related elements can
// appear together.
if (element . NumberedListSelected != null)
{
xmlWriter . WriteElementString ( "NumberedListSelected" , NAMESPACE_Settings , element . NumberedListSelected . Value . ToString ());
}
if (element . BulletedListSelected != null)
{
xmlWriter . WriteElementString ( "BulletedListSelected" , NAMESPACE_Settings , element . BulletedListSelected . Value . ToString ());
}
if (element . IndentSelected != null)
{
xmlWriter . WriteElementString ( "IndentSelected" , NAMESPACE_Settings , element . IndentSelected . Value . ToString ());
}
if (element . OutdentSelected != null)
{
xmlWriter . WriteElementString ( "OutdentSelected" , NAMESPACE_Settings , element . OutdentSelected . Value . ToString ());
}
if (element . AlignLeftSelected != null)
{
xmlWriter . WriteElementString ( "AlignLeftSelected" , NAMESPACE_Settings , element . AlignLeftSelected . Value . ToString ());
}
if (element . AlignCenterSelected != null)
{
xmlWriter . WriteElementString ( "AlignCenterSelected" , NAMESPACE_Settings , element . AlignCenterSelected . Value . ToString ());
}
if (element . AlignRightSelected != null)
{
xmlWriter . WriteElementString ( "AlignRightSelected" , NAMESPACE_Settings , element . AlignRightSelected . Value . ToString ());
}
if (element . AlignJustifySelected != null)
{
xmlWriter . WriteElementString ( "AlignJustifySelected" , NAMESPACE_Settings , element . AlignJustifySelected . Value . ToString ());
}
// The font, style and colour values below go through ToString like the flags above. Only FontSize
// near the top is passed to another serializer.
if (element . ShowGlyphsSelected != null)
{
xmlWriter . WriteElementString ( "ShowGlyphsSelected" , NAMESPACE_Settings , element . ShowGlyphsSelected . Value . ToString ());
}
if (element . SetFontFamilySelected != null)
{
xmlWriter . WriteElementString ( "SetFontFamilySelected" , NAMESPACE_Settings , element . SetFontFamilySelected . Value . ToString ());
}
if (element . SetFontSizeSelected != null)
{
xmlWriter . WriteElementString ( "SetFontSizeSelected" , NAMESPACE_Settings , element . SetFontSizeSelected . Value . ToString ());
}
if (element . SetStyleSelected != null)
{
xmlWriter . WriteElementString ( "SetStyleSelected" , NAMESPACE_Settings , element . SetStyleSelected . Value . ToString ());
}
if (element . SetTextColorSelected != null)
{
xmlWriter . WriteElementString ( "SetTextColorSelected" , NAMESPACE_Settings , element . SetTextColorSelected . Value . ToString ());
}
if (element . SetBackgroundColorSelected != null)
{
xmlWriter . WriteElementString ( "SetBackgroundColorSelected" , NAMESPACE_Settings , element . SetBackgroundColorSelected . Value . ToString ());
}
if (element . SetZoomLevelSelected != null)
{
xmlWriter . WriteElementString ( "SetZoomLevelSelected" , NAMESPACE_Settings , element . SetZoomLevelSelected . Value . ToString ());
}
if (element . InsertPageBreakSelected != null)
{
xmlWriter . WriteElementString ( "InsertPageBreakSelected" , NAMESPACE_Settings , element . InsertPageBreakSelected . Value . ToString ());
}
if (element . InsertHorizontalRuleSelected != null)
{
xmlWriter . WriteElementString ( "InsertHorizontalRuleSelected" , NAMESPACE_Settings , element . InsertHorizontalRuleSelected . Value . ToString ());
}
if (element . EditWithWordSelected != null)
{
xmlWriter . WriteElementString ( "EditWithWordSelected" , NAMESPACE_Settings , element . EditWithWordSelected . Value . ToString ());
}
// The table, row, column and cell values up to InsertCellAfterSelected appear as flat siblings of
// every other element. They are grouped only by their order, not by the XML structure.
if (element . InsertTableSelected != null)
{
xmlWriter . WriteElementString ( "InsertTableSelected" , NAMESPACE_Settings , element . InsertTableSelected . Value . ToString ());
}
if (element . ShowTablePropertiesSelected != null)
{
xmlWriter . WriteElementString ( "ShowTablePropertiesSelected" , NAMESPACE_Settings , element . ShowTablePropertiesSelected . Value . ToString ());
}
if (element . DeleteTableSelected != null)
{
xmlWriter . WriteElementString ( "DeleteTableSelected" , NAMESPACE_Settings , element . DeleteTableSelected . Value . ToString ());
}
if (element . ShowCellPropertiesSelected != null)
{
xmlWriter . WriteElementString ( "ShowCellPropertiesSelected" , NAMESPACE_Settings , element . ShowCellPropertiesSelected . Value . ToString ());
}
// Removing a block only stops this method from writing that element. XML already stored with it is
// untouched, because this method only writes and never reads.
if (element . DeleteRowSelected != null)
{
xmlWriter . WriteElementString ( "DeleteRowSelected" , NAMESPACE_Settings , element . DeleteRowSelected . Value . ToString ());
}
if (element . InsertRowBeforeSelected != null)
{
xmlWriter . WriteElementString ( "InsertRowBeforeSelected" , NAMESPACE_Settings , element . InsertRowBeforeSelected . Value . ToString ());
}
if (element . InsertRowAfterSelected != null)
{
xmlWriter . WriteElementString ( "InsertRowAfterSelected" , NAMESPACE_Settings , element . InsertRowAfterSelected . Value . ToString ());
}
if (element . DeleteColumnSelected != null)
{
xmlWriter . WriteElementString ( "DeleteColumnSelected" , NAMESPACE_Settings , element . DeleteColumnSelected . Value . ToString ());
}
if (element . InsertColumnBeforeSelected != null)
{
xmlWriter . WriteElementString ( "InsertColumnBeforeSelected" , NAMESPACE_Settings , element . InsertColumnBeforeSelected . Value . ToString ());
}
if (element . InsertColumnAfterSelected != null)
{
xmlWriter . WriteElementString ( "InsertColumnAfterSelected" , NAMESPACE_Settings , element . InsertColumnAfterSelected . Value . ToString ());
}
if (element . DeleteCellSelected != null)
{
xmlWriter . WriteElementString ( "DeleteCellSelected" , NAMESPACE_Settings , element . DeleteCellSelected . Value . ToString ());
}
// MergeCellSelected, MergeCellRightSelected and MergeCellDownSelected can all be written in one
// call; nothing here limits the output to one merge value.
if (element . MergeCellSelected != null)
{
xmlWriter . WriteElementString ( "MergeCellSelected" , NAMESPACE_Settings , element . MergeCellSelected . Value . ToString ());
}
if (element . MergeCellRightSelected != null)
{
xmlWriter . WriteElementString ( "MergeCellRightSelected" , NAMESPACE_Settings , element . MergeCellRightSelected . Value . ToString ());
}
if (element . MergeCellDownSelected != null)
{
xmlWriter . WriteElementString ( "MergeCellDownSelected" , NAMESPACE_Settings , element . MergeCellDownSelected . Value . ToString ());
}
if (element . SplitCellVerticallySelected != null)
{
xmlWriter . WriteElementString ( "SplitCellVerticallySelected" , NAMESPACE_Settings , element . SplitCellVerticallySelected . Value . ToString ());
}
if (element . SplitCellHorizontallySelected != null)
{
xmlWriter . WriteElementString ( "SplitCellHorizontallySelected" , NAMESPACE_Settings , element . SplitCellHorizontallySelected . Value . ToString ());
}
if (element . InsertCellBeforeSelected != null)
{
xmlWriter . WriteElementString ( "InsertCellBeforeSelected" , NAMESPACE_Settings , element . InsertCellBeforeSelected . Value . ToString ());
}
if (element . InsertCellAfterSelected != null)
{
xmlWriter . WriteElementString ( "InsertCellAfterSelected" , NAMESPACE_Settings , element . InsertCellAfterSelected . Value . ToString ());
}
// ToggleScaytSelected and the editing values after it are checked and written the same way. The
// method has no early exit, so every check runs on every call, however many values are null.
if (element . ToggleScaytSelected != null)
{
xmlWriter . WriteElementString ( "ToggleScaytSelected" , NAMESPACE_Settings , element . ToggleScaytSelected . Value . ToString ());
}
if (element . SpellCheckOptionsSelected != null)
{
xmlWriter . WriteElementString ( "SpellCheckOptionsSelected" , NAMESPACE_Settings , element . SpellCheckOptionsSelected . Value . ToString ());
}
if (element . ToggleCaseSelected != null)
{
xmlWriter . WriteElementString ( "ToggleCaseSelected" , NAMESPACE_Settings , element . ToggleCaseSelected . Value . ToString ());
}
if (element . DeletePreviousWordSelected != null)
{
xmlWriter . WriteElementString ( "DeletePreviousWordSelected" , NAMESPACE_Settings , element . DeletePreviousWordSelected . Value . ToString ());
}
if (element . DeleteNextWordSelected != null)
{
xmlWriter . WriteElementString ( "DeleteNextWordSelected" , NAMESPACE_Settings , element . DeleteNextWordSelected . Value . ToString ());
}
// Find, replace and clipboard values take the same code path as every flag. None gets special text
// or an attribute, so each element's only content is its value's text.
if (element . FindSelected != null)
{
xmlWriter . WriteElementString ( "FindSelected" , NAMESPACE_Settings , element . FindSelected . Value . ToString ());
}
if (element . ReplaceSelected != null)
{
xmlWriter . WriteElementString ( "ReplaceSelected" , NAMESPACE_Settings , element . ReplaceSelected . Value . ToString ());
}
if (element . SelectAllSelected != null)
{
xmlWriter . WriteElementString ( "SelectAllSelected" , NAMESPACE_Settings , element . SelectAllSelected . Value . ToString ());
}
if (element . UndoSelected != null)
{
xmlWriter . WriteElementString ( "UndoSelected" , NAMESPACE_Settings , element . UndoSelected . Value . ToString ());
}
if (element . RedoSelected != null)
{
xmlWriter . WriteElementString ( "RedoSelected" , NAMESPACE_Settings , element . RedoSelected . Value . ToString ());
}
if (element . CutSelected != null)
{
xmlWriter . WriteElementString ( "CutSelected" , NAMESPACE_Settings , element . CutSelected . Value . ToString ());
}
if (element . CopySelected != null)
{
xmlWriter . WriteElementString ( "CopySelected" , NAMESPACE_Settings , element . CopySelected . Value . ToString ());
}
if (element . PasteSelected != null)
{
xmlWriter . WriteElementString ( "PasteSelected" , NAMESPACE_Settings , element . PasteSelected . Value . ToString ());
}
if (element . ShowShortcutKeyListSelected != null)
{
xmlWriter . WriteElementString ( "ShowShortcutKeyListSelected" , NAMESPACE_Settings , element . ShowShortcutKeyListSelected . Value . ToString ());
}
// The section values follow. Like every block after SelectedShortcuts, they open nothing that
// stays open, so the only element left to close at the end is the caller's.
if (element . AddSectionSelected != null)
{
xmlWriter . WriteElementString ( "AddSectionSelected" , NAMESPACE_Settings , element . AddSectionSelected . Value . ToString ());
}
if (element . AddSubsectionSelected != null)
{
xmlWriter . WriteElementString ( "AddSubsectionSelected" , NAMESPACE_Settings , element . AddSubsectionSelected . Value . ToString ());
}
if (element . MoveSectionUpSelected != null)
{
xmlWriter . WriteElementString ( "MoveSectionUpSelected" , NAMESPACE_Settings , element . MoveSectionUpSelected . Value . ToString ());
}
if (element . MoveSectionContentUpSelected != null)
{
xmlWriter . WriteElementString ( "MoveSectionContentUpSelected" , NAMESPACE_Settings , element . MoveSectionContentUpSelected . Value . ToString ());
}
if (element . MoveSectionDownSelected != null)
{
xmlWriter . WriteElementString ( "MoveSectionDownSelected" , NAMESPACE_Settings , element . MoveSectionDownSelected . Value . ToString ());
}
if (element . MoveSectionContentDownSelected != null)
{
xmlWriter . WriteElementString ( "MoveSectionContentDownSelected" , NAMESPACE_Settings , element . MoveSectionContentDownSelected . Value . ToString ());
}
if (element . RemoveSectionSelected != null)
{
xmlWriter . WriteElementString ( "RemoveSectionSelected" , NAMESPACE_Settings , element . RemoveSectionSelected . Value . ToString ());
}
if (element . RemoveSectionContentsSelected != null)
{
xmlWriter . WriteElementString ( "RemoveSectionContentsSelected" , NAMESPACE_Settings , element . RemoveSectionContentsSelected . Value . ToString ());
}
if (element . SectionPropertiesSelected != null)
{
xmlWriter . WriteElementString ( "SectionPropertiesSelected" , NAMESPACE_Settings , element . SectionPropertiesSelected . Value . ToString ());
}
if (element . PromoteSectionSelected != null)
{
xmlWriter . WriteElementString ( "PromoteSectionSelected" , NAMESPACE_Settings , element . PromoteSectionSelected . Value . ToString ());
}
if (element . DemoteSectionSelected != null)
{
xmlWriter . WriteElementString ( "DemoteSectionSelected" , NAMESPACE_Settings , element . DemoteSectionSelected . Value . ToString ());
}
// The voice-cursor values sit between the section values and the field-jump values. As elsewhere,
// their placement affects only the order of elements in the output.
if (element . AttachVoiceCursorToEditCursorSelected != null)
{
xmlWriter . WriteElementString ( "AttachVoiceCursorToEditCursorSelected" , NAMESPACE_Settings , element . AttachVoiceCursorToEditCursorSelected . Value . ToString ());
}
if (element . MoveVoiceToEditCursorSelected != null)
{
xmlWriter . WriteElementString ( "MoveVoiceToEditCursorSelected" , NAMESPACE_Settings , element . MoveVoiceToEditCursorSelected . Value . ToString ());
}
if (element . SplitTranscriptionSelected != null)
{
xmlWriter . WriteElementString ( "SplitTranscriptionSelected" , NAMESPACE_Settings , element . SplitTranscriptionSelected . Value . ToString ());
}
if (element . ToggleCorrectionPlaybackSelected != null)
{
xmlWriter . WriteElementString ( "ToggleCorrectionPlaybackSelected" , NAMESPACE_Settings , element . ToggleCorrectionPlaybackSelected . Value . ToString ());
}
if (element . RemoveContentAfterCursorSelected != null)
{
xmlWriter . WriteElementString ( "RemoveContentAfterCursorSelected" , NAMESPACE_Settings , element . RemoveContentAfterCursorSelected . Value . ToString ());
}
if (element . JumpToEditorSelected != null)
{
xmlWriter . WriteElementString ( "JumpToEditorSelected" , NAMESPACE_Settings , element . JumpToEditorSelected . Value . ToString ());
}
// The JumpTo values through JumpToRatingsSelected are separate properties rather than a
// collection, the five numbered user fields included. Each therefore needs its own block and its
// own literal name.
if (element . JumpToPatientIDSelected != null)
{
xmlWriter . WriteElementString ( "JumpToPatientIDSelected" , NAMESPACE_Settings , element . JumpToPatientIDSelected . Value . ToString ());
}
if (element . JumpToPatientNameSelected != null)
{
xmlWriter . WriteElementString ( "JumpToPatientNameSelected" , NAMESPACE_Settings , element . JumpToPatientNameSelected . Value . ToString ());
}
if (element . JumpToGenderSelected != null)
{
xmlWriter . WriteElementString ( "JumpToGenderSelected" , NAMESPACE_Settings , element . JumpToGenderSelected . Value . ToString ());
}
if (element . JumpToBirthDateSelected != null)
{
xmlWriter . WriteElementString ( "JumpToBirthDateSelected" , NAMESPACE_Settings , element . JumpToBirthDateSelected . Value . ToString ());
}
if (element . JumpToAppointmentDateSelected != null)
{
xmlWriter . WriteElementString ( "JumpToAppointmentDateSelected" , NAMESPACE_Settings , element . JumpToAppointmentDateSelected . Value . ToString ());
}
if (element . JumpToOrderNumberSelected != null)
{
xmlWriter . WriteElementString ( "JumpToOrderNumberSelected" , NAMESPACE_Settings , element . JumpToOrderNumberSelected . Value . ToString ());
}
if (element . JumpToAuthorSelected != null)
{
xmlWriter . WriteElementString ( "JumpToAuthorSelected" , NAMESPACE_Settings , element . JumpToAuthorSelected . Value . ToString ());
}
if (element . JumpToDocumentTypeSelected != null)
{
xmlWriter . WriteElementString ( "JumpToDocumentTypeSelected" , NAMESPACE_Settings , element . JumpToDocumentTypeSelected . Value . ToString ());
}
if (element . JumpToLocationSelected != null)
{
xmlWriter . WriteElementString ( "JumpToLocationSelected" , NAMESPACE_Settings , element . JumpToLocationSelected . Value . ToString ());
}
if (element . JumpToPatientLetterSelected != null)
{
xmlWriter . WriteElementString ( "JumpToPatientLetterSelected" , NAMESPACE_Settings , element . JumpToPatientLetterSelected . Value . ToString ());
}
// Example: with only JumpToUserField2Selected and JumpToUserField4Selected set among the numbered
// fields, exactly those two elements appear, field 2 before field 4. The numbers are part of the
// literal names, not indexes produced by a loop.
if (element . JumpToUserField1Selected != null)
{
xmlWriter . WriteElementString ( "JumpToUserField1Selected" , NAMESPACE_Settings , element . JumpToUserField1Selected . Value . ToString ());
}
if (element . JumpToUserField2Selected != null)
{
xmlWriter . WriteElementString ( "JumpToUserField2Selected" , NAMESPACE_Settings , element . JumpToUserField2Selected . Value . ToString ());
}
if (element . JumpToUserField3Selected != null)
{
xmlWriter . WriteElementString ( "JumpToUserField3Selected" , NAMESPACE_Settings , element . JumpToUserField3Selected . Value . ToString ());
}
if (element . JumpToUserField4Selected != null)
{
xmlWriter . WriteElementString ( "JumpToUserField4Selected" , NAMESPACE_Settings , element . JumpToUserField4Selected . Value . ToString ());
}
if (element . JumpToUserField5Selected != null)
{
xmlWriter . WriteElementString ( "JumpToUserField5Selected" , NAMESPACE_Settings , element . JumpToUserField5Selected . Value . ToString ());
}
if (element . JumpToAssociatesSelected != null)
{
xmlWriter . WriteElementString ( "JumpToAssociatesSelected" , NAMESPACE_Settings , element . JumpToAssociatesSelected . Value . ToString ());
}
if (element . JumpToSignaturesSelected != null)
{
xmlWriter . WriteElementString ( "JumpToSignaturesSelected" , NAMESPACE_Settings , element . JumpToSignaturesSelected . Value . ToString ());
}
if (element . JumpToCommentTagsSelected != null)
{
xmlWriter . WriteElementString ( "JumpToCommentTagsSelected" , NAMESPACE_Settings , element . JumpToCommentTagsSelected . Value . ToString ());
}
if (element . JumpToCommentsSelected != null)
{
xmlWriter . WriteElementString ( "JumpToCommentsSelected" , NAMESPACE_Settings , element . JumpToCommentsSelected . Value . ToString ());
}
if (element . JumpToRatingsSelected != null)
{
xmlWriter . WriteElementString ( "JumpToRatingsSelected" , NAMESPACE_Settings , element . JumpToRatingsSelected . Value . ToString ());
}
// These two values end the sequence. Any value added after ShowTableBorderPropertiesSelected must
// still come before WriteEndElement, or it would be written after this object's element is closed.
if (element . ShowDictationDetailsSelected != null)
{
xmlWriter . WriteElementString ( "ShowDictationDetailsSelected" , NAMESPACE_Settings , element . ShowDictationDetailsSelected . Value . ToString ());
}
if (element . ShowTableBorderPropertiesSelected != null)
{
xmlWriter . WriteElementString ( "ShowTableBorderPropertiesSelected" , NAMESPACE_Settings , element . ShowTableBorderPropertiesSelected . Value . ToString ());
}
// Closes the element the caller opened for this object, which received the xmlns:Settings
// attribute above if one was needed. Once it ends, that binding leaves scope, so a later call for
// a sibling object finds LookupPrefix null again and declares the prefix on its own element. If no
// element is open, XmlWriter throws InvalidOperationException.
xmlWriter . WriteEndElement ();
}
}
}
