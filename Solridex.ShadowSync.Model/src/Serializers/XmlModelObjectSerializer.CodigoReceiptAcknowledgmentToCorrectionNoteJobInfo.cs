/*
 * Converts a group of model objects to and from XML elements in the ShadowSync namespace, as
 * explicit IXmlSerializer<T> implementations on one partial serializer class. Each SerializeAsync
 * expects its caller to have already opened the element for the object. It declares the namespace
 * prefix on that element if none is in scope, writes one child per set property, and then closes
 * the element itself. Each DeserializeAsync expects the reader on the object's start tag, fills a
 * new instance from recognised children in any order, skips everything else, and leaves the reader
 * just past the end tag. Nested objects are handed to other serializers under the same contract.
 */
namespace Solridex.ShadowSync.Model.Serializers
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Threading.Tasks;
    using Solridex.Core;
    
    
    public partial class XmlModelObjectSerializer : Solridex.Core.IXmlSerializer<AddressConstruct>, Solridex.Core.IXmlSerializer<UriKeyValueConstruct>, Solridex.Core.IXmlSerializer<DateRangeConstruct>, Solridex.Core.IXmlSerializer<Associate>, Solridex.Core.IXmlSerializer<AssociateType>, Solridex.Core.IXmlSerializer<AdditionalAuthenticator>, Solridex.Core.IXmlSerializer<AuthorGroup>, Solridex.Core.IXmlSerializer<CDASection>, Solridex.Core.IXmlSerializer<CompanySupportInformation>, Solridex.Core.IXmlSerializer<PoolCounts>, Solridex.Core.IXmlSerializer<Ticket>, Solridex.Core.IXmlSerializer<EncounterSearch>, Solridex.Core.IXmlSerializer<LocationResource>, Solridex.Core.IXmlSerializer<ProgramVersion>, Solridex.Core.IXmlSerializer<CorrectionItem>, Solridex.Core.IXmlSerializer<CompanyClientRelationship>, Solridex.Core.IXmlSerializer<CompanyUserSettings>, Solridex.Core.IXmlSerializer<Company>, Solridex.Core.IXmlSerializer<ClientSettings>, Solridex.Core.IXmlSerializer<ClientUserSettings>, Solridex.Core.IXmlSerializer<Encounter>, Solridex.Core.IXmlSerializer<EncounterTarget>, Solridex.Core.IXmlSerializer<PatientLetter>, Solridex.Core.IXmlSerializer<FeedbackCounts>, Solridex.Core.IXmlSerializer<AccountLink>, Solridex.Core.IXmlSerializer<TranscriptionCounts>, Solridex.Core.IXmlSerializer<TranscriptionReportSearch>, Solridex.Core.IXmlSerializer<TranscriptionReportEntry>, Solridex.Core.IXmlSerializer<TranscriptionLogSearch>, Solridex.Core.IXmlSerializer<TranscriptionLogEntry>, Solridex.Core.IXmlSerializer<DocumentTypeGroup>, Solridex.Core.IXmlSerializer<DocumentTypeSettings>, Solridex.Core.IXmlSerializer<ProblemListCategory>, Solridex.Core.IXmlSerializer<Authentication>, Solridex.Core.IXmlSerializer<Attestation>, Solridex.Core.IXmlSerializer<TranscriptionAppends>, Solridex.Core.IXmlSerializer<DictationTemplateInfo>, Solridex.Core.IXmlSerializer<DocumentTemplateInfo>, Solridex.Core.IXmlSerializer<QARatingSettings>, Solridex.Core.IXmlSerializer<QAFeedbackRating>, Solridex.Core.IXmlSerializer<QACategory>, Solridex.Core.IXmlSerializer<OptionalVariable>, Solridex.Core.IXmlSerializer<PoolSettings>, Solridex.Core.IXmlSerializer<QAProgram>, Solridex.Core.IXmlSerializer<QARating>, Solridex.Core.IXmlSerializer<Resource>, Solridex.Core.IXmlSerializer<UserFieldsConstruct>, Solridex.Core.IXmlSerializer<NameConstruct>, Solridex.Core.IXmlSerializer<Appointment>, Solridex.Core.IXmlSerializer<AppointmentSearch>, Solridex.Core.IXmlSerializer<Checkout>, Solridex.Core.IXmlSerializer<ClientLabels>, Solridex.Core.IXmlSerializer<Patient>, Solridex.Core.IXmlSerializer<PasswordComplexitySettings>, Solridex.Core.IXmlSerializer<Transcription>, Solridex.Core.IXmlSerializer<TranscriptionSearch>, Solridex.Core.IXmlSerializer<TranscriptionTag>, Solridex.Core.IXmlSerializer<CDAOptions>, Solridex.Core.IXmlSerializer<WorkflowFolder>, Solridex.Core.IXmlSerializer<WorkItemLogEntry>, Solridex.Core.IXmlSerializer<WorkItem>, Solridex.Core.IXmlSerializer<Client>, Solridex.Core.IXmlSerializer<ClientUser>, Solridex.Core.IXmlSerializer<CompanyUser>, Solridex.Core.IXmlSerializer<CompanyUserContactInfo>, Solridex.Core.IXmlSerializer<DocumentType>, Solridex.Core.IXmlSerializer<Location>, Solridex.Core.IXmlSerializer<Emulation>, Solridex.Core.IXmlSerializer<EmulationPrompt>, Solridex.Core.IXmlSerializer<EmulationListenPrompt>, Solridex.Core.IXmlSerializer<PatientVisit>, Solridex.Core.IXmlSerializer<PatientVisit_WITHPATIENT>, Solridex.Core.IXmlSerializer<PatientOrder>, Solridex.Core.IXmlSerializer<DictationInfo>, Solridex.Core.IXmlSerializer<DictationOrderInfo>, Solridex.Core.IXmlSerializer<DictationAssociateInfo>, Solridex.Core.IXmlSerializer<DictationSignatureInfo>, Solridex.Core.IXmlSerializer<Program>, Solridex.Core.IXmlSerializer<TicketAttachment>, Solridex.Core.IXmlSerializer<DocumentServiceJob>, Solridex.Core.IXmlSerializer<Device>, Solridex.Core.IXmlSerializer<DeviceFolder>, Solridex.Core.IXmlSerializer<DeviceFolderConfigurationOption>, Solridex.Core.IXmlSerializer<Notification>, Solridex.Core.IXmlSerializer<ClientSupportInformation>, Solridex.Core.IXmlSerializer<WorkflowSearch>, Solridex.Core.IXmlSerializer<UserAppointmentSearch>, Solridex.Core.IXmlSerializer<AddressConfiguration>, Solridex.Core.IXmlSerializer<ClientUserContactInfo>, Solridex.Core.IXmlSerializer<InTouchUser>, Solridex.Core.IXmlSerializer<LatentInformation>, Solridex.Core.IXmlSerializer<DictationLatents>, Solridex.Core.IXmlSerializer<Record>, Solridex.Core.IXmlSerializer<WorkflowRequest>, Solridex.Core.IXmlSerializer<WorkflowRequestJob>, Solridex.Core.IXmlSerializer<WorkflowCompleteAction>, Solridex.Core.IXmlSerializer<WorkflowResponse>, Solridex.Core.IXmlSerializer<WorkflowResponseJob>, Solridex.Core.IXmlSerializer<WorkflowCompleteResult>, Solridex.Core.IXmlSerializer<CodigoWorksheet>, Solridex.Core.IXmlSerializer<CodigoMessage>, Solridex.Core.IXmlSerializer<CodigoDemographics>, Solridex.Core.IXmlSerializer<CodigoReceiptAcknowledgment>, Solridex.Core.IXmlSerializer<DictationSearch>, Solridex.Core.IXmlSerializer<AzureSpeechToken>, Solridex.Core.IXmlSerializer<UtteranceBillingLog>, Solridex.Core.IXmlSerializer<UtteranceBillingLogItem>, Solridex.Core.IXmlSerializer<STTDraft>, Solridex.Core.IXmlSerializer<InstaNoteTryItNowInfo>, Solridex.Core.IXmlSerializer<InstaNoteTryItNowJobInfo>, Solridex.Core.IXmlSerializer<CorrectionNoteJobInfo>, Solridex.Core.IXmlSerializer<InstaNoteReprocessJobInfo>, Solridex.Core.IXmlSerializer<SonioxSpeechToken>, Solridex.Core.IXmlSerializer<InstaNoteHighlightTermsInfo>, Solridex.Core.IXmlSerializer<HighlightWords>
    {
        // Writes an acknowledgment as children of the element the caller opened. Properties that
        // are null produce no child, so on reading they stay null. The method ends by closing that
        // element, so the caller must not write its end tag as well.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<CodigoReceiptAcknowledgment>.SerializeAsync(CodigoReceiptAcknowledgment element, System.Xml.XmlWriter xmlWriter)
        {
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            // LookupPrefix returns null when no prefix is bound to the namespace in the current
            // scope. The declaration then goes on the open element as an attribute. This must
            // happen before any child is written, because XmlWriter rejects attributes once
            // element content has started.
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == default))
            {
                // With the prefix "xmlns" and a null namespace argument, this writes the
                // declaration xmlns:ShadowSync on the current element. Child elements written with
                // NAMESPACE_ShadowSync below then resolve to this prefix.
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", default(string), NAMESPACE_ShadowSync);
            }
            
            // A nullable flag is written only when it has a value. bool.ToString yields "True" or
            // "False", so IsAcknowledged = true becomes an IsAcknowledged child containing True.
            if (element.IsAcknowledged.HasValue)
            {
                xmlWriter.WriteElementString("IsAcknowledged", NAMESPACE_ShadowSync, element.IsAcknowledged.Value.ToString());
            }
            
            // Only null is treated as absent here. An empty string is not default and is still
            // written, as an element with no text.
            if ((element.UserId != default))
            {
                // The document receives the value returned by RemoveInvalidXmlCharacters, not
                // UserId itself. WriteElementString then escapes any markup characters in that
                // text.
                xmlWriter.WriteElementString("UserId", NAMESPACE_ShadowSync, element.UserId.RemoveInvalidXmlCharacters());
            }
            
            // This closes the element the caller opened, not one opened in this method. Nested
            // calls stay balanced only because every serializer here ends this way.
            xmlWriter.WriteEndElement();
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        
        #nullable disable
        // Reads one acknowledgment element into a new instance. Missing children leave their
        // properties null, and unknown or foreign-namespace children are skipped. A repeated child
        // overwrites the earlier value, because each match simply assigns.
        async Task<CodigoReceiptAcknowledgment> Solridex.Core.IXmlSerializer<CodigoReceiptAcknowledgment>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // The instance is created before any checks, so the empty-element and end-of-stream
            // exits below can return it with every property unset.
            CodigoReceiptAcknowledgment data = new CodigoReceiptAcknowledgment();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            // IsStartElement moves past whitespace, comments and processing instructions and then
            // tests for a start tag. An end tag or text here means the caller positioned the
            // reader wrongly, and InvalidOperationException is raised.
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            // IsEmptyElement must be captured before Read, because Read moves off the start tag
            // and the property would then describe the next node. For a self-closed acknowledgment
            // element the value is true, and no EndElement node follows.
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            // The early return for an empty element is required. The loop ends only on an
            // EndElement, and a self-closed element has none, so without it the loop would consume
            // the parent's end tag. Read returning false means the stream has ended.
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                return data;
            }

            // Each pass handles the node the reader is on. Every branch advances the reader,
            // either by consuming a whole child or by skipping a node, until the wrapper's end tag
            // is reached.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        // Children are matched by namespace URI and local name, not by prefix. Any
                        // prefix bound to the ShadowSync namespace is accepted, and the same local
                        // name in another namespace goes to the else branch.
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "IsAcknowledged":
                                    // The child's text is parsed into the nullable flag by
                                    // ReadElementContentAsNullableBoolean. A missing
                                    // IsAcknowledged child leaves the property null rather than
                                    // false.
                                    data.IsAcknowledged = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "UserId":
                                    // ReadElementContentAsString returns the text of a simple
                                    // element and leaves the reader after its end tag. A
                                    // self-closed UserId gives an empty string, and a UserId
                                    // containing a child element raises XmlException.
                                    data.UserId = xmlReader.ReadElementContentAsString();
                                    break;
                                default:
                                    // On a start tag, SkipAsync discards the whole subtree,
                                    // including its end tag. An unrecognised child with nested
                                    // content is therefore dropped in one step, and the next pass
                                    // sees its following sibling.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            // A child with a known local name but a different namespace URI ends
                            // up here and is ignored along with its contents.
                            await xmlReader.SkipAsync();
                        }
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        // Every child is consumed whole, so an end tag met at this level can only
                        // be the wrapper's own. ReadEndElement moves past it, leaving the caller's
                        // reader on the next sibling.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace, comments and other non-element nodes between children
                        // are discarded, so loose text inside the wrapper has no effect on the
                        // result.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        #nullable restore
        
        // Writes a search made of an optional match flag and one nested DictationInfo criteria
        // object.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<DictationSearch>.SerializeAsync(DictationSearch element, System.Xml.XmlWriter xmlWriter)
        {
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == default))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", default(string), NAMESPACE_ShadowSync);
            }
            
            // MatchAnyCriteria is omitted when null, so reading the result back gives null, not
            // false.
            if (element.MatchAnyCriteria.HasValue)
            {
                xmlWriter.WriteElementString("MatchAnyCriteria", NAMESPACE_ShadowSync, element.MatchAnyCriteria.Value.ToString());
            }
            
            // The Criteria element is opened here, and the DictationInfo serializer writes its
            // children and its end tag. Because this element is already inside the scope where the
            // prefix was declared, the nested call finds the prefix and declares nothing further.
            if ((element.Criteria != default))
            {
                xmlWriter.WriteStartElement("Criteria", NAMESPACE_ShadowSync);
                // The cast on this is needed because explicitly implemented interface members can
                // be called only through the interface type.
                await ((Solridex.Core.IXmlSerializer<DictationInfo>)(this)).SerializeAsync(element.Criteria, xmlWriter);
            }
            
            // By this point the nested serializer has already closed Criteria, so this call closes
            // the DictationSearch element itself.
            xmlWriter.WriteEndElement();
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        
        #nullable disable
        // Reads a search element. A Criteria child is handed to the DictationInfo deserializer
        // while the reader is still on the Criteria start tag.
        async Task<DictationSearch> Solridex.Core.IXmlSerializer<DictationSearch>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            DictationSearch data = new DictationSearch();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "MatchAnyCriteria":
                                    // An absent MatchAnyCriteria child leaves the property null.
                                    data.MatchAnyCriteria = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case "Criteria":
                                    // The nested deserializer consumes Criteria through its end
                                    // tag, so this loop resumes at the next sibling. If Criteria
                                    // appears twice, the second parsed object replaces the first.
                                    data.Criteria = await ((Solridex.Core.IXmlSerializer<DictationInfo>)(this)).DeserializeAsync(xmlReader);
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
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        #nullable restore
        
        // Writes Region and Token as plain text children, each only when it is not null.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<AzureSpeechToken>.SerializeAsync(AzureSpeechToken element, System.Xml.XmlWriter xmlWriter)
        {
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == default))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", default(string), NAMESPACE_ShadowSync);
            }
            
            if ((element.Region != default))
            {
                // Region and Token are filtered through RemoveInvalidXmlCharacters in the same way
                // as the other string members.
                xmlWriter.WriteElementString("Region", NAMESPACE_ShadowSync, element.Region.RemoveInvalidXmlCharacters());
            }
            
            if ((element.Token != default))
            {
                xmlWriter.WriteElementString("Token", NAMESPACE_ShadowSync, element.Token.RemoveInvalidXmlCharacters());
            }
            
            xmlWriter.WriteEndElement();
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        
        #nullable disable
        // Reads Region and Token in whichever order they appear. For a wrapper holding Token "a"
        // and then Region "b", both properties are set, because the switch does not depend on
        // position.
        async Task<AzureSpeechToken> Solridex.Core.IXmlSerializer<AzureSpeechToken>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            AzureSpeechToken data = new AzureSpeechToken();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                // A self-closed AzureSpeechToken returns with both Region and Token null.
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Region":
                                    data.Region = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Token":
                                    data.Token = xmlReader.ReadElementContentAsString();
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
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        #nullable restore
        
        // Writes the Items member inside an Items element that is opened here.
        // internalSerializer21 writes its contents and, like every serializer shown here, must
        // close the element it receives open.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<UtteranceBillingLog>.SerializeAsync(UtteranceBillingLog element, System.Xml.XmlWriter xmlWriter)
        {
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == default))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", default(string), NAMESPACE_ShadowSync);
            }
            
            // Items equal to default writes nothing, so on reading Items stays at its default.
            if ((element.Items != default))
            {
                xmlWriter.WriteStartElement("Items", NAMESPACE_ShadowSync);
                // If internalSerializer21 did not close Items, the WriteEndElement below would
                // close Items instead of the log element, and the output would be unbalanced.
                await this.internalSerializer21.SerializeAsync(element.Items, xmlWriter);
            }
            
            xmlWriter.WriteEndElement();
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        
        #nullable disable
        async Task<UtteranceBillingLog> Solridex.Core.IXmlSerializer<UtteranceBillingLog>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            UtteranceBillingLog data = new UtteranceBillingLog();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Items":
                                    // internalSerializer21 receives the reader on the Items start
                                    // tag and must consume through its end tag. Otherwise this
                                    // loop would treat the Items end tag as the log's own and
                                    // return early.
                                    data.Items = await this.internalSerializer21.DeserializeAsync(xmlReader);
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
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        #nullable restore
        
        // Writes one billing entry. Start and Duration go through externalSerializer0 and
        // externalSerializer1 inside elements opened here, and the remaining values are written as
        // text.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<UtteranceBillingLogItem>.SerializeAsync(UtteranceBillingLogItem element, System.Xml.XmlWriter xmlWriter)
        {
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == default))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", default(string), NAMESPACE_ShadowSync);
            }
            
            if (element.Type.HasValue)
            {
                // Type = 2 is written as a Type child containing 2. A null Type writes nothing, so
                // it reads back as null.
                xmlWriter.WriteElementString("Type", NAMESPACE_ShadowSync, element.Type.Value.ToString());
            }
            
            if ((element.Nonce != default))
            {
                xmlWriter.WriteElementString("Nonce", NAMESPACE_ShadowSync, element.Nonce.RemoveInvalidXmlCharacters());
            }
            
            // Start is compared with default rather than checked with HasValue. A Start equal to
            // its type's default is not written, and on reading it stays at that default.
            if ((element.Start != default))
            {
                xmlWriter.WriteStartElement("Start", NAMESPACE_ShadowSync);
                // externalSerializer0 gets an open Start element and must write its content and
                // close it before Duration is opened.
                await this.externalSerializer0.SerializeAsync(element.Start, xmlWriter);
            }
            
            if ((element.Duration != default))
            {
                xmlWriter.WriteStartElement("Duration", NAMESPACE_ShadowSync);
                // Duration follows the same rule with its own serializer, externalSerializer1, and
                // a Duration equal to default is likewise omitted.
                await this.externalSerializer1.SerializeAsync(element.Duration, xmlWriter);
            }
            
            if ((element.Text != default))
            {
                xmlWriter.WriteElementString("Text", NAMESPACE_ShadowSync, element.Text.RemoveInvalidXmlCharacters());
            }
            
            if (element.TranscriptionId.HasValue)
            {
                // TranscriptionId is written only when it has a value, so an entry with no
                // transcription reads back with TranscriptionId null.
                xmlWriter.WriteElementString("TranscriptionId", NAMESPACE_ShadowSync, element.TranscriptionId.Value.ToString());
            }
            
            xmlWriter.WriteEndElement();
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        
        #nullable disable
        // Reads a billing entry. Start and Duration are delegated with the reader on their start
        // tags, and any child not listed is dropped by the shared skip rules.
        async Task<UtteranceBillingLogItem> Solridex.Core.IXmlSerializer<UtteranceBillingLogItem>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            UtteranceBillingLogItem data = new UtteranceBillingLogItem();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Type":
                                    // Type and TranscriptionId are read back with
                                    // ReadElementContentAsNullableInt32, so both round-trip
                                    // through their integer text form.
                                    data.Type = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                case "Nonce":
                                    data.Nonce = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Start":
                                    // The same externalSerializer0 instance also reads the four
                                    // date children of CodigoDemographics below. A change to its
                                    // format affects both types.
                                    data.Start = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "Duration":
                                    // Duration uses the separate externalSerializer1, which pairs
                                    // with the serializer that writes it in SerializeAsync above.
                                    data.Duration = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case "Text":
                                    data.Text = xmlReader.ReadElementContentAsString();
                                    break;
                                case "TranscriptionId":
                                    data.TranscriptionId = xmlReader.ReadElementContentAsNullableInt32();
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
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        #nullable restore
        
        // Writes the plain and HTML draft content as separate text children. XmlWriter escapes
        // markup characters in the HTML text, so the HTML is stored as text rather than as child
        // elements.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<STTDraft>.SerializeAsync(STTDraft element, System.Xml.XmlWriter xmlWriter)
        {
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == default))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", default(string), NAMESPACE_ShadowSync);
            }
            
            if ((element.STTDraftContent != default))
            {
                xmlWriter.WriteElementString("STTDraftContent", NAMESPACE_ShadowSync, element.STTDraftContent.RemoveInvalidXmlCharacters());
            }
            
            if ((element.STTDraftHTMLContent != default))
            {
                xmlWriter.WriteElementString("STTDraftHTMLContent", NAMESPACE_ShadowSync, element.STTDraftHTMLContent.RemoveInvalidXmlCharacters());
            }
            
            // DraftFormatID is written only when it has a value, in its ToString form.
            if (element.DraftFormatID.HasValue)
            {
                xmlWriter.WriteElementString("DraftFormatID", NAMESPACE_ShadowSync, element.DraftFormatID.Value.ToString());
            }
            
            xmlWriter.WriteEndElement();
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        
        #nullable disable
        // Reads both content fields with ReadElementContentAsString, which returns the unescaped
        // text. The HTML therefore comes back as a markup string and not as parsed nodes.
        async Task<STTDraft> Solridex.Core.IXmlSerializer<STTDraft>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            STTDraft data = new STTDraft();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "STTDraftContent":
                                    data.STTDraftContent = xmlReader.ReadElementContentAsString();
                                    break;
                                case "STTDraftHTMLContent":
                                    data.STTDraftHTMLContent = xmlReader.ReadElementContentAsString();
                                    break;
                                case "DraftFormatID":
                                    // DraftFormatID is parsed back into a nullable integer, and an
                                    // absent child leaves it null.
                                    data.DraftFormatID = xmlReader.ReadElementContentAsNullableInt32();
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
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        #nullable restore
        
        // Writes WorkType and LearnMoreURL as text children, each omitted when null.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<InstaNoteTryItNowInfo>.SerializeAsync(InstaNoteTryItNowInfo element, System.Xml.XmlWriter xmlWriter)
        {
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == default))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", default(string), NAMESPACE_ShadowSync);
            }
            
            if ((element.WorkType != default))
            {
                xmlWriter.WriteElementString("WorkType", NAMESPACE_ShadowSync, element.WorkType.RemoveInvalidXmlCharacters());
            }
            
            if ((element.LearnMoreURL != default))
            {
                xmlWriter.WriteElementString("LearnMoreURL", NAMESPACE_ShadowSync, element.LearnMoreURL.RemoveInvalidXmlCharacters());
            }
            
            xmlWriter.WriteEndElement();
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        
        #nullable disable
        // Reads WorkType and LearnMoreURL. For a self-closed InstaNoteTryItNowInfo both stay null,
        // because the early return skips the loop.
        async Task<InstaNoteTryItNowInfo> Solridex.Core.IXmlSerializer<InstaNoteTryItNowInfo>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            InstaNoteTryItNowInfo data = new InstaNoteTryItNowInfo();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "WorkType":
                                    data.WorkType = xmlReader.ReadElementContentAsString();
                                    break;
                                case "LearnMoreURL":
                                    data.LearnMoreURL = xmlReader.ReadElementContentAsString();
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
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        #nullable restore
        
        // Writes only a Status child, and only when Status has a value. With Status null the
        // element has no content, so WriteEndElement closes it in short form, and DeserializeAsync
        // then takes its empty-element exit and returns Status null.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<InstaNoteTryItNowJobInfo>.SerializeAsync(InstaNoteTryItNowJobInfo element, System.Xml.XmlWriter xmlWriter)
        {
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == default))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", default(string), NAMESPACE_ShadowSync);
            }
            
            if (element.Status.HasValue)
            {
                xmlWriter.WriteElementString("Status", NAMESPACE_ShadowSync, element.Status.Value.ToString());
            }
            
            xmlWriter.WriteEndElement();
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        
        #nullable disable
        // A Status child containing 4 is parsed back through ReadElementContentAsNullableInt32
        // into Status = 4.
        async Task<InstaNoteTryItNowJobInfo> Solridex.Core.IXmlSerializer<InstaNoteTryItNowJobInfo>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            InstaNoteTryItNowJobInfo data = new InstaNoteTryItNowJobInfo();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            // This exit is the one a Status-less job reaches, since SerializeAsync produced a
            // self-closed element for it.
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Status":
                                    data.Status = xmlReader.ReadElementContentAsNullableInt32();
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
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        #nullable restore
        
        // Uses the same single-Status layout as InstaNoteTryItNowJobInfo. The two produce
        // identical child content and differ only in the wrapper element the caller opens.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<CorrectionNoteJobInfo>.SerializeAsync(CorrectionNoteJobInfo element, System.Xml.XmlWriter xmlWriter)
        {
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == default))
            {
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", default(string), NAMESPACE_ShadowSync);
            }
            
            if (element.Status.HasValue)
            {
                xmlWriter.WriteElementString("Status", NAMESPACE_ShadowSync, element.Status.Value.ToString());
            }
            
            xmlWriter.WriteEndElement();
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        
        #nullable disable
        // A document with other children alongside Status still parses, because every child other
        // than a ShadowSync Status is skipped.
        async Task<CorrectionNoteJobInfo> Solridex.Core.IXmlSerializer<CorrectionNoteJobInfo>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            CorrectionNoteJobInfo data = new CorrectionNoteJobInfo();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Status":
                                    // If Status appears more than once, the last value read is
                                    // kept.
                                    data.Status = xmlReader.ReadElementContentAsNullableInt32();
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
                    case System.Xml.XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
        #nullable restore
        
        // Reads patient demographics from a CodigoDemographics element. Text fields are taken as
        // strings, Age as a nullable integer, and the four date fields are delegated to
        // externalSerializer0.
        async Task<CodigoDemographics> Solridex.Core.IXmlSerializer<CodigoDemographics>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            CodigoDemographics data = new CodigoDemographics();
            
            #pragma warning disable IDE0034, CS0612, CS0618, SA1129
            if ((xmlReader.IsStartElement() == false))
            {
                throw new InvalidOperationException();
            }
            
            var currentIsEmptyElement = xmlReader.IsEmptyElement;
            if (((xmlReader.Read() == false) 
                        || (currentIsEmptyElement == true)))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        
                        if ((xmlReader.NamespaceURI == NAMESPACE_ShadowSync))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "PatientCode":
                                    // PatientCode, FullName, Gender, PhoneNumber, Email, Insurance
                                    // and AccountNumber are copied as raw strings, and nothing
                                    // here validates or normalises their format.
                                    data.PatientCode = xmlReader.ReadElementContentAsString();
                                    break;
                                case "FullName":
                                    data.FullName = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Birthdate":
                                    // Birthdate, AppointmentDate, AdmitDate and DischargeDate all
                                    // go through externalSerializer0. It receives the reader on
                                    // the child's start tag and must leave it past the end tag for
                                    // the loop to continue.
                                    data.Birthdate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "Gender":
                                    data.Gender = xmlReader.ReadElementContentAsString();
                                    break;
                                case "PhoneNumber":
                                    data.PhoneNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Email":
                                    data.Email = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Insurance":
                                    data.Insurance = xmlReader.ReadElementContentAsString();
                                    break;
                                case "AppointmentDate":
                                    data.AppointmentDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "AdmitDate":
                                    data.AdmitDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "DischargeDate":
                                    data.DischargeDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                case "AccountNumber":
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Age":
                                    // Age is taken as given from its own element. Nothing here
                                    // derives it from Birthdate or checks the two against each
                                    // other.
                                    data.Age = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                default:
                                    // Demographic children not listed above, such as extra fields
                                    // from the sending system, are skipped without error.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                        }
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        // Consuming the wrapper's end tag before returning leaves the reader on
                        // the next sibling, so the caller can keep reading the enclosing document.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
            #pragma warning restore IDE0034, CS0612, CS0618, SA1129
        }
    }
}
