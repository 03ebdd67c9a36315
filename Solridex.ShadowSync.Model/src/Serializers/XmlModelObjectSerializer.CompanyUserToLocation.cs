/*
 * Maps CompanyUser, CompanyUserContactInfo, DocumentType and Location objects to and from XML
 * elements in the NAMESPACE_ShadowSync namespace, as one part of a serializer class that
 * implements a serializer interface for each model type through explicit interface methods. Each
 * SerializeAsync here expects the caller to have already written the wrapping start tag. It
 * declares the namespace prefix on that tag if needed, writes one child element per set member and
 * then closes the wrapper itself. Each DeserializeAsync starts on the wrapper's start tag, walks
 * its children in any order, fills the members it recognises, skips everything else and leaves the
 * reader just past the wrapper's end tag. Nested values go to other serializers: a NameConstruct
 * to this same object through its interface, and the emulation prompt type to externalSerializer4.
 */
using System;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers {

    public partial class XmlModelObjectSerializer : 
        IXmlSerializer<AddressConstruct>, 
        IXmlSerializer<UriKeyValueConstruct>,
        IXmlSerializer<DateRangeConstruct>,
        IXmlSerializer<Associate>,
        IXmlSerializer<AssociateType>,
        IXmlSerializer<AdditionalAuthenticator>,
        IXmlSerializer<AuthorGroup>,
        IXmlSerializer<CDASection>,
        IXmlSerializer<CompanySupportInformation>,
        IXmlSerializer<PoolCounts>,
        IXmlSerializer<Ticket>,
        IXmlSerializer<EncounterSearch>,
        IXmlSerializer<LocationResource>,
        IXmlSerializer<ProgramVersion>,
        IXmlSerializer<CorrectionItem>,
        IXmlSerializer<CompanyClientRelationship>,
        IXmlSerializer<CompanyUserSettings>,
        IXmlSerializer<Company>,
        IXmlSerializer<ClientSettings>,
        IXmlSerializer<ClientUserSettings>,
        IXmlSerializer<Encounter>,
        IXmlSerializer<EncounterTarget>,
        IXmlSerializer<PatientLetter>,
        IXmlSerializer<FeedbackCounts>,
        IXmlSerializer<AccountLink>,
        IXmlSerializer<TranscriptionCounts>,
        IXmlSerializer<TranscriptionReportSearch>,
        IXmlSerializer<TranscriptionReportEntry>,
        IXmlSerializer<TranscriptionLogSearch>,
        IXmlSerializer<TranscriptionLogEntry>,
        IXmlSerializer<DocumentTypeGroup>,
        IXmlSerializer<DocumentTypeSettings>,
        IXmlSerializer<ProblemListCategory>,
        IXmlSerializer<Authentication>,
        IXmlSerializer<Attestation>,
        IXmlSerializer<TranscriptionAppends>,
        IXmlSerializer<DictationTemplateInfo>,
        IXmlSerializer<DocumentTemplateInfo>,
        IXmlSerializer<QARatingSettings>,
        IXmlSerializer<QAFeedbackRating>,
        IXmlSerializer<QACategory>,
        IXmlSerializer<OptionalVariable>,
        IXmlSerializer<PoolSettings>,
        IXmlSerializer<QAProgram>,
        IXmlSerializer<QARating>,
        IXmlSerializer<Resource>,
        IXmlSerializer<UserFieldsConstruct>,
        IXmlSerializer<NameConstruct>,
        IXmlSerializer<Appointment>,
        IXmlSerializer<AppointmentSearch>,
        IXmlSerializer<Checkout>,
        IXmlSerializer<ClientLabels>,
        IXmlSerializer<Patient>,
        IXmlSerializer<PasswordComplexitySettings>,
        IXmlSerializer<Transcription>,
        IXmlSerializer<TranscriptionSearch>,
        IXmlSerializer<TranscriptionTag>,
        IXmlSerializer<CDAOptions>,
        IXmlSerializer<WorkflowFolder>,
        IXmlSerializer<WorkItemLogEntry>,
        IXmlSerializer<WorkItem>,
        IXmlSerializer<Client>,
        IXmlSerializer<ClientUser>,
        IXmlSerializer<CompanyUser>,
        IXmlSerializer<CompanyUserContactInfo>,
        IXmlSerializer<DocumentType>,
        IXmlSerializer<Location>,
        IXmlSerializer<Emulation>,
        IXmlSerializer<EmulationPrompt>,
        IXmlSerializer<EmulationListenPrompt>,
        IXmlSerializer<PatientVisit>,
        IXmlSerializer<PatientVisit_WITHPATIENT>,
        IXmlSerializer<PatientOrder>,
        IXmlSerializer<DictationInfo>,
        IXmlSerializer<DictationOrderInfo>,
        IXmlSerializer<DictationAssociateInfo>,
        IXmlSerializer<DictationSignatureInfo>,
        IXmlSerializer<Program>,
        IXmlSerializer<TicketAttachment>,
        IXmlSerializer<DocumentServiceJob>,
        IXmlSerializer<Device>,
        IXmlSerializer<DeviceFolder>,
        IXmlSerializer<DeviceFolderConfigurationOption>,
        IXmlSerializer<Notification>,
        IXmlSerializer<ClientSupportInformation>,
        IXmlSerializer<WorkflowSearch>,
        IXmlSerializer<UserAppointmentSearch>,
        IXmlSerializer<AddressConfiguration>,
        IXmlSerializer<ClientUserContactInfo>,
        IXmlSerializer<InTouchUser>,
        IXmlSerializer<LatentInformation>,
        IXmlSerializer<DictationLatents>,
        IXmlSerializer<Record>,
        IXmlSerializer<WorkflowRequest>,
        IXmlSerializer<WorkflowRequestJob>,
        IXmlSerializer<WorkflowCompleteAction>,
        IXmlSerializer<WorkflowResponse>,
        IXmlSerializer<WorkflowResponseJob>,
        IXmlSerializer<WorkflowCompleteResult>,
        IXmlSerializer<CodigoWorksheet>,
        IXmlSerializer<CodigoMessage>,
        IXmlSerializer<CodigoDemographics>,
        IXmlSerializer<CodigoReceiptAcknowledgment>,
        IXmlSerializer<DictationSearch>,
        IXmlSerializer<AzureSpeechToken>,
        IXmlSerializer<UtteranceBillingLog>,
        IXmlSerializer<UtteranceBillingLogItem>,
        IXmlSerializer<STTDraft>,
        IXmlSerializer<InstaNoteTryItNowInfo>,
        IXmlSerializer<InstaNoteTryItNowJobInfo>,
        IXmlSerializer<CorrectionNoteJobInfo>,
        IXmlSerializer<InstaNoteReprocessJobInfo>,
        IXmlSerializer<SonioxSpeechToken>,
        IXmlSerializer<InstaNoteHighlightTermsInfo>,
        IXmlSerializer<HighlightWords> {

        // Reads one CompanyUser from the element under the cursor. Members whose child elements
        // are absent keep whatever a new CompanyUser holds, and if a child appears twice the later
        // value overwrites the earlier one. The reader must be created with
        // XmlReaderSettings.Async set, because SkipAsync throws InvalidOperationException on a
        // reader that is not.
        async Task<CompanyUser> IXmlSerializer<CompanyUser>.DeserializeAsync(XmlReader xmlReader) {
            var obj = new CompanyUser();

            // IsStartElement first moves past whitespace, comments and processing instructions,
            // then tests for an element. Text or an end tag under the cursor is rejected here,
            // before any member is set.
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }

            // IsEmptyElement must be captured before Read, because afterwards it describes the
            // next node. For a self-closing wrapper there is no end tag of its own, so running the
            // loop would meet the parent's end tag and consume it.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // Read returning false means the input ended right after the start tag; the object
            // with its defaults is returned in that case too.
            if (!xmlReader.Read() || isEmptyElement) {
                return obj;
            }


            // Every branch either consumes a whole child element or advances past a non-element
            // node, so the first end tag met at this level is the wrapper's own and is the only
            // way out of the loop.
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        // Only children in the ShadowSync namespace are mapped. An element with a
                        // matching local name but another namespace, or none, falls through to the
                        // skip below the switch.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
                            switch (xmlReader.LocalName) {
                                case "UserName":
                                    // ReadElementContentAsString reads the text and moves past the
                                    // child's end tag, so the loop continues on the next sibling
                                    // without a separate Read. A child that contains elements
                                    // makes it throw XmlException.
                                    obj.UserName = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Name":
                                    // The NameConstruct reader is an explicit interface
                                    // implementation on this same class, so it is reached by
                                    // casting this. The loop relies on it returning with the whole
                                    // Name element consumed, since nothing here advances the
                                    // reader afterwards.
                                    obj.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
                                    continue;
                                case "UserId":
                                    // UserId and PasswordDaysLeft are read as nullable integers,
                                    // which pairs with writers that omit an element when the value
                                    // is absent.
                                    obj.UserId = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "PasswordDaysLeft":
                                    obj.PasswordDaysLeft = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "Email":
                                    obj.Email = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Phone1":
                                    obj.Phone1 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Phone2":
                                    obj.Phone2 = xmlReader.ReadElementContentAsString();
                                    continue;

                                // Unknown children in the ShadowSync namespace are skipped
                                // together with their whole subtree, so extra elements in the
                                // input are tolerated and ignored.
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    // ReadEndElement consumes the wrapper's end tag, so the caller resumes on the
                    // wrapper's next sibling.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return obj;
                    // Text, whitespace, comments and CDATA directly inside the wrapper belong to
                    // no member; SkipAsync on such a node simply advances one node.
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes the contents and closing tag of a CompanyUserContactInfo element whose start tag
        // the caller has already opened. Without an open element WriteEndElement throws; with only
        // a parent open, it would close the parent. The method has no await, so it runs
        // synchronously and returns a completed task.
        async Task IXmlSerializer<CompanyUserContactInfo>.SerializeAsync(CompanyUserContactInfo element, XmlWriter xmlWriter) {
            // The prefix declaration is an attribute, so it has to be written while the start tag
            // is still open, before any child. It is added only when no enclosing element already
            // declares the namespace, which keeps nested objects from repeating it.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            // A null member writes no element at all, and the reader then leaves that member at
            // its default. A non-null value, even an empty one, still produces an element.
            if (element.Email != null)
            {
                // Strings pass through RemoveInvalidXmlCharacters before writing. The writer
                // escapes markup characters in element text, for example an ampersand becomes
                // &amp;.
                xmlWriter.WriteElementString("Email", NAMESPACE_ShadowSync, element.Email.RemoveInvalidXmlCharacters());
            }

            if (element.Phone1 != null)
            {
                xmlWriter.WriteElementString("Phone1", NAMESPACE_ShadowSync, element.Phone1.RemoveInvalidXmlCharacters());
            }

            if (element.Phone2 != null)
            {
                xmlWriter.WriteElementString("Phone2", NAMESPACE_ShadowSync, element.Phone2.RemoveInvalidXmlCharacters());
            }

            // Closes the element the caller opened, so the caller must not close it again.
            xmlWriter.WriteEndElement();
        }

        // Reads Email, Phone1 and Phone2 back in any order, using the same element names the
        // serializer above writes, so a round trip restores each value that was written.
        async Task<CompanyUserContactInfo> IXmlSerializer<CompanyUserContactInfo>.DeserializeAsync(XmlReader xmlReader) {
            var obj = new CompanyUserContactInfo();

            // Same entry rules as the CompanyUser reader: a non-element position throws, and an
            // empty wrapper or an input ending after the start tag returns the defaults.
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }

            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) {
                return obj;
            }


            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
                            switch (xmlReader.LocalName) {
                                case "Email":
                                    obj.Email = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Phone1":
                                    obj.Phone1 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Phone2":
                                    obj.Phone2 = xmlReader.ReadElementContentAsString();
                                    continue;

                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        // Children from other namespaces are skipped together with their subtrees,
                        // so a same-named element in another namespace never sets a member.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return obj;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes a DocumentType's children in a fixed order and closes the caller's start tag.
        // Null or valueless members are omitted. The emulation prompt type is the only member
        // handed to another serializer, and that call is the only awaited step.
        async Task IXmlSerializer<DocumentType>.SerializeAsync(DocumentType element, XmlWriter xmlWriter) {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            // default(Uri) is null, so this is a null test. A set Id is written as its ToString
            // text.
            if(default(Uri) != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            // Code is written under the element name ShortName, and the reader maps ShortName back
            // to Code, so the two sides must change together if either name changes.
            if (element.Code != null)
            {
                xmlWriter.WriteElementString("ShortName", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
            }

            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            }

            if (element.DictationId != null)
            {
                xmlWriter.WriteElementString("DictationId", NAMESPACE_ShadowSync, element.DictationId.RemoveInvalidXmlCharacters());
            }

            if (element.ClientCode != null)
            {
                xmlWriter.WriteElementString("ClientCode", NAMESPACE_ShadowSync, element.ClientCode.RemoveInvalidXmlCharacters());
            }

            // Numbers are written with ToString and are not passed through
            // RemoveInvalidXmlCharacters. For example, a DocumentId of 42 becomes
            // <DocumentId>42</DocumentId>, while null writes nothing.
            if (element.DocumentId.HasValue)
            {
                xmlWriter.WriteElementString("DocumentId", NAMESPACE_ShadowSync, element.DocumentId.Value.ToString());
            }

            if (element.InTouchId != null)
            {
                xmlWriter.WriteElementString("InTouchId", NAMESPACE_ShadowSync, element.InTouchId.RemoveInvalidXmlCharacters());
            }

            // The start tag is opened here and no matching WriteEndElement follows in this method.
            // The nested call therefore has to write the value and close EmulationPromptType
            // before the final WriteEndElement, or that call would close EmulationPromptType
            // instead of the wrapper.
            if (element.EmulationPromptType.HasValue)
            {
                xmlWriter.WriteStartElement("EmulationPromptType", NAMESPACE_ShadowSync);
                await externalSerializer4.SerializeAsync(element.EmulationPromptType, xmlWriter);
            }

            // Closes the DocumentType element the caller opened.
            xmlWriter.WriteEndElement();
        }

        // Reads a DocumentType using the serializer's element names, accepting children in any
        // order. Anything else is skipped, and missing children leave the new object's values in
        // place.
        async Task<DocumentType> IXmlSerializer<DocumentType>.DeserializeAsync(XmlReader xmlReader) {
            var obj = new DocumentType();

            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }

            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) {
                return obj;
            }


            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    obj.Id = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "ShortName":
                                    // ShortName fills Code, the reverse of the renaming in
                                    // SerializeAsync. A child named Code is unknown here and gets
                                    // skipped.
                                    obj.Code = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Name":
                                    obj.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "DictationId":
                                    obj.DictationId = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ClientCode":
                                    obj.ClientCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "DocumentId":
                                    obj.DocumentId = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "InTouchId":
                                    obj.InTouchId = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "EmulationPromptType":
                                    // externalSerializer4 receives the reader on the
                                    // EmulationPromptType start tag. It must leave the reader past
                                    // that element's end tag, because the loop continues without
                                    // advancing.
                                    obj.EmulationPromptType = await externalSerializer4.DeserializeAsync(xmlReader);
                                    continue;

                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    // Reached only for the DocumentType wrapper's own end tag, since every child
                    // above is consumed in full.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return obj;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes a Location's children in a fixed order and closes the caller's start tag; it
        // never awaits, so it completes synchronously. The patient id, account number and order
        // number groups each have a prefix, a suffix and a padded length, and every member is
        // written only when set, so partly filled groups come through as they are.
        async Task IXmlSerializer<Location>.SerializeAsync(Location element, XmlWriter xmlWriter) {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            }

            // Same null test on the Uri Id as for DocumentType. A Location without an Id produces
            // no Id element, and reading it back leaves Id as a new Location has it.
            if(default(Uri) != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            }

            if (element.Code != null)
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
            }

            // LocationId is written only when it has a value, matching the nullable reader used
            // for it on the way back in.
            if (element.LocationId.HasValue)
            {
                xmlWriter.WriteElementString("LocationId", NAMESPACE_ShadowSync, element.LocationId.Value.ToString());
            }

            if (element.InTouchId != null)
            {
                xmlWriter.WriteElementString("InTouchId", NAMESPACE_ShadowSync, element.InTouchId.RemoveInvalidXmlCharacters());
            }

            if (element.ClientCode != null)
            {
                xmlWriter.WriteElementString("ClientCode", NAMESPACE_ShadowSync, element.ClientCode.RemoveInvalidXmlCharacters());
            }

            if (element.DictationId != null)
            {
                xmlWriter.WriteElementString("DictationId", NAMESPACE_ShadowSync, element.DictationId.RemoveInvalidXmlCharacters());
            }

            if (element.PatientIdPrefix != null)
            {
                xmlWriter.WriteElementString("PatientIdPrefix", NAMESPACE_ShadowSync, element.PatientIdPrefix.RemoveInvalidXmlCharacters());
            }

            if (element.PatientIdSuffix != null)
            {
                xmlWriter.WriteElementString("PatientIdSuffix", NAMESPACE_ShadowSync, element.PatientIdSuffix.RemoveInvalidXmlCharacters());
            }

            // Padded lengths are nullable integers written with ToString. For example,
            // PatientIdPaddedLength 8 writes <PatientIdPaddedLength>8</PatientIdPaddedLength>,
            // null omits the element, and 0 is still written because only HasValue is checked.
            if (element.PatientIdPaddedLength.HasValue)
            {
                xmlWriter.WriteElementString("PatientIdPaddedLength", NAMESPACE_ShadowSync, element.PatientIdPaddedLength.Value.ToString());
            }

            if (element.AccountNumberPrefix != null)
            {
                xmlWriter.WriteElementString("AccountNumberPrefix", NAMESPACE_ShadowSync, element.AccountNumberPrefix.RemoveInvalidXmlCharacters());
            }

            if (element.AccountNumberSuffix != null)
            {
                xmlWriter.WriteElementString("AccountNumberSuffix", NAMESPACE_ShadowSync, element.AccountNumberSuffix.RemoveInvalidXmlCharacters());
            }

            if (element.AccountNumberPaddedLength.HasValue)
            {
                xmlWriter.WriteElementString("AccountNumberPaddedLength", NAMESPACE_ShadowSync, element.AccountNumberPaddedLength.Value.ToString());
            }

            if (element.OrderNumberPrefix != null)
            {
                xmlWriter.WriteElementString("OrderNumberPrefix", NAMESPACE_ShadowSync, element.OrderNumberPrefix.RemoveInvalidXmlCharacters());
            }

            if (element.OrderNumberSuffix != null)
            {
                xmlWriter.WriteElementString("OrderNumberSuffix", NAMESPACE_ShadowSync, element.OrderNumberSuffix.RemoveInvalidXmlCharacters());
            }

            if (element.OrderNumberPaddedLength.HasValue)
            {
                xmlWriter.WriteElementString("OrderNumberPaddedLength", NAMESPACE_ShadowSync, element.OrderNumberPaddedLength.Value.ToString());
            }

            // Closes the Location element the caller opened, after all sixteen possible children.
            xmlWriter.WriteEndElement();
        }

        // Reads the sixteen Location children back by the same names the serializer writes, in any
        // order. A child that is left out keeps the new Location's value, which is how a member
        // omitted for being null comes back.
        async Task<Location> IXmlSerializer<Location>.DeserializeAsync(XmlReader xmlReader) {
            var obj = new Location();

            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }

            // An empty Location wrapper returns at once with defaults, so the loop never sees, and
            // never consumes, the parent's end tag.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement) {
                return obj;
            }


            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    obj.Id = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Name":
                                    obj.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Code":
                                    obj.Code = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "LocationId":
                                    obj.LocationId = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "InTouchId":
                                    obj.InTouchId = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ClientCode":
                                    obj.ClientCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "DictationId":
                                    obj.DictationId = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PatientIdPrefix":
                                    obj.PatientIdPrefix = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PatientIdSuffix":
                                    obj.PatientIdSuffix = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PatientIdPaddedLength":
                                    // Every padded length and LocationId are read as nullable
                                    // integers, mirroring the HasValue checks in SerializeAsync.
                                    obj.PatientIdPaddedLength = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "AccountNumberPrefix":
                                    obj.AccountNumberPrefix = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AccountNumberSuffix":
                                    obj.AccountNumberSuffix = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AccountNumberPaddedLength":
                                    obj.AccountNumberPaddedLength = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "OrderNumberPrefix":
                                    obj.OrderNumberPrefix = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderNumberSuffix":
                                    obj.OrderNumberSuffix = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderNumberPaddedLength":
                                    obj.OrderNumberPaddedLength = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;

                                // Unrecognised ShadowSync children are skipped whole, so the loop
                                // stays aligned on sibling boundaries.
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    // The wrapper's end tag ends the read; ReadEndElement leaves the reader on the
                    // node after the Location element for the caller.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return obj;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
    }
}
