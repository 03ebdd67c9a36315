/*
 * Reads and writes several settings objects as XML in a single namespace, through explicit
 * IXmlSerializer<T> implementations on one serializer class. Each DeserializeAsync expects the
 * reader to be on the object's own start tag. It consumes that tag, matches child elements by
 * local name to property setters or nested serializers, skips anything it does not recognise, and
 * returns after consuming the matching end tag. Each SerializeAsync expects its caller to have
 * opened the element already. It declares the Settings prefix there if no enclosing element has
 * done so, writes only properties that have a value, and closes the element. Nested objects go to
 * internalSerializer16, internalSerializer18 and externalSerializer2, or for the user back to this
 * class, after the child tag is opened here.
 */
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.Subsystems.Settings
{
    public partial class SettingsXmlObjectSerializer :
        IXmlSerializer<AuthorPlaybackSettings>,
        IXmlSerializer<AutoTextSettings>,
        IXmlSerializer<FootPedalDeviceButtonMapping>,
        IXmlSerializer<FootPedalSettings>,
        IXmlSerializer<FunctionKeyAssignments>,
        IXmlSerializer<MTNoteSettings>,
        IXmlSerializer<PlaybackSettings>,
        IXmlSerializer<ProblemListSettings>,
        IXmlSerializer<PromptSettings>,
        IXmlSerializer<QAFeedbackSettings>,
        IXmlSerializer<SearchSettings>,
        IXmlSerializer<Entities.Settings>,
        IXmlSerializer<PriorTranscriptionsSettings>,
        IXmlSerializer<PreviewTranscriptionSettings>,
        IXmlSerializer<DictationTemplateSettings>,
        IXmlSerializer<ArtifactSearchSettings>,
        IXmlSerializer<AssociateDetailsSettings>,
        IXmlSerializer<AssociateSearchSettings>,
        IXmlSerializer<PatientDetailsSettings>,
        IXmlSerializer<TranscriptionPoolSettings>,
        IXmlSerializer<Shortcuts.Entities.Shortcut>,
        IXmlSerializer<ShortcutSettings>,
        IXmlSerializer<DictionaryFileSettings>,
        IXmlSerializer<SpellcheckSettings>,
        IXmlSerializer<ToolBarConfiguration>,
        IXmlSerializer<TranscriptionistFeedbackView>,
        IXmlSerializer<AssociateSettings>,
        IXmlSerializer<User>,
        IXmlSerializer<WindowConfiguration>,
        IXmlSerializer<DataGridColumnSettings>,
        IXmlSerializer<DataGridSettings>,
        IXmlSerializer<HeaderConfigurationSettings>
    {
        /// <summary>
        /// Deserialize XML into object.
        /// </summary>
        /// <param name="xmlReader">The source of the XML being deserialized.</param>
        /// <returns>A task that represents the object asynchronous operation.</returns>
        async Task<SearchSettings> IXmlSerializer<SearchSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            // Starts from a fresh instance, so any child element missing from the XML leaves its
            // property at whatever the constructor sets. The serializers shown here omit null
            // properties, so an unset value round-trips as an absent element.
            var data = new SearchSettings();

            // Read past root tag.
            if (!xmlReader.IsStartElement())
            {
                // IsStartElement first moves past whitespace, comments and processing
                // instructions, then checks for a start tag. If the reader is on an end tag, text
                // or the end of input, the call fails rather than guess where the object begins.
                throw new System.InvalidOperationException();
            }
            // Captured before Read because, once the reader moves on, IsEmptyElement describes the
            // next node instead of this root tag.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // The non-short-circuit | makes Read run in every case, so the root tag is always
            // consumed. For a self-closed root such as <SearchSettings/>, isEmptyElement is true
            // and defaults are returned with the reader already past the tag. If Read returns
            // false, the input has ended and the defaults are returned too.
            if (!xmlReader.Read() | isEmptyElement)
            {
                return data;
            }

            // Loop thru child tags.
            while (true)
            {
                // The loop has no Read call of its own; it moves forward only through the reads
                // and skips inside each branch, one child node per pass.
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only elements in the Settings namespace are matched. A child with a
                        // known local name but no namespace or a different one goes to the else
                        // branch and is skipped.
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                        {
                            // A C# string switch compares with ordinal equality, so element names
                            // must match exactly, including letter case.
                            switch (xmlReader.LocalName)
                            {
                                case "AutoLoadFirstAppointment":
                                    data.AutoLoadFirstAppointment = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "AutoLoadFirstPatientFromDictatorListing":
                                    data.AutoLoadFirstPatientFromDictatorListing = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                // Here and in the next two cases, the XML name differs from the
                                // property name: SearchForAppointmentOnLoadAtQALevel fills
                                // SearchForPatientRelatedArtifactsOnLoadAtQALevel. Renaming either
                                // side alone stops existing files from loading that value.
                                case "SearchForAppointmentOnLoadAtQALevel":
                                    data.SearchForPatientRelatedArtifactsOnLoadAtQALevel = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "SearchForAppointmentOnLoadAtTranscriptionLevel":
                                    data.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "ShowSingleAppointments":
                                    data.ShowSinglePatientRelatedArtifacts = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                // Duplicate elements are not rejected; if
                                // ShowSinglePatientForPartialMatch appears twice, the later value
                                // overwrites the earlier one.
                                case "ShowSinglePatientForPartialMatch":
                                    data.ShowSinglePatientForPartialMatch = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "ShowSinglePatientArtifactFromAuthorListing":
                                    data.ShowSinglePatientArtifactFromAuthorListing = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                default:
                                    // An unknown name in the Settings namespace is skipped
                                    // together with its whole subtree, so files carrying extra
                                    // settings still load.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            // Skipping the element with all its children keeps foreign content
                            // from being read as settings at a deeper level.
                            await xmlReader.SkipAsync();
                        }
                        break;
                    // The first end tag at this level closes the object. ReadEndElement consumes
                    // it, so the caller's loop resumes on the next sibling after this object.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace, comments and other non-element nodes between children
                        // are stepped over; on such a node SkipAsync just advances to the next
                        // node.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Serialize object into XML.
        /// </summary>
        /// <param name="element">The object to serialize.</param>
        /// <param name="xmlWriter">The destination for the serialized XML.</param>
        /// <returns>A task that represents the asynchronous serialize operation.</returns>
        async Task IXmlSerializer<Entities.Settings>.SerializeAsync(Entities.Settings element, XmlWriter xmlWriter)
        {
            // Is this a root tag?
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                // LookupPrefix returns null only when no enclosing element has bound a prefix to
                // this namespace, which is the case for the outermost settings object. The
                // xmlns:Settings declaration then goes on the element the caller just opened. It
                // has to be written before any child, because attributes can only follow a start
                // tag. Nested calls find the prefix in scope and skip this step.
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // Run thru all elements in payload and serialize.
            if (element.InScribeUser != null)
            {
                // The child tag is opened here and left open for the nested serializer to fill.
                // The serializers in this class close the element they receive with
                // WriteEndElement.
                xmlWriter.WriteStartElement("InScribeUser", NAMESPACE_Settings);
                // An explicit interface implementation can be called only through the interface
                // type, which is why this is cast to IXmlSerializer<User> instead of calling a
                // method directly.
                await ((IXmlSerializer<User>)this).SerializeAsync(element.InScribeUser, xmlWriter);
            }

            // A null value writes no element at all, not an empty one. On reading, the absent
            // element leaves the property as the constructor set it.
            if (element.ConfiguredFootPedals != null)
            {
                xmlWriter.WriteStartElement("ConfiguredFootPedals", NAMESPACE_Settings);
                // The same internalSerializer16 field reads ConfiguredFootPedals in
                // DeserializeAsync, so both directions share one format for this value.
                await internalSerializer16.SerializeAsync(element.ConfiguredFootPedals, xmlWriter);
            }

            if (element.TranscriptionistFeedbackViews != null)
            {
                xmlWriter.WriteStartElement("TranscriptionistFeedbackViews", NAMESPACE_Settings);
                // Mirrors the TranscriptionistFeedbackViews case of DeserializeAsync, which reads
                // through the same internalSerializer18 field.
                await internalSerializer18.SerializeAsync(element.TranscriptionistFeedbackViews, xmlWriter);
            }

            // Closes the element the caller opened before calling this method, not one opened
            // here. A caller that also wrote its own end tag would close one element too many.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize XML into object.
        /// </summary>
        /// <param name="xmlReader">The source of the XML being deserialized.</param>
        /// <returns>A task that represents the object asynchronous operation.</returns>
        async Task<Entities.Settings> IXmlSerializer<Entities.Settings>.DeserializeAsync(XmlReader xmlReader)
        {
            // Reads with the same contract as the other deserializers: the reader starts on this
            // object's start tag and ends just past its end tag. Children may come in any order.
            var data = new Entities.Settings();

            // Read past root tag.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // For <Settings/> the user, pedals and feedback views all stay as constructed, because
            // Read has already stepped past the empty tag.
            if (!xmlReader.Read() | isEmptyElement)
            {
                return data;
            }

            // Loop thru child tags.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "InScribeUser":
                                    // The reader is still on the InScribeUser start tag when the
                                    // nested deserializer is called, so that tag becomes its root.
                                    // The deserializers shown here consume from their root tag
                                    // through its end tag before returning.
                                    data.InScribeUser = await ((IXmlSerializer<User>)this).DeserializeAsync(xmlReader);
                                    break;
                                case "ConfiguredFootPedals":
                                    // A second ConfiguredFootPedals element replaces the value
                                    // read from the first; nothing merges the two.
                                    data.ConfiguredFootPedals = await internalSerializer16.DeserializeAsync(xmlReader);
                                    break;
                                case "TranscriptionistFeedbackViews":
                                    data.TranscriptionistFeedbackViews = await internalSerializer18.DeserializeAsync(xmlReader);
                                    break;
                                default:
                                    // Unrecognised children, including settings groups this method
                                    // does not read, are skipped whole, so they are dropped when
                                    // the object is written back.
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
                        // Consumes the closing tag of this object, leaving the reader on whatever
                        // follows it for the caller.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Serialize object into XML.
        /// </summary>
        /// <param name="element">The object to serialize.</param>
        /// <param name="xmlWriter">The destination for the serialized XML.</param>
        /// <returns>A task that represents the asynchronous serialize operation.</returns>
        async Task IXmlSerializer<PriorTranscriptionsSettings>.SerializeAsync(PriorTranscriptionsSettings element, XmlWriter xmlWriter)
        {
            // Is this a root tag?
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                // The prefix declaration is written only at the outermost level. A
                // PriorTranscriptionsSettings nested inside an element that already declares the
                // namespace reuses that prefix.
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // Run thru all elements in payload and serialize.
            if (element.ByPatient.HasValue)
            {
                // Each nullable flag is written only when set, as the text of bool.ToString; for
                // example, true produces <ByPatient>True</ByPatient> under the Settings prefix.
                xmlWriter.WriteElementString("ByPatient", NAMESPACE_Settings, element.ByPatient.Value.ToString());
            }

            if (element.ByAuthor.HasValue)
            {
                xmlWriter.WriteElementString("ByAuthor", NAMESPACE_Settings, element.ByAuthor.Value.ToString());
            }

            if (element.ByDocumentType.HasValue)
            {
                xmlWriter.WriteElementString("ByDocumentType", NAMESPACE_Settings, element.ByDocumentType.Value.ToString());
            }

            if (element.ViewWithTemplate.HasValue)
            {
                xmlWriter.WriteElementString("ViewWithTemplate", NAMESPACE_Settings, element.ViewWithTemplate.Value.ToString());
            }

            if (element.IsMaximized.HasValue)
            {
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            }

            // Left, Top, Height and Width are not converted to text here. The element is opened,
            // and externalSerializer2 writes its content, receiving the nullable value as it is.
            if (element.Left.HasValue)
            {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }

            if (element.Top.HasValue)
            {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                // HasValue was checked just above, so externalSerializer2 receives a Top that
                // holds a value.
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }

            if (element.Height.HasValue)
            {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }

            if (element.Width.HasValue)
            {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }

            // ViewInNewWindow follows the geometry values here, but the reader accepts children in
            // any order, so this order is not required for reading.
            if (element.ViewInNewWindow.HasValue)
            {
                xmlWriter.WriteElementString("ViewInNewWindow", NAMESPACE_Settings, element.ViewInNewWindow.Value.ToString());
            }

            // Ends the element the caller opened; skipping this would leave the caller's next
            // sibling nested inside this object.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize XML into object.
        /// </summary>
        /// <param name="xmlReader">The source of the XML being deserialized.</param>
        /// <returns>A task that represents the object asynchronous operation.</returns>
        async Task<PriorTranscriptionsSettings> IXmlSerializer<PriorTranscriptionsSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            // Any of the ten children may be missing; each missing one leaves its property at the
            // value from the constructor.
            var data = new PriorTranscriptionsSettings();

            // Read past root tag.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // Read always runs here, so even for an empty root the reader ends past the tag and
            // the caller sees the next node.
            if (!xmlReader.Read() | isEmptyElement)
            {
                return data;
            }

            // Loop thru child tags.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "ByPatient":
                                    // ReadElementContentAsNullableBoolean comes from an extension
                                    // in Solridex.Core; its result is assigned straight to the
                                    // nullable property.
                                    data.ByPatient = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "ByAuthor":
                                    data.ByAuthor = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "ByDocumentType":
                                    data.ByDocumentType = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "ViewWithTemplate":
                                    data.ViewWithTemplate = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "IsMaximized":
                                    data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "Left":
                                    // The same externalSerializer2 field reads all four geometry
                                    // values, the counterpart of the one used in SerializeAsync.
                                    // Each call starts on that child's own start tag.
                                    data.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Top":
                                    data.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Height":
                                    data.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Width":
                                    data.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "ViewInNewWindow":
                                    // ViewInNewWindow is matched by name like every other child,
                                    // so its position among siblings in the file does not matter.
                                    data.ViewInNewWindow = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                default:
                                    // Unknown names are skipped, which lets files carrying extra
                                    // elements still load the known ones.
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
                        xmlReader.ReadEndElement();
                        // The first end tag reached at this depth belongs to
                        // PriorTranscriptionsSettings, so the object is complete once it is
                        // consumed.
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Serialize object into XML.
        /// </summary>
        /// <param name="element">The object to serialize.</param>
        /// <param name="xmlWriter">The destination for the serialized XML.</param>
        /// <returns>A task that represents the asynchronous serialize operation.</returns>
        async Task IXmlSerializer<PreviewTranscriptionSettings>.SerializeAsync(PreviewTranscriptionSettings element, XmlWriter xmlWriter)
        {
            // Is this a root tag?
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                // The same prefix check as the other serializers. The declaration must come before
                // the first child element written below.
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // Run thru all elements in payload and serialize.
            if (element.IsMaximized.HasValue)
            {
                // A null IsMaximized writes nothing, so reading such output leaves IsMaximized as
                // the constructor set it.
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            }

            if (element.Left.HasValue)
            {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                // externalSerializer2 receives an element that is already open; the matching end
                // tag is not written in this method.
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }

            if (element.Top.HasValue)
            {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }

            if (element.Height.HasValue)
            {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }

            if (element.Width.HasValue)
            {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }

            // Closes the PreviewTranscriptionSettings element its caller opened.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize XML into object.
        /// </summary>
        /// <param name="xmlReader">The source of the XML being deserialized.</param>
        /// <returns>A task that represents the object asynchronous operation.</returns>
        async Task<PreviewTranscriptionSettings> IXmlSerializer<PreviewTranscriptionSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            // PreviewTranscriptionSettings has only the maximized flag and the four geometry
            // values. The loop below skips any other child names.
            var data = new PreviewTranscriptionSettings();

            // Read past root tag.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // Because of the non-short-circuit | operator, an empty
            // <PreviewTranscriptionSettings/> is consumed before the defaults are returned.
            if (!xmlReader.Read() | isEmptyElement)
            {
                return data;
            }

            // Loop thru child tags.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "IsMaximized":
                                    data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "Left":
                                    // Geometry values are handed to externalSerializer2 while the
                                    // reader sits on the Left start tag. The same applies to Top,
                                    // Height and Width below.
                                    data.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Top":
                                    data.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Height":
                                    data.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Width":
                                    data.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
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
                        xmlReader.ReadEndElement();
                        // Returning here after ReadEndElement leaves the caller's reader
                        // positioned just past this object.
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Serialize object into XML.
        /// </summary>
        /// <param name="element">The object to serialize.</param>
        /// <param name="xmlWriter">The destination for the serialized XML.</param>
        /// <returns>A task that represents the asynchronous serialize operation.</returns>
        async Task IXmlSerializer<DictationTemplateSettings>.SerializeAsync(DictationTemplateSettings element, XmlWriter xmlWriter)
        {
            // Is this a root tag?
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                // The prefix is declared only when no enclosing element has bound
                // NAMESPACE_Settings, which keeps nested objects from repeating it.
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // Run thru all elements in payload and serialize.
            if (element.IsMaximized.HasValue)
            {
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            }

            if (element.Left.HasValue)
            {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                // Every geometry value goes through externalSerializer2, as it does in the other
                // window-settings serializers.
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }

            if (element.Top.HasValue)
            {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }

            if (element.Height.HasValue)
            {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }

            if (element.Width.HasValue)
            {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }

            // SelectionFind is a reference string, so a null check rather than HasValue decides
            // whether the element is written at all.
            if (element.SelectionFind != null)
            {
                // WriteElementString escapes markup characters such as < and & in the text, so any
                // string can be stored.
                xmlWriter.WriteElementString("SelectionFind", NAMESPACE_Settings, element.SelectionFind);
            }

            // Ends the DictationTemplateSettings element; the caller must not close it again.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize XML into object.
        /// </summary>
        /// <param name="xmlReader">The source of the XML being deserialized.</param>
        /// <returns>A task that represents the object asynchronous operation.</returns>
        async Task<DictationTemplateSettings> IXmlSerializer<DictationTemplateSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            // Shares its layout with the other window settings, plus SelectionFind as plain string
            // content.
            var data = new DictationTemplateSettings();

            // Read past root tag.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // After this line the reader is past the DictationTemplateSettings start tag, or past
            // the whole element if it was empty.
            if (!xmlReader.Read() | isEmptyElement)
            {
                return data;
            }

            // Loop thru child tags.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "IsMaximized":
                                    data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "Left":
                                    data.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Top":
                                    data.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Height":
                                    data.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Width":
                                    data.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "SelectionFind":
                                    // ReadElementContentAsString returns the text and moves past
                                    // the end tag. If the element contains child elements instead
                                    // of text, it throws.
                                    data.SelectionFind = xmlReader.ReadElementContentAsString();
                                    break;
                                default:
                                    // Skipping unknown children whole keeps the next pass aligned
                                    // on a sibling of this object's children.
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
                        xmlReader.ReadEndElement();
                        // Consumes the DictationTemplateSettings end tag before returning the
                        // filled instance.
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Serialize object into XML.
        /// </summary>
        /// <param name="element">The object to serialize.</param>
        /// <param name="xmlWriter">The destination for the serialized XML.</param>
        /// <returns>A task that represents the asynchronous serialize operation.</returns>
        async Task IXmlSerializer<ArtifactSearchSettings>.SerializeAsync(ArtifactSearchSettings element, XmlWriter xmlWriter)
        {
            // Is this a root tag?
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                // Written onto the caller's open element, so it must precede the child elements
                // below.
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // Run thru all elements in payload and serialize.
            if (element.IsMaximized.HasValue)
            {
                // Flags appear only when set, written as bool.ToString text such as False.
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            }

            if (element.Left.HasValue)
            {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }

            if (element.Top.HasValue)
            {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }

            if (element.Height.HasValue)
            {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }

            if (element.Width.HasValue)
            {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }

            // Closes the ArtifactSearchSettings element opened by the caller before this method
            // ran.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize XML into object.
        /// </summary>
        /// <param name="xmlReader">The source of the XML being deserialized.</param>
        /// <returns>A task that represents the object asynchronous operation.</returns>
        async Task<ArtifactSearchSettings> IXmlSerializer<ArtifactSearchSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            // The same five children as PreviewTranscriptionSettings, read with the same dispatch
            // and skipping rules.
            var data = new ArtifactSearchSettings();

            // Read past root tag.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // Both Read and the empty check run, so an empty root returns defaults with the reader
            // already past it.
            if (!xmlReader.Read() | isEmptyElement)
            {
                return data;
            }

            // Loop thru child tags.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_Settings)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "IsMaximized":
                                    data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "Left":
                                    data.Left = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Top":
                                    data.Top = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Height":
                                    data.Height = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                case "Width":
                                    data.Width = await externalSerializer2.DeserializeAsync(xmlReader);
                                    break;
                                default:
                                    // Elements this method does not recognise are discarded whole,
                                    // so they are lost when the object is written back.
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
                        xmlReader.ReadEndElement();
                        // The end tag reached here is the one closing ArtifactSearchSettings,
                        // since every child branch reads or skips its element whole.
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Serialize object into XML.
        /// </summary>
        /// <param name="element">The object to serialize.</param>
        /// <param name="xmlWriter">The destination for the serialized XML.</param>
        /// <returns>A task that represents the asynchronous serialize operation.</returns>
        async Task IXmlSerializer<AssociateDetailsSettings>.SerializeAsync(AssociateDetailsSettings element, XmlWriter xmlWriter)
        {
            // Is this a root tag?
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                // The prefix check makes this method usable both as the outermost object, which
                // then declares the namespace, and nested under another settings element.
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // Run thru all elements in payload and serialize.
            if (element.IsMaximized.HasValue)
            {
                // IsMaximized is written only when it has a value; null leaves no element for the
                // reader to find.
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            }

            if (element.Left.HasValue)
            {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }

            if (element.Top.HasValue)
            {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }

            if (element.Height.HasValue)
            {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }

            if (element.Width.HasValue)
            {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                // Width is the last geometry value written, and externalSerializer2 receives the
                // open Width element.
                await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }

            // Ends the AssociateDetailsSettings element, completing the open-by-caller, close-here
            // pattern used by every serializer in this class.
            xmlWriter.WriteEndElement();
        }
    }
}
