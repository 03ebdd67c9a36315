/*
 * Reads PasswordComplexitySettings and Transcription objects from XML and writes Transcription and
 * TranscriptionSearch objects to XML, inside one partial serializer class that implements
 * IXmlSerializer<T> for many model types. The readers walk the children of the current element and
 * dispatch on namespace and local name. They assign known children to properties and skip
 * everything else until the parent's end tag. The writers expect the caller to have already opened
 * the element: they declare any missing namespace prefixes, write each non-null property as a
 * child in a fixed order, and close the element. Nested objects go through this class cast to
 * another IXmlSerializer<T> or through the serializer fields, which keep the same contract: the
 * caller opens the element and the callee closes it.
 */
using System;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers
{
	public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>, IXmlSerializer<EmulationListenPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<DictationAssociateInfo>, IXmlSerializer<DictationSignatureInfo>, IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>, IXmlSerializer<InTouchUser>, IXmlSerializer<LatentInformation>, IXmlSerializer<DictationLatents>, IXmlSerializer<Record>, IXmlSerializer<WorkflowRequest>, IXmlSerializer<WorkflowRequestJob>, IXmlSerializer<WorkflowCompleteAction>, IXmlSerializer<WorkflowResponse>, IXmlSerializer<WorkflowResponseJob>, IXmlSerializer<WorkflowCompleteResult>, IXmlSerializer<CodigoWorksheet>, IXmlSerializer<CodigoMessage>, IXmlSerializer<CodigoDemographics>, IXmlSerializer<CodigoReceiptAcknowledgment>, IXmlSerializer<DictationSearch>, IXmlSerializer<AzureSpeechToken>, IXmlSerializer<UtteranceBillingLog>, IXmlSerializer<UtteranceBillingLogItem>, IXmlSerializer<STTDraft>, IXmlSerializer<InstaNoteTryItNowInfo>, IXmlSerializer<InstaNoteTryItNowJobInfo>, IXmlSerializer<CorrectionNoteJobInfo>, IXmlSerializer<InstaNoteReprocessJobInfo>, IXmlSerializer<SonioxSpeechToken>, IXmlSerializer<InstaNoteHighlightTermsInfo>, IXmlSerializer<HighlightWords>
	{
		#region PasswordComplexitySettings
		// Fills a new PasswordComplexitySettings from the element under the reader and leaves the
		// reader just past that element. Children may come in any order. A repeated child
		// overwrites the earlier value, and a missing one leaves its property unset. For example,
		// with children in the ShadowSync namespace, <P><MinimumLength>8</MinimumLength><Foo/></P>
		// sets MinimumLength to 8, skips Foo, consumes </P> and returns.
		async System.Threading.Tasks.Task<PasswordComplexitySettings> IXmlSerializer<PasswordComplexitySettings>.DeserializeAsync(XmlReader xmlReader)
		{
			// Created before any checks, so the early return for an empty element hands back an
			// object whose properties are all at their defaults.
			var element = new PasswordComplexitySettings();

			// IsStartElement first moves past whitespace, comments and processing instructions, so
			// leading whitespace is accepted. An end tag or text in this position is rejected.
			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}

			// Captured before Read, because after Read the reader sits on the next node and
			// IsEmptyElement no longer describes this element.
			var wasEmpty = xmlReader.IsEmptyElement;

			// For a self-closing element such as <P/>, Read has already moved past it, so
			// returning here consumes the whole element. A false Read means the input ended.
			if (!xmlReader.Read() || wasEmpty)
			{
				return element;
			}

			// Each pass handles the node under the reader, and every branch either consumes that
			// node or returns; that is what moves the loop forward.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					// Only element children are examined. The continue statements inside the
					// nested switches restart the while loop, not a switch.
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI)
						{
							// Known names are matched only in the ShadowSync namespace, so a
							// MinimumLength element in any other namespace falls through to the
							// skip below.
							case NAMESPACE_ShadowSync:
								switch (xmlReader.LocalName)
								{
									case "MinimumLength":
										// The four length and count fields are read as nullable
										// integers and the five flags as nullable booleans. Each
										// helper must leave the reader past the child's end tag so
										// the next pass sees the following sibling.
										element.MinimumLength = xmlReader.ReadElementContentAsNullableInt32();
										continue;
									case "HistoryCount":
										element.HistoryCount = xmlReader.ReadElementContentAsNullableInt32();
										continue;
									case "PatternLength":
										element.PatternLength = xmlReader.ReadElementContentAsNullableInt32();
										continue;
									case "IsCaseSensitive":
										element.IsCaseSensitive = xmlReader.ReadElementContentAsNullableBoolean();
										continue;
									case "RequireUpperCase":
										element.RequireUpperCase = xmlReader.ReadElementContentAsNullableBoolean();
										continue;
									case "RequireLowerCase":
										element.RequireLowerCase = xmlReader.ReadElementContentAsNullableBoolean();
										continue;
									case "RequireNumerical":
										element.RequireNumerical = xmlReader.ReadElementContentAsNullableBoolean();
										continue;
									case "RequireSpecial":
										element.RequireSpecial = xmlReader.ReadElementContentAsNullableBoolean();
										continue;
									case "UsernamePatternLength":
										element.UsernamePatternLength = xmlReader.ReadElementContentAsNullableInt32();
										continue;
								}
								// An unknown local name breaks out to the skip below rather than
								// failing, so unrecognised children are ignored.
								break;
						}

						// SkipAsync moves past the whole child subtree, including nested elements,
						// so its contents are never taken for siblings.
						await xmlReader.SkipAsync();
						continue;
					// Every child is consumed whole, so the first end tag reached at this level
					// belongs to the parent itself. ReadEndElement consumes it and the object is
					// returned.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return element;
				}

				// Text, whitespace, comments and other non-element nodes between children are
				// discarded here.
				await xmlReader.SkipAsync();
			}
		}
		#endregion
		#region Transcription
		// Writes the contents of a Transcription into an element the caller has already started,
		// and closes it with WriteEndElement, so the caller must not close it again. Each property
		// is written only when non-null, and an absent element leaves the property null when read
		// back. Children are written in a fixed order, while the reader accepts them in any order.
		async System.Threading.Tasks.Task IXmlSerializer<Transcription>.SerializeAsync(Transcription element, XmlWriter xmlWriter)
		{
			// Namespace declarations are attributes, so they must come before any child.
			// LookupPrefix returns null when the namespace is not in scope, so when an enclosing
			// element already declared it, no duplicate declaration is added.
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			// UserFields is declared up front as well, because the Data child below is written in
			// that namespace rather than in ShadowSync.
			if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
			}

			if (element.Id != null)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.Value.ToString());
			}

			if (element.DateDictated != null)
			{
				// WriteStartElement opens the child, but nothing here closes it. The called
				// serializer writes the content and its own closing call ends DateDictated, the
				// same contract this method keeps with its caller.
				xmlWriter.WriteStartElement("DateDictated", NAMESPACE_ShadowSync);
				// externalSerializer3 handles DateDictated, AppointmentDate, DateArchived,
				// AdmitDate and DischargeDate here, and DeserializeAsync reads those same five
				// children through the same field, so the written and read forms match.
				await this.externalSerializer3.SerializeAsync(element.DateDictated, xmlWriter);
			}

			if (element.AppointmentDate != null)
			{
				xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
				await this.externalSerializer3.SerializeAsync(element.AppointmentDate, xmlWriter);
			}

			if (element.User != null)
			{
				xmlWriter.WriteStartElement("User", NAMESPACE_ShadowSync);
				// Casting this to another IXmlSerializer interface reaches the explicit ClientUser
				// implementation in this partial class; explicit interface members can only be
				// called through the interface type.
				await ((IXmlSerializer<ClientUser>)this).SerializeAsync(element.User, xmlWriter);
			}

			if (element.Patient != null)
			{
				xmlWriter.WriteStartElement("Patient", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<Patient>)this).SerializeAsync(element.Patient, xmlWriter);
			}

			if (element.Location != null)
			{
				xmlWriter.WriteStartElement("Location", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<Location>)this).SerializeAsync(element.Location, xmlWriter);
			}

			if (element.Data != null)
			{
				// Data is the only child written in the UserFields namespace, and DeserializeAsync
				// looks for it under that namespace only.
				xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
				await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
			}

			if (element.Comment != null)
			{
				// Strings pass through RemoveInvalidXmlCharacters before writing, so the text read
				// back is whatever that helper returned, not necessarily the raw property value.
				xmlWriter.WriteElementString("Comment", NAMESPACE_ShadowSync, element.Comment.RemoveInvalidXmlCharacters());
			}

			if (element.WorkType != null)
			{
				xmlWriter.WriteStartElement("WorkType", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<DocumentType>)this).SerializeAsync(element.WorkType, xmlWriter);
			}

			if (element.ReceiptCode != null)
			{
				xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_ShadowSync, element.ReceiptCode.RemoveInvalidXmlCharacters());
			}

			if (element.DocumentType != null)
			{
				xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, element.DocumentType.RemoveInvalidXmlCharacters());
			}

			if (element.Folder != null)
			{
				// Folder and Status are written as their ToString text and read back through the
				// Uri helper in DeserializeAsync.
				xmlWriter.WriteElementString("Folder", NAMESPACE_ShadowSync, element.Folder.ToString().RemoveInvalidXmlCharacters());
			}

			if (element.Status != null)
			{
				xmlWriter.WriteElementString("Status", NAMESPACE_ShadowSync, element.Status.ToString().RemoveInvalidXmlCharacters());
			}

			if (element.Actions != null)
			{
				xmlWriter.WriteStartElement("Actions", NAMESPACE_ShadowSync);
				// Actions, Tags and Authorizers go through the internalSerializer fields, which
				// also close the element opened just above.
				await this.internalSerializer24.SerializeAsync(element.Actions, xmlWriter);
			}

			if (element.Tags != null)
			{
				xmlWriter.WriteStartElement("Tags", NAMESPACE_ShadowSync);
				await this.internalSerializer25.SerializeAsync(element.Tags, xmlWriter);
			}

			if (element.Authorizers != null)
			{
				xmlWriter.WriteStartElement("Authorizers", NAMESPACE_ShadowSync);
				await this.internalSerializer30.SerializeAsync(element.Authorizers, xmlWriter);
			}

			if (element.CurrentSignature != null)
			{
				xmlWriter.WriteStartElement("CurrentSignature", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<Authentication>)this).SerializeAsync(element.CurrentSignature, xmlWriter);
			}

			if (element.Appends != null)
			{
				xmlWriter.WriteStartElement("Appends", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<TranscriptionAppends>)this).SerializeAsync(element.Appends, xmlWriter);
			}

			if (element.IsStat != null)
			{
				xmlWriter.WriteElementString("IsStat", NAMESPACE_ShadowSync, element.IsStat.Value.ToString());
			}

			if (element.DateArchived != null)
			{
				xmlWriter.WriteStartElement("DateArchived", NAMESPACE_ShadowSync);
				await this.externalSerializer3.SerializeAsync(element.DateArchived, xmlWriter);
			}

			if (element.ReviewStatus != null)
			{
				xmlWriter.WriteElementString("ReviewStatus", NAMESPACE_ShadowSync, element.ReviewStatus.RemoveInvalidXmlCharacters());
			}

			if (element.AccountNumber != null)
			{
				xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
			}

			if (element.AdmitDate != null)
			{
				xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_ShadowSync);
				await this.externalSerializer3.SerializeAsync(element.AdmitDate, xmlWriter);
			}

			if (element.DischargeDate != null)
			{
				xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_ShadowSync);
				await this.externalSerializer3.SerializeAsync(element.DischargeDate, xmlWriter);
			}

			if (element.Floor != null)
			{
				xmlWriter.WriteElementString("Floor", NAMESPACE_ShadowSync, element.Floor.RemoveInvalidXmlCharacters());
			}

			if (element.Bed != null)
			{
				xmlWriter.WriteElementString("Bed", NAMESPACE_ShadowSync, element.Bed.RemoveInvalidXmlCharacters());
			}

			if (element.PatientClass != null)
			{
				xmlWriter.WriteElementString("PatientClass", NAMESPACE_ShadowSync, element.PatientClass.RemoveInvalidXmlCharacters());
			}

			if (element.PatientType != null)
			{
				xmlWriter.WriteElementString("PatientType", NAMESPACE_ShadowSync, element.PatientType.RemoveInvalidXmlCharacters());
			}

			if (element.AdmittingPhysician != null)
			{
				xmlWriter.WriteElementString("AdmittingPhysician", NAMESPACE_ShadowSync, element.AdmittingPhysician.RemoveInvalidXmlCharacters());
			}

			if (element.AttendingPhysician != null)
			{
				xmlWriter.WriteElementString("AttendingPhysician", NAMESPACE_ShadowSync, element.AttendingPhysician.RemoveInvalidXmlCharacters());
			}

			if (element.ConsultingPhysician != null)
			{
				xmlWriter.WriteElementString("ConsultingPhysician", NAMESPACE_ShadowSync, element.ConsultingPhysician.RemoveInvalidXmlCharacters());
			}

			if (element.ReferringPhysician != null)
			{
				xmlWriter.WriteElementString("ReferringPhysician", NAMESPACE_ShadowSync, element.ReferringPhysician.RemoveInvalidXmlCharacters());
			}

			if (element.PrimaryCarePhysician != null)
			{
				xmlWriter.WriteElementString("PrimaryCarePhysician", NAMESPACE_ShadowSync, element.PrimaryCarePhysician.RemoveInvalidXmlCharacters());
			}

			// Closes the element the caller opened, after all children; this is why the caller
			// writes only the start tag.
			xmlWriter.WriteEndElement();
		}

		// Follows the same walk as the PasswordComplexitySettings reader, with more cases. Scalar
		// children are read in place, and nested ones are handed to the matching serializer. Each
		// nested serializer must consume its child element, end tag included, before the loop
		// continues.
		async System.Threading.Tasks.Task<Transcription> IXmlSerializer<Transcription>.DeserializeAsync(XmlReader xmlReader)
		{
			var element = new Transcription();

			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}

			var wasEmpty = xmlReader.IsEmptyElement;

			if (!xmlReader.Read() || wasEmpty)
			{
				return element;
			}

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
						switch (xmlReader.NamespaceURI)
						{
							case NAMESPACE_ShadowSync:
								switch (xmlReader.LocalName)
								{
									case "Id":
										element.Id = xmlReader.ReadElementContentAsNullableInt32();
										continue;
									case "DateDictated":
										element.DateDictated = await this.externalSerializer3.DeserializeAsync(xmlReader);
										continue;
									case "AppointmentDate":
										element.AppointmentDate = await this.externalSerializer3.DeserializeAsync(xmlReader);
										continue;
									case "User":
										element.User = await ((IXmlSerializer<ClientUser>)this).DeserializeAsync(xmlReader);
										continue;
									case "Patient":
										element.Patient = await ((IXmlSerializer<Patient>)this).DeserializeAsync(xmlReader);
										continue;
									case "Location":
										element.Location = await ((IXmlSerializer<Location>)this).DeserializeAsync(xmlReader);
										continue;
									case "Comment":
										// ReadElementContentAsString returns an empty string for
										// an empty element, so an empty Comment reads back as an
										// empty string; only an absent element leaves the property
										// null.
										element.Comment = xmlReader.ReadElementContentAsString();
										continue;
									case "WorkType":
										element.WorkType = await ((IXmlSerializer<DocumentType>)this).DeserializeAsync(xmlReader);
										continue;
									case "ReceiptCode":
										element.ReceiptCode = xmlReader.ReadElementContentAsString();
										continue;
									case "DocumentType":
										element.DocumentType = xmlReader.ReadElementContentAsString();
										continue;
									case "Folder":
										// Folder and Status come back through the Uri helper
										// because the writer stored them as their string form.
										element.Folder = xmlReader.ReadElementContentAsUri();
										continue;
									case "Status":
										element.Status = xmlReader.ReadElementContentAsUri();
										continue;
									case "Actions":
										element.Actions = await this.internalSerializer24.DeserializeAsync(xmlReader);
										continue;
									case "Tags":
										element.Tags = await this.internalSerializer25.DeserializeAsync(xmlReader);
										continue;
									case "Authorizers":
										element.Authorizers = await this.internalSerializer30.DeserializeAsync(xmlReader);
										continue;
									case "CurrentSignature":
										element.CurrentSignature = await ((IXmlSerializer<Authentication>)this).DeserializeAsync(xmlReader);
										continue;
									case "Appends":
										element.Appends = await ((IXmlSerializer<TranscriptionAppends>)this).DeserializeAsync(xmlReader);
										continue;
									case "IsStat":
										element.IsStat = xmlReader.ReadElementContentAsNullableBoolean();
										continue;
									case "DateArchived":
										element.DateArchived = await this.externalSerializer3.DeserializeAsync(xmlReader);
										continue;
									case "ReviewStatus":
										element.ReviewStatus = xmlReader.ReadElementContentAsString();
										continue;
									case "AccountNumber":
										element.AccountNumber = xmlReader.ReadElementContentAsString();
										continue;
									case "AdmitDate":
										element.AdmitDate = await this.externalSerializer3.DeserializeAsync(xmlReader);
										continue;
									case "DischargeDate":
										element.DischargeDate = await this.externalSerializer3.DeserializeAsync(xmlReader);
										continue;
									case "Floor":
										element.Floor = xmlReader.ReadElementContentAsString();
										continue;
									case "Bed":
										element.Bed = xmlReader.ReadElementContentAsString();
										continue;
									case "PatientClass":
										element.PatientClass = xmlReader.ReadElementContentAsString();
										continue;
									case "PatientType":
										element.PatientType = xmlReader.ReadElementContentAsString();
										continue;
									case "AdmittingPhysician":
										element.AdmittingPhysician = xmlReader.ReadElementContentAsString();
										continue;
									case "AttendingPhysician":
										element.AttendingPhysician = xmlReader.ReadElementContentAsString();
										continue;
									case "ConsultingPhysician":
										element.ConsultingPhysician = xmlReader.ReadElementContentAsString();
										continue;
									case "ReferringPhysician":
										element.ReferringPhysician = xmlReader.ReadElementContentAsString();
										continue;
									case "PrimaryCarePhysician":
										element.PrimaryCarePhysician = xmlReader.ReadElementContentAsString();
										continue;
								}
								break;
							// Data is recognised only under this namespace. A Data element in the
							// ShadowSync namespace matches no case above and is skipped.
							case NAMESPACE_UserFields:
								switch (xmlReader.LocalName)
								{
									case "Data":
										element.Data = await ((IXmlSerializer<UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
										continue;
								}
								break;
						}

						await xmlReader.SkipAsync();
						continue;
					// As in the settings reader, reaching an end tag means the Transcription
					// element itself is finished; the reader is left just after it.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return element;
				}

				await xmlReader.SkipAsync();
			}
		}
		#endregion
		#region TranscriptionSearch
		// Writes a TranscriptionSearch into an element the caller has started and closes it at the
		// end. It uses the same null-skipping, namespace-declaration and open-by-caller rules as
		// the Transcription writer.
		async System.Threading.Tasks.Task IXmlSerializer<TranscriptionSearch>.SerializeAsync(TranscriptionSearch element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
			}
			if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
			}

			if (element.AppointmentDate != null)
			{
				xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
				// AppointmentDate and DateDictated are written through this class's own
				// DateRangeConstruct implementation, not through externalSerializer3 as in
				// Transcription, so these two children here take the DateRangeConstruct format.
				await ((IXmlSerializer<DateRangeConstruct>)this).SerializeAsync(element.AppointmentDate, xmlWriter);
			}

			if (element.DateDictated != null)
			{
				xmlWriter.WriteStartElement("DateDictated", NAMESPACE_ShadowSync);
				await ((IXmlSerializer<DateRangeConstruct>)this).SerializeAsync(element.DateDictated, xmlWriter);
			}

			if (element.Client != null)
			{
				// Client, Clinician, Location, WorkType and AdditionalAuthenticator are written as
				// their ToString text, a single value rather than a nested object. Location here
				// is flat text, unlike the nested Location object that the Transcription writer
				// produces.
				xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
			}

			if (element.Clinician != null)
			{
				xmlWriter.WriteElementString("Clinician", NAMESPACE_ShadowSync, element.Clinician.ToString().RemoveInvalidXmlCharacters());
			}

			if (element.Patient != null)
			{
				xmlWriter.WriteStartElement("Patient", NAMESPACE_ShadowSync);
				// Patient, by contrast, is written in full through the Patient serializer, which
				// closes the element opened above.
				await ((IXmlSerializer<Patient>)this).SerializeAsync(element.Patient, xmlWriter);
			}

			if (element.Location != null)
			{
				xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
			}

			if (element.WorkType != null)
			{
				xmlWriter.WriteElementString("WorkType", NAMESPACE_ShadowSync, element.WorkType.ToString().RemoveInvalidXmlCharacters());
			}

			if (element.Data != null)
			{
				xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
				// The UserFields declaration at the top ensures this element is written with the
				// UserFields prefix instead of a generated one.
				await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
			}

			if (element.TID != null)
			{
				// TID is written only when it has a value, as the plain text of that value.
				xmlWriter.WriteElementString("TID", NAMESPACE_ShadowSync, element.TID.Value.ToString());
			}

			if (element.ReceiptCode != null)
			{
				xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_ShadowSync, element.ReceiptCode.RemoveInvalidXmlCharacters());
			}

			if (element.AdditionalAuthenticator != null)
			{
				xmlWriter.WriteElementString("AdditionalAuthenticator", NAMESPACE_ShadowSync, element.AdditionalAuthenticator.ToString().RemoveInvalidXmlCharacters());
			}

			// Closes the element started by the caller; without it the element stays open and the
			// next sibling the caller writes would land inside it.
			xmlWriter.WriteEndElement();
		}
		#endregion
	}
}
