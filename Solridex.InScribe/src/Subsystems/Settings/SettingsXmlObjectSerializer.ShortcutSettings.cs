/*
 * Reads a ShortcutSettings object from XML, starting with the reader on the object's start tag and
 * ending with it just past the matching end tag. It walks the direct children one node at a time.
 * Children in the NAMESPACE_Settings namespace whose local name it knows fill the matching
 * property. Shortcuts, FontSize, CustomShortcuts and SelectedShortcuts are handed to other
 * serializer fields of the class, and every other node is skipped. Children may come in any order;
 * a missing one leaves the value set at construction, and a repeated one overwrites the earlier
 * value. The method expects each nested serializer to consume its whole element, just as it
 * consumes its own.
 */
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;
using System;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;

namespace Solridex.InScribe.Subsystems.Settings
{
	public partial class SettingsXmlObjectSerializer :
		IXmlSerializer<AuthorPlaybackSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AutoTextSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalDeviceButtonMapping>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FunctionKeyAssignments>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings>,
		IXmlSerializer<SearchSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.Settings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PriorTranscriptionsSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PreviewTranscriptionSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DictationTemplateSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ArtifactSearchSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateDetailsSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSearchSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PatientDetailsSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionPoolSettings>,
		IXmlSerializer<Shortcut>,
		IXmlSerializer<ShortcutSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DictionaryFileSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SpellcheckSettings>,
		IXmlSerializer<ToolBarConfiguration>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.User>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>,
		IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>
	{


		// This is an explicit interface implementation, so it can only be called through an
		// IXmlSerializer<ShortcutSettings> reference, which lets the partial class hold one
		// DeserializeAsync per settings type without overload clashes. The reader must stand on,
		// or just before, the ShortcutSettings start tag. Because SkipAsync is used, the XmlReader
		// must be created with async support enabled; otherwise XmlReader throws
		// InvalidOperationException from its async methods.
		async Task<ShortcutSettings> IXmlSerializer<ShortcutSettings>.DeserializeAsync(XmlReader xmlReader)
		{
			// The object is created before validation so that the early return for an empty
			// element and the normal path hand back the same kind of result. Any property that no
			// child element mentions keeps whatever value ShortcutSettings gives it at
			// construction.
			var data = new ShortcutSettings();

			#region Validate.

			// IsStartElement first moves past whitespace, comments and processing instructions,
			// then tests for a start tag. Leading whitespace is accepted, but text, an end tag or
			// end of input fails here. The element's name and namespace are not checked, so any
			// start tag is taken as the ShortcutSettings root.
			if (!xmlReader.IsStartElement())
			{
				// The exception carries no message, so callers only learn that the reader was not
				// positioned on an element.
				throw new InvalidOperationException();
			}

			// The flag is read before calling Read, because afterwards the reader sits on the next
			// node and IsEmptyElement would describe that node instead. For <ShortcutSettings/>
			// the flag is true here, while after Read it reflects whatever follows the root.
			var isEmptyElement = xmlReader.IsEmptyElement;

			// Read moves off the root start tag in both cases, so on the empty-element path the
			// reader already stands past the whole element, which is the same position the normal
			// path leaves behind. Read returning false means input ended right after the start
			// tag; the object is then returned with its construction values instead of failing.
			// Attributes on the root tag are never examined.
			if (!xmlReader.Read() || isEmptyElement)
			{
				// For <ShortcutSettings/> nothing is assigned, so the caller gets a
				// ShortcutSettings identical to one built by its constructor.
				return data;
			}

			#endregion

			// Each pass handles one node at the children's level, and the only normal exit is the
			// root's end tag, so every branch must move the reader forward or the same node would
			// be handled again forever. Example: a root in the settings namespace holding
			// <ShowFavorites>, then <Extra><x/></Extra>, with whitespace between them. Whitespace
			// goes to default, ShowFavorites sets its property, whitespace again, Extra is skipped
			// whole, whitespace, then </ShortcutSettings> reaches the end-element case and
			// returns. Whether whitespace nodes appear at all depends on the reader's settings.
			while (true)
			{
				// Every child element is consumed whole by its branch, so the reader never stops
				// on grandchildren here; the next node is a sibling or the root's end tag.
				switch (xmlReader.NodeType)
				{
					// This case covers a start tag, or a self-closing tag, of a direct child of
					// the root.
					case XmlNodeType.Element:
					
						// Only consider 1st level elements in the correct namespace...
						if (xmlReader.NamespaceURI == NAMESPACE_Settings)
						{
							// LocalName ignores the prefix, so <s:ShowFavorites> and
							// <ShowFavorites> reach the same case as long as the namespace URI
							// matches. Matching is ordinal and case-sensitive, so showFavorites
							// falls to default and is skipped.
							switch (xmlReader.LocalName)
							{

								// The nested serializer receives the reader on the Shortcuts start
								// tag and must return with the reader past its end tag. If it
								// stopped partway, this loop would meet the child's inner nodes as
								// if they were siblings, and an inner end tag would end this
								// object early.
								case "Shortcuts":
									var result0 = await externalSerializer11.DeserializeAsync(xmlReader);
									data.Shortcuts = result0;
									break;

								// FontSize is not read as a boolean; like Shortcuts, it is
								// delegated to the externalSerializer2 field, and the awaited
								// result is assigned unchanged.
								case "FontSize":
									var result1 = await externalSerializer2.DeserializeAsync(xmlReader);
									data.FontSize = result1;
									break;

								// The element name has a lowercase "for". The XML must use exactly
								// this spelling, regardless of how the property itself is spelled
								// or renamed.
								case "DisableShortcutsforRepoolAndInvalidate":

									// Each boolean case depends on the read call taking the whole
									// element, from start tag through end tag, so that the loop
									// resumes on the next sibling; any replacement read method
									// must do the same. The property is nullable, so whatever the
									// call yields for the element is stored without further
									// checks.
									data.DisableShortcutsforRepoolAndInvalidate = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// ShowFavorites and the *SectionExpanded elements that follow each
								// map to one same-named property. None depends on another, so
								// their order in the XML does not matter.
								case "ShowFavorites":

									data.ShowFavorites = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "NavigationSectionExpanded":

									data.NavigationSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "EditingSectionExpanded":

									data.EditingSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "FormattingSectionExpanded":

									data.FormattingSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "PlaybackSectionExpanded":

									data.PlaybackSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "AdditionalOptionsSectionExpanded":

									data.AdditionalOptionsSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpSectionExpanded":

									data.JumpSectionExpanded = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// CustomShortcuts and SelectedShortcuts go to the
								// internalSerializer17 and internalSerializer21 fields. They are
								// bound by the same rule as the other nested calls: consume the
								// entire child element, no more and no less.
								case "CustomShortcuts":
									var result17 = await internalSerializer17.DeserializeAsync(xmlReader);
									data.CustomShortcuts = result17;
									break;

								case "SelectedShortcuts":
									var result21 = await internalSerializer21.DeserializeAsync(xmlReader);
									data.SelectedShortcuts = result21;
									break;

								// From here on, every case is a nullable boolean named after one
								// command with a Selected suffix. Each element sets only its own
								// property, so supporting another command takes one more case and
								// its property. A name missing from this switch is skipped
								// silently, not rejected.
								case "MoveToPreviousParagraphSelected":

									data.MoveToPreviousParagraphSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveToNextParagraphSelected":

									data.MoveToNextParagraphSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveToNextWordSelected":

									data.MoveToNextWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveToPreviousWordSelected":

									data.MoveToPreviousWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveToTopOfReportOrSectionSelected":

									data.MoveToTopOfReportOrSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveToBottomOfReportOrSectionSelected":

									data.MoveToBottomOfReportOrSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ScrollToTopOfReportSelected":

									data.ScrollToTopOfReportSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ScrollToBottomOfReportSelected":

									data.ScrollToBottomOfReportSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The start-of-line and end-of-line flags for moving and for
								// selecting are four separate elements; setting one never implies
								// another.
								case "MoveToStartOfLineSelected":

									data.MoveToStartOfLineSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveToEndOfLineSelected":

									data.MoveToEndOfLineSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SelectPreviousParagraphSelected":

									data.SelectPreviousParagraphSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SelectNextParagraphSelected":

									data.SelectNextParagraphSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SelectNextWordSelected":

									data.SelectNextWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SelectPreviousWordSelected":

									data.SelectPreviousWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SelectStartOfLineSelected":

									data.SelectStartOfLineSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SelectEndOfLineSelected":

									data.SelectEndOfLineSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// If SaveSelected appears twice, the second assignment wins,
								// because cases overwrite without checking for an earlier value.
								case "SaveSelected":

									data.SaveSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ExitSelected":

									data.ExitSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "CompleteTranscriptionSelected":

									data.CompleteTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowPoolSelected":

									data.ShowPoolSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowOptionsSelected":

									data.ShowOptionsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// NewTranscriptionSelected and the job-related flags after it are
								// read the same way as the editor flags; the switch groups no
								// names and gives none precedence.
								case "NewTranscriptionSelected":

									data.NewTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MarkForQASelected":

									data.MarkForQASelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MarkForReviewSelected":

									data.MarkForReviewSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DownloadNextJobSelected":

									data.DownloadNextJobSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "UploadJobsSelected":

									data.UploadJobsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The three patient-search flags are independent elements. A file
								// can set any combination, including all three or none.
								case "SearchPatientsByIDSelected":

									data.SearchPatientsByIDSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SearchPatientsByNameSelected":

									data.SearchPatientsByNameSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SearchPatientsByFullNameSelected":

									data.SearchPatientsByFullNameSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SearchAppointmentsByAuthorSelected":

									data.SearchAppointmentsByAuthorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SearchAppointmentsByPatientSelected":

									data.SearchAppointmentsByPatientSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SearchAppointmentsByOrderNumberSelected":

									data.SearchAppointmentsByOrderNumberSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// EditPatientSelected is a single exact name, and no prefix
								// matching takes place, so an element such as EditPatient is
								// skipped by default.
								case "EditPatientSelected":

									data.EditPatientSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SelectNextJobSelected":

									data.SelectNextJobSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SelectPreviousJobSelected":

									data.SelectPreviousJobSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MarkDictationIndexSelected":

									data.MarkDictationIndexSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToDictationIndexSelected":

									data.JumpToDictationIndexSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ClearDictationIndexSelected":

									data.ClearDictationIndexSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// InvalidateTranscriptionSelected and RepoolTranscriptionSelected
								// are stored here only. This method never relates them to
								// DisableShortcutsforRepoolAndInvalidate; each keeps the value
								// read for its own element.
								case "InvalidateTranscriptionSelected":

									data.InvalidateTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RepoolTranscriptionSelected":

									data.RepoolTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ResetPanelSizesSelected":

									data.ResetPanelSizesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertAuthorSelected":

									data.InsertAuthorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ListDocumentTypesByDescriptionChangedSelected":

									data.ListDocumentTypesByDescriptionChangedSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// Playback commands get no special treatment; like every flag,
								// each holds the result of reading its own element, or its
								// construction value when absent.
								case "PlaySelected":

									data.PlaySelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "PauseSelected":

									data.PauseSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "StopSelected":

									data.StopSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RewindSelected":

									data.RewindSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "FastForwardSelected":

									data.FastForwardSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RestartDictationSelected":

									data.RestartDictationSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetPlaybackRateToNormalSelected":

									data.SetPlaybackRateToNormalSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetPlaybackRateSelected":

									data.SetPlaybackRateSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetPlaybackRateFasterSelected":

									data.SetPlaybackRateFasterSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The rate and volume flags record only whether each command is
								// selected. No rate or volume amount is read from these elements.
								case "SetPlaybackRateSlowerSelected":

									data.SetPlaybackRateSlowerSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetVolumeSelected":

									data.SetVolumeSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetVolumeSofterSelected":

									data.SetVolumeSofterSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetVolumeLouderSelected":

									data.SetVolumeLouderSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertDictationIndexSelected":

									data.InsertDictationIndexSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "CopyTranscriptionSelected":

									data.CopyTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// CopyDictationSelected and CopyDictationAndHeaderSelected are
								// separate elements, so a value for one says nothing about the
								// other.
								case "CopyDictationSelected":

									data.CopyDictationSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "CopyDictationAndHeaderSelected":

									data.CopyDictationAndHeaderSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ViewFeedbackSelected":

									data.ViewFeedbackSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpSelected":

									data.JumpSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The four authenticator flags (add, delete, move up, move down)
								// are read independently, in whatever order they appear.
								case "AddAuthenticatorSelected":

									data.AddAuthenticatorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeleteAuthenticatorSelected":

									data.DeleteAuthenticatorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveAuthenticatorUpSelected":

									data.MoveAuthenticatorUpSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveAuthenticatorDownSelected":

									data.MoveAuthenticatorDownSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeleteCommentTagSelected":

									data.DeleteCommentTagSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "AddCommentTagSelected":

									data.AddCommentTagSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "AddCCSelected":

									data.AddCCSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeleteCCSelected":

									data.DeleteCCSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "EditCCSelected":

									data.EditCCSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertToWhomSelected":

									data.InsertToWhomSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// Flags from several areas sit side by side in this switch. The
								// position of a case has no effect on parsing, since the switch
								// picks by name alone.
								case "MakeAssociatePrimarySelected":

									data.MakeAssociatePrimarySelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "CreatePatientAssociateSelected":

									data.CreatePatientAssociateSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SearchAssociateByFullNameSelected":

									data.SearchAssociateByFullNameSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ClearCommentsSelected":

									data.ClearCommentsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowDiscreteDataSelected":

									data.ShowDiscreteDataSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertCannedCommentSelected":

									data.InsertCannedCommentSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertAutoTextSelected":

									data.InsertAutoTextSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "EditDiscreteDataSelected":

									data.EditDiscreteDataSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeleteDiscreteDataSelected":

									data.DeleteDiscreteDataSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowCommentsSelected":

									data.ShowCommentsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToNextFieldSelected":

									data.JumpToNextFieldSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ClearRemainingFieldsSelected":

									data.ClearRemainingFieldsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// AddQARatingSelected and RemoveQARatingSelected may both be
								// present and both be set; nothing here reconciles them.
								case "AddQARatingSelected":

									data.AddQARatingSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RemoveQARatingSelected":

									data.RemoveQARatingSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "GetDictationTemplatesSelected":

									data.GetDictationTemplatesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "GetDocumentTemplatesSelected":

									data.GetDocumentTemplatesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ViewPriorTranscriptionsSelected":

									data.ViewPriorTranscriptionsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowAutoTextSelected":

									data.ShowAutoTextSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "EditProblemListSelected":

									data.EditProblemListSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertProblemListSelected":

									data.InsertProblemListSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// Three of the flags that follow share the PersonalFiles suffix.
								// Each still needs its exact name to match; the shared suffix is
								// not used.
								case "ShowTranscriptionLogSelected":

									data.ShowTranscriptionLogSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowMTNotesSelected":

									data.ShowMTNotesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ExplorePersonalFilesSelected":

									data.ExplorePersonalFilesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "BackupPersonalFilesSelected":

									data.BackupPersonalFilesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RestorePersonalFilesSelected":

									data.RestorePersonalFilesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SpellCheckSelected":

									data.SpellCheckSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "AppendByTIDSelected":

									data.AppendByTIDSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "PreviewTranscriptionSelected":

									data.PreviewTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "GetCharacterCountSelected":

									data.GetCharacterCountSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowCharacterMapSelected":

									data.ShowCharacterMapSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetDefaultZoomLevelSelected":

									data.SetDefaultZoomLevelSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "IncreaseZoomLevelSelected":

									data.IncreaseZoomLevelSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DecreaseZoomLevelSelected":

									data.DecreaseZoomLevelSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "StopDownloadsSelected":

									data.StopDownloadsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "LockTranscriptionSelected":

									data.LockTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MaximizeEditorSelected":

									data.MaximizeEditorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The text-formatting flags start here. Each is one element whose
								// content is read as a nullable boolean, like every other
								// *Selected case.
								case "BoldSelected":

									data.BoldSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ItalicSelected":

									data.ItalicSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "UnderlineSelected":

									data.UnderlineSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "StrikeSelected":

									data.StrikeSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SuperscriptSelected":

									data.SuperscriptSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SubscriptSelected":

									data.SubscriptSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RemoveFormatSelected":

									data.RemoveFormatSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "NumberedListSelected":

									data.NumberedListSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "BulletedListSelected":

									data.BulletedListSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "IndentSelected":

									data.IndentSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "OutdentSelected":

									data.OutdentSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "AlignLeftSelected":

									data.AlignLeftSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "AlignCenterSelected":

									data.AlignCenterSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "AlignRightSelected":

									data.AlignRightSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "AlignJustifySelected":

									data.AlignJustifySelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowGlyphsSelected":

									data.ShowGlyphsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// SetFontFamilySelected and SetFontSizeSelected are booleans. They
								// are distinct from the FontSize child above, which goes through a
								// nested serializer.
								case "SetFontFamilySelected":

									data.SetFontFamilySelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetFontSizeSelected":

									data.SetFontSizeSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetStyleSelected":

									data.SetStyleSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetTextColorSelected":

									data.SetTextColorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetBackgroundColorSelected":

									data.SetBackgroundColorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SetZoomLevelSelected":

									data.SetZoomLevelSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertPageBreakSelected":

									data.InsertPageBreakSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertHorizontalRuleSelected":

									data.InsertHorizontalRuleSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "EditWithWordSelected":

									data.EditWithWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The table flags that follow, covering insert, delete, merge,
								// split and properties, each map to one property; no value is
								// derived from another.
								case "InsertTableSelected":

									data.InsertTableSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowTablePropertiesSelected":

									data.ShowTablePropertiesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeleteTableSelected":

									data.DeleteTableSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowCellPropertiesSelected":

									data.ShowCellPropertiesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeleteRowSelected":

									data.DeleteRowSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertRowBeforeSelected":

									data.InsertRowBeforeSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertRowAfterSelected":

									data.InsertRowAfterSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeleteColumnSelected":

									data.DeleteColumnSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertColumnBeforeSelected":

									data.InsertColumnBeforeSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertColumnAfterSelected":

									data.InsertColumnAfterSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeleteCellSelected":

									data.DeleteCellSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MergeCellSelected":

									data.MergeCellSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MergeCellRightSelected":

									data.MergeCellRightSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MergeCellDownSelected":

									data.MergeCellDownSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SplitCellVerticallySelected":

									data.SplitCellVerticallySelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SplitCellHorizontallySelected":

									data.SplitCellHorizontallySelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertCellBeforeSelected":

									data.InsertCellBeforeSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "InsertCellAfterSelected":

									data.InsertCellAfterSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The name ToggleScaytSelected is matched exactly as written, so
								// the element must carry that spelling and casing.
								case "ToggleScaytSelected":

									data.ToggleScaytSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SpellCheckOptionsSelected":

									data.SpellCheckOptionsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ToggleCaseSelected":

									data.ToggleCaseSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeletePreviousWordSelected":

									data.DeletePreviousWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DeleteNextWordSelected":

									data.DeleteNextWordSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "FindSelected":

									data.FindSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ReplaceSelected":

									data.ReplaceSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SelectAllSelected":

									data.SelectAllSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// Undo, redo and the clipboard flags are plain per-element
								// booleans; a missing element leaves its property at the
								// construction value.
								case "UndoSelected":

									data.UndoSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RedoSelected":

									data.RedoSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "CutSelected":

									data.CutSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "CopySelected":

									data.CopySelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "PasteSelected":

									data.PasteSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowShortcutKeyListSelected":

									data.ShowShortcutKeyListSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The section flags, including the Content variants of move up and
								// move down, are each separate names; MoveSectionUpSelected does
								// not set MoveSectionContentUpSelected.
								case "AddSectionSelected":

									data.AddSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "AddSubsectionSelected":

									data.AddSubsectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveSectionUpSelected":

									data.MoveSectionUpSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveSectionContentUpSelected":

									data.MoveSectionContentUpSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveSectionDownSelected":

									data.MoveSectionDownSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveSectionContentDownSelected":

									data.MoveSectionContentDownSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RemoveSectionSelected":

									data.RemoveSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RemoveSectionContentsSelected":

									data.RemoveSectionContentsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SectionPropertiesSelected":

									data.SectionPropertiesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "PromoteSectionSelected":

									data.PromoteSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "DemoteSectionSelected":

									data.DemoteSectionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// Both voice-cursor flags are read here independently of the
								// playback flags above.
								case "AttachVoiceCursorToEditCursorSelected":

									data.AttachVoiceCursorToEditCursorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "MoveVoiceToEditCursorSelected":

									data.MoveVoiceToEditCursorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "SplitTranscriptionSelected":

									data.SplitTranscriptionSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ToggleCorrectionPlaybackSelected":

									data.ToggleCorrectionPlaybackSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "RemoveContentAfterCursorSelected":

									data.RemoveContentAfterCursorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The JumpTo flags that follow are kept apart from JumpSelected
								// and JumpSectionExpanded, which are matched earlier under their
								// own names.
								case "JumpToEditorSelected":

									data.JumpToEditorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToPatientIDSelected":

									data.JumpToPatientIDSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToPatientNameSelected":

									data.JumpToPatientNameSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToGenderSelected":

									data.JumpToGenderSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToBirthDateSelected":

									data.JumpToBirthDateSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToAppointmentDateSelected":

									data.JumpToAppointmentDateSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToOrderNumberSelected":

									data.JumpToOrderNumberSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToAuthorSelected":

									data.JumpToAuthorSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToDocumentTypeSelected":

									data.JumpToDocumentTypeSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToLocationSelected":

									data.JumpToLocationSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToPatientLetterSelected":

									data.JumpToPatientLetterSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// The five user-field flags are five literal names with no numeric
								// parsing, so an element such as JumpToUserField6Selected would go
								// to default and be skipped.
								case "JumpToUserField1Selected":

									data.JumpToUserField1Selected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToUserField2Selected":

									data.JumpToUserField2Selected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToUserField3Selected":

									data.JumpToUserField3Selected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToUserField4Selected":

									data.JumpToUserField4Selected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToUserField5Selected":

									data.JumpToUserField5Selected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToAssociatesSelected":

									data.JumpToAssociatesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToSignaturesSelected":

									data.JumpToSignaturesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToCommentTagsSelected":

									data.JumpToCommentTagsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToCommentsSelected":

									data.JumpToCommentsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "JumpToRatingsSelected":

									data.JumpToRatingsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// These are the last two names the switch knows; any other local
								// name in the settings namespace reaches default.
								case "ShowDictationDetailsSelected":

									data.ShowDictationDetailsSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								case "ShowTableBorderPropertiesSelected":

									data.ShowTableBorderPropertiesSelected = xmlReader.ReadElementContentAsNullableBoolean();
									break;

								// Unknown names in the settings namespace are skipped together
								// with their whole subtree, so a file with extra elements still
								// loads and only its known children are applied.
								default:
									// SkipAsync on an element moves past its matching end tag and
									// all of its descendants; on a self-closing element it moves
									// past that single tag.
									await xmlReader.SkipAsync();
									break;
							}
						}
						else
						{
							// Elements in any other namespace, including no namespace, are skipped
							// even when their local name matches a case. For example,
							// <ShowFavorites> without the settings namespace leaves ShowFavorites
							// unset.
							await xmlReader.SkipAsync();
						}

						// This break exits only the outer switch, so the loop continues with the
						// next sibling.
						break;

					// Because children are consumed whole, the first end tag reached at this level
					// is the root ShortcutSettings element's own.
					case XmlNodeType.EndElement:
						// ReadEndElement checks that the node is an end tag and reads past it. The
						// caller's reader then stands just after </ShortcutSettings>, ready to
						// continue with siblings in an enclosing element.
						xmlReader.ReadEndElement();
						// This is the only return for a root that has content; an empty root
						// returns earlier.
						return data;

					// Text, whitespace, comments and processing instructions between children land
					// here. On a non-element node SkipAsync advances by one node, like Read, so
					// stray text directly inside the root is dropped instead of raising an error.
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

	
}
}
