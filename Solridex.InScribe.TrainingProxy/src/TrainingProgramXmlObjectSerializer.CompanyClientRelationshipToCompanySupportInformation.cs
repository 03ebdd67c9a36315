/*
 * Converts five training entities (CompanyClientRelationship, AuthorSettings,
 * DocumentTypeSettings, Company and CompanySupportInformation) to and from XML in the
 * NAMESPACE_Training namespace, as explicit IXmlSerializer<T> implementations on the shared
 * partial serializer class. Each SerializeAsync fills an element its caller has already opened,
 * declares the Training prefix only if it is not yet in scope, writes one child per property that
 * has a value, and then closes the caller's element. Each DeserializeAsync starts on that
 * element's start tag, fills a new entity from known children in any order, and leaves the reader
 * past the element. The one nested value, AutomaticDictationCheckIn, is handed to
 * externalSerializer0 in both directions.
 */
#pragma warning disable 1591

namespace Solridex.InScribe.TrainingProxy {
    using System;
    using Solridex.Core;
    
    
    public partial class TrainingProgramXmlObjectSerializer : Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Program>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Lesson>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Client>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.DocumentType>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Location>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Author>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientLabels>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.AuthorSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Company>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUser>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientUserDictationTemplate>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientTemplateContent>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyPasswordComplexitySettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CDAOptions>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CDASection>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatient>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientAssociate>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientAssociateType>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.WorkItem>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.AddressConfiguration>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserContactInfo> {
        
