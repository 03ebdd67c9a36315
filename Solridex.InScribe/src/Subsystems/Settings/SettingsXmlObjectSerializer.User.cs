/*
 * Writes a User settings object as XML content into an element the caller has already started, and
 * then closes that element. It first writes the namespace and Id attributes. It then writes one
 * child element per set property, in a fixed order, all in the NAMESPACE_Settings namespace. Flags
 * are written inline as text, while durations, colors, zoom level, password and nested settings
 * objects are opened here and handed to another serializer, either a field of this class or this
 * same object cast to another IXmlSerializer interface, which fills and closes them. Null
 * properties and nullables without a value produce no element, so an unset setting and an absent
 * element look the same in the output.
 */
namespace Solridex.InScribe.Subsystems.Settings;

using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;
using Microsoft.Extensions.Logging;
using Settings = Solridex.InScribe.Subsystems.Settings.Entities.Settings;

public partial class SettingsXmlObjectSerializer
{
    /// <summary>
    /// Explicit interface implementation, reachable only through IXmlSerializer&lt;User&gt;. The
    /// caller must have just written the start tag of the User element and nothing inside it,
    /// because attributes are written first and the final WriteEndElement closes that caller-opened
    /// element.
    /// </summary>
    async Task IXmlSerializer<
        Entities.User
    >.SerializeAsync(Entities.User element, System.Xml.XmlWriter xmlWriter)
    {
        // LookupPrefix returns null when no prefix is bound to the namespace in the current scope.
        // Only then is the declaration added, so a parent that already declared it is not repeated
        // on every User element.
        if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
        {
            // Passing "xmlns" as the prefix with local name "Settings" produces an xmlns:Settings
            // declaration, and the child elements below written with NAMESPACE_Settings then pick
            // up that prefix.
            xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
        }

        // The Id attribute has to be written here, before the first child element, because
        // XmlWriter throws InvalidOperationException when an attribute is written after element
        // content has started.
        if (null != element.Id)
        {
            xmlWriter.WriteAttributeString("Id", null, element.Id.ToString());
        }

        // For bool? flags, Value.ToString() yields "True" or "False". For example,
        // AutoCheckForNewDictations = true becomes an AutoCheckForNewDictations element with text
        // True, and every flag below follows the same pattern.
        if (element.AutoCheckForNewDictations.HasValue)
        {
            xmlWriter.WriteElementString(
                "AutoCheckForNewDictations",
                NAMESPACE_Settings,
                element.AutoCheckForNewDictations.Value.ToString()
            );
        }

        if (element.AutoCheckForNewDictationsDuration.HasValue)
        {
            // Only the start tag is written here, and no WriteEndElement follows, so the delegated
            // serializer writes the value and closes the element. Every WriteStartElement in this
            // method relies on the same hand-off, and a callee that did not close its element
            // would leave later siblings nested inside it.
            xmlWriter.WriteStartElement("AutoCheckForNewDictationsDuration", NAMESPACE_Settings);

            // The nullable itself is passed rather than .Value. The same externalSerializer13 also
            // handles AutoSaveJobDuration below, so both durations share one text format.
            await externalSerializer13.SerializeAsync(
                element.AutoCheckForNewDictationsDuration,
                xmlWriter
            );
        }

        if (element.AutomaticallyFillTemplateFields.HasValue)
        {
            xmlWriter.WriteStartElement("AutomaticallyFillTemplateFields", NAMESPACE_Settings);

            await externalSerializer14.SerializeAsync(
                element.AutomaticallyFillTemplateFields,
                xmlWriter
            );
        }

        if (element.AutoSaveJob.HasValue)
        {
            xmlWriter.WriteElementString(
                "AutoSaveJob",
                NAMESPACE_Settings,
                element.AutoSaveJob.Value.ToString()
            );
        }

        if (element.AutoSaveJobDuration.HasValue)
        {
            xmlWriter.WriteStartElement("AutoSaveJobDuration", NAMESPACE_Settings);

            await externalSerializer13.SerializeAsync(element.AutoSaveJobDuration, xmlWriter);
        }

        if (element.AutoTextSettings != null)
        {
            xmlWriter.WriteStartElement("AutoTextSettings", NAMESPACE_Settings);

            // Casting this to another IXmlSerializer interface dispatches to a different explicit
            // implementation on this same class. Nested settings objects are therefore written by
            // the same serializer instance rather than by a separate field.
            await ((IXmlSerializer<Entities.AutoTextSettings>)this).SerializeAsync(
                element.AutoTextSettings,
                xmlWriter
            );
        }

        if (element.BenchmarkUserName != null)
        {
            // This is the only string value in the method that is filtered before writing. With
            // default character checking, XmlWriter throws ArgumentException on characters that
            // XML does not allow.
            xmlWriter.WriteElementString(
                "BenchmarkUserName",
                NAMESPACE_Settings,
                element.BenchmarkUserName.RemoveInvalidXmlCharacters()
            );
        }

        if (element.BenchmarkPassword != null)
        {
            xmlWriter.WriteStartElement("BenchmarkPassword", NAMESPACE_Settings);

            // The password is not written with WriteElementString. Its text form inside the
            // element is decided entirely by externalSerializer3.
            await externalSerializer3.SerializeAsync(element.BenchmarkPassword, xmlWriter);
        }

        if (element.DisplayJavaScriptErrors.HasValue)
        {
            xmlWriter.WriteElementString(
                "DisplayJavaScriptErrors",
                NAMESPACE_Settings,
                element.DisplayJavaScriptErrors.Value.ToString()
            );
        }

        if (element.MedicalTermsHighlightColor.HasValue)
        {
            xmlWriter.WriteStartElement("MedicalTermsHighlightColor", NAMESPACE_Settings);

            // Both highlight colors, this one and PHITermsHighlightColor, go through
            // externalSerializer8, so they share one format.
            await externalSerializer8.SerializeAsync(
                element.MedicalTermsHighlightColor,
                xmlWriter
            );
        }

        if (element.PHITermsHighlightColor.HasValue)
        {
            xmlWriter.WriteStartElement("PHITermsHighlightColor", NAMESPACE_Settings);

            await externalSerializer8.SerializeAsync(element.PHITermsHighlightColor, xmlWriter);
        }

        if (element.FunctionKeyAssignments != null)
        {
            xmlWriter.WriteStartElement("FunctionKeyAssignments", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.FunctionKeyAssignments>)this).SerializeAsync(
                element.FunctionKeyAssignments,
                xmlWriter
            );
        }

