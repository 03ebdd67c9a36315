#pragma warning disable CS8981

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers
{
	public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>, IXmlSerializer<EmulationListenPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<DictationAssociateInfo>, IXmlSerializer<DictationSignatureInfo>, IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>, IXmlSerializer<InTouchUser>, IXmlSerializer<LatentInformation>, IXmlSerializer<DictationLatents>, IXmlSerializer<Record>, IXmlSerializer<WorkflowRequest>, IXmlSerializer<WorkflowRequestJob>, IXmlSerializer<WorkflowCompleteAction>, IXmlSerializer<WorkflowResponse>, IXmlSerializer<WorkflowResponseJob>, IXmlSerializer<WorkflowCompleteResult>, IXmlSerializer<CodigoWorksheet>, IXmlSerializer<CodigoMessage>, IXmlSerializer<CodigoDemographics>, IXmlSerializer<CodigoReceiptAcknowledgment>, IXmlSerializer<DictationSearch>, IXmlSerializer<AzureSpeechToken>, IXmlSerializer<UtteranceBillingLog>, IXmlSerializer<UtteranceBillingLogItem>, IXmlSerializer<STTDraft>, IXmlSerializer<InstaNoteTryItNowInfo>, IXmlSerializer<InstaNoteTryItNowJobInfo>, IXmlSerializer<CorrectionNoteJobInfo>, IXmlSerializer<InstaNoteReprocessJobInfo>, IXmlSerializer<SonioxSpeechToken>, IXmlSerializer<InstaNoteHighlightTermsInfo>, IXmlSerializer<HighlightWords>
	{
		// Shared instance for callers. The nested list serializers need an outer instance in their
		// constructors so that each item goes back through that instance's interface
		// implementations.
		public static readonly XmlModelObjectSerializer Instance = new XmlModelObjectSerializer();
		
		// Writes a List<Associate> as a sequence of Item children in the ShadowSync namespace and
		// reads such a sequence back, handing every single item to the outer
		// IXmlSerializer<Associate>.
		private class __InternalSerializer7 : IXmlSerializer<List<Associate>>
		{
			public async Task SerializeAsync(List<Associate> element, XmlWriter xmlWriter)
			{
				// Declares the ShadowSync prefix on the still-open start tag only when no prefix
				// for that URI is already in scope. XmlWriter accepts attributes only before any
				// child content, so this has to run before the loop writes an Item.
				if((xmlWriter.LookupPrefix("http://solridex.com/ShadowSync") == null))
				{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, "http://solridex.com/ShadowSync");
				}
				foreach(Associate item in ((List<Associate>)(element)))
				{
					// Null entries are dropped rather than written, so a list [a, null, b] comes
					// back from DeserializeAsync as [a, b].
					if((null != item))
					{
						// Item is opened here and closed by the item serializer, matching how the
						// object serializers below end with their own WriteEndElement.
						xmlWriter.WriteStartElement("Item", "http://solridex.com/ShadowSync");
						// The cast picks the Associate implementation out of the many
						// IXmlSerializer<T> interfaces the outer class implements, since those
						// methods are implemented explicitly.
						await ((IXmlSerializer<Associate>)outerClassReference).SerializeAsync(item, xmlWriter);
					}
				}
				// Closes the element the caller opened for the whole list, not an Item. An empty
				// list leaves that element with no children, and DeserializeAsync reads it back as
				// an empty list.
				xmlWriter.WriteEndElement();
			}
			
			/// <summary>
			/// Must be called with the reader on the list's start tag. It returns only after
			/// consuming the matching end tag, so the caller continues on the next node.
			/// </summary>
			public async Task<List<Associate>> DeserializeAsync(XmlReader xmlReader)
			{
				List<Associate> result = new List<Associate>();
				if(!xmlReader.IsStartElement())
					throw new InvalidOperationException();
				
				// IsEmptyElement has to be captured before Read() moves off the start tag; a
				// self-closing list element yields an empty list without entering the loop.
				bool skipProcessing = xmlReader.IsEmptyElement;
				// skip the start element
				if(!xmlReader.Read() || skipProcessing)
				{
					// Also reached when Read() reports the end of input straight after the start
					// tag, giving an empty list.
					return result;
				}
				
				// Every branch moves the reader forward or returns, so each pass looks at a new
				// node until the list's end tag is met.
				while(true)
				{
					switch(xmlReader.NodeType)
					{
						case XmlNodeType.Element:
								{
									// Children in any other namespace are not matched by name and
									// fall through to the skip below.
									if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
									{
										switch(xmlReader.LocalName)
										{
											case "Item":
													{
														// Relies on the item deserializer consuming the
														// whole Item element including its end tag, as the
														// object deserializers in this class do, so the loop
														// resumes on the next sibling.
														Associate item = await ((IXmlSerializer<Associate>)outerClassReference).DeserializeAsync(xmlReader);
														result.Add(item);
														// continue restarts the while loop, skipping the
														// break after the inner switch.
														continue;
													}
											default:
													{
														// An unexpected ShadowSync child is skipped together
														// with its whole subtree, so extra elements from a
														// newer writer do not stop the read.
														await xmlReader.SkipAsync();
														continue;
													}
										}
									}
									await xmlReader.SkipAsync();
									// break only leaves the node-type switch, and the while loop
									// then examines the node after the skipped element.
									break;
								}
						case XmlNodeType.EndElement:
								{
									// Only the list's own end tag arrives here, because child
									// elements are always consumed whole by a deserializer or a
									// skip.
									xmlReader.ReadEndElement();
									return result;
								}
						default:
								{
									// Whitespace, text, comments and other non-element nodes
									// between items are passed over.
									await xmlReader.SkipAsync();
									break;
								}
					}
				}
			}
			
			/// <summary>
			/// Outer serializer through which every item is written and read; it is set once by the
			/// constructor.
			/// </summary>
			private XmlModelObjectSerializer outerClassReference;
			public __InternalSerializer7(XmlModelObjectSerializer outerClassReference)
			{
				this.outerClassReference = outerClassReference;
			}
		}
		
		// Same layout as the Associate list, with each Authentication written and matched as an
		// Item element in the ShadowSync namespace.
		private class __InternalSerializer8 : IXmlSerializer<List<Authentication>>
		{
			public async Task SerializeAsync(List<Authentication> element, XmlWriter xmlWriter)
			{
				if((xmlWriter.LookupPrefix("http://solridex.com/ShadowSync") == null))
				{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, "http://solridex.com/ShadowSync");
				}
				foreach(Authentication item in ((List<Authentication>)(element)))
				{
					if((null != item))
					{
						xmlWriter.WriteStartElement("Item", "http://solridex.com/ShadowSync");
						await ((IXmlSerializer<Authentication>)outerClassReference).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			public async Task<List<Authentication>> DeserializeAsync(XmlReader xmlReader)
			{
				List<Authentication> result = new List<Authentication>();
				if(!xmlReader.IsStartElement())
					throw new InvalidOperationException();
				
				bool skipProcessing = xmlReader.IsEmptyElement;
				// skip the start element
				if(!xmlReader.Read() || skipProcessing)
				{
					return result;
				}
				
				while(true)
				{
					switch(xmlReader.NodeType)
					{
						case XmlNodeType.Element:
								{
									if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
									{
										switch(xmlReader.LocalName)
										{
											case "Item":
													{
														Authentication item = await ((IXmlSerializer<Authentication>)outerClassReference).DeserializeAsync(xmlReader);
														result.Add(item);
														continue;
													}
											default:
													{
														await xmlReader.SkipAsync();
														continue;
													}
										}
									}
									await xmlReader.SkipAsync();
									break;
								}
						case XmlNodeType.EndElement:
								{
									xmlReader.ReadEndElement();
									return result;
								}
						default:
								{
									await xmlReader.SkipAsync();
									break;
								}
					}
				}
			}
			
			private XmlModelObjectSerializer outerClassReference;
			public __InternalSerializer8(XmlModelObjectSerializer outerClassReference)
			{
				this.outerClassReference = outerClassReference;
			}
		}
		
		// Same pattern, except that each CDASection is written and matched as an AvailableSection
		// element rather than an Item.
		private class __InternalSerializer9 : IXmlSerializer<List<CDASection>>
		{
			public async Task SerializeAsync(List<CDASection> element, XmlWriter xmlWriter)
			{
				if((xmlWriter.LookupPrefix("http://solridex.com/ShadowSync") == null))
				{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, "http://solridex.com/ShadowSync");
				}
				foreach(CDASection item in ((List<CDASection>)(element)))
				{
					if((null != item))
					{
						xmlWriter.WriteStartElement("AvailableSection", "http://solridex.com/ShadowSync");
						await ((IXmlSerializer<CDASection>)outerClassReference).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			public async Task<List<CDASection>> DeserializeAsync(XmlReader xmlReader)
			{
				List<CDASection> result = new List<CDASection>();
				if(!xmlReader.IsStartElement())
					throw new InvalidOperationException();
				
				bool skipProcessing = xmlReader.IsEmptyElement;
				// skip the start element
				if(!xmlReader.Read() || skipProcessing)
				{
					return result;
				}
				
				while(true)
				{
					switch(xmlReader.NodeType)
					{
						case XmlNodeType.Element:
								{
									if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
									{
										switch(xmlReader.LocalName)
										{
											// Only AvailableSection children become list entries,
											// so Item elements inside this list are skipped.
											case "AvailableSection":
													{
														CDASection item = await ((IXmlSerializer<CDASection>)outerClassReference).DeserializeAsync(xmlReader);
														result.Add(item);
														continue;
													}
											default:
													{
														await xmlReader.SkipAsync();
														continue;
													}
										}
									}
									await xmlReader.SkipAsync();
									break;
								}
						case XmlNodeType.EndElement:
								{
									xmlReader.ReadEndElement();
									return result;
								}
						default:
								{
									await xmlReader.SkipAsync();
									break;
								}
					}
				}
			}
			
			private XmlModelObjectSerializer outerClassReference;
			public __InternalSerializer9(XmlModelObjectSerializer outerClassReference)
			{
				this.outerClassReference = outerClassReference;
			}
		}
		
		// Lists of Codigo messages are written without the ShadowSync namespace. Children are
		// Message elements opened with a null namespace, no xmlns declaration is added, and
		// reading matches Message by local name alone.
		private class __InternalSerializer10 : IXmlSerializer<List<CodigoMessage>>
		{
			public async Task SerializeAsync(List<CodigoMessage> element, XmlWriter xmlWriter)
			{
				foreach(CodigoMessage item in ((List<CodigoMessage>)(element)))
				{
					if((null != item))
					{
						xmlWriter.WriteStartElement("Message", null);
						await ((IXmlSerializer<CodigoMessage>)outerClassReference).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			public async Task<List<CodigoMessage>> DeserializeAsync(XmlReader xmlReader)
			{
				List<CodigoMessage> result = new List<CodigoMessage>();
				if(!xmlReader.IsStartElement())
					throw new InvalidOperationException();
				
				bool skipProcessing = xmlReader.IsEmptyElement;
				// skip the start element
				if(!xmlReader.Read() || skipProcessing)
				{
					return result;
				}
				
				while(true)
				{
					switch(xmlReader.NodeType)
					{
						case XmlNodeType.Element:
								{
									// Unlike the ShadowSync lists there is no namespace test, so a
									// Message element in any namespace is read as an item. Both
									// branches continue, which is why this case needs no break.
									switch(xmlReader.LocalName)
									{
										case "Message":
												{
													CodigoMessage item = await ((IXmlSerializer<CodigoMessage>)outerClassReference).DeserializeAsync(xmlReader);
													result.Add(item);
													continue;
												}
										default:
												{
													await xmlReader.SkipAsync();
													continue;
												}
									}
								}
						case XmlNodeType.EndElement:
								{
									xmlReader.ReadEndElement();
									return result;
								}
						default:
								{
									await xmlReader.SkipAsync();
									break;
								}
					}
				}
			}
			
			private XmlModelObjectSerializer outerClassReference;
			public __InternalSerializer10(XmlModelObjectSerializer outerClassReference)
			{
				this.outerClassReference = outerClassReference;
			}
		}
		
		// Same namespace-free layout as the message list, with each CodigoReceiptAcknowledgment
		// written and matched as an Acknowledgment element.
		private class __InternalSerializer11 : IXmlSerializer<List<CodigoReceiptAcknowledgment>>
		{
			public async Task SerializeAsync(List<CodigoReceiptAcknowledgment> element, XmlWriter xmlWriter)
			{
				foreach(CodigoReceiptAcknowledgment item in ((List<CodigoReceiptAcknowledgment>)(element)))
				{
					if((null != item))
					{
						xmlWriter.WriteStartElement("Acknowledgment", null);
						await ((IXmlSerializer<CodigoReceiptAcknowledgment>)outerClassReference).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			public async Task<List<CodigoReceiptAcknowledgment>> DeserializeAsync(XmlReader xmlReader)
			{
				List<CodigoReceiptAcknowledgment> result = new List<CodigoReceiptAcknowledgment>();
				if(!xmlReader.IsStartElement())
					throw new InvalidOperationException();
				
				bool skipProcessing = xmlReader.IsEmptyElement;
				// skip the start element
				if(!xmlReader.Read() || skipProcessing)
				{
					return result;
				}
				
				while(true)
				{
					switch(xmlReader.NodeType)
					{
						case XmlNodeType.Element:
								{
									switch(xmlReader.LocalName)
									{
										// Acknowledgment is matched by local name in any
										// namespace, mirroring the null namespace used when
										// writing.
										case "Acknowledgment":
												{
													CodigoReceiptAcknowledgment item = await ((IXmlSerializer<CodigoReceiptAcknowledgment>)outerClassReference).DeserializeAsync(xmlReader);
													result.Add(item);
													continue;
												}
										default:
												{
													await xmlReader.SkipAsync();
													continue;
												}
									}
								}
						case XmlNodeType.EndElement:
								{
									xmlReader.ReadEndElement();
									return result;
								}
						default:
								{
									await xmlReader.SkipAsync();
									break;
								}
					}
				}
			}
			
			private XmlModelObjectSerializer outerClassReference;
			public __InternalSerializer11(XmlModelObjectSerializer outerClassReference)
			{
				this.outerClassReference = outerClassReference;
			}
		}
		
		private partial class __InternalSerializer12 : IXmlSerializer<List<DeviceFolder>>
		{
			/// <summary>
			/// Writes each non-null DeviceFolder as a Folder element with no namespace and closes
			/// the caller's list element afterwards, in the same way as the other list writers.
			/// </summary>
			public async Task SerializeAsync(List<DeviceFolder> element, XmlWriter xmlWriter)
			{
				foreach(DeviceFolder item in ((List<DeviceFolder>)(element)))
				{
					if((null != item))
					{
						xmlWriter.WriteStartElement("Folder", null);
						await ((IXmlSerializer<DeviceFolder>)outerClassReference).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			private XmlModelObjectSerializer outerClassReference;
			public __InternalSerializer12(XmlModelObjectSerializer outerClassReference)
			{
				this.outerClassReference = outerClassReference;
			}
		}
		
		// Writes each field as a text child only when it is set. A missing value produces no
		// element, and DeserializeAsync then leaves that property as the new object has it.
		async Task IXmlSerializer<InstaNoteReprocessJobInfo>.SerializeAsync(InstaNoteReprocessJobInfo element, XmlWriter xmlWriter)
		{
			if((xmlWriter.LookupPrefix("http://solridex.com/ShadowSync") == null))
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, "http://solridex.com/ShadowSync");
			}
			if((null != element.DocumentType))
			{
				// Uri fields are written as their ToString() text and read back with
				// ReadElementContentAsUri.
				xmlWriter.WriteElementString("DocumentType", "http://solridex.com/ShadowSync", ((System.Uri)(element.DocumentType)).ToString().RemoveInvalidXmlCharacters());
			}
			if((null != element.Location))
			{
				xmlWriter.WriteElementString("Location", "http://solridex.com/ShadowSync", ((System.Uri)(element.Location)).ToString().RemoveInvalidXmlCharacters());
			}
			if((null != element.Author))
			{
				xmlWriter.WriteElementString("Author", "http://solridex.com/ShadowSync", ((System.Uri)(element.Author)).ToString().RemoveInvalidXmlCharacters());
			}
			if(null != element.STTDraftContent)
			{
				xmlWriter.WriteElementString("STTDraftContent", "http://solridex.com/ShadowSync", ((System.String)(element.STTDraftContent)).RemoveInvalidXmlCharacters());
			}
			if(element.DraftFormatID.HasValue)
			{
				// Written only when the nullable has a value, so a value of 3 appears as the text
				// 3 inside DraftFormatID, while null writes nothing.
				xmlWriter.WriteElementString("DraftFormatID", "http://solridex.com/ShadowSync", (element.DraftFormatID.Value).ToString());
			}
			// Closes the element the caller opened for this object, completing the
			// open-then-delegate contract used throughout.
			xmlWriter.WriteEndElement();
		}
		
		// Children may come in any order. A repeated child overwrites the earlier value, unknown
		// or foreign-namespace children are skipped, and an empty element returns a fresh object
		// with nothing set.
		async Task<InstaNoteReprocessJobInfo> IXmlSerializer<InstaNoteReprocessJobInfo>.DeserializeAsync(XmlReader xmlReader)
		{
			InstaNoteReprocessJobInfo result = new InstaNoteReprocessJobInfo();
			if(!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			
			bool skipProcessing = xmlReader.IsEmptyElement;
			// skip the start element
			if(!xmlReader.Read() || skipProcessing)
			{
				return result;
			}
			
			while(true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
							{
								if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
									switch(xmlReader.LocalName)
									{
										case "DocumentType":
												{
													result.DocumentType = xmlReader.ReadElementContentAsUri();
													continue;
												}
										case "Location":
												{
													result.Location = xmlReader.ReadElementContentAsUri();
													continue;
												}
										case "Author":
												{
													result.Author = xmlReader.ReadElementContentAsUri();
													continue;
												}
										case "STTDraftContent":
												{
													// ReadElementContentAsString reads the text and
													// moves past the element's end tag, so the loop
													// continues on the next sibling without another
													// Read.
													result.STTDraftContent = xmlReader.ReadElementContentAsString();
													continue;
												}
										case "DraftFormatID":
												{
													// Pairs with the HasValue check in SerializeAsync: a
													// missing DraftFormatID element leaves the property
													// unset.
													result.DraftFormatID = xmlReader.ReadElementContentAsNullableInt32();
													continue;
												}
										default:
												{
													await xmlReader.SkipAsync();
													continue;
												}
									}
								}
								await xmlReader.SkipAsync();
								break;
							}
					case XmlNodeType.EndElement:
							{
								xmlReader.ReadEndElement();
								return result;
							}
					default:
							{
								await xmlReader.SkipAsync();
								break;
							}
				}
			}
		}
		
		// Token and RegionUrl are plain text children. ExpirationDate is written only when it has
		// a value, and its content is handed to externalSerializer0 after its start tag is opened
		// here.
		async Task IXmlSerializer<SonioxSpeechToken>.SerializeAsync(SonioxSpeechToken element, XmlWriter xmlWriter)
		{
			if((xmlWriter.LookupPrefix("http://solridex.com/ShadowSync") == null))
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, "http://solridex.com/ShadowSync");
			}
			if(null != element.Token)
			{
				xmlWriter.WriteElementString("Token", "http://solridex.com/ShadowSync", ((System.String)(element.Token)).RemoveInvalidXmlCharacters());
			}
			if((null != element.RegionUrl))
			{
				xmlWriter.WriteElementString("RegionUrl", "http://solridex.com/ShadowSync", ((System.Uri)(element.RegionUrl)).ToString().RemoveInvalidXmlCharacters());
			}
			if(element.ExpirationDate.HasValue)
			{
				xmlWriter.WriteStartElement("ExpirationDate", "http://solridex.com/ShadowSync");
				// The nullable value itself is passed on, and externalSerializer0 is left to write
				// the content inside ExpirationDate.
				await externalSerializer0.SerializeAsync(element.ExpirationDate, xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}
		
		async Task<SonioxSpeechToken> IXmlSerializer<SonioxSpeechToken>.DeserializeAsync(XmlReader xmlReader)
		{
			SonioxSpeechToken result = new SonioxSpeechToken();
			if(!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			
			bool skipProcessing = xmlReader.IsEmptyElement;
			// skip the start element
			if(!xmlReader.Read() || skipProcessing)
			{
				return result;
			}
			
			while(true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
							{
								if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
									switch(xmlReader.LocalName)
									{
										case "Token":
												{
													result.Token = xmlReader.ReadElementContentAsString();
													continue;
												}
										case "RegionUrl":
												{
													result.RegionUrl = xmlReader.ReadElementContentAsUri();
													continue;
												}
										case "ExpirationDate":
												{
													// Reading goes through the same externalSerializer0
													// that wrote the value, so the ExpirationDate format
													// stays matched between both directions.
													result.ExpirationDate = await externalSerializer0.DeserializeAsync(xmlReader);
													continue;
												}
										default:
												{
													await xmlReader.SkipAsync();
													continue;
												}
									}
								}
								await xmlReader.SkipAsync();
								break;
							}
					case XmlNodeType.EndElement:
							{
								xmlReader.ReadEndElement();
								return result;
							}
					default:
							{
								await xmlReader.SkipAsync();
								break;
							}
				}
			}
		}
		
		// Two optional children are written: DraftContent as text and Client as a Uri string, each
		// only when it is non-null.
		async Task IXmlSerializer<InstaNoteHighlightTermsInfo>.SerializeAsync(InstaNoteHighlightTermsInfo element, XmlWriter xmlWriter)
		{
			if((xmlWriter.LookupPrefix("http://solridex.com/ShadowSync") == null))
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, "http://solridex.com/ShadowSync");
			}
			if(null != element.DraftContent)
			{
				xmlWriter.WriteElementString("DraftContent", "http://solridex.com/ShadowSync", ((System.String)(element.DraftContent)).RemoveInvalidXmlCharacters());
			}
			if((null != element.Client))
			{
				xmlWriter.WriteElementString("Client", "http://solridex.com/ShadowSync", ((System.Uri)(element.Client)).ToString().RemoveInvalidXmlCharacters());
			}
			xmlWriter.WriteEndElement();
		}
		
		// Fills DraftContent and Client from children matched by local name; anything else inside
		// the element is skipped.
		async Task<InstaNoteHighlightTermsInfo> IXmlSerializer<InstaNoteHighlightTermsInfo>.DeserializeAsync(XmlReader xmlReader)
		{
			InstaNoteHighlightTermsInfo result = new InstaNoteHighlightTermsInfo();
			if(!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			
			bool skipProcessing = xmlReader.IsEmptyElement;
			// skip the start element
			if(!xmlReader.Read() || skipProcessing)
			{
				return result;
			}
			
			while(true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
							{
								if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
									switch(xmlReader.LocalName)
									{
										case "DraftContent":
												{
													result.DraftContent = xmlReader.ReadElementContentAsString();
													continue;
												}
										case "Client":
												{
													result.Client = xmlReader.ReadElementContentAsUri();
													continue;
												}
										default:
												{
													await xmlReader.SkipAsync();
													continue;
												}
									}
								}
								await xmlReader.SkipAsync();
								break;
							}
					case XmlNodeType.EndElement:
							{
								xmlReader.ReadEndElement();
								return result;
							}
					default:
							{
								await xmlReader.SkipAsync();
								break;
							}
				}
			}
		}
		
		// Only the Words collection is written. When Words is null the HighlightWords element is
		// closed with no children, and reading it back leaves Words as a new HighlightWords has
		// it.
		async Task IXmlSerializer<HighlightWords>.SerializeAsync(HighlightWords element, XmlWriter xmlWriter)
		{
			if((xmlWriter.LookupPrefix("http://solridex.com/ShadowSync") == null))
			{
				xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, "http://solridex.com/ShadowSync");
			}
			if((null != element.Words))
			{
				xmlWriter.WriteStartElement("Words", "http://solridex.com/ShadowSync");
				// Opens Words and hands the collection to internalSerializer29, the same
				// open-then-delegate step the list serializers above use for each item.
				await internalSerializer29.SerializeAsync(element.Words, xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}
		
		async Task<HighlightWords> IXmlSerializer<HighlightWords>.DeserializeAsync(XmlReader xmlReader)
		{
			HighlightWords result = new HighlightWords();
			if(!xmlReader.IsStartElement())
				throw new InvalidOperationException();
			
			bool skipProcessing = xmlReader.IsEmptyElement;
			// skip the start element
			if(!xmlReader.Read() || skipProcessing)
			{
				return result;
			}
			
			while(true)
			{
				switch(xmlReader.NodeType)
				{
					case XmlNodeType.Element:
							{
								if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
									switch(xmlReader.LocalName)
									{
										case "Words":
												{
													// Reading goes through the same internalSerializer29
													// that wrote the collection, so the element layout
													// of Words is defined in one place for both
													// directions.
													result.Words = await internalSerializer29.DeserializeAsync(xmlReader);
													continue;
												}
										default:
												{
													await xmlReader.SkipAsync();
													continue;
												}
									}
								}
								await xmlReader.SkipAsync();
								break;
							}
					case XmlNodeType.EndElement:
							{
								// Consumes the HighlightWords end tag, leaving the reader on the
								// node that follows it for the caller.
								xmlReader.ReadEndElement();
								return result;
							}
					default:
							{
								await xmlReader.SkipAsync();
								break;
							}
				}
			}
		}
	}
}
