/*
 * Reads a User settings record from XML and writes a WindowConfiguration record to XML, as two of
 * the many serializer interfaces this partial class implements explicitly. The User reader takes
 * an optional Id attribute, then walks the child elements in the settings namespace in any order.
 * It hands each child to a nested reader: an inline boolean or string read, an injected external
 * or internal serializer, or another of this class's own interface implementations reached by
 * casting this. The WindowConfiguration writer expects the caller to have opened the element,
 * emits only properties that have values, and closes the element itself.
 */
#nullable enable

using System;
using System.Threading.Tasks;
using System.Security;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;

namespace Solridex.InScribe.Subsystems.Settings;

public partial class SettingsXmlObjectSerializer :
    IXmlSerializer<Entities.AuthorPlaybackSettings>,
    IXmlSerializer<Entities.AutoTextSettings>,
    IXmlSerializer<Entities.FootPedalDeviceButtonMapping>,
    IXmlSerializer<Entities.FootPedalSettings>,
    IXmlSerializer<Entities.FunctionKeyAssignments>,
    IXmlSerializer<Entities.MTNoteSettings>,
    IXmlSerializer<Entities.PlaybackSettings>,
    IXmlSerializer<Entities.ProblemListSettings>,
    IXmlSerializer<Entities.PromptSettings>,
    IXmlSerializer<Entities.QAFeedbackSettings>,
    IXmlSerializer<Entities.SearchSettings>,
    IXmlSerializer<Entities.Settings>,
    IXmlSerializer<Entities.PriorTranscriptionsSettings>,
    IXmlSerializer<Entities.PreviewTranscriptionSettings>,
    IXmlSerializer<Entities.DictationTemplateSettings>,
    IXmlSerializer<Entities.ArtifactSearchSettings>,
    IXmlSerializer<Entities.AssociateDetailsSettings>,
    IXmlSerializer<Entities.AssociateSearchSettings>,
    IXmlSerializer<Entities.PatientDetailsSettings>,
    IXmlSerializer<Entities.TranscriptionPoolSettings>,
    IXmlSerializer<Shortcut>,
    IXmlSerializer<Entities.ShortcutSettings>,
    IXmlSerializer<Entities.DictionaryFileSettings>,
    IXmlSerializer<Entities.SpellcheckSettings>,
    IXmlSerializer<Entities.ToolBarConfiguration>,
    IXmlSerializer<Entities.TranscriptionistFeedbackView>,
    IXmlSerializer<Entities.AssociateSettings>,
    IXmlSerializer<Entities.User>,
    IXmlSerializer<Entities.WindowConfiguration>,
    IXmlSerializer<Entities.DataGridColumnSettings>,
    IXmlSerializer<Entities.DataGridSettings>,
    IXmlSerializer<Entities.HeaderConfigurationSettings>
{
    // Explicit interface implementation, so callers reach it only through an
    // IXmlSerializer<Entities.User> reference. The reader must be on the User start element. On
    // success it is left just past that element's end tag, or past the empty element, so a parent
    // loop can continue from there.
    async Task<Entities.User> IXmlSerializer<Entities.User>.DeserializeAsync(XmlReader xmlReader)
    {
        // Starts from a fresh User, so any element or attribute missing from the XML leaves its
        // property at whatever value the User constructor gives it.
        var result = new Entities.User();
        // IsStartElement first moves past whitespace, comments and processing instructions, so
        // leading whitespace is tolerated. Any other node, such as text or the end of input, is
        // rejected.
        if (!xmlReader.IsStartElement())
        {
            #pragma warning disable CS8603
            #pragma warning disable CA2201

            // Thrown without a message when the reader is not on a start element. Nothing beyond
            // the non-content nodes skipped by the check has been consumed.
            throw new System.InvalidOperationException();

            #pragma warning restore CA2201
            #pragma warning restore CS8603
        }
        else
        {
            // Attributes are scanned only when present; an element with none goes straight to the
            // child-content step.
            if (xmlReader.AttributeCount > 0)
            {
                if (xmlReader.MoveToFirstAttribute())
                {
                    do
                    {
                        // Only an unqualified attribute named Id is recognized. Namespace
                        // declarations and any other attributes are passed over without error.
                        if (xmlReader.NamespaceURI == "" && xmlReader.LocalName == "Id")
                        {
                            // The Id must parse as an absolute URI. A relative value such as abc
                            // fails TryCreate with UriKind.Absolute and lands in the else branch
                            // instead of throwing.
                            if (Uri.TryCreate(xmlReader.ReadContentAsString(), UriKind.Absolute, out var idValue))
                            {
                                result.Id = idValue;
                            }
                            else
                            {
                                // An unparseable Id is recorded as null rather than failing the
                                // whole read.
                                result.Id = null;
                            }
                        }

                    } while (xmlReader.MoveToNextAttribute());

                    // Returns the reader from the last attribute to the owning element. Without
                    // this, IsEmptyElement and Read below would act on the attribute node, and
                    // IsEmptyElement would report false.
                    _ = xmlReader.MoveToElement();
                }
            }

            // Captured before Read, because after Read the reader sits on the next node and
            // IsEmptyElement no longer describes the User element.
            var isEmptyElement = xmlReader.IsEmptyElement;

            // The non-short-circuit | makes Read run in every case, so an empty element with only
            // an Id attribute is consumed before returning, leaving the reader on the following
            // node. A false Read means the input ended, which also returns the attribute-only
            // result.
            if (!xmlReader.Read() | isEmptyElement)
            {
                return result;
            }

            // Each pass handles the current child node. The loop ends only by returning at the
            // User end tag or by an exception, so every branch has to advance the reader past the
            // node it handled.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:

                        // Child elements count only in the NAMESPACE_Settings namespace. A
                        // same-named element in another namespace, or in none, goes to the else
                        // branch and is skipped whole.
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                        {
                            // Matching is by exact, case-sensitive local name. The order of
                            // children in the XML does not matter, and a repeated element
                            // overwrites the value read earlier.
                            switch (xmlReader.LocalName)
                            {
                                case "AutoCheckForNewDictations":
                                    // Boolean flags are read inline through
                                    // ReadElementContentAsNullableBoolean. The loop relies on that
                                    // call consuming the whole element, end tag included.
                                    result.AutoCheckForNewDictations = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "AutoCheckForNewDictationsDuration":
                                    // Both duration elements, this one and AutoSaveJobDuration, go
                                    // through externalSerializer13, so they share one wire format.
                                    result.AutoCheckForNewDictationsDuration = await externalSerializer13.DeserializeAsync(xmlReader);
                                    break;

                                case "AutomaticallyFillTemplateFields":
                                    result.AutomaticallyFillTemplateFields = await externalSerializer14.DeserializeAsync(xmlReader);
                                    break;

                                case "AutoSaveJob":
                                    result.AutoSaveJob = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "AutoSaveJobDuration":
                                    result.AutoSaveJobDuration = await externalSerializer13.DeserializeAsync(xmlReader);
                                    break;

                                case "AutoTextSettings":
                                    // Nested settings types are read by casting this to the
                                    // matching interface, which dispatches to this class's own
                                    // explicit implementation for that type. The reader arrives
                                    // positioned on the nested start element, just as this method
                                    // requires for User.
                                    result.AutoTextSettings = await ((IXmlSerializer<Entities.AutoTextSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "BenchmarkUserName":
                                    // ReadElementContentAsString returns the element's text and
                                    // moves past its end tag. An empty element yields an empty
                                    // string, and a child element inside it throws an
                                    // XmlException.
                                    result.BenchmarkUserName = xmlReader.ReadElementContentAsString();
                                    break;

                                case "BenchmarkPassword":
                                    // Unlike BenchmarkUserName, the password is not read as plain
                                    // element text but handed to externalSerializer3.
                                    result.BenchmarkPassword = await externalSerializer3.DeserializeAsync(xmlReader);
                                    break;

                                case "DisplayJavaScriptErrors":
                                    result.DisplayJavaScriptErrors = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "MedicalTermsHighlightColor":
                                    // Both highlight colors, this one and PHITermsHighlightColor,
                                    // share externalSerializer8.
                                    result.MedicalTermsHighlightColor = await externalSerializer8.DeserializeAsync(xmlReader);
                                    break;

                                case "PHITermsHighlightColor":
                                    result.PHITermsHighlightColor = await externalSerializer8.DeserializeAsync(xmlReader);
                                    break;

                                case "FunctionKeyAssignments":
                                    result.FunctionKeyAssignments = await ((IXmlSerializer<Entities.FunctionKeyAssignments?>)this)
                                        .DeserializeAsync(xmlReader);
                                    break;

                                case "GetDocumentTemplateOnLocationChange":
                                    result.GetDocumentTemplateOnLocationChange = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "ProcessBracketedFieldsAfterInsertingDictationTemplate":
                                    result.ProcessBracketedFieldsAfterInsertingDictationTemplate = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "HidePoolCount":
                                    result.HidePoolCount = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "MTNotesSettings":
                                    // MTNotesSettings, PlaybackSettingsForAuthors and
                                    // HeaderConfigurationSettings are read through the
                                    // internalSerializer25, internalSerializer22 and
                                    // internalSerializer20 fields instead of a cast on this.
                                    result.MTNotesSettings = await internalSerializer25.DeserializeAsync(xmlReader);
                                    break;

                                case "PlaybackSettings":
                                    result.PlaybackSettings = await ((IXmlSerializer<Entities.PlaybackSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "PlaybackSettingsForAuthors":
                                    result.PlaybackSettingsForAuthors = await internalSerializer22.DeserializeAsync(xmlReader);
                                    break;

                                case "ProblemListSettings":
                                    result.ProblemListSettings = await ((IXmlSerializer<Entities.ProblemListSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "PromptSettings":
                                    result.PromptSettings = await ((IXmlSerializer<Entities.PromptSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "QAFeedbackSettings":
                                    result.QAFeedbackSettings = await ((IXmlSerializer<Entities.QAFeedbackSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "ResizeListPanelsOnFocus":
                                    result.ResizeListPanelsOnFocus = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "SearchSettings":
                                    result.SearchSettings = await ((IXmlSerializer<Entities.SearchSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "ShortcutSettings":
                                    result.ShortcutSettings = await ((IXmlSerializer<Entities.ShortcutSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "ShowCharacterCountOnComplete":
                                    result.ShowCharacterCountOnComplete = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "ShowDocumentTypesByDescription":
                                    result.ShowDocumentTypesByDescription = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "SpellcheckSettings":
                                    result.SpellcheckSettings = await ((IXmlSerializer<Entities.SpellcheckSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "ToolBarConfiguration":
                                    result.ToolBarConfiguration = await ((IXmlSerializer<Entities.ToolBarConfiguration?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "UseGlobalFunctionKeys":
                                    result.UseGlobalFunctionKeys = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "UseGlobalFootPedals":
                                    result.UseGlobalFootPedals = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "UseToggleForFootPedalPlay":
                                    result.UseToggleForFootPedalPlay = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "WindowConfiguration":
                                    result.WindowConfiguration = await ((IXmlSerializer<Entities.WindowConfiguration?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "AssociateSettings":
                                    result.AssociateSettings = await ((IXmlSerializer<Entities.AssociateSettings>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "PriorTranscriptionsSettings":
                                    result.PriorTranscriptionsSettings = await ((IXmlSerializer<Entities.PriorTranscriptionsSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "PreviewTranscriptionSettings":
                                    result.PreviewTranscriptionSettings = await ((IXmlSerializer<Entities.PreviewTranscriptionSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                // Matched only under the exact spelling DicationTemplateSettings.
                                // An element spelled any other way falls to the default branch and
                                // is skipped.
                                case "DicationTemplateSettings":
                                    result.DicationTemplateSettings = await ((IXmlSerializer<Entities.DictationTemplateSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "TranscriptionPoolSettings":
                                    result.TranscriptionPoolSettings = await ((IXmlSerializer<Entities.TranscriptionPoolSettings?>)this).DeserializeAsync(xmlReader);
                                    break;

                                case "HeaderConfigurationSettings":
                                    result.HeaderConfigurationSettings = await internalSerializer20.DeserializeAsync(xmlReader);
                                    break;

                                case "UseOrdersTab":
                                    result.UseOrdersTab = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "EditorZoomLevel":
                                    // Uses externalSerializer2, the same serializer the
                                    // WindowConfiguration writer below uses for every numeric size
                                    // and position.
                                    result.EditorZoomLevel = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;

                                case "ShowRibbonShortcuts":
                                    result.ShowRibbonShortcuts = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "UseMSecTimestamp":
                                    result.UseMSecTimestamp = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                // Unrecognized names in the settings namespace are skipped
                                // together with their whole subtree, so unknown settings do not
                                // fail the read.
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                        }

                        break;

                    case XmlNodeType.EndElement:

                        // An EndElement at this level is the User element's own end tag, since
                        // every child was consumed whole. ReadEndElement steps past it before the
                        // finished result is returned.
                        xmlReader.ReadEndElement();
                        return result;

                    default:

                        // Text, whitespace, comments and other non-element nodes between children
                        // are skipped one at a time.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
    }

    // Writes the content and end tag of a WindowConfiguration element whose start tag the caller
    // must already have written. This method writes no start tag of its own, but it ends with
    // WriteEndElement, which closes that open element.
    async Task IXmlSerializer<Entities.WindowConfiguration>.SerializeAsync(Entities.WindowConfiguration element, XmlWriter xmlWriter)
    {
        // Declares the Settings prefix only when LookupPrefix finds no prefix in scope for
        // NAMESPACE_Settings. This avoids repeating a declaration an ancestor already made.
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            // This writes an attribute, so it must come before any child content. Once a child
            // element has been written the start tag is closed, and WriteAttributeString would
            // throw InvalidOperationException.
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        // Each property is written only when it has a value. A null property produces no element
        // at all, so the set of elements varies while their order stays fixed.
        if (element.AdditionalPanelsHeight.HasValue)
        {
            xmlWriter.WriteStartElement("AdditionalPanelsHeight", NAMESPACE_Settings);
            // Each numeric element is opened here and handed to externalSerializer2 while still
            // open. No WriteEndElement follows, so the delegated serializer is relied on to write
            // the content and close the element, the same convention this method follows.
            await externalSerializer2.SerializeAsync(element.AdditionalPanelsHeight, xmlWriter);
        }

        if (element.AssociatesPanelWidth.HasValue)
        {
            xmlWriter.WriteStartElement("AssociatesPanelWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.AssociatesPanelWidth, xmlWriter);
        }

        if (element.AuthorColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("AuthorColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.AuthorColumnWidth, xmlWriter);
        }

        if (element.AuthorizersPanelWidth.HasValue)
        {
            xmlWriter.WriteStartElement("AuthorizersPanelWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.AuthorizersPanelWidth, xmlWriter);
        }

        if (element.AvailableJobsHeight.HasValue)
        {
            xmlWriter.WriteStartElement("AvailableJobsHeight", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.AvailableJobsHeight, xmlWriter);
        }

        if (element.OrdersPanelHeight.HasValue)
        {
            xmlWriter.WriteStartElement("OrdersPanelHeight", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.OrdersPanelHeight, xmlWriter);
        }

        if (element.WaveformPanelHeight.HasValue)
        {
            xmlWriter.WriteStartElement("WaveformPanelHeight", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.WaveformPanelHeight, xmlWriter);
        }

        if (element.ClientColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("ClientColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.ClientColumnWidth, xmlWriter);
        }

        if (element.CommentsPanelWidth.HasValue)
        {
            xmlWriter.WriteStartElement("CommentsPanelWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.CommentsPanelWidth, xmlWriter);
        }

        if (element.CommentTagsPanelWidth.HasValue)
        {
            xmlWriter.WriteStartElement("CommentTagsPanelWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.CommentTagsPanelWidth, xmlWriter);
        }

        if (element.DateDictatedColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("DateDictatedColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.DateDictatedColumnWidth, xmlWriter);
        }

        if (element.DemographicsColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("DemographicsColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.DemographicsColumnWidth, xmlWriter);
        }

        if (element.DemographicsLabelsColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("DemographicsLabelsColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.DemographicsLabelsColumnWidth, xmlWriter);
        }

        if (element.DictationLengthColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("DictationLengthColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.DictationLengthColumnWidth, xmlWriter);
        }

        if (element.DocumentTypeColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("DocumentTypeColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.DocumentTypeColumnWidth, xmlWriter);
        }

        if (element.DueDateColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("DueDateColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.DueDateColumnWidth, xmlWriter);
        }

        if (element.DateQueuedColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("DateQueuedColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.DateQueuedColumnWidth, xmlWriter);
        }

        if (element.LessonNameColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("LessonNameColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.LessonNameColumnWidth, xmlWriter);
        }

        if (element.LessonTopicColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("LessonTopicColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.LessonTopicColumnWidth, xmlWriter);
        }

        if (element.Height.HasValue)
        {
            xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
        }

        if (element.IsMaximized.HasValue)
        {
            // Booleans are written inline with WriteElementString, which opens and closes the
            // element in one call. bool.ToString gives a capitalized word, so IsMaximized = true
            // produces the element text True.
            xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element
                .IsMaximized.Value.ToString());
        }

        if (element.Left.HasValue)
        {
            xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
        }

        if (element.LocationColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("LocationColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.LocationColumnWidth,
                xmlWriter);
        }

        if (element.MaximizeEditor.HasValue)
        {
            // Same inline boolean pattern as IsMaximized; no delegated serializer is involved.
            xmlWriter.WriteElementString("MaximizeEditor", NAMESPACE_Settings, element
                .MaximizeEditor.Value.ToString());
        }

        if (element.PriorityColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("PriorityColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.PriorityColumnWidth, xmlWriter);
        }

        if (element.ShowDiscreteData.HasValue)
        {
            // Also written inline, so its text is True or False from bool.ToString.
            xmlWriter.WriteElementString("ShowDiscreteData", NAMESPACE_Settings,
                element.ShowDiscreteData.Value.ToString());
        }

        if (element.StatusColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("StatusColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.StatusColumnWidth, xmlWriter);
        }

        if (element.TIDColumnWidth.HasValue)
        {
            xmlWriter.WriteStartElement("TIDColumnWidth", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.TIDColumnWidth, xmlWriter);
        }

        if (element.Top.HasValue)
        {
            xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
            await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
        }

        if (element.Width.HasValue)
        {
            xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
            // Width is the last optional property; geometry values (Height, Left, Top, Width) are
            // interleaved with the column widths in the fixed order written here.
            await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
        }

        // Closes the WindowConfiguration element the caller opened. When no property has a value,
        // the element is written empty, holding at most the namespace declaration.
        xmlWriter.WriteEndElement();
    }
}