        if (element.GetDocumentTemplateOnLocationChange.HasValue)
        {
            xmlWriter.WriteElementString(
                "GetDocumentTemplateOnLocationChange",
                NAMESPACE_Settings,
                element.GetDocumentTemplateOnLocationChange.Value.ToString()
            );
        }

        if (element.ProcessBracketedFieldsAfterInsertingDictationTemplate.HasValue)
        {
            xmlWriter.WriteElementString(
                "ProcessBracketedFieldsAfterInsertingDictationTemplate",
                NAMESPACE_Settings,
                element.ProcessBracketedFieldsAfterInsertingDictationTemplate.Value.ToString()
            );
        }

        if (element.HidePoolCount.HasValue)
        {
            xmlWriter.WriteElementString(
                "HidePoolCount",
                NAMESPACE_Settings,
                element.HidePoolCount.Value.ToString()
            );
        }

        if (element.MTNotesSettings != null)
        {
            xmlWriter.WriteStartElement("MTNotesSettings", NAMESPACE_Settings);

            // MTNotesSettings uses an internal serializer field instead of casting this, as do
            // PlaybackSettingsForAuthors and HeaderConfigurationSettings further down.
            await internalSerializer25.SerializeAsync(element.MTNotesSettings, xmlWriter);
        }

        if (element.PlaybackSettings != null)
        {
            xmlWriter.WriteStartElement("PlaybackSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.PlaybackSettings>)this).SerializeAsync(
                element.PlaybackSettings,
                xmlWriter
            );
        }