        // Writes the body of a CompanyClientRelationship element whose start tag the caller has
        // already written; this method never writes that start tag, but it does write the end tag
        // at the close. Children come out in a fixed order: Id, StatusLevels,
        // AutomaticDictationCheckIn, the boolean flags, Client, then CompanyClientRelationshipURL.
        // The matching DeserializeAsync accepts them in any order. A property that is null or has
        // no value produces no element, so after a round trip it keeps whatever the new entity's
        // constructor gives it.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship element, System.Xml.XmlWriter xmlWriter) {
            // LookupPrefix returns null when no open element has bound a prefix to
            // NAMESPACE_Training. Only then is the declaration added, so a nested call reuses an
            // outer declaration instead of repeating it. This has to run before any child is
            // written, because XmlWriter accepts attributes only while the current start tag is
            // still open and throws once content follows.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Reference-typed properties such as Id are tested against null, while the Nullable
            // properties below are tested with HasValue; in either case an absent value writes
            // nothing. Id is written as its ToString text and is read back by DeserializeAsync
            // with ReadElementContentAsUri.
            if ((null != element.Id)) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            // Example: with StatusLevels = 3, this writes a StatusLevels child in the Training
            // namespace whose text is 3. With StatusLevels = null, it writes nothing and the
            // reader never assigns the property.
            if ((element.StatusLevels.HasValue == true)) {
                xmlWriter.WriteElementString("StatusLevels", NAMESPACE_Training, element.StatusLevels.Value.ToString());
            }
            if ((element.AutomaticDictationCheckIn.HasValue == true)) {
                // Unlike every other child, this one is started here but not finished here. No
                // WriteEndElement follows, so the AutomaticDictationCheckIn element is left for
                // externalSerializer0 to close, just as each SerializeAsync in this file closes
                // the element its caller opened. The whole Nullable value is passed on, not
                // .Value; the HasValue test above guarantees it holds a value at that point.
                xmlWriter.WriteStartElement("AutomaticDictationCheckIn", NAMESPACE_Training);
                await this.externalSerializer0.SerializeAsync(element.AutomaticDictationCheckIn, xmlWriter);
            }
            if ((element.MarkTextFromPriorTranscriptionAsQT.HasValue == true)) {
                // bool.ToString yields "True" or "False", so each flag from here on is written
                // with that text. An unset flag is omitted rather than written as False, which
                // keeps "not set" distinct from "false" across a round trip.
                xmlWriter.WriteElementString("MarkTextFromPriorTranscriptionAsQT", NAMESPACE_Training, element.MarkTextFromPriorTranscriptionAsQT.Value.ToString());
            }
            if ((element.EnableRetrieveAndCorrect.HasValue == true)) {
                xmlWriter.WriteElementString("EnableRetrieveAndCorrect", NAMESPACE_Training, element.EnableRetrieveAndCorrect.Value.ToString());
            }
            if ((element.EnableClientFeedback.HasValue == true)) {
                xmlWriter.WriteElementString("EnableClientFeedback", NAMESPACE_Training, element.EnableClientFeedback.Value.ToString());
            }
            if ((element.CanKeepWorkLocal.HasValue == true)) {
                xmlWriter.WriteElementString("CanKeepWorkLocal", NAMESPACE_Training, element.CanKeepWorkLocal.Value.ToString());
            }
            if ((element.QABeforeRelease.HasValue == true)) {
                xmlWriter.WriteElementString("QABeforeRelease", NAMESPACE_Training, element.QABeforeRelease.Value.ToString());
            }
            if ((element.CanAddAssociates.HasValue == true)) {
                xmlWriter.WriteElementString("CanAddAssociates", NAMESPACE_Training, element.CanAddAssociates.Value.ToString());
            }
            if ((element.QAIsOptional.HasValue == true)) {
                xmlWriter.WriteElementString("QAIsOptional", NAMESPACE_Training, element.QAIsOptional.Value.ToString());
            }
            if ((element.IsClientPrimaryCompany.HasValue == true)) {
                xmlWriter.WriteElementString("IsClientPrimaryCompany", NAMESPACE_Training, element.IsClientPrimaryCompany.Value.ToString());
            }
            // Client and CompanyClientRelationshipURL are link values handled like Id: each is
            // written as ToString text when not null and is read back through
            // ReadElementContentAsUri.
            if ((null != element.Client)) {
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Client.ToString()));
            }
            if ((null != element.CompanyClientRelationshipURL)) {
                xmlWriter.WriteElementString("CompanyClientRelationshipURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.CompanyClientRelationshipURL.ToString()));
            }
            // Closes the element the caller opened, not one started in this method. A caller that
            // also wrote an end tag for it would close its parent element instead.
            xmlWriter.WriteEndElement();
        }
        
        // Builds a CompanyClientRelationship from the element the reader is on. The entity is
        // created first so that every early return still hands back an object. Properties whose
        // children are missing keep the constructor's values. If a child name appears twice, the
        // last occurrence wins, because each case simply assigns.
        async System.Threading.Tasks.Task< Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship data = new Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship();
            // IsStartElement skips whitespace, comments and processing instructions and then tests
            // for a start tag. If the reader is anywhere else, such as on an end tag or text, the
            // method fails with InvalidOperationException rather than guessing where the element
            // begins.
            if ((xmlReader.IsStartElement() == false)) {
                throw new System.InvalidOperationException();
            }
            // IsEmptyElement must be captured before Read, because Read moves to the next node and
            // the property would then describe that node. Example: for a self-closing
            // CompanyClientRelationship the flag is true, Read steps past it, and the empty entity
            // is returned. Without this, the loop would treat the parent's following content as
            // children.
            bool isEmptyElement = xmlReader.IsEmptyElement;;
            // Read returns false when the input ends right after the start tag; in that case the
            // entity is returned with constructor values instead of failing.
            if ((!xmlReader.Read() || isEmptyElement)) {
                return data;
            }
            // Each pass handles the node at the current position, and every branch advances the
            // reader. The loop therefore breaks only on the end tag that matches this element's
            // start tag: end tags of children are consumed together with those children before the
            // loop can see them.
            while (true) {
                if ((xmlReader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Children are matched by namespace URI and local name, not by prefix, so any
                    // prefix bound to NAMESPACE_Training is accepted. A child with the same name
                    // in another namespace falls to the else branch and is skipped.
                    if ((xmlReader.NamespaceURI == NAMESPACE_Training)) {
                        System.String s0 = xmlReader.LocalName;
                        switch (s0) {
                            case "Id":
                                // Nothing else in this branch moves the reader, so the loop relies
                                // on each reading call leaving the reader past the child it read;
                                // otherwise the next pass would meet the same element again.
                                data.Id = xmlReader.ReadElementContentAsUri();
                                break;
                            case "StatusLevels":
                                data.StatusLevels = xmlReader.ReadElementContentAsNullableInt32();
                                break;
                            case "AutomaticDictationCheckIn":
                                // The reader is still on the AutomaticDictationCheckIn start tag
                                // when it is handed to externalSerializer0. This mirrors the write
                                // side, where this class opened the element and left the delegate
                                // to finish it. The delegate's result is stored as it is.
                                data.AutomaticDictationCheckIn = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                break;
                            case "MarkTextFromPriorTranscriptionAsQT":
                                data.MarkTextFromPriorTranscriptionAsQT = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "EnableRetrieveAndCorrect":
                                data.EnableRetrieveAndCorrect = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "EnableClientFeedback":
                                data.EnableClientFeedback = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "CanKeepWorkLocal":
                                data.CanKeepWorkLocal = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "QABeforeRelease":
                                data.QABeforeRelease = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "CanAddAssociates":
                                data.CanAddAssociates = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "QAIsOptional":
                                data.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "IsClientPrimaryCompany":
                                data.IsClientPrimaryCompany = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "Client":
                                data.Client = xmlReader.ReadElementContentAsUri();
                                break;
                            case "CompanyClientRelationshipURL":
                                data.CompanyClientRelationshipURL = xmlReader.ReadElementContentAsUri();
                                break;
                            default:
                                // An unknown name in the Training namespace is skipped together
                                // with its whole subtree, so extra children in the input do not
                                // stop parsing and leave no trace on the entity.
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else {
                        await xmlReader.SkipAsync();
                    }
                }
                else {
                    if ((xmlReader.NodeType == System.Xml.XmlNodeType.EndElement)) {
                        // An end tag reached at this level can only be this element's own, since
                        // children's end tags are consumed with the children. ReadEndElement
                        // checks that the node is an end tag and steps past it, leaving the reader
                        // on whatever follows this element for the caller.
                        xmlReader.ReadEndElement();
                        break;
                    }
                    // Text, whitespace, comments and other non-element nodes between children
                    // carry no data here and are skipped.
                    await xmlReader.SkipAsync();
                }
            }
            return data;
        }
        
        // Follows the same contract as the CompanyClientRelationship writer: the caller opens the
        // AuthorSettings element, and this method fills and closes it. SessionTimeout is the only
        // numeric child and is written with Int32.ToString. The other Nullable properties are
        // flags, and Id, PreferredTranscriptionFormat, Author and AuthorSettingsURL are link
        // values tested against null.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.AuthorSettings>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.AuthorSettings element, System.Xml.XmlWriter xmlWriter) {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.Id)) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            if ((element.SessionTimeout.HasValue == true)) {
                // Example: SessionTimeout = 30 writes a SessionTimeout child with the text 30. The
                // reader turns it back with ReadElementContentAsNullableInt32.
                xmlWriter.WriteElementString("SessionTimeout", NAMESPACE_Training, element.SessionTimeout.Value.ToString());
            }
            if ((element.CanSaveMobilePassword.HasValue == true)) {
                xmlWriter.WriteElementString("CanSaveMobilePassword", NAMESPACE_Training, element.CanSaveMobilePassword.Value.ToString());
            }
            if ((element.CanResumeMobileSession.HasValue == true)) {
                xmlWriter.WriteElementString("CanResumeMobileSession", NAMESPACE_Training, element.CanResumeMobileSession.Value.ToString());
            }
            if ((element.CanSaveInSyncPassword.HasValue == true)) {
                xmlWriter.WriteElementString("CanSaveInSyncPassword", NAMESPACE_Training, element.CanSaveInSyncPassword.Value.ToString());
            }
            if ((element.CanDictate.HasValue == true)) {
                xmlWriter.WriteElementString("CanDictate", NAMESPACE_Training, element.CanDictate.Value.ToString());
            }
            if ((element.CanAccessSearchAll.HasValue == true)) {
                xmlWriter.WriteElementString("CanAccessSearchAll", NAMESPACE_Training, element.CanAccessSearchAll.Value.ToString());
            }
            // PreferredTranscriptionFormat is a link value, not free text. It is written from
            // ToString and read back through ReadElementContentAsUri, in the same way as the
            // property of the same name on DocumentTypeSettings.
            if ((null != element.PreferredTranscriptionFormat)) {
                xmlWriter.WriteElementString("PreferredTranscriptionFormat", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PreferredTranscriptionFormat.ToString()));
            }
            if ((element.RequiresAdditionalSignature.HasValue == true)) {
                xmlWriter.WriteElementString("RequiresAdditionalSignature", NAMESPACE_Training, element.RequiresAdditionalSignature.Value.ToString());
            }
            if ((null != element.Author)) {
                xmlWriter.WriteElementString("Author", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Author.ToString()));
            }
            if ((null != element.AuthorSettingsURL)) {
                xmlWriter.WriteElementString("AuthorSettingsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AuthorSettingsURL.ToString()));
            }
            // No nested serializer is involved in this method, so every child is opened and closed
            // by WriteElementString, and this end tag belongs to the caller's AuthorSettings
            // element.
            xmlWriter.WriteEndElement();
        }
        
        // Reads an AuthorSettings element with the same loop as the CompanyClientRelationship
        // reader, but no child is delegated. Every recognised child is read straight from the
        // reader. Eleven names are recognised; anything else is skipped.
        async System.Threading.Tasks.Task< Solridex.InScribe.TrainingProxy.Entities.AuthorSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.AuthorSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            Solridex.InScribe.TrainingProxy.Entities.AuthorSettings data = new Solridex.InScribe.TrainingProxy.Entities.AuthorSettings();
            if ((xmlReader.IsStartElement() == false)) {
                throw new System.InvalidOperationException();
            }
            // Trace for an AuthorSettings element holding one CanDictate child in the Training
            // namespace: the flag is false, Read moves onto CanDictate, and the first pass assigns
            // CanDictate. The next pass meets the AuthorSettings end tag, consumes it and breaks,
            // so all other properties keep their constructor values.
            bool isEmptyElement = xmlReader.IsEmptyElement;;
            if ((!xmlReader.Read() || isEmptyElement)) {
                return data;
            }
            while (true) {
                if ((xmlReader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((xmlReader.NamespaceURI == NAMESPACE_Training)) {
                        System.String s0 = xmlReader.LocalName;
                        switch (s0) {
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                break;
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
                                data.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();
                                break;
                            case "RequiresAdditionalSignature":
                                data.RequiresAdditionalSignature = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "Author":
                                data.Author = xmlReader.ReadElementContentAsUri();
                                break;
                            case "AuthorSettingsURL":
                                data.AuthorSettingsURL = xmlReader.ReadElementContentAsUri();
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else {
                        // Elements from other namespaces are skipped whole, even when their local
                        // name matches one of the cases above.
                        await xmlReader.SkipAsync();
                    }
                }
                else {
                    if ((xmlReader.NodeType == System.Xml.XmlNodeType.EndElement)) {
                        xmlReader.ReadEndElement();
                        break;
                    }
                    await xmlReader.SkipAsync();
                }
            }
            return data;
        }
        
        // Writes the children of a DocumentTypeSettings element the caller has opened, then closes
        // it. It shares PreferredTranscriptionFormat and RequiresAdditionalSignature with
        // AuthorSettings and adds UpdateAllArtifactFieldsOnApply plus the DocumentType and
        // DocumentTypeSettingsURL links. With every property unset, the element receives no
        // children, only the namespace declaration if one was needed.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings element, System.Xml.XmlWriter xmlWriter) {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.Id)) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            if ((null != element.PreferredTranscriptionFormat)) {
                xmlWriter.WriteElementString("PreferredTranscriptionFormat", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PreferredTranscriptionFormat.ToString()));
            }
            if ((element.RequiresAdditionalSignature.HasValue == true)) {
                xmlWriter.WriteElementString("RequiresAdditionalSignature", NAMESPACE_Training, element.RequiresAdditionalSignature.Value.ToString());
            }
            if ((element.UpdateAllArtifactFieldsOnApply.HasValue == true)) {
                xmlWriter.WriteElementString("UpdateAllArtifactFieldsOnApply", NAMESPACE_Training, element.UpdateAllArtifactFieldsOnApply.Value.ToString());
            }
            if ((null != element.DocumentType)) {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentType.ToString()));
            }
            if ((null != element.DocumentTypeSettingsURL)) {
                xmlWriter.WriteElementString("DocumentTypeSettingsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.DocumentTypeSettingsURL.ToString()));
            }
            xmlWriter.WriteEndElement();
        }
        
        // Reads DocumentTypeSettings with the shared loop; six child names are recognised. An
        // element with no children, which the writer above produces when nothing is set, ends
        // either at the empty-element early return or at the end tag on the first pass. Both paths
        // yield a fresh entity.
        async System.Threading.Tasks.Task< Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings data = new Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings();
            if ((xmlReader.IsStartElement() == false)) {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;;
            if ((!xmlReader.Read() || isEmptyElement)) {
                return data;
            }
            while (true) {
                if ((xmlReader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((xmlReader.NamespaceURI == NAMESPACE_Training)) {
                        System.String s0 = xmlReader.LocalName;
                        switch (s0) {
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                break;
                            case "PreferredTranscriptionFormat":
                                data.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();
                                break;
                            case "RequiresAdditionalSignature":
                                data.RequiresAdditionalSignature = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "UpdateAllArtifactFieldsOnApply":
                                data.UpdateAllArtifactFieldsOnApply = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "DocumentType":
                                data.DocumentType = xmlReader.ReadElementContentAsUri();
                                break;
                            case "DocumentTypeSettingsURL":
                                data.DocumentTypeSettingsURL = xmlReader.ReadElementContentAsUri();
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else {
                        await xmlReader.SkipAsync();
                    }
                }
                else {
                    if ((xmlReader.NodeType == System.Xml.XmlNodeType.EndElement)) {
                        xmlReader.ReadEndElement();
                        // The break follows ReadEndElement directly, with no further Read, because
                        // ReadEndElement has already advanced. Another Read would consume a node
                        // that belongs to the caller.
                        break;
                    }
                    await xmlReader.SkipAsync();
                }
            }
            return data;
        }
        
        // Writes a Company element's children for a caller that has opened it. Code and Name are
        // strings and are the only children here written without ToString. The five children after
        // them (CompanyURL and four related URLs) are link values that the reader parses back
        // through ReadElementContentAsUri.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Company>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.Company element, System.Xml.XmlWriter xmlWriter) {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.Id)) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            // Strings are tested for null only, so a Code with zero characters is still written,
            // as an empty element. DeserializeAsync then reads it back as an empty string rather
            // than leaving the constructor's value.
            if ((element.Code != null)) {
                xmlWriter.WriteElementString("Code", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Code));
            }
            if ((element.Name != null)) {
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Name));
            }
            if ((null != element.CompanyURL)) {
                xmlWriter.WriteElementString("CompanyURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.CompanyURL.ToString()));
            }
            if ((null != element.PasswordComplexitySettingsURL)) {
                xmlWriter.WriteElementString("PasswordComplexitySettingsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PasswordComplexitySettingsURL.ToString()));
            }
            if ((null != element.QAProgramsURL)) {
                xmlWriter.WriteElementString("QAProgramsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.QAProgramsURL.ToString()));
            }
            if ((null != element.ClientsURL)) {
                xmlWriter.WriteElementString("ClientsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.ClientsURL.ToString()));
            }
            if ((null != element.SupportInformationURL)) {
                xmlWriter.WriteElementString("SupportInformationURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.SupportInformationURL.ToString()));
            }
            xmlWriter.WriteEndElement();
        }
        
        // Reads a Company element. Code and Name come back through
        // XmlReader.ReadElementContentAsString, which returns the element's text and moves past
        // its end tag; that move is what lets the loop continue without a Read of its own.
        async System.Threading.Tasks.Task< Solridex.InScribe.TrainingProxy.Entities.Company> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Company>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            Solridex.InScribe.TrainingProxy.Entities.Company data = new Solridex.InScribe.TrainingProxy.Entities.Company();
            if ((xmlReader.IsStartElement() == false)) {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;;
            if ((!xmlReader.Read() || isEmptyElement)) {
                return data;
            }
            while (true) {
                if ((xmlReader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((xmlReader.NamespaceURI == NAMESPACE_Training)) {
                        System.String s0 = xmlReader.LocalName;
                        switch (s0) {
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                break;
                            case "Code":
                                // ReadElementContentAsString throws if the child holds nested
                                // elements instead of text, so a Code element with markup inside
                                // fails the whole read rather than being skipped.
                                data.Code = xmlReader.ReadElementContentAsString();
                                break;
                            case "Name":
                                data.Name = xmlReader.ReadElementContentAsString();
                                break;
                            case "CompanyURL":
                                data.CompanyURL = xmlReader.ReadElementContentAsUri();
                                break;
                            case "PasswordComplexitySettingsURL":
                                data.PasswordComplexitySettingsURL = xmlReader.ReadElementContentAsUri();
                                break;
                            case "QAProgramsURL":
                                data.QAProgramsURL = xmlReader.ReadElementContentAsUri();
                                break;
                            case "ClientsURL":
                                data.ClientsURL = xmlReader.ReadElementContentAsUri();
                                break;
                            case "SupportInformationURL":
                                data.SupportInformationURL = xmlReader.ReadElementContentAsUri();
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else {
                        await xmlReader.SkipAsync();
                    }
                }
                else {
                    if ((xmlReader.NodeType == System.Xml.XmlNodeType.EndElement)) {
                        xmlReader.ReadEndElement();
                        break;
                    }
                    await xmlReader.SkipAsync();
                }
            }
            return data;
        }
        
        // Writes a CompanySupportInformation element's children for a caller that has opened it:
        // two text values, LicenseDescription and SystemName, placed between Id and two link
        // values. As in Company, the text values go straight to RemoveInvalidXmlCharacters, while
        // the link values are first turned into strings with ToString.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation element, System.Xml.XmlWriter xmlWriter) {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.Id)) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
            }
            if ((element.LicenseDescription != null)) {
                xmlWriter.WriteElementString("LicenseDescription", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.LicenseDescription));
            }
            if ((element.SystemName != null)) {
                xmlWriter.WriteElementString("SystemName", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.SystemName));
            }
            if ((null != element.CompanySupportInformationURL)) {
                xmlWriter.WriteElementString("CompanySupportInformationURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.CompanySupportInformationURL.ToString()));
            }
            if ((null != element.InScribeSupportNotesURL)) {
                xmlWriter.WriteElementString("InScribeSupportNotesURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.InScribeSupportNotesURL.ToString()));
            }
            // Closes the caller's element. Like the other writers, this leaves the writer after
            // that element so the caller can continue with its next sibling.
            xmlWriter.WriteEndElement();
        }
        
        // Reads a CompanySupportInformation element; the five recognised names are the ones the
        // writer above emits. Since each case only assigns, input that lists SystemName before
        // LicenseDescription produces the same entity.
        async System.Threading.Tasks.Task< Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation>.DeserializeAsync(System.Xml.XmlReader xmlReader) {
            Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation data = new Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation();
            if ((xmlReader.IsStartElement() == false)) {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;;
            if ((!xmlReader.Read() || isEmptyElement)) {
                return data;
            }
            while (true) {
                if ((xmlReader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((xmlReader.NamespaceURI == NAMESPACE_Training)) {
                        System.String s0 = xmlReader.LocalName;
                        switch (s0) {
                            case "Id":
                                data.Id = xmlReader.ReadElementContentAsUri();
                                break;
                            case "LicenseDescription":
                                data.LicenseDescription = xmlReader.ReadElementContentAsString();
                                break;
                            case "SystemName":
                                data.SystemName = xmlReader.ReadElementContentAsString();
                                break;
                            case "CompanySupportInformationURL":
                                data.CompanySupportInformationURL = xmlReader.ReadElementContentAsUri();
                                break;
                            case "InScribeSupportNotesURL":
                                data.InScribeSupportNotesURL = xmlReader.ReadElementContentAsUri();
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else {
                        // A child outside NAMESPACE_Training is skipped even if its local name
                        // matches. For example, a SystemName element with no namespace leaves
                        // SystemName at its constructor value.
                        await xmlReader.SkipAsync();
                    }
                }
                else {
                    if ((xmlReader.NodeType == System.Xml.XmlNodeType.EndElement)) {
                        // Consuming the end tag here, rather than leaving it for the caller, keeps
                        // the contract every reader in this file shares: on return, the reader is
                        // past the whole element.
                        xmlReader.ReadEndElement();
                        break;
                    }
                    await xmlReader.SkipAsync();
                }
            }
            return data;
        }
    }
}

#pragma warning restore 1591
