/*
 * Converts visit records that carry a patient reference, and patient-order records, to and from
 * XML elements in the ShadowSync namespace. Each serializer writes into an element its caller has
 * already started, adds one child per field that is set, in a fixed order, and then ends that
 * element itself. Each deserializer consumes one whole element, matching children by namespace and
 * local name in any order and skipping the rest. Date fields go through externalSerializer0, and
 * the visit's Target goes through this class's EncounterTarget serializer.
 */
using Solridex.Core;
using System;
using System.Xml;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.Model.Serializers
{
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
        IXmlSerializer<HighlightWords>
    {
        // Writes the visit's fields as children of the element the caller has just started, then
        // ends that element. The caller must therefore call WriteStartElement immediately
        // beforehand and must not end the element itself. Fields that are null or have no value
        // produce no element at all. DeserializeAsync below reads those missing children back as
        // unset properties.
        async Task IXmlSerializer<PatientVisit_WITHPATIENT>.SerializeAsync(PatientVisit_WITHPATIENT element, XmlWriter xmlWriter)
        {
            // The namespace is declared only when no prefix for it is in scope yet. In a nested
            // call, such as the Target serializer below, the outer declaration is found and none
            // is repeated. This must come before any child is written, because an XmlWriter
            // refuses attributes once element content has started.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync ) == null) {
                xmlWriter.WriteAttributeString("xmlns","ShadowSync",null,(string)NAMESPACE_ShadowSync);
            }
            // Uri-valued references are written as the Uri's string form after
            // RemoveInvalidXmlCharacters. They are read back with ReadElementContentAsUri in
            // DeserializeAsync.
            if(null != element.Id) {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, ((Uri)element.Id).ToString().RemoveInvalidXmlCharacters());
            }
            if(null != element.Type) {
                xmlWriter.WriteElementString("Type", NAMESPACE_ShadowSync, ((Uri)element.Type).ToString().RemoveInvalidXmlCharacters());
            }
            if(null != element.Location) {
                xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, ((Uri)element.Location).ToString().RemoveInvalidXmlCharacters());
            }
            if(null != element.Patient) {
                xmlWriter.WriteElementString("Patient", NAMESPACE_ShadowSync, ((Uri)element.Patient).ToString().RemoveInvalidXmlCharacters());
            }
            // AppointmentDate is started here but nothing in this method ends it.
            // externalSerializer0 is relied on to write the value and close the element; if it did
            // not, every later field would nest inside AppointmentDate.
            if(element.AppointmentDate.HasValue) {
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.AppointmentDate, xmlWriter); 
            }
            // String fields are tested against null, not emptiness. An empty Description still
            // produces an element, and DeserializeAsync reads it back as an empty string, whereas
            // a null Description produces no element and stays null. The two cases therefore
            // survive a round trip as different values.
            if(element.Description != null) {
                xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, ((string)element.Description).RemoveInvalidXmlCharacters());
            }
            if(element.OrderNumber != null) {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, ((string)element.OrderNumber).RemoveInvalidXmlCharacters());
            }
            // UserField1 to UserField5 are written and read independently, so any subset can be
            // present. For example, only UserField3 set yields a single UserField3 child.
            if(element.UserField1 != null) {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_ShadowSync, ((string)element.UserField1).RemoveInvalidXmlCharacters());
            }
            if(element.UserField2 != null) {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_ShadowSync, ((string)element.UserField2).RemoveInvalidXmlCharacters());
            }
            if(element.UserField3 != null) {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_ShadowSync, ((string)element.UserField3).RemoveInvalidXmlCharacters());
            }
            if(element.UserField4 != null) {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_ShadowSync, ((string)element.UserField4).RemoveInvalidXmlCharacters());
            }
            if(element.UserField5 != null) {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_ShadowSync, ((string)element.UserField5).RemoveInvalidXmlCharacters());
            }
            // AdmitDate and DischargeDate use the same external serializer as AppointmentDate. All
            // three dates therefore share whatever format externalSerializer0 produces, and all
            // three depend on it closing the element.
            if(element.AdmitDate.HasValue) {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter); 
            }
            if(element.DischargeDate.HasValue) {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter); 
            }
            if(element.AccountNumber != null) {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, ((string)element.AccountNumber).RemoveInvalidXmlCharacters());
            }
            if(element.Room != null) {
                xmlWriter.WriteElementString("Room", NAMESPACE_ShadowSync, ((string)element.Room).RemoveInvalidXmlCharacters());
            }
            if(element.Bed != null) {
                xmlWriter.WriteElementString("Bed", NAMESPACE_ShadowSync, ((string)element.Bed).RemoveInvalidXmlCharacters());
            }
            if(element.Floor != null) {
                xmlWriter.WriteElementString("Floor", NAMESPACE_ShadowSync, ((string)element.Floor).RemoveInvalidXmlCharacters());
            }
            if(element.Facility != null) {
                xmlWriter.WriteElementString("Facility", NAMESPACE_ShadowSync, ((string)element.Facility).RemoveInvalidXmlCharacters());
            }
            if(element.PatientLocation != null) {
                xmlWriter.WriteElementString("PatientLocation", NAMESPACE_ShadowSync, ((string)element.PatientLocation).RemoveInvalidXmlCharacters());
            }
            if(element.PatientClass != null) {
                xmlWriter.WriteElementString("PatientClass", NAMESPACE_ShadowSync, ((string)element.PatientClass).RemoveInvalidXmlCharacters());
            }
            if(element.PatientType != null) {
                xmlWriter.WriteElementString("PatientType", NAMESPACE_ShadowSync, ((string)element.PatientType).RemoveInvalidXmlCharacters());
            }
            if(element.ReferringPhysician != null) {
                xmlWriter.WriteElementString("ReferringPhysician", NAMESPACE_ShadowSync, ((string)element.ReferringPhysician).RemoveInvalidXmlCharacters());
            }
            if(element.AttendingPhysician != null) {
                xmlWriter.WriteElementString("AttendingPhysician", NAMESPACE_ShadowSync, ((string)element.AttendingPhysician).RemoveInvalidXmlCharacters());
            }
            if(element.ConsultingPhysician != null) {
                xmlWriter.WriteElementString("ConsultingPhysician", NAMESPACE_ShadowSync, ((string)element.ConsultingPhysician).RemoveInvalidXmlCharacters());
            }
            if(element.AdmittingPhysician != null) {
                xmlWriter.WriteElementString("AdmittingPhysician", NAMESPACE_ShadowSync, ((string)element.AdmittingPhysician).RemoveInvalidXmlCharacters());
            }
            if(element.PrimaryCarePhysician != null) {
                xmlWriter.WriteElementString("PrimaryCarePhysician", NAMESPACE_ShadowSync, ((string)element.PrimaryCarePhysician).RemoveInvalidXmlCharacters());
            }
            if(element.AppointmentStatusID != null) {
                xmlWriter.WriteElementString("AppointmentStatusID", NAMESPACE_ShadowSync, ((string)element.AppointmentStatusID).RemoveInvalidXmlCharacters());
            }
            if(element.AppointmentClientCode != null) {
                xmlWriter.WriteElementString("AppointmentClientCode", NAMESPACE_ShadowSync, ((string)element.AppointmentClientCode).RemoveInvalidXmlCharacters());
            }
            // The check is HasValue, so a count of 0 is still written as "0"; only an unset count
            // is left out. A zero count and a missing count thus stay distinguishable after
            // reading.
            if(element.DictationCount.HasValue) {
                xmlWriter.WriteElementString("DictationCount", NAMESPACE_ShadowSync, ((Int32 )element.DictationCount.Value).ToString());
            }
            if(element.TranscriptionCount.HasValue) {
                xmlWriter.WriteElementString("TranscriptionCount", NAMESPACE_ShadowSync, ((Int32 )element.TranscriptionCount.Value).ToString());
            }
            // Element order here is fixed, but DeserializeAsync matches children by name.
            // Reordering these blocks changes the XML text without breaking a round trip through
            // this class.
            if(null != element.ScheduleResource) {
                xmlWriter.WriteElementString("ScheduleResource", NAMESPACE_ShadowSync, ((Uri)element.ScheduleResource).ToString().RemoveInvalidXmlCharacters());
            }
            // The cast is required because the EncounterTarget serializer is an explicit interface
            // implementation and cannot be called on this directly. It receives the writer inside
            // the Target element opened here and, like the dates, is relied on to close it.
            if(element.Target != null) {
                xmlWriter.WriteStartElement("Target", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<EncounterTarget>)this).SerializeAsync(element.Target,xmlWriter);
            }
            // Ends the element the caller opened, not one started here. Each conditional block
            // above returns the writer to this depth before the next one runs.
            xmlWriter.WriteEndElement();
        }

        // Expects the reader on the visit's start tag, or before it with only whitespace or
        // comments in between, since IsStartElement moves to content first. Otherwise it throws
        // InvalidOperationException. On a normal return the reader sits after the visit's end tag.
        // Properties with no matching child keep the values the constructor gave them.
        async Task<PatientVisit_WITHPATIENT> IXmlSerializer<PatientVisit_WITHPATIENT>.DeserializeAsync(XmlReader xmlReader)
        {
            // The instance is created first so that an empty element, or one with no recognised
            // children, still returns an object instead of null.
            var data = new PatientVisit_WITHPATIENT();
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            // IsEmptyElement has to be captured before Read, because after Read the flag describes
            // the next node. For <Visit/>, Read steps past the whole element and the fresh object
            // is returned. For <Visit>…</Visit>, Read lands on the first child and the loop
            // begins.
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty ) return data;
            // The loop ends only by returning at the visit's end tag or by an exception thrown
            // from a read.
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        // Matching needs both the ShadowSync namespace and a known local name. An
                        // Id child in another namespace falls through to SkipAsync and is ignored.
                        // A child that appears twice overwrites the earlier value, so the last one
                        // wins.
                        if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    // continue restarts the while loop, not the inner switch. The
                                    // read call has already moved the reader past this child, and
                                    // falling through to the SkipAsync below would throw away the
                                    // next sibling unread.
                                    continue;
                                case "Type":
                                    data.Type = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Location":
                                    data.Location = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Patient":
                                    data.Patient = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AppointmentDate":
                                    // externalSerializer0 gets the reader on the AppointmentDate
                                    // start tag. It has to consume through the matching end tag,
                                    // as this method does, so the loop resumes on the following
                                    // sibling.
                                    data.AppointmentDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                    continue;
                                case "Description":
                                    // ReadElementContentAsString returns an empty string for an
                                    // empty element and throws XmlException if the child contains
                                    // nested elements, so only text content is accepted here.
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderNumber":
                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField1":
                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField2":
                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField3":
                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField4":
                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField5":
                                    data.UserField5 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AdmitDate":
                                    // Both hospital dates use the same external deserializer as
                                    // the appointment date, with the same requirement to consume
                                    // the whole child element.
                                    data.AdmitDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                    continue;
                                case "DischargeDate":
                                    data.DischargeDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                    continue;
                                case "AccountNumber":
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Room":
                                    data.Room = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Bed":
                                    data.Bed = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Floor":
                                    data.Floor = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Facility":
                                    data.Facility = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PatientLocation":
                                    data.PatientLocation = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PatientClass":
                                    data.PatientClass = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PatientType":
                                    data.PatientType = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ReferringPhysician":
                                    data.ReferringPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AttendingPhysician":
                                    data.AttendingPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ConsultingPhysician":
                                    data.ConsultingPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AdmittingPhysician":
                                    data.AdmittingPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PrimaryCarePhysician":
                                    data.PrimaryCarePhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AppointmentStatusID":
                                    data.AppointmentStatusID = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AppointmentClientCode":
                                    data.AppointmentClientCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "DictationCount":
                                    // The counts are read with ReadElementContentAsNullableInt32,
                                    // the reading side of the Int32 text written by
                                    // SerializeAsync.
                                    data.DictationCount = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "TranscriptionCount":
                                    data.TranscriptionCount = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "ScheduleResource":
                                    data.ScheduleResource = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Target":
                                    // Target is parsed by this class's EncounterTarget
                                    // deserializer, reached through the same interface cast as on
                                    // the writing side. That method receives the reader on the
                                    // Target start tag.
                                    data.Target = await ((IXmlSerializer<EncounterTarget>)this).DeserializeAsync(xmlReader);
                                    continue;
                            }
                        }
                        // Reached for elements in a foreign namespace or with an unknown local
                        // name. SkipAsync discards the element together with all its descendants.
                        // break then leaves only the switch, and the while loop examines the next
                        // node.
                        await xmlReader.SkipAsync();
                        break;
                    case XmlNodeType.EndElement:
                        // ReadEndElement consumes the visit's own end tag, leaving the reader on
                        // the following node so the caller can carry on with siblings.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace, comments and processing instructions between children
                        // are discarded. SkipAsync needs a reader created with
                        // XmlReaderSettings.Async set to true; otherwise it throws
                        // InvalidOperationException.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        // Uses the same contract as the visit writer: the caller starts the element and this
        // method ends it. The order has no nested object, so the only delegated calls are the two
        // dates. For example, an order with only Id and Notes set, written under a fresh
        // xmlns:ShadowSync declaration, gets a ShadowSync:Id child, a ShadowSync:Notes child, then
        // the closing tag.
        async Task IXmlSerializer<PatientOrder>.SerializeAsync(PatientOrder element, XmlWriter xmlWriter)
        {
            // If the caller started the element in the ShadowSync namespace, the lookup already
            // finds a prefix and no extra xmlns attribute is written.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync ) == null) {
                xmlWriter.WriteAttributeString("xmlns","ShadowSync",null,(string)NAMESPACE_ShadowSync);
            }
            if(null != element.Id) {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, ((Uri)element.Id).ToString().RemoveInvalidXmlCharacters());
            }
            if(null != element.Patient) {
                xmlWriter.WriteElementString("Patient", NAMESPACE_ShadowSync, ((Uri)element.Patient).ToString().RemoveInvalidXmlCharacters());
            }
            // Appointment is a Uri reference like Id and Patient, written as text and read back
            // with ReadElementContentAsUri.
            if(null != element.Appointment) {
                xmlWriter.WriteElementString("Appointment", NAMESPACE_ShadowSync, ((Uri)element.Appointment).ToString().RemoveInvalidXmlCharacters());
            }
            if(element.AccountNumber != null) {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, ((string)element.AccountNumber).RemoveInvalidXmlCharacters());
            }
            if(element.OrderNumber != null) {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, ((string)element.OrderNumber).RemoveInvalidXmlCharacters());
            }
            if(element.AccessionNumber != null) {
                xmlWriter.WriteElementString("AccessionNumber", NAMESPACE_ShadowSync, ((string)element.AccessionNumber).RemoveInvalidXmlCharacters());
            }
            if(element.OrderStatusCode != null) {
                xmlWriter.WriteElementString("OrderStatusCode", NAMESPACE_ShadowSync, ((string)element.OrderStatusCode).RemoveInvalidXmlCharacters());
            }
            // Both order dates are started here and left for externalSerializer0 to fill and
            // close, exactly as the visit dates are. A failure to close would nest ItemCode and
            // everything after it inside the date.
            if(element.DateObserved.HasValue) {
                xmlWriter.WriteStartElement("DateObserved", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.DateObserved, xmlWriter); 
            }
            if(element.DateRequested.HasValue) {
                xmlWriter.WriteStartElement("DateRequested", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.DateRequested, xmlWriter); 
            }
            if(element.ItemCode != null) {
                xmlWriter.WriteElementString("ItemCode", NAMESPACE_ShadowSync, ((string)element.ItemCode).RemoveInvalidXmlCharacters());
            }
            if(element.Description != null) {
                xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, ((string)element.Description).RemoveInvalidXmlCharacters());
            }
            // Notes follows the same rule as the other strings: null is omitted, while an empty
            // string is still written and reads back as an empty string.
            if(element.Notes != null) {
                xmlWriter.WriteElementString("Notes", NAMESPACE_ShadowSync, ((string)element.Notes).RemoveInvalidXmlCharacters());
            }
            if(element.UserField1 != null) {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_ShadowSync, ((string)element.UserField1).RemoveInvalidXmlCharacters());
            }
            if(element.UserField2 != null) {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_ShadowSync, ((string)element.UserField2).RemoveInvalidXmlCharacters());
            }
            if(element.UserField3 != null) {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_ShadowSync, ((string)element.UserField3).RemoveInvalidXmlCharacters());
            }
            if(element.UserField4 != null) {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_ShadowSync, ((string)element.UserField4).RemoveInvalidXmlCharacters());
            }
            if(element.UserField5 != null) {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_ShadowSync, ((string)element.UserField5).RemoveInvalidXmlCharacters());
            }
            if(element.OrderingPhysician != null) {
                xmlWriter.WriteElementString("OrderingPhysician", NAMESPACE_ShadowSync, ((string)element.OrderingPhysician).RemoveInvalidXmlCharacters());
            }
            // Ends the caller's element; nothing earlier in this method leaves an element open
            // once the delegated date writers have closed theirs.
            xmlWriter.WriteEndElement();
        }

        // Names shared with the visit, such as OrderNumber and AccountNumber, are resolved
        // separately in each method. Which property the same child fills depends only on which
        // deserializer the caller chooses.
        async Task<PatientOrder> IXmlSerializer<PatientOrder>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new PatientOrder();
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            var isEmpty = xmlReader.IsEmptyElement;
            // <Order/> returns here right after Read. <Order></Order> is not empty, so Read lands
            // on its end tag and the EndElement branch returns the same empty object; both forms
            // produce identical results.
            if (!xmlReader.Read() || isEmpty ) return data;
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        // A child in no namespace, such as an unprefixed Id in a document without
                        // a default namespace, fails this test and is skipped. A document that
                        // omits the namespace therefore deserializes to an empty order without any
                        // error.
                        if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    // As in the visit reader, continue skips the SkipAsync below
                                    // because the read call has already advanced past this child.
                                    continue;
                                case "Patient":
                                    data.Patient = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Appointment":
                                    data.Appointment = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AccountNumber":
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderNumber":
                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AccessionNumber":
                                    data.AccessionNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderStatusCode":
                                    data.OrderStatusCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "DateObserved":
                                    // The two date children each depend on externalSerializer0
                                    // consuming through their end tag before the loop looks at the
                                    // next node.
                                    data.DateObserved = await externalSerializer0.DeserializeAsync(xmlReader);
                                    continue;
                                case "DateRequested":
                                    data.DateRequested = await externalSerializer0.DeserializeAsync(xmlReader);
                                    continue;
                                case "ItemCode":
                                    data.ItemCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Description":
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Notes":
                                    data.Notes = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField1":
                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField2":
                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField3":
                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField4":
                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField5":
                                    data.UserField5 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderingPhysician":
                                    data.OrderingPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                            }
                        }
                        // Unrecognised children are discarded with their whole subtree, so extra
                        // fields in the input do not fail the read.
                        await xmlReader.SkipAsync();
                        break;
                    case XmlNodeType.EndElement:
                        // Consumes the order's own end tag, leaving the reader positioned for the
                        // caller's next sibling or parent end tag.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Non-element nodes are skipped; as in the visit reader, this requires a
                        // reader with async support enabled.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
    }
}