        if (element.PlaybackSettingsForAuthors != null)
        {
            xmlWriter.WriteStartElement("PlaybackSettingsForAuthors", NAMESPACE_Settings);

            // Writing PlaybackSettingsForAuthors right after PlaybackSettings keeps the two
            // related elements adjacent in the output, since document order follows the order of
            // these blocks.
            await internalSerializer22.SerializeAsync(element.PlaybackSettingsForAuthors, xmlWriter);
        }

        if (element.ProblemListSettings != null)
        {
            xmlWriter.WriteStartElement("ProblemListSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.ProblemListSettings>)this).SerializeAsync(
                element.ProblemListSettings,
                xmlWriter
            );
        }

        if (element.PromptSettings != null)
        {
            xmlWriter.WriteStartElement("PromptSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.PromptSettings>)this).SerializeAsync(
                element.PromptSettings,
                xmlWriter
            );
        }

        if (element.QAFeedbackSettings != null)
        {
            xmlWriter.WriteStartElement("QAFeedbackSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.QAFeedbackSettings>)this).SerializeAsync(
                element.QAFeedbackSettings,
                xmlWriter
            );
        }

        if (element.ResizeListPanelsOnFocus.HasValue)
        {
            xmlWriter.WriteElementString(
                "ResizeListPanelsOnFocus",
                NAMESPACE_Settings,
                element.ResizeListPanelsOnFocus.Value.ToString()
            );
        }

        if (element.SearchSettings != null)
        {
            xmlWriter.WriteStartElement("SearchSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.SearchSettings>)this).SerializeAsync(
                element.SearchSettings,
                xmlWriter
            );
        }

        if (element.ShortcutSettings != null)
        {
            xmlWriter.WriteStartElement("ShortcutSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.ShortcutSettings>)this).SerializeAsync(
                element.ShortcutSettings,
                xmlWriter
            );
        }

        if (element.ShowCharacterCountOnComplete.HasValue)
        {
            xmlWriter.WriteElementString(
                "ShowCharacterCountOnComplete",
                NAMESPACE_Settings,
                element.ShowCharacterCountOnComplete.Value.ToString()
            );
        }

        if (element.ShowDocumentTypesByDescription.HasValue)
        {
            xmlWriter.WriteElementString(
                "ShowDocumentTypesByDescription",
                NAMESPACE_Settings,
                element.ShowDocumentTypesByDescription.Value.ToString()
            );
        }

        if (element.SpellcheckSettings != null)
        {
            xmlWriter.WriteStartElement("SpellcheckSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.SpellcheckSettings>)this).SerializeAsync(
                element.SpellcheckSettings,
                xmlWriter
            );
        }

