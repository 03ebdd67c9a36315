/*
 * Reads and writes model objects as XML in the ShadowSync namespace, one child element per set
 * property, through explicit implementations of IXmlSerializer<T> on the partial
 * XmlModelObjectSerializer. Each SerializeAsync writes only children and an end tag, so the caller
 * must already have opened the element's start tag. The namespace check at the top of each writer
 * adds an xmlns:ShadowSync declaration to that open tag when the namespace is not yet in scope.
 * Each DeserializeAsync expects the reader on the element's start tag, fills a new object from
 * known children in any order, skips everything else, and leaves the reader just past the
 * element's end tag. QAFeedbackRating hands its DictationTime child to externalSerializer1 in both
 * directions.
 */
using Solridex.Core;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
    public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>, IXmlSerializer<EmulationListenPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<DictationAssociateInfo>, IXmlSerializer<DictationSignatureInfo>, IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>, IXmlSerializer<InTouchUser>, IXmlSerializer<LatentInformation>, IXmlSerializer<DictationLatents>, IXmlSerializer<Record>, IXmlSerializer<WorkflowRequest>, IXmlSerializer<WorkflowRequestJob>, IXmlSerializer<WorkflowCompleteAction>, IXmlSerializer<WorkflowResponse>, IXmlSerializer<WorkflowResponseJob>, IXmlSerializer<WorkflowCompleteResult>, IXmlSerializer<CodigoWorksheet>, IXmlSerializer<CodigoMessage>, IXmlSerializer<CodigoDemographics>, IXmlSerializer<CodigoReceiptAcknowledgment>, IXmlSerializer<DictationSearch>, IXmlSerializer<AzureSpeechToken>, IXmlSerializer<UtteranceBillingLog>, IXmlSerializer<UtteranceBillingLogItem>, IXmlSerializer<STTDraft>, IXmlSerializer<InstaNoteTryItNowInfo>, IXmlSerializer<InstaNoteTryItNowJobInfo>, IXmlSerializer<CorrectionNoteJobInfo>, IXmlSerializer<InstaNoteReprocessJobInfo>, IXmlSerializer<SonioxSpeechToken>, IXmlSerializer<InstaNoteHighlightTermsInfo>, IXmlSerializer<HighlightWords>
    {
        // Builds a DocumentTemplateInfo from the element under the reader. A child missing from
        // the XML leaves its property as the new object set it. A child that appears twice keeps
        // the later value, because each case simply assigns.
        async Task<DocumentTemplateInfo> IXmlSerializer<DocumentTemplateInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            // Created before any check so that the empty-element and end-of-input exits below can
            // return it unchanged.
            DocumentTemplateInfo data = new DocumentTemplateInfo();
            // IsStartElement moves past whitespace, comments and processing instructions to the
            // next content node. Anything other than a start tag there, such as an end tag or
            // text, makes the call fail with InvalidOperationException.
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            // Must be captured before Read, because after Read the reader sits on the next node
            // and IsEmptyElement would describe that node instead. Example: for
            // <DocumentTemplateInfo/> this is true, Read steps past the tag, and the method
            // returns the default object.
            var isEmptyElement = xmlReader.IsEmptyElement;
            // Read either enters the element's content or, for a self-closing tag, moves beyond
            // it. A false return means the input has ended.
            if (!xmlReader.Read() || isEmptyElement)
                return data;
            // Each pass handles the node under the reader and advances past it. The loop ends only
            // at the end tag that closes this element. The ReadElementContent calls consume whole
            // children, including their end tags, and unknown subtrees are skipped in one step, so
            // no inner end tag reaches the EndElement case.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Only children in the ShadowSync namespace are mapped. An element with a
                        // matching local name but another namespace falls through to the skip
                        // below.
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            // Local names are matched exactly and case-sensitively. Because each
                            // child is matched on its own, the order of children in the XML does
                            // not matter.
                            switch (xmlReader.LocalName)
                            {
                                case "Description":
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    // This continue applies to the while loop, not the switch. The
                                    // read call has already moved the reader to the node after the
                                    // child, so skipping again would throw away the next sibling.
                                    continue;
                                case "Client":
                                    // Client, DocumentType, Location, User and ContentType are
                                    // read as URIs through ReadElementContentAsUri, while
                                    // Description and MTNotes stay plain strings.
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "DocumentType":
                                    data.DocumentType = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Location":
                                    data.Location = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "User":
                                    data.User = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "ContentType":
                                    data.ContentType = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "MTNotes":
                                    data.MTNotes = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "CanDismiss":
                                    // CanDismiss and the four character counts are filled through
                                    // the nullable reader extensions, matching the nullable
                                    // properties they assign.
                                    data.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "TemplateVisibleCharacters":
                                    data.TemplateVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "TemplateNonVisibleCharacters":
                                    // The template and document character counts are independent
                                    // properties. Nothing here relates visible to non-visible
                                    // counts or checks them for negative values.
                                    data.TemplateNonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "VisibleCharacters":
                                    data.VisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "NonVisibleCharacters":
                                    data.NonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                            }
                        }
                        // Unknown local names and foreign-namespace elements are skipped together
                        // with their whole subtree, so extra children do not stop the parse.
                        // Example: <Extra><A/></Extra> inside the template is passed over in one
                        // call, and the loop resumes at the following sibling.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        // Consumes this element's own end tag so the caller's reader continues at
                        // the next sibling. Returning without it would leave a parent loop looking
                        // at this end tag, and that loop would end its own element early.
                        xmlReader.ReadEndElement();
                        return data;
                }
                // Text, whitespace, comments and other non-element nodes between children land
                // here and are stepped over.
                await xmlReader.SkipAsync();
            }
        }

        // Writes only the children and the closing tag. The caller must have opened the
        // QARatingSettings start tag first, because WriteEndElement closes whatever element is
        // open at that point.
        async Task IXmlSerializer<QARatingSettings>.SerializeAsync(QARatingSettings element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null when no prefix for the namespace is in scope, so the
            // xmlns:ShadowSync declaration is written once on the outermost element and nested
            // objects reuse it. It must come before the children, since attributes can only be
            // added while the start tag is still open.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Program is written as its ToString text passed through RemoveInvalidXmlCharacters. A
            // null Program writes no element, so the reader leaves the property unset.
            if (null != element.Program)
                xmlWriter.WriteElementString("Program", NAMESPACE_ShadowSync, element.Program.ToString().RemoveInvalidXmlCharacters());
            // Nullable flags are written only when set. An unset flag produces no element, so
            // reading it back yields an unset flag rather than false.
            if (element.IsFeedbackGraded.HasValue)
                xmlWriter.WriteElementString("IsFeedbackGraded", NAMESPACE_ShadowSync, element.IsFeedbackGraded.Value.ToString());
            if (element.CanChangeIsFeedbackGraded.HasValue)
                xmlWriter.WriteElementString("CanChangeIsFeedbackGraded", NAMESPACE_ShadowSync, element.CanChangeIsFeedbackGraded.Value.ToString());
            if (element.RatingsEnabled.HasValue)
                xmlWriter.WriteElementString("RatingsEnabled", NAMESPACE_ShadowSync, element.RatingsEnabled.Value.ToString());
            // Closes the start tag the caller opened. When no child was written, this produces an
            // empty element, which the deserializer accepts through its IsEmptyElement path.
            xmlWriter.WriteEndElement();
        }

        // Uses the same reading pattern as the DocumentTemplateInfo reader above, mapping Program
        // as a URI and the three flags as nullable booleans. Example: a QARatingSettings element
        // containing only a RatingsEnabled child sets RatingsEnabled and leaves Program and the
        // other two flags unset.
        async Task<QARatingSettings> IXmlSerializer<QARatingSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            QARatingSettings data = new QARatingSettings();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            var isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return data;
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Program":
                                    data.Program = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "IsFeedbackGraded":
                                    data.IsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "CanChangeIsFeedbackGraded":
                                    data.CanChangeIsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "RatingsEnabled":
                                    data.RatingsEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        // Returning here is the only way out of the loop. With all four children
                        // present, the loop makes four read passes, plus one skip for each
                        // whitespace node in between, before it reaches this end tag.
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        // QARating is written as a URI string, Comment and ErrorMarker as strings, and
        // DictationTime is delegated to externalSerializer1. Each is written only when present.
        async Task IXmlSerializer<QAFeedbackRating>.SerializeAsync(QAFeedbackRating element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            if (null != element.QARating)
                xmlWriter.WriteElementString("QARating", NAMESPACE_ShadowSync, element.QARating.ToString().RemoveInvalidXmlCharacters());
            if (element.Comment != null)
                xmlWriter.WriteElementString("Comment", NAMESPACE_ShadowSync, element.Comment.RemoveInvalidXmlCharacters());
            if (element.ErrorMarker != null)
                xmlWriter.WriteElementString("ErrorMarker", NAMESPACE_ShadowSync, element.ErrorMarker.RemoveInvalidXmlCharacters());
            if (element.DictationTime.HasValue)
            {
                // Opens the DictationTime start tag here. No WriteEndElement for it follows in
                // this method, so closing that element falls to
                // externalSerializer1.SerializeAsync. That matches how the writers in this file
                // close the element their caller opened.
                xmlWriter.WriteStartElement("DictationTime", NAMESPACE_ShadowSync);
                // The nullable DictationTime itself is passed, not its Value, after the HasValue
                // check above has ruled out the unset case.
                await externalSerializer1.SerializeAsync(element.DictationTime, xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        // Mirrors the writer: QARating, Comment and ErrorMarker are read directly, and
        // DictationTime is handed to externalSerializer1.
        async Task<QAFeedbackRating> IXmlSerializer<QAFeedbackRating>.DeserializeAsync(XmlReader xmlReader)
        {
            QAFeedbackRating data = new QAFeedbackRating();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            var isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return data;
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "QARating":
                                    data.QARating = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Comment":
                                    data.Comment = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ErrorMarker":
                                    data.ErrorMarker = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "DictationTime":
                                    // The reader is still on the DictationTime start tag, which is
                                    // the position these DeserializeAsync methods expect. The
                                    // awaited delegate must leave the reader past that element,
                                    // because the loop continues without a skip.
                                    data.DictationTime = await externalSerializer1.DeserializeAsync(xmlReader);
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        // Name, the two error limits, the sort order and the active flag are each written only
        // when present.
        async Task IXmlSerializer<QACategory>.SerializeAsync(QACategory element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            if (element.Name != null)
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            if (element.MaxErrorCount.HasValue)
                xmlWriter.WriteElementString("MaxErrorCount", NAMESPACE_ShadowSync, element.MaxErrorCount.Value.ToString());
            // The decimal is formatted with the invariant culture, so 2.5 is written as 2.5 even
            // when the current culture uses a comma as the decimal separator.
            if (element.MaxErrorDeduction.HasValue)
                xmlWriter.WriteElementString("MaxErrorDeduction", NAMESPACE_ShadowSync, element.MaxErrorDeduction.Value.ToString(CultureInfo.InvariantCulture));
            if (element.SortOrder.HasValue)
                xmlWriter.WriteElementString("SortOrder", NAMESPACE_ShadowSync, element.SortOrder.Value.ToString());
            if (element.IsActive.HasValue)
                xmlWriter.WriteElementString("IsActive", NAMESPACE_ShadowSync, element.IsActive.Value.ToString());
            xmlWriter.WriteEndElement();
        }

        // MaxErrorCount and SortOrder come back as nullable Int32, MaxErrorDeduction as a nullable
        // decimal and IsActive as a nullable boolean. Example: a QACategory holding a Name child
        // and <MaxErrorDeduction>2.5</MaxErrorDeduction> sets Name and a deduction of 2.5, while
        // MaxErrorCount, SortOrder and IsActive stay unset.
        async Task<QACategory> IXmlSerializer<QACategory>.DeserializeAsync(XmlReader xmlReader)
        {
            QACategory data = new QACategory();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            var isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return data;
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "MaxErrorCount":
                                    data.MaxErrorCount = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "MaxErrorDeduction":
                                    data.MaxErrorDeduction = xmlReader.ReadElementContentAsNullableDecimal();
                                    continue;
                                case "SortOrder":
                                    data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "IsActive":
                                    data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        // Writes a name/value pair of strings, each only when non-null. An empty string is not
        // null, so it still writes its element, while null writes none.
        async Task IXmlSerializer<OptionalVariable>.SerializeAsync(OptionalVariable element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            if (element.Name != null)
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            if (element.Value != null)
                xmlWriter.WriteElementString("Value", NAMESPACE_ShadowSync, element.Value.RemoveInvalidXmlCharacters());
            xmlWriter.WriteEndElement();
        }

        // Reads back the Name and Value strings. A child missing from the XML leaves its property
        // as the new OptionalVariable set it.
        async Task<OptionalVariable> IXmlSerializer<OptionalVariable>.DeserializeAsync(XmlReader xmlReader)
        {
            OptionalVariable data = new OptionalVariable();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            var isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return data;
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Value":
                                    data.Value = xmlReader.ReadElementContentAsString();
                                    continue;
                            }
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        // Writes the pool's flags, QA percentage and workflow override in a fixed order. Every
        // property except DefaultWorkflowOverride is a nullable value written only when set.
        async Task IXmlSerializer<PoolSettings>.SerializeAsync(PoolSettings element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            if (element.QAIsOptional.HasValue)
                xmlWriter.WriteElementString("QAIsOptional", NAMESPACE_ShadowSync, element.QAIsOptional.Value.ToString());
            // QAPercent is written through ToString with no range check here, so whatever integer
            // the object holds, including a negative value or one above 100, is written as it is.
            if (element.QAPercent.HasValue)
                xmlWriter.WriteElementString("QAPercent", NAMESPACE_ShadowSync, element.QAPercent.Value.ToString());
            if (element.CanCorrect.HasValue)
                xmlWriter.WriteElementString("CanCorrect", NAMESPACE_ShadowSync, element.CanCorrect.Value.ToString());
            if (element.CanChooseQALevel.HasValue)
                xmlWriter.WriteElementString("CanChooseQALevel", NAMESPACE_ShadowSync, element.CanChooseQALevel.Value.ToString());
            if (element.CanDeliverToClient.HasValue)
                xmlWriter.WriteElementString("CanDeliverToClient", NAMESPACE_ShadowSync, element.CanDeliverToClient.Value.ToString());
            if (element.CanViewPrior.HasValue)
                xmlWriter.WriteElementString("CanViewPrior", NAMESPACE_ShadowSync, element.CanViewPrior.Value.ToString());
            if (element.CanPrint.HasValue)
                xmlWriter.WriteElementString("CanPrint", NAMESPACE_ShadowSync, element.CanPrint.Value.ToString());
            if (element.MarkPriorAsQT.HasValue)
                xmlWriter.WriteElementString("MarkPriorAsQT", NAMESPACE_ShadowSync, element.MarkPriorAsQT.Value.ToString());
            if (element.CanInvalidate.HasValue)
                xmlWriter.WriteElementString("CanInvalidate", NAMESPACE_ShadowSync, element.CanInvalidate.Value.ToString());
            // DefaultWorkflowOverride is checked against null and written as its string form. The
            // reader parses it back with ReadElementContentAsUri.
            if (null != element.DefaultWorkflowOverride)
                xmlWriter.WriteElementString("DefaultWorkflowOverride", NAMESPACE_ShadowSync, element.DefaultWorkflowOverride.ToString().RemoveInvalidXmlCharacters());
            if (element.AlwaysSearchForPatientRelatedArtifactsOnLoad.HasValue)
                xmlWriter.WriteElementString("AlwaysSearchForPatientRelatedArtifactsOnLoad", NAMESPACE_ShadowSync, element.AlwaysSearchForPatientRelatedArtifactsOnLoad.Value.ToString());
            if (element.AlwaysShowSinglePatientArtifact.HasValue)
                xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifact", NAMESPACE_ShadowSync, element.AlwaysShowSinglePatientArtifact.Value.ToString());
            if (element.AlwaysShowSinglePatientRelatedArtifact.HasValue)
                xmlWriter.WriteElementString("AlwaysShowSinglePatientRelatedArtifact", NAMESPACE_ShadowSync, element.AlwaysShowSinglePatientRelatedArtifact.Value.ToString());
            if (element.AlwaysLoadFirstPatientVisitArtifact.HasValue)
                xmlWriter.WriteElementString("AlwaysLoadFirstPatientVisitArtifact", NAMESPACE_ShadowSync, element.AlwaysLoadFirstPatientVisitArtifact.Value.ToString());
            if (element.AlwaysShowSinglePatientArtifactFromAuthorListing.HasValue)
                xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifactFromAuthorListing", NAMESPACE_ShadowSync, element.AlwaysShowSinglePatientArtifactFromAuthorListing.Value.ToString());
            xmlWriter.WriteEndElement();
        }

        // Children may arrive in any order and any subset. The reader maps the fifteen element
        // names back onto the same fifteen properties the writer emits.
        async Task<PoolSettings> IXmlSerializer<PoolSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            PoolSettings data = new PoolSettings();
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            var isEmptyElement = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmptyElement)
                return data;
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "QAIsOptional":
                                    data.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "QAPercent":
                                    // QAPercent is the only integer here. Every other child except
                                    // DefaultWorkflowOverride is read as a nullable boolean.
                                    data.QAPercent = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "CanCorrect":
                                    data.CanCorrect = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "CanChooseQALevel":
                                    data.CanChooseQALevel = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "CanDeliverToClient":
                                    data.CanDeliverToClient = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "CanViewPrior":
                                    data.CanViewPrior = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "CanPrint":
                                    data.CanPrint = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "MarkPriorAsQT":
                                    data.MarkPriorAsQT = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "CanInvalidate":
                                    data.CanInvalidate = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "DefaultWorkflowOverride":
                                    data.DefaultWorkflowOverride = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AlwaysSearchForPatientRelatedArtifactsOnLoad":
                                    data.AlwaysSearchForPatientRelatedArtifactsOnLoad = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AlwaysShowSinglePatientArtifact":
                                    data.AlwaysShowSinglePatientArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AlwaysShowSinglePatientRelatedArtifact":
                                    data.AlwaysShowSinglePatientRelatedArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AlwaysLoadFirstPatientVisitArtifact":
                                    data.AlwaysLoadFirstPatientVisitArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AlwaysShowSinglePatientArtifactFromAuthorListing":
                                    data.AlwaysShowSinglePatientArtifactFromAuthorListing = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                            }
                        }
                        // Because unmatched children are skipped, a misspelled element name in the
                        // input causes no error, and the intended property stays unset.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }

        // Writes only Name, Description and IsActive, each when present, and then closes the
        // element the caller opened.
        async Task IXmlSerializer<QAProgram>.SerializeAsync(QAProgram element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            if (element.Name != null)
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            if (element.Description != null)
                xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
            if (element.IsActive.HasValue)
                xmlWriter.WriteElementString("IsActive", NAMESPACE_ShadowSync, element.IsActive.Value.ToString());
            // Ends the QAProgram element. If the caller has no element open, XmlWriter rejects
            // this call with InvalidOperationException.
            xmlWriter.WriteEndElement();
        }
    }
}
