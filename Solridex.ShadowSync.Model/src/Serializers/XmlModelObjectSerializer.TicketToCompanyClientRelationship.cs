/*
 * Converts several model types to and from XML child elements in the ShadowSync namespace, as one
 * piece of a single serializer class that implements many IXmlSerializer interfaces explicitly.
 * Each SerializeAsync writes into an element its caller has already started. It declares the
 * namespace prefix if needed, writes one child per property that holds a value, and then closes
 * that element. Each DeserializeAsync starts on the wrapper's start tag and fills a new object
 * from the children it recognises. It skips everything else and returns after consuming the
 * wrapper's end tag. Date values are read by externalSerializer0, and the check-in value is
 * written and read by externalSerializer1.
 */
using System;

using System.Xml;
using System.Threading.Tasks;

using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers;

public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>, IXmlSerializer<EmulationListenPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<DictationAssociateInfo>, IXmlSerializer<DictationSignatureInfo>, IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>, IXmlSerializer<InTouchUser>, IXmlSerializer<LatentInformation>, IXmlSerializer<DictationLatents>, IXmlSerializer<Record>, IXmlSerializer<WorkflowRequest>, IXmlSerializer<WorkflowRequestJob>, IXmlSerializer<WorkflowCompleteAction>, IXmlSerializer<WorkflowResponse>, IXmlSerializer<WorkflowResponseJob>, IXmlSerializer<WorkflowCompleteResult>, IXmlSerializer<CodigoWorksheet>, IXmlSerializer<CodigoMessage>, IXmlSerializer<CodigoDemographics>, IXmlSerializer<CodigoReceiptAcknowledgment>, IXmlSerializer<DictationSearch>, IXmlSerializer<AzureSpeechToken>, IXmlSerializer<UtteranceBillingLog>, IXmlSerializer<UtteranceBillingLogItem>, IXmlSerializer<STTDraft>, IXmlSerializer<InstaNoteTryItNowInfo>, IXmlSerializer<InstaNoteTryItNowJobInfo>, IXmlSerializer<CorrectionNoteJobInfo>, IXmlSerializer<InstaNoteReprocessJobInfo>, IXmlSerializer<SonioxSpeechToken>, IXmlSerializer<InstaNoteHighlightTermsInfo>, IXmlSerializer<HighlightWords>
{
	// Only the reading side of Ticket appears here. A property whose child is absent keeps the
	// value set by the Ticket constructor. For example, given a Ticket element holding a
	// ShadowSync Number of 7 followed by an element from another namespace, Number becomes 7, the
	// foreign element is skipped, and the wrapper's end tag ends the loop.
	async Task<Ticket> IXmlSerializer<Ticket>.DeserializeAsync(XmlReader xmlReader) {
		Ticket data = new Ticket();
		// IsStartElement first moves past whitespace, comments and processing instructions, so
		// leading whitespace is tolerated. Anything else that is not a start tag, such as text, an
		// end tag or the end of input, throws.
		if (!xmlReader.IsStartElement())
			throw new System.InvalidOperationException();
		// This must be captured before Read, because afterwards the reader has left the start tag.
		// A self-closing wrapper produces no end tag node, so without this check the loop would
		// run on into the parent's content.
		var isEmptyElement = xmlReader.IsEmptyElement;
		// Read moves to the first child node. If it returns false (end of input), or the wrapper
		// was self-closing, an object with constructor defaults is returned.
		if (!xmlReader.Read() || isEmptyElement) {
			return data;
		}
		// The loop depends on every branch moving the reader forward. ReadElementContentAsString
		// and SkipAsync both leave the reader after the current node, and the only exit is the
		// wrapper's end tag.
		while (true)
			switch (xmlReader.NodeType) {
				case XmlNodeType.Element:
					// Children are matched on namespace URI plus local name, so the prefix used in
					// the document does not matter. A child with a known local name but a
					// different namespace falls to the else branch and is skipped.
					if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
						switch (xmlReader.LocalName) {
							case "Number":
								data.Number = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
								break;
							case "User":
								data.User = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
								break;
							case "Application":
								data.Application = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
								break;
							case "Assignee":
								data.Assignee = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
								break;
							case "Caller":
								data.Caller = xmlReader.ReadElementContentAsString();
								break;
							case "PhoneNumber":
								data.PhoneNumber = xmlReader.ReadElementContentAsString();
								break;
							case "EmailAddress":
								data.EmailAddress = xmlReader.ReadElementContentAsString();
								break;
							case "Message":
								data.Message = xmlReader.ReadElementContentAsString();
								break;
							case "DateOpened":
								// The date reader is handed the reader while it is still on the
								// DateOpened start tag. It has to consume the whole element, end
								// tag included, so that the loop resumes at the next sibling.
								data.DateOpened = await this.externalSerializer0.DeserializeAsync(xmlReader);
								break;
							case "DateClosed":
								data.DateClosed = await this.externalSerializer0.DeserializeAsync(xmlReader);
								break;
							case "Submitter":
								data.Submitter = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
								break;
							case "Priority":
								data.Priority = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
								break;
							case "Status":
								data.Status = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
								break;
							case "TranscriptionID":
								data.TranscriptionID = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
								break;
							// An unknown child name is skipped together with its whole subtree, so
							// extra elements do not stop the read or misplace the reader.
							default:
								await xmlReader.SkipAsync();
								break;
						}
					} else {
						await xmlReader.SkipAsync();
						break;
					}
					break;
				// Every child is consumed in full, so the first end tag met at this level belongs
				// to the wrapper. ReadEndElement consumes it, which leaves the caller's reader on
				// the node after the wrapper.
				case XmlNodeType.EndElement:
					xmlReader.ReadEndElement();
					return data;
				// Text, whitespace, comments and CDATA sitting directly inside the wrapper are
				// ignored.
				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
	// The caller must already have started the EncounterSearch element, because the final
	// WriteEndElement closes whatever element is open. The method contains no await, so the task
	// it returns is already complete.
	async Task IXmlSerializer<EncounterSearch>.SerializeAsync(EncounterSearch element, XmlWriter xmlWriter) {
		// The xmlns attribute can only be written while the caller's start tag is still open, so
		// this check has to come before any child element. If an ancestor already bound the
		// namespace, no second declaration is added.
		if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
			xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
		}
		// A null string is left out rather than written as an empty element. After a round trip, a
		// null stays null, while an empty string comes back from ReadElementContentAsString as an
		// empty string.
		if (element.PatientId != null) {
			// Each string passes through RemoveInvalidXmlCharacters before it is written, and the
			// reader applies no inverse step. A round trip therefore returns the written form,
			// which may differ from the value held before writing.
			xmlWriter.WriteElementString("PatientId", NAMESPACE_ShadowSync, element.PatientId.RemoveInvalidXmlCharacters());
		}
		if (element.PatientName != null) {
			xmlWriter.WriteElementString("PatientName", NAMESPACE_ShadowSync, element.PatientName.RemoveInvalidXmlCharacters());
		}
		if (element.OrderNumber != null) {
			xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, element.OrderNumber.RemoveInvalidXmlCharacters());
		}
		xmlWriter.WriteEndElement();
	}
	// This uses the same loop as the Ticket reader. If a child appears twice, the later value
	// overwrites the earlier one.
	async Task<EncounterSearch> IXmlSerializer<EncounterSearch>.DeserializeAsync(XmlReader xmlReader) {
		EncounterSearch data = new EncounterSearch();
		if (!xmlReader.IsStartElement())
			throw new System.InvalidOperationException();
		var isEmptyElement = xmlReader.IsEmptyElement;
		if (!xmlReader.Read() || isEmptyElement) {
			return data;
		}
		while (true)
			switch (xmlReader.NodeType) {
				case XmlNodeType.Element:
					if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
						switch (xmlReader.LocalName) {
							case "PatientId":
								data.PatientId = xmlReader.ReadElementContentAsString();
								break;
							case "PatientName":
								data.PatientName = xmlReader.ReadElementContentAsString();
								break;
							case "OrderNumber":
								data.OrderNumber = xmlReader.ReadElementContentAsString();
								break;
							default:
								await xmlReader.SkipAsync();
								break;
						}
					} else {
						await xmlReader.SkipAsync();
						break;
					}
					break;
				case XmlNodeType.EndElement:
					xmlReader.ReadEndElement();
					return data;
				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
	// The writer emits Code, Name and Description in that order. The reader accepts them in any
	// order because it dispatches on the local name.
	async Task IXmlSerializer<LocationResource>.SerializeAsync(LocationResource element, XmlWriter xmlWriter) {
		if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
			xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
		}
		if (element.Code != null) {
			xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
		}
		if (element.Name != null) {
			xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
		}
		if (element.Description != null) {
			xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
		}
		xmlWriter.WriteEndElement();
	}
	// A self-closing LocationResource element yields an object whose three strings keep their
	// constructor defaults.
	async Task<LocationResource> IXmlSerializer<LocationResource>.DeserializeAsync(XmlReader xmlReader) {
		LocationResource data = new LocationResource();
		if (!xmlReader.IsStartElement())
			throw new System.InvalidOperationException();
		var isEmptyElement = xmlReader.IsEmptyElement;
		if (!xmlReader.Read() || isEmptyElement) {
			return data;
		}
		while (true)
			switch (xmlReader.NodeType) {
				case XmlNodeType.Element:
					if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
						switch (xmlReader.LocalName) {
							case "Code":
								data.Code = xmlReader.ReadElementContentAsString();
								break;
							case "Name":
								data.Name = xmlReader.ReadElementContentAsString();
								break;
							case "Description":
								data.Description = xmlReader.ReadElementContentAsString();
								break;
							default:
								await xmlReader.SkipAsync();
								break;
						}
					} else {
						await xmlReader.SkipAsync();
						break;
					}
					break;
				case XmlNodeType.EndElement:
					xmlReader.ReadEndElement();
					return data;
				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
	async Task IXmlSerializer<ProgramVersion>.SerializeAsync(ProgramVersion element, XmlWriter xmlWriter) {
		if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
			xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
		}
		// A nullable flag is written only when it holds a value, as the text Boolean.ToString
		// produces (for example, True). A false flag is therefore written, and only a null one is
		// omitted.
		if (element.IsUpgradeRequired.HasValue) {
			xmlWriter.WriteElementString("IsUpgradeRequired", NAMESPACE_ShadowSync, element.IsUpgradeRequired.Value.ToString());
		}
		if (element.IsUpgradeAvailable.HasValue) {
			xmlWriter.WriteElementString("IsUpgradeAvailable", NAMESPACE_ShadowSync, element.IsUpgradeAvailable.Value.ToString());
		}
		if (element.Info != null) {
			xmlWriter.WriteElementString("Info", NAMESPACE_ShadowSync, element.Info.RemoveInvalidXmlCharacters());
		}
		if (element.VersionNumber != null) {
			xmlWriter.WriteElementString("VersionNumber", NAMESPACE_ShadowSync, element.VersionNumber.RemoveInvalidXmlCharacters());
		}
		xmlWriter.WriteEndElement();
	}
	// Both flags go through ReadElementContentAsNullableBoolean, so the ToString text written
	// above is what that extension must accept.
	async Task<ProgramVersion> IXmlSerializer<ProgramVersion>.DeserializeAsync(XmlReader xmlReader) {
		ProgramVersion data = new ProgramVersion();
		if (!xmlReader.IsStartElement())
			throw new System.InvalidOperationException();
		var isEmptyElement = xmlReader.IsEmptyElement;
		if (!xmlReader.Read() || isEmptyElement) {
			return data;
		}
		while (true)
			switch (xmlReader.NodeType) {
				case XmlNodeType.Element:
					if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
						switch (xmlReader.LocalName) {
							case "IsUpgradeRequired":
								data.IsUpgradeRequired = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							case "IsUpgradeAvailable":
								data.IsUpgradeAvailable = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							case "Info":
								data.Info = xmlReader.ReadElementContentAsString();
								break;
							case "VersionNumber":
								data.VersionNumber = xmlReader.ReadElementContentAsString();
								break;
							default:
								await xmlReader.SkipAsync();
								break;
						}
					} else {
						await xmlReader.SkipAsync();
						break;
					}
					break;
				case XmlNodeType.EndElement:
					xmlReader.ReadEndElement();
					return data;
				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
	async Task IXmlSerializer<CorrectionItem>.SerializeAsync(CorrectionItem element, XmlWriter xmlWriter) {
		if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
			xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
		}
		// Client is written as its ToString text and read back by ReadElementContentAsUri, so the
		// writer and reader rely on the same textual form.
		if (null != element.Client) {
			xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
		}
		if (element.OriginalTranscriptionID.HasValue) {
			// A transcription ID of 0 is still written; only a null ID is omitted. The value comes
			// back through ReadElementContentAsNullableInt32.
			xmlWriter.WriteElementString("OriginalTranscriptionID", NAMESPACE_ShadowSync, element.OriginalTranscriptionID.Value.ToString());
		}
		if (element.CorrectionTranscriptionID.HasValue) {
			xmlWriter.WriteElementString("CorrectionTranscriptionID", NAMESPACE_ShadowSync, element.CorrectionTranscriptionID.Value.ToString());
		}
		xmlWriter.WriteEndElement();
	}
	// This reads Client as a Uri and both transcription IDs as nullable integers. An element that
	// is present but absent from the switch is skipped rather than rejected.
	async Task<CorrectionItem> IXmlSerializer<CorrectionItem>.DeserializeAsync(XmlReader xmlReader) {
		CorrectionItem data = new CorrectionItem();
		if (!xmlReader.IsStartElement())
			throw new System.InvalidOperationException();
		var isEmptyElement = xmlReader.IsEmptyElement;
		if (!xmlReader.Read() || isEmptyElement) {
			return data;
		}
		while (true)
			switch (xmlReader.NodeType) {
				case XmlNodeType.Element:
					if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
						switch (xmlReader.LocalName) {
							case "Client":
								data.Client = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
								break;
							case "OriginalTranscriptionID":
								data.OriginalTranscriptionID = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
								break;
							case "CorrectionTranscriptionID":
								data.CorrectionTranscriptionID = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
								break;
							default:
								await xmlReader.SkipAsync();
								break;
						}
					} else {
						await xmlReader.SkipAsync();
						break;
					}
					break;
				case XmlNodeType.EndElement:
					xmlReader.ReadEndElement();
					return data;
				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
	// The relationship settings are written in a fixed order, and each one appears only when it
	// has a value. StatusLevels is an integer written with Int32.ToString.
	async Task IXmlSerializer<CompanyClientRelationship>.SerializeAsync(CompanyClientRelationship element, XmlWriter xmlWriter) {
		if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) {
			xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
		}
		if (element.StatusLevels.HasValue) {
			xmlWriter.WriteElementString("StatusLevels", NAMESPACE_ShadowSync, element.StatusLevels.Value.ToString());
		}
		if (element.AutomaticDictationCheckIn.HasValue) {
			// Only the start tag is written here, and no matching WriteEndElement follows in this
			// method. The AutomaticDictationCheckIn element is therefore closed by
			// externalSerializer1, which receives the nullable itself rather than its Value. An
			// extra WriteEndElement here would close the relationship element early and put later
			// flags in the wrong place.
			xmlWriter.WriteStartElement("AutomaticDictationCheckIn", NAMESPACE_ShadowSync);
			await this.externalSerializer1.SerializeAsync(element.AutomaticDictationCheckIn, xmlWriter);
		}
		if (element.MarkTextFromPriorTranscriptionAsQT.HasValue) {
			xmlWriter.WriteElementString("MarkTextFromPriorTranscriptionAsQT", NAMESPACE_ShadowSync, element.MarkTextFromPriorTranscriptionAsQT.Value.ToString());
		}
		if (element.EnableRetrieveAndCorrect.HasValue) {
			xmlWriter.WriteElementString("EnableRetrieveAndCorrect", NAMESPACE_ShadowSync, element.EnableRetrieveAndCorrect.Value.ToString());
		}
		if (element.EnableClientFeedback.HasValue) {
			xmlWriter.WriteElementString("EnableClientFeedback", NAMESPACE_ShadowSync, element.EnableClientFeedback.Value.ToString());
		}
		if (element.CanKeepWorkLocal.HasValue) {
			xmlWriter.WriteElementString("CanKeepWorkLocal", NAMESPACE_ShadowSync, element.CanKeepWorkLocal.Value.ToString());
		}
		if (element.QABeforeRelease.HasValue) {
			xmlWriter.WriteElementString("QABeforeRelease", NAMESPACE_ShadowSync, element.QABeforeRelease.Value.ToString());
		}
		if (element.CanAddAssociates.HasValue) {
			xmlWriter.WriteElementString("CanAddAssociates", NAMESPACE_ShadowSync, element.CanAddAssociates.Value.ToString());
		}
		if (element.QAIsOptional.HasValue) {
			xmlWriter.WriteElementString("QAIsOptional", NAMESPACE_ShadowSync, element.QAIsOptional.Value.ToString());
		}
		if (element.IsClientPrimaryCompany.HasValue) {
			xmlWriter.WriteElementString("IsClientPrimaryCompany", NAMESPACE_ShadowSync, element.IsClientPrimaryCompany.Value.ToString());
		}
		// This closes the CompanyClientRelationship element that the caller opened. Every child
		// above has already been closed, either by WriteElementString or by externalSerializer1.
		xmlWriter.WriteEndElement();
	}
	// StatusLevels and the eight flags are read with the nullable extension readers.
	// AutomaticDictationCheckIn is delegated to externalSerializer1 while the reader is on its
	// start tag, and the loop needs that call to consume the element through its end tag.
	async Task<CompanyClientRelationship> IXmlSerializer<CompanyClientRelationship>.DeserializeAsync(XmlReader xmlReader) {
		CompanyClientRelationship data = new CompanyClientRelationship();
		if (!xmlReader.IsStartElement())
			throw new System.InvalidOperationException();
		var isEmptyElement = xmlReader.IsEmptyElement;
		if (!xmlReader.Read() || isEmptyElement) {
			return data;
		}
		while (true)
			switch (xmlReader.NodeType) {
				case XmlNodeType.Element:
					if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync) {
						switch (xmlReader.LocalName) {
							case "StatusLevels":
								data.StatusLevels = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
								break;
							case "AutomaticDictationCheckIn":
								data.AutomaticDictationCheckIn = await this.externalSerializer1.DeserializeAsync(xmlReader);
								break;
							case "MarkTextFromPriorTranscriptionAsQT":
								data.MarkTextFromPriorTranscriptionAsQT = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							case "EnableRetrieveAndCorrect":
								data.EnableRetrieveAndCorrect = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							case "EnableClientFeedback":
								data.EnableClientFeedback = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							case "CanKeepWorkLocal":
								data.CanKeepWorkLocal = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							case "QABeforeRelease":
								data.QABeforeRelease = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							case "CanAddAssociates":
								data.CanAddAssociates = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							case "QAIsOptional":
								data.QAIsOptional = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							case "IsClientPrimaryCompany":
								data.IsClientPrimaryCompany = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
								break;
							default:
								await xmlReader.SkipAsync();
								break;
						}
					} else {
						await xmlReader.SkipAsync();
						break;
					}
					break;
				case XmlNodeType.EndElement:
					// Returning straight after ReadEndElement leaves the caller positioned after
					// the relationship element, ready to read its next sibling or close its own
					// parent.
					xmlReader.ReadEndElement();
					return data;
				default:
					await xmlReader.SkipAsync();
					break;
			}
	}
}