        if (element.ToolBarConfiguration != null)
        {
            xmlWriter.WriteStartElement("ToolBarConfiguration", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.ToolBarConfiguration>)this).SerializeAsync(
                element.ToolBarConfiguration,
                xmlWriter
            );
        }

        if (element.UseGlobalFunctionKeys.HasValue)
        {
            xmlWriter.WriteElementString(
                "UseGlobalFunctionKeys",
                NAMESPACE_Settings,
                element.UseGlobalFunctionKeys.Value.ToString()
            );
        }

        if (element.UseGlobalFootPedals.HasValue)
        {
            xmlWriter.WriteElementString(
                "UseGlobalFootPedals",
                NAMESPACE_Settings,
                element.UseGlobalFootPedals.Value.ToString()
            );
        }

        if (element.UseToggleForFootPedalPlay.HasValue)
        {
            xmlWriter.WriteElementString(
                "UseToggleForFootPedalPlay",
                NAMESPACE_Settings,
                element.UseToggleForFootPedalPlay.Value.ToString()
            );
        }

        if (element.WindowConfiguration != null)
        {
            xmlWriter.WriteStartElement("WindowConfiguration", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.WindowConfiguration>)this).SerializeAsync(
                element.WindowConfiguration,
                xmlWriter
            );
        }

        if (element.AssociateSettings != null)
        {
            xmlWriter.WriteStartElement("AssociateSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.AssociateSettings>)this).SerializeAsync(
                element.AssociateSettings,
                xmlWriter
            );
        }

        if (element.PriorTranscriptionsSettings != null)
        {
            xmlWriter.WriteStartElement("PriorTranscriptionsSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.PriorTranscriptionsSettings>)this).SerializeAsync(
                element.PriorTranscriptionsSettings,
                xmlWriter
            );
        }

        if (element.PreviewTranscriptionSettings != null)
        {
            xmlWriter.WriteStartElement("PreviewTranscriptionSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.PreviewTranscriptionSettings>)this).SerializeAsync(
                element.PreviewTranscriptionSettings,
                xmlWriter
            );
        }

        // The element name keeps the property's spelling, DicationTemplateSettings, while the
        // interface type is DictationTemplateSettings. The string written here is what any reader
        // of the document has to match.
        if (element.DicationTemplateSettings != null)
        {
            xmlWriter.WriteStartElement("DicationTemplateSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.DictationTemplateSettings>)this).SerializeAsync(
                element.DicationTemplateSettings,
                xmlWriter
            );
        }

        if (element.TranscriptionPoolSettings != null)
        {
            xmlWriter.WriteStartElement("TranscriptionPoolSettings", NAMESPACE_Settings);

            await ((IXmlSerializer<Entities.TranscriptionPoolSettings>)this).SerializeAsync(
                element.TranscriptionPoolSettings,
                xmlWriter
            );
        }

        if (element.HeaderConfigurationSettings != null)
        {
            xmlWriter.WriteStartElement("HeaderConfigurationSettings", NAMESPACE_Settings);

            // HeaderConfigurationSettings is handed to internalSerializer20, which receives the
            // open element and must close it like the other delegates.
            await internalSerializer20.SerializeAsync(element.HeaderConfigurationSettings, xmlWriter);
        }

        if (element.UseOrdersTab.HasValue)
        {
            xmlWriter.WriteElementString(
                "UseOrdersTab",
                NAMESPACE_Settings,
                element.UseOrdersTab.Value.ToString()
            );
        }

        if (element.EditorZoomLevel.HasValue)
        {
            xmlWriter.WriteStartElement("EditorZoomLevel", NAMESPACE_Settings);

            // EditorZoomLevel is passed as the whole nullable to externalSerializer2, which writes
            // its text and closes the element.
            await externalSerializer2.SerializeAsync(element.EditorZoomLevel, xmlWriter);
        }

        if (element.ShowRibbonShortcuts.HasValue)
        {
            xmlWriter.WriteElementString(
                "ShowRibbonShortcuts",
                NAMESPACE_Settings,
                element.ShowRibbonShortcuts.Value.ToString()
            );
        }

        // UseMSecTimestamp is the last child written. Anything added after it lands at the end of
        // the User element, and anything added inside this chain changes the position of every
        // following element.
        if (element.UseMSecTimestamp.HasValue)
        {
            xmlWriter.WriteElementString(
                "UseMSecTimestamp",
                NAMESPACE_Settings,
                element.UseMSecTimestamp.Value.ToString()
            );
        }

        // This closes the User element the caller opened, not an element opened in this method.
        // Every nested element above has already been closed by its own serializer, so this end
        // tag matches the caller's start tag, and the caller must not close it a second time.
        xmlWriter.WriteEndElement();
    }
}
