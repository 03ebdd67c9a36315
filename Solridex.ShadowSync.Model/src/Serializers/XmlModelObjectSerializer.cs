/*
 * Converts model objects to and from XML elements in the ShadowSync namespace, using explicit
 * IXmlSerializer<T> implementations gathered on one partial class. Each SerializeAsync expects its
 * caller to have already opened the element for the object, adds the namespace declaration if it
 * is not yet in scope, writes one child element per property that is set, and then closes that
 * element. Nested objects are written by opening a child element and handing it to another
 * serializer, so closing and opening are split across calls. Each DeserializeAsync starts on the
 * object's element, fills a new instance from known children in any order, skips everything else,
 * and leaves the reader just past the closing tag. Properties that are null or unset are omitted
 * on write, so a missing child reads back as the freshly constructed default.
 */
using System.Threading.Tasks;
using System.Xml;
using System;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers
{
    public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConfiguration>, IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<NameConstruct>, IXmlSerializer<AuthorGroup>, IXmlSerializer<Appointment>, 
    IXmlSerializer<AppointmentSearch>, IXmlSerializer<CDASection>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<EncounterSearch>,
    IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>,
    IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>,
    IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>,
    IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>,
    IXmlSerializer<EmulationListenPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<DictationAssociateInfo>, IXmlSerializer<DictationSignatureInfo>, IXmlSerializer<Program>,
    IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<ClientUserContactInfo>,
    IXmlSerializer<InTouchUser>, IXmlSerializer<LatentInformation>, IXmlSerializer<DictationLatents>, IXmlSerializer<Record>, IXmlSerializer<WorkflowRequest>, IXmlSerializer<WorkflowRequestJob>, IXmlSerializer<WorkflowCompleteAction>, IXmlSerializer<WorkflowResponse>, IXmlSerializer<WorkflowResponseJob>, IXmlSerializer<WorkflowCompleteResult>, IXmlSerializer<CodigoWorksheet>, IXmlSerializer<CodigoMessage>, IXmlSerializer<CodigoDemographics>, IXmlSerializer<CodigoReceiptAcknowledgment>, IXmlSerializer<DictationSearch>
    , IXmlSerializer<AzureSpeechToken>, IXmlSerializer<UtteranceBillingLog>, IXmlSerializer<UtteranceBillingLogItem>, IXmlSerializer<STTDraft>, IXmlSerializer<InstaNoteTryItNowInfo>, IXmlSerializer<InstaNoteTryItNowJobInfo>, IXmlSerializer<CorrectionNoteJobInfo>, IXmlSerializer<InstaNoteReprocessJobInfo>, IXmlSerializer<SonioxSpeechToken>, IXmlSerializer<InstaNoteHighlightTermsInfo>, IXmlSerializer<HighlightWords>
    {
        // Writes the settings as children of an element the caller has already started and not yet
        // closed; the final WriteEndElement closes that caller's element, so the caller must not
        // close it again. The method contains no await, so the returned task has already completed
        // when it returns.
        async Task IXmlSerializer<ClientUserSettings>.SerializeAsync(ClientUserSettings element, System.Xml.XmlWriter xmlWriter)
        {
            // When an ancestor element already declared the namespace, LookupPrefix finds it and
            // nothing is repeated; a declaration is added only when the writer has no prefix bound
            // to it.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                // An attribute can only be written while the start tag is still open, so this must
                // run before any child element; the declaration binds the ShadowSync prefix that
                // the following WriteElementString calls then use for each child.
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            // Nullable values are written only when set; an unset value produces no element, and
            // the deserializer then leaves the property as constructed. Example: SessionTimeout =
            // 30 writes a SessionTimeout element with text 30, while null writes nothing.
            if (element.SessionTimeout.HasValue)
            {
                xmlWriter.WriteElementString("SessionTimeout", NAMESPACE_ShadowSync, element.SessionTimeout.Value.ToString());
            }
            // Booleans are written through bool.ToString(), so the element text is True or False,
            // which the deserializer below hands to ReadElementContentAsNullableBoolean.
            if (element.CanSaveMobilePassword.HasValue)
            {
                xmlWriter.WriteElementString("CanSaveMobilePassword", NAMESPACE_ShadowSync, element.CanSaveMobilePassword.Value.ToString());
            }
            if (element.CanResumeMobileSession.HasValue)
            {
                xmlWriter.WriteElementString("CanResumeMobileSession", NAMESPACE_ShadowSync, element.CanResumeMobileSession.Value.ToString());
            }
            if (element.CanSaveInSyncPassword.HasValue)
            {
                xmlWriter.WriteElementString("CanSaveInSyncPassword", NAMESPACE_ShadowSync, element.CanSaveInSyncPassword.Value.ToString());
            }
            if (element.CanDictate.HasValue)
            {
                xmlWriter.WriteElementString("CanDictate", NAMESPACE_ShadowSync, element.CanDictate.Value.ToString());
            }
            if (element.CanAccessSearchAll.HasValue)
            {
                xmlWriter.WriteElementString("CanAccessSearchAll", NAMESPACE_ShadowSync, element.CanAccessSearchAll.Value.ToString());
            }
            // This property is tested against null rather than HasValue; its value is turned into
            // text with ToString() and passed through RemoveInvalidXmlCharacters, and the
            // deserializer reads the element back with ReadElementContentAsUri.
            if (element.PreferredTranscriptionFormat != null)
            {
                xmlWriter.WriteElementString("PreferredTranscriptionFormat", NAMESPACE_ShadowSync, element.PreferredTranscriptionFormat.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.RequiresAdditionalSignature.HasValue)
            {
                xmlWriter.WriteElementString("RequiresAdditionalSignature", NAMESPACE_ShadowSync, element.RequiresAdditionalSignature.Value.ToString());
            }
            if (element.CanViewComments.HasValue)
            {
                xmlWriter.WriteElementString("CanViewComments", NAMESPACE_ShadowSync, element.CanViewComments.Value.ToString());
            }
            if (element.EmailVerificationPolicy != null)
            {
                // EmailVerificationPolicy is already text, so it only goes through
                // RemoveInvalidXmlCharacters, and it is read back with ReadElementContentAsString
                // instead of being parsed as a URI.
                xmlWriter.WriteElementString("EmailVerificationPolicy", NAMESPACE_ShadowSync, element.EmailVerificationPolicy.RemoveInvalidXmlCharacters());
            }
            if (element.DefaultLocation != null)
            {
                xmlWriter.WriteElementString("DefaultLocation", NAMESPACE_ShadowSync, element.DefaultLocation.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.DefaultDocumentType != null)
            {
                xmlWriter.WriteElementString("DefaultDocumentType", NAMESPACE_ShadowSync, element.DefaultDocumentType.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.CanOverrideCompletionPreventions.HasValue)
            {
                xmlWriter.WriteElementString("CanOverrideCompletionPreventions", NAMESPACE_ShadowSync, element.CanOverrideCompletionPreventions.Value.ToString());
            }
            if (element.IsMultispeakerDraftScribingEnabled.HasValue)
            {
                xmlWriter.WriteElementString("IsMultispeakerDraftScribingEnabled", NAMESPACE_ShadowSync, element.IsMultispeakerDraftScribingEnabled.Value.ToString());
            }
            // Closes the element the caller opened, leaving the writer where the caller can write
            // the next sibling as soon as the call returns.
            xmlWriter.WriteEndElement();
        }
        // Reads one ClientUserSettings element, starting with the reader on its start tag or on
        // whitespace or comments before it, and returns with the reader past its end tag.
        // Properties whose elements are missing keep the values of a freshly constructed
        // ClientUserSettings.
        async Task<ClientUserSettings> IXmlSerializer<ClientUserSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // The instance is created before any checks so the empty-element and end-of-input
            // paths can return it unchanged.
            var data = new ClientUserSettings();
            // IsStartElement moves past whitespace, comments and processing instructions to the
            // next content node; if that node is not a start tag, the call fails with
            // InvalidOperationException instead of reading anything.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            // Because | evaluates both sides, Read() always runs and consumes the start tag even
            // of an empty element such as <ClientUserSettings/>, which then returns the default
            // object; with || an empty element would be left unread for the caller to meet again.
            // If Read() reaches the end of input, the object is returned with no properties set.
            if (xmlReader.IsEmptyElement | !xmlReader.Read())
            {
                return data;
            }
            // Each pass handles the node under the reader, and every branch moves the reader
            // forward, either by reading a child's content, skipping a node or consuming the end
            // tag that ends the loop.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    // Every child is consumed whole, so an end tag at this depth belongs to the
                    // element being read; ReadEndElement consumes it so the caller continues at
                    // the following sibling.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    case XmlNodeType.Element:
                        // Only children in the ShadowSync namespace are mapped; an element with
                        // the same local name in another namespace goes to the skip branch below.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            // Children are matched by local name in any order, not just the order
                            // the serializer writes them; if a name appears twice, the later
                            // element overwrites the earlier value. Example: two CanDictate
                            // children, False then True, leave True in data.CanDictate.
                            switch (xmlReader.LocalName)
                            {
                                // ReadElementContentAs calls consume the whole child, start tag
                                // through end tag, leaving the reader on the next sibling or the
                                // parent's end tag for the next pass.
                                case "SessionTimeout":
                                    data.SessionTimeout = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "CanSaveMobilePassword":
                                    data.CanSaveMobilePassword = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "CanResumeMobileSession":
                                    data.CanResumeMobileSession = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "CanSaveInSyncPassword":
                                    data.CanSaveInSyncPassword = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "CanDictate":
                                    data.CanDictate = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "CanAccessSearchAll":
                                    data.CanAccessSearchAll = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "PreferredTranscriptionFormat":
                                    // PreferredTranscriptionFormat, DefaultLocation and
                                    // DefaultDocumentType are parsed as URIs, matching the
                                    // ToString() text the serializer writes for them.
                                    data.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "RequiresAdditionalSignature":
                                    data.RequiresAdditionalSignature = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "CanViewComments":
                                    data.CanViewComments = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "EmailVerificationPolicy":
                                    data.EmailVerificationPolicy = xmlReader.ReadElementContentAsString();
                                    break;
                                case "DefaultLocation":
                                    data.DefaultLocation = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "DefaultDocumentType":
                                    data.DefaultDocumentType = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "CanOverrideCompletionPreventions":
                                    data.CanOverrideCompletionPreventions = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "IsMultispeakerDraftScribingEnabled":
                                    data.IsMultispeakerDraftScribingEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                default:
                                    // A ShadowSync element without a case here is skipped together
                                    // with any nested content, so it is ignored rather than
                                    // causing a failure.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            // Elements from any other namespace are skipped along with their whole
                            // subtree.
                            await xmlReader.SkipAsync();
                        }
                        break;
                    default:
                        // Text, whitespace, comments and other non-element nodes between children
                        // are passed over one node at a time.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Writes an Encounter's children into the element the caller opened, delegating Target to
        // the EncounterTarget serializer and the two dates to externalSerializer0, then closes the
        // caller's element.
        async Task IXmlSerializer<Encounter>.SerializeAsync(Encounter element, System.Xml.XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.Id != null)
            {
                // Id, Type and Location are written as the ToString() text of their values and
                // parsed back with ReadElementContentAsUri.
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Type != null)
            {
                xmlWriter.WriteElementString("Type", NAMESPACE_ShadowSync, element.Type.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Location != null)
            {
                xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Target != null)
            {
                // Only the start tag is written here; the EncounterTarget serializer adds the
                // children and its own WriteEndElement closes this Target element, so no end call
                // follows in this method.
                xmlWriter.WriteStartElement("Target", NAMESPACE_ShadowSync);
                // The cast is needed because SerializeAsync is an explicit interface
                // implementation and can't be called on this directly; awaiting it keeps Target's
                // content ahead of AdmitDate in the output.
                await ((IXmlSerializer<EncounterTarget>)this).SerializeAsync(element.Target, xmlWriter);
            }
            if (element.AdmitDate.HasValue)
            {
                // The AdmitDate start tag is opened here and no WriteEndElement for it appears in
                // this method, so the element stays open for externalSerializer0.
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_ShadowSync);
                // The nullable itself is passed rather than .Value; HasValue was checked above, so
                // this path never hands an unset value to externalSerializer0.
                await externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter);
            }
            if (element.DischargeDate.HasValue)
            {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_ShadowSync);
                // DischargeDate follows the AdmitDate pattern and uses the same
                // externalSerializer0 instance.
                await externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter);
            }
            if (element.Description != null)
            {
                xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
            }
            if (element.OrderNumber != null)
            {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, element.OrderNumber.RemoveInvalidXmlCharacters());
            }
            // The five user fields are free text written only when non-null, so an empty string
            // still produces an empty element while null produces none; read back, the empty
            // element becomes an empty string.
            if (element.UserField1 != null)
            {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_ShadowSync, element.UserField1.RemoveInvalidXmlCharacters());
            }
            if (element.UserField2 != null)
            {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_ShadowSync, element.UserField2.RemoveInvalidXmlCharacters());
            }
            if (element.UserField3 != null)
            {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_ShadowSync, element.UserField3.RemoveInvalidXmlCharacters());
            }
            if (element.UserField4 != null)
            {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_ShadowSync, element.UserField4.RemoveInvalidXmlCharacters());
            }
            if (element.UserField5 != null)
            {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_ShadowSync, element.UserField5.RemoveInvalidXmlCharacters());
            }
            // Target was already closed by the EncounterTarget serializer, so this end tag belongs
            // to the caller's Encounter element.
            xmlWriter.WriteEndElement();
        }
        // Reads an Encounter element with the same match-or-skip loop as the other deserializers,
        // handing Target and the date elements to their own deserializers while the reader is on
        // their start tags.
        async Task<Encounter> IXmlSerializer<Encounter>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            var data = new Encounter();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            // Consumes the Encounter start tag; an empty Encounter element or end of input returns
            // a default Encounter.
            if (xmlReader.IsEmptyElement | !xmlReader.Read())
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Type":
                                    data.Type = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Location":
                                    data.Location = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Target":
                                    // The reader is on the Target start tag, which the
                                    // EncounterTarget deserializer requires; that method reads
                                    // through Target's end tag, so this loop resumes at the next
                                    // sibling.
                                    data.Target = await ((IXmlSerializer<EncounterTarget>)this).DeserializeAsync(xmlReader);
                                    break;
                                case "AdmitDate":
                                    // externalSerializer0 receives the reader on the AdmitDate
                                    // start tag, and its result is stored directly in the nullable
                                    // property.
                                    data.AdmitDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "DischargeDate":
                                    data.DischargeDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "Description":
                                    // ReadElementContentAsString returns an empty string for an
                                    // empty element, so an empty Description element yields an
                                    // empty string rather than null; only an absent element leaves
                                    // the property null.
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    break;
                                case "OrderNumber":
                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField1":
                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField2":
                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField3":
                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField4":
                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                    break;
                                case "UserField5":
                                    data.UserField5 = xmlReader.ReadElementContentAsString();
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
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Writes the target's identity and demographic fields into an already opened element; the
        // Encounter serializer reaches it after opening a Target element, and any other caller
        // must likewise open the element first.
        async Task IXmlSerializer<EncounterTarget>.SerializeAsync(EncounterTarget element, System.Xml.XmlWriter xmlWriter)
        {
            // When called from the Encounter serializer, the prefix is already in scope from the
            // Encounter element, so Target gets no second declaration.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.Id != null)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Code != null)
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
            }
            if (element.Name != null)
            {
                // Name is opened here and handed to the NameConstruct serializer with no end call
                // for it in this method.
                xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
            }
            if (element.Birthdate.HasValue)
            {
                xmlWriter.WriteStartElement("Birthdate", NAMESPACE_ShadowSync);
                // Birthdate is the nullable itself, passed only after HasValue was checked, in the
                // same way as the Encounter dates.
                await externalSerializer0.SerializeAsync(element.Birthdate, xmlWriter);
            }
            if (element.Gender != null)
            {
                xmlWriter.WriteElementString("Gender", NAMESPACE_ShadowSync, element.Gender.RemoveInvalidXmlCharacters());
            }
            // Closes the Target element, or whichever element the caller opened, so the Encounter
            // serializer can continue with AdmitDate.
            xmlWriter.WriteEndElement();
        }
        // Called by the Encounter deserializer with the reader on a Target start tag, or directly
        // on any element holding these children; returns after consuming that element's end tag.
        async Task<EncounterTarget> IXmlSerializer<EncounterTarget>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            var data = new EncounterTarget();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            // An empty Target element is consumed here and yields a default EncounterTarget,
            // leaving the Encounter loop on the next sibling.
            if (xmlReader.IsEmptyElement | !xmlReader.Read())
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Code":
                                    data.Code = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Name":
                                    // The NameConstruct deserializer starts on the Name start tag
                                    // and is trusted to leave the reader after it, as this loop
                                    // needs to continue.
                                    data.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
                                    break;
                                case "Birthdate":
                                    data.Birthdate = await externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "Gender":
                                    data.Gender = xmlReader.ReadElementContentAsString();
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
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Writes up to three children, Id, Name and DocumentType, omitting any that are null, then
        // closes the caller's element. The method contains no await, so its task is complete on
        // return.
        async Task IXmlSerializer<PatientLetter>.SerializeAsync(PatientLetter element, System.Xml.XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.Id != null)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            }
            if (element.DocumentType != null)
            {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
            }
            xmlWriter.WriteEndElement();
        }
        // Name is read as plain text while Id and DocumentType are parsed as URIs, mirroring which
        // values the serializer passes through ToString().
        async Task<PatientLetter> IXmlSerializer<PatientLetter>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            var data = new PatientLetter();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            // An empty PatientLetter element is consumed here and returns a letter with all three
            // properties left as constructed.
            if (xmlReader.IsEmptyElement | !xmlReader.Read())
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                case "DocumentType":
                                    data.DocumentType = xmlReader.ReadElementContentAsUri();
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
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // LastChecked and NewestItemDate go through externalSerializer0 after a start tag is
        // opened for each, while FeedbackCount is written inline as integer text; each is omitted
        // when unset.
        async Task IXmlSerializer<FeedbackCounts>.SerializeAsync(FeedbackCounts element, System.Xml.XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.LastChecked.HasValue)
            {
                xmlWriter.WriteStartElement("LastChecked", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.LastChecked, xmlWriter);
            }
            if (element.FeedbackCount.HasValue)
            {
                // Example: FeedbackCount = 7 writes a FeedbackCount element whose text is that
                // Int32's ToString() result, read back by ReadElementContentAsNullableInt32.
                xmlWriter.WriteElementString("FeedbackCount", NAMESPACE_ShadowSync, element.FeedbackCount.Value.ToString());
            }
            if (element.NewestItemDate.HasValue)
            {
                xmlWriter.WriteStartElement("NewestItemDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.NewestItemDate, xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }
        // Reads FeedbackCounts; an empty FeedbackCounts element yields an object with all three
        // values left as constructed, and unknown children are skipped.
        async Task<FeedbackCounts> IXmlSerializer<FeedbackCounts>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            var data = new FeedbackCounts();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            if (xmlReader.IsEmptyElement | !xmlReader.Read())
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "LastChecked":
                                    // externalSerializer0 receives the reader on the LastChecked
                                    // start tag, the same way as NewestItemDate below.
                                    data.LastChecked = await externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "FeedbackCount":
                                    data.FeedbackCount = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "NewestItemDate":
                                    data.NewestItemDate = await externalSerializer0.DeserializeAsync(xmlReader);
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
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Writes Source and Target as the ToString() text of each, cleaned by
        // RemoveInvalidXmlCharacters, then closes the caller's element; with both null, the
        // element holds at most the namespace declaration.
        async Task IXmlSerializer<AccountLink>.SerializeAsync(AccountLink element, System.Xml.XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }
            if (element.Source != null)
            {
                xmlWriter.WriteElementString("Source", NAMESPACE_ShadowSync, element.Source.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Target != null)
            {
                xmlWriter.WriteElementString("Target", NAMESPACE_ShadowSync, element.Target.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the element the caller opened for this AccountLink.
            xmlWriter.WriteEndElement();
        }
    }
}
