/*
 * Gives each model type listed here an explicit IXmlSerializer member that forwards to the
 * Read...Async or Write...Async method of modelSerializer with the same type name. A read returns
 * the model serializer's task unchanged, so that method alone decides how far the reader moves. A
 * write first awaits the model serializer's output for the element's content and then writes the
 * end tag, which closes the element the caller opened. Because these are explicit implementations,
 * other code reaches them only through the interface, which is why the hand-written pieces cast
 * this to IXmlSerializer of the type. AccountLink has only a reader here, and DocumentTemplateInfo
 * and Ticket have only writers.
 */
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers
{
    /// <summary>
    /// The types that no piece of this class writes or reads itself go through the
    /// XmlModelSerializer methods of the same contract. As everywhere in this class, the caller
    /// opens the element and SerializeAsync closes it.
    /// </summary>
    public partial class XmlModelObjectSerializer
    {
        /// <summary>
        /// There is no async wrapper: the task from ReadAccountLinkAsync is returned unchanged, as
        /// with every DeserializeAsync in this file.
        /// </summary>
        Task<AccountLink> IXmlSerializer<AccountLink>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadAccountLinkAsync(xmlReader);

        /// <summary>
        /// Nothing is checked or consumed before or after the model reader, so it gets the reader
        /// exactly where the caller left it.
        /// </summary>
        Task<AdditionalAuthenticator> IXmlSerializer<AdditionalAuthenticator>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadAdditionalAuthenticatorAsync(xmlReader);

        /// <summary>
        /// The await keeps the end tag after all the content WriteAdditionalAuthenticatorAsync
        /// writes. If that write throws, the exception passes on and no end tag is written.
        /// </summary>
        async Task IXmlSerializer<AdditionalAuthenticator>.SerializeAsync(AdditionalAuthenticator element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteAdditionalAuthenticatorAsync(element, xmlWriter);
            // This closes the element the caller opened, not one that the model writer started.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reading an AddressConstruct is left entirely to ReadAddressConstructAsync, including
        /// what it does with the element the reader is on.
        /// </summary>
        Task<AddressConstruct> IXmlSerializer<AddressConstruct>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadAddressConstructAsync(xmlReader);

        /// <summary>
        /// This follows the same two steps: content from WriteAddressConstructAsync, then the end
        /// tag of the caller's element.
        /// </summary>
        async Task IXmlSerializer<AddressConstruct>.SerializeAsync(AddressConstruct element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteAddressConstructAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Associates reach a work item through the List&lt;Associate&gt; serializer in
        /// internalSerializer7, which the work item writer calls for its Associates member.
        /// </summary>
        Task<Associate> IXmlSerializer<Associate>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadAssociateAsync(xmlReader);

        /// <summary>
        /// For an Associate element that a caller has opened, WriteAssociateAsync fills it and the
        /// end tag below closes it.
        /// </summary>
        async Task IXmlSerializer<Associate>.SerializeAsync(Associate element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteAssociateAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<AssociateType> IXmlSerializer<AssociateType>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadAssociateTypeAsync(xmlReader);

        /// <summary>
        /// The AssociateType content comes from the model writer, and the element is closed here.
        /// </summary>
        async Task IXmlSerializer<AssociateType>.SerializeAsync(AssociateType element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteAssociateTypeAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<Attestation> IXmlSerializer<Attestation>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadAttestationAsync(xmlReader);

        /// <summary>
        /// WriteAttestationAsync writes only the content; the closing tag belongs to this method.
        /// </summary>
        async Task IXmlSerializer<Attestation>.SerializeAsync(Attestation element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteAttestationAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// A work item's AdditionalAuthenticators are typed List&lt;Authentication&gt; and are
        /// written through internalSerializer8.
        /// </summary>
        Task<Authentication> IXmlSerializer<Authentication>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadAuthenticationAsync(xmlReader);

        /// <summary>
        /// WriteAuthenticationAsync writes the content and this method adds the closing tag,
        /// following the class rule that the caller opens the element and this method closes it.
        /// </summary>
        async Task IXmlSerializer<Authentication>.SerializeAsync(Authentication element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteAuthenticationAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<AuthorGroup> IXmlSerializer<AuthorGroup>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadAuthorGroupAsync(xmlReader);

        /// <summary>
        /// AuthorGroup content is written by the model serializer, then the caller's element is
        /// closed.
        /// </summary>
        async Task IXmlSerializer<AuthorGroup>.SerializeAsync(AuthorGroup element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteAuthorGroupAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// CDASection also has a list serializer, internalSerializer9, for List&lt;CDASection&gt;.
        /// </summary>
        Task<CDASection> IXmlSerializer<CDASection>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadCDASectionAsync(xmlReader);

        /// <summary>
        /// The content comes from WriteCDASectionAsync, and the end tag follows it.
        /// </summary>
        async Task IXmlSerializer<CDASection>.SerializeAsync(CDASection element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteCDASectionAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// ClientSettings is read by ReadClientSettingsAsync, with no step of this class around it.
        /// </summary>
        Task<ClientSettings> IXmlSerializer<ClientSettings>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadClientSettingsAsync(xmlReader);

        /// <summary>
        /// ClientSettings content comes from WriteClientSettingsAsync, followed by the end tag of
        /// the caller's element.
        /// </summary>
        async Task IXmlSerializer<ClientSettings>.SerializeAsync(ClientSettings element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteClientSettingsAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<ClientSupportInformation> IXmlSerializer<ClientSupportInformation>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadClientSupportInformationAsync(xmlReader);

        /// <summary>
        /// Same pattern for ClientSupportInformation: await the content, then close.
        /// </summary>
        async Task IXmlSerializer<ClientSupportInformation>.SerializeAsync(ClientSupportInformation element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteClientSupportInformationAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<Company> IXmlSerializer<Company>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadCompanyAsync(xmlReader);

        /// <summary>
        /// WriteCompanyAsync must finish before the end tag, or the company's children would land
        /// outside its element.
        /// </summary>
        async Task IXmlSerializer<Company>.SerializeAsync(Company element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteCompanyAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<CompanySupportInformation> IXmlSerializer<CompanySupportInformation>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadCompanySupportInformationAsync(xmlReader);

        /// <summary>
        /// The content comes from WriteCompanySupportInformationAsync and is closed afterwards.
        /// </summary>
        async Task IXmlSerializer<CompanySupportInformation>.SerializeAsync(CompanySupportInformation element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteCompanySupportInformationAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<CompanyUserSettings> IXmlSerializer<CompanyUserSettings>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadCompanyUserSettingsAsync(xmlReader);

        /// <summary>
        /// CompanyUserSettings follows the same write-then-close order.
        /// </summary>
        async Task IXmlSerializer<CompanyUserSettings>.SerializeAsync(CompanyUserSettings element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteCompanyUserSettingsAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<DateRangeConstruct> IXmlSerializer<DateRangeConstruct>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadDateRangeConstructAsync(xmlReader);

        /// <summary>
        /// A date range is written by WriteDateRangeConstructAsync and closed here.
        /// </summary>
        async Task IXmlSerializer<DateRangeConstruct>.SerializeAsync(DateRangeConstruct element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteDateRangeConstructAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// DeviceFolderConfigurationOption is also the element type of internalSerializer13, the
        /// list serializer a DeviceFolder's Configurations go through.
        /// </summary>
        Task<DeviceFolderConfigurationOption> IXmlSerializer<DeviceFolderConfigurationOption>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadDeviceFolderConfigurationOptionAsync(xmlReader);

        /// <summary>
        /// Content from WriteDeviceFolderConfigurationOptionAsync, then the end tag.
        /// </summary>
        async Task IXmlSerializer<DeviceFolderConfigurationOption>.SerializeAsync(DeviceFolderConfigurationOption element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteDeviceFolderConfigurationOptionAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<DictationTemplateInfo> IXmlSerializer<DictationTemplateInfo>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadDictationTemplateInfoAsync(xmlReader);

        /// <summary>
        /// DictationTemplateInfo is written and closed in the same two steps.
        /// </summary>
        async Task IXmlSerializer<DictationTemplateInfo>.SerializeAsync(DictationTemplateInfo element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteDictationTemplateInfoAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// DocumentTemplateInfo has only this writer in the file; its content comes from
        /// WriteDocumentTemplateInfoAsync.
        /// </summary>
        async Task IXmlSerializer<DocumentTemplateInfo>.SerializeAsync(DocumentTemplateInfo element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteDocumentTemplateInfoAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<DocumentTypeGroup> IXmlSerializer<DocumentTypeGroup>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadDocumentTypeGroupAsync(xmlReader);

        /// <summary>
        /// DocumentTypeGroup content is followed by the caller's end tag.
        /// </summary>
        async Task IXmlSerializer<DocumentTypeGroup>.SerializeAsync(DocumentTypeGroup element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteDocumentTypeGroupAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<DocumentTypeSettings> IXmlSerializer<DocumentTypeSettings>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadDocumentTypeSettingsAsync(xmlReader);

        /// <summary>
        /// DocumentTypeSettings follows the same pattern.
        /// </summary>
        async Task IXmlSerializer<DocumentTypeSettings>.SerializeAsync(DocumentTypeSettings element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteDocumentTypeSettingsAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Emulation is read wholly by the model serializer. EmulationListenPrompt, by contrast,
        /// has its own hand-written reader.
        /// </summary>
        Task<Emulation> IXmlSerializer<Emulation>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadEmulationAsync(xmlReader);

        async Task IXmlSerializer<Emulation>.SerializeAsync(Emulation element, XmlWriter xmlWriter)
        {
            // The model writer emits the emulation's content, and the element is closed here.
            await modelSerializer.WriteEmulationAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<EmulationPrompt> IXmlSerializer<EmulationPrompt>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadEmulationPromptAsync(xmlReader);

        async Task IXmlSerializer<EmulationPrompt>.SerializeAsync(EmulationPrompt element, XmlWriter xmlWriter)
        {
            // EmulationPrompt is written the same way.
            await modelSerializer.WriteEmulationPromptAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<Notification> IXmlSerializer<Notification>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadNotificationAsync(xmlReader);

        async Task IXmlSerializer<Notification>.SerializeAsync(Notification element, XmlWriter xmlWriter)
        {
            // A Notification is written by WriteNotificationAsync and then closed.
            await modelSerializer.WriteNotificationAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// PatientVisit is read by ReadPatientVisitAsync, which receives the reader positioned on
        /// the PatientVisit element.
        /// </summary>
        Task<PatientVisit> IXmlSerializer<PatientVisit>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadPatientVisitAsync(xmlReader);

        /// <summary>
        /// Trace: the work item writer opens PatientVisit in the ShadowSync namespace and calls
        /// this method. WritePatientVisitAsync writes the visit's content, the end tag below closes
        /// PatientVisit, and the work item writer then goes on with PatientOrders.
        /// </summary>
        async Task IXmlSerializer<PatientVisit>.SerializeAsync(PatientVisit element, XmlWriter xmlWriter)
        {
            await modelSerializer.WritePatientVisitAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<PoolCounts> IXmlSerializer<PoolCounts>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadPoolCountsAsync(xmlReader);

        async Task IXmlSerializer<PoolCounts>.SerializeAsync(PoolCounts element, XmlWriter xmlWriter)
        {
            // PoolCounts content, then the end tag.
            await modelSerializer.WritePoolCountsAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<ProblemListCategory> IXmlSerializer<ProblemListCategory>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadProblemListCategoryAsync(xmlReader);

        async Task IXmlSerializer<ProblemListCategory>.SerializeAsync(ProblemListCategory element, XmlWriter xmlWriter)
        {
            // ProblemListCategory follows the same write-then-close order.
            await modelSerializer.WriteProblemListCategoryAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<Program> IXmlSerializer<Program>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadProgramAsync(xmlReader);

        async Task IXmlSerializer<Program>.SerializeAsync(Program element, XmlWriter xmlWriter)
        {
            // The Program content is written by the model serializer and closed here.
            await modelSerializer.WriteProgramAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Ticket is only written in this file, through WriteTicketAsync followed by the end tag.
        /// </summary>
        async Task IXmlSerializer<Ticket>.SerializeAsync(Ticket element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteTicketAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<TicketAttachment> IXmlSerializer<TicketAttachment>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadTicketAttachmentAsync(xmlReader);

        /// <summary>
        /// TicketAttachment is written and closed the same way.
        /// </summary>
        async Task IXmlSerializer<TicketAttachment>.SerializeAsync(TicketAttachment element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteTicketAttachmentAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<TranscriptionAppends> IXmlSerializer<TranscriptionAppends>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadTranscriptionAppendsAsync(xmlReader);

        async Task IXmlSerializer<TranscriptionAppends>.SerializeAsync(TranscriptionAppends element, XmlWriter xmlWriter)
        {
            // The transcription types below all follow one rule: the model writer fills the
            // element, then this method closes it.
            await modelSerializer.WriteTranscriptionAppendsAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<TranscriptionCounts> IXmlSerializer<TranscriptionCounts>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadTranscriptionCountsAsync(xmlReader);

        async Task IXmlSerializer<TranscriptionCounts>.SerializeAsync(TranscriptionCounts element, XmlWriter xmlWriter)
        {
            // TranscriptionCounts content, then the end tag.
            await modelSerializer.WriteTranscriptionCountsAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<TranscriptionLogEntry> IXmlSerializer<TranscriptionLogEntry>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadTranscriptionLogEntryAsync(xmlReader);

        async Task IXmlSerializer<TranscriptionLogEntry>.SerializeAsync(TranscriptionLogEntry element, XmlWriter xmlWriter)
        {
            // A log entry is written by WriteTranscriptionLogEntryAsync and closed afterwards.
            await modelSerializer.WriteTranscriptionLogEntryAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<TranscriptionLogSearch> IXmlSerializer<TranscriptionLogSearch>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadTranscriptionLogSearchAsync(xmlReader);

        async Task IXmlSerializer<TranscriptionLogSearch>.SerializeAsync(TranscriptionLogSearch element, XmlWriter xmlWriter)
        {
            // TranscriptionLogSearch follows the same two steps.
            await modelSerializer.WriteTranscriptionLogSearchAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<TranscriptionReportEntry> IXmlSerializer<TranscriptionReportEntry>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadTranscriptionReportEntryAsync(xmlReader);

        async Task IXmlSerializer<TranscriptionReportEntry>.SerializeAsync(TranscriptionReportEntry element, XmlWriter xmlWriter)
        {
            // TranscriptionReportEntry content, then the closing tag.
            await modelSerializer.WriteTranscriptionReportEntryAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<TranscriptionReportSearch> IXmlSerializer<TranscriptionReportSearch>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadTranscriptionReportSearchAsync(xmlReader);

        async Task IXmlSerializer<TranscriptionReportSearch>.SerializeAsync(TranscriptionReportSearch element, XmlWriter xmlWriter)
        {
            // TranscriptionReportSearch is written and closed like the others.
            await modelSerializer.WriteTranscriptionReportSearchAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<UriKeyValueConstruct> IXmlSerializer<UriKeyValueConstruct>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadUriKeyValueConstructAsync(xmlReader);

        async Task IXmlSerializer<UriKeyValueConstruct>.SerializeAsync(UriKeyValueConstruct element, XmlWriter xmlWriter)
        {
            // UriKeyValueConstruct content comes from the model writer and is closed here.
            await modelSerializer.WriteUriKeyValueConstructAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<UserAppointmentSearch> IXmlSerializer<UserAppointmentSearch>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadUserAppointmentSearchAsync(xmlReader);

        async Task IXmlSerializer<UserAppointmentSearch>.SerializeAsync(UserAppointmentSearch element, XmlWriter xmlWriter)
        {
            // UserAppointmentSearch follows the same pattern.
            await modelSerializer.WriteUserAppointmentSearchAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }

        Task<WorkflowSearch> IXmlSerializer<WorkflowSearch>.DeserializeAsync(XmlReader xmlReader) => modelSerializer.ReadWorkflowSearchAsync(xmlReader);

        /// <summary>
        /// WorkflowSearch is written through WriteWorkflowSearchAsync and the end tag below.
        /// </summary>
        async Task IXmlSerializer<WorkflowSearch>.SerializeAsync(WorkflowSearch element, XmlWriter xmlWriter)
        {
            await modelSerializer.WriteWorkflowSearchAsync(element, xmlWriter);
            xmlWriter.WriteEndElement();
        }
    }
}
