/*
 * Converts lists of model objects to and from XML, with one nested serializer for each element
 * type, each a private class inside the outer XmlModelObjectSerializer. Each list serializer
 * handles only the wrapper element and its children. It passes each child element to the outer
 * serializer, cast to IXmlSerializer of the item type, which writes and reads the item's contents.
 * Writing assumes the caller has already opened the wrapper: the list writer adds one child start
 * tag per non-null item, lets the item serializer fill it, then writes one end element. Reading
 * starts on the wrapper's start tag and returns after consuming its end tag. Some lists put their
 * children in the ShadowSync namespace and check it when reading; the others match children by
 * local name only.
 */
using System;
using System.Collections.Generic;
using Solridex.Core;
using System.Xml;
using Solridex.ShadowSync.Model;
using System.Threading.Tasks;
namespace Solridex.ShadowSync.Model.Serializers {
	public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>, IXmlSerializer<EmulationListenPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<DictationAssociateInfo>, IXmlSerializer<DictationSignatureInfo>, IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>, IXmlSerializer<InTouchUser>, IXmlSerializer<LatentInformation>, IXmlSerializer<DictationLatents>, IXmlSerializer<Record>, IXmlSerializer<WorkflowRequest>, IXmlSerializer<WorkflowRequestJob>, IXmlSerializer<WorkflowCompleteAction>, IXmlSerializer<WorkflowResponse>, IXmlSerializer<WorkflowResponseJob>, IXmlSerializer<WorkflowCompleteResult>, IXmlSerializer<CodigoWorksheet>, IXmlSerializer<CodigoMessage>, IXmlSerializer<CodigoDemographics>, IXmlSerializer<CodigoReceiptAcknowledgment>, IXmlSerializer<DictationSearch>, IXmlSerializer<AzureSpeechToken>, IXmlSerializer<UtteranceBillingLog>, IXmlSerializer<UtteranceBillingLogItem>, IXmlSerializer<STTDraft>, IXmlSerializer<InstaNoteTryItNowInfo>, IXmlSerializer<InstaNoteTryItNowJobInfo>, IXmlSerializer<CorrectionNoteJobInfo>, IXmlSerializer<InstaNoteReprocessJobInfo>, IXmlSerializer<SonioxSpeechToken>, IXmlSerializer<InstaNoteHighlightTermsInfo>, IXmlSerializer<HighlightWords> {
#region __InternalSerializer12
		private sealed partial class __InternalSerializer12 : IXmlSerializer<List<DeviceFolder>> {
			/// <summary>
			/// Reads a wrapper whose Folder children become DeviceFolder items, in document order,
			/// each read by the object held in outerClassReference. For example,
			/// &lt;Folders&gt;&lt;Folder/&gt;&lt;!--x--&gt;&lt;Other/&gt;&lt;Folder/&gt;&lt;/Folders&gt;
			/// yields two items, because the comment and Other are skipped.
			/// </summary>
			async System.Threading.Tasks.Task<List<DeviceFolder>> IXmlSerializer<List<DeviceFolder>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<DeviceFolder> data = new List<DeviceFolder>();
				// IsStartElement skips whitespace, comments and processing instructions, and is
				// false unless the next content node is a start tag. A reader left on text or an
				// end tag therefore throws here instead of returning a list.
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				// The flag must be captured before Read, because Read moves off the wrapper and
				// the property then describes a different node. A self-closing <Folders/> has no
				// end tag, so without the flag the loop below would run past the wrapper.
				bool isEmpty = xmlReader.IsEmptyElement;
				// Read returns false at the end of input. In both cases the result is an empty
				// list, never null.
				if(!xmlReader.Read() || isEmpty) return data;
				// The loop exits only through the EndElement case. The skip branches each consume
				// at least one node, so the reader keeps moving forward.
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							#pragma warning disable 612, 618
							string namespaceURI = xmlReader.NamespaceURI;
							#pragma warning restore 612, 618
							// Matching uses the local name only; the namespace read above is not
							// compared, so Folder children in any namespace are accepted.
							if (xmlReader.LocalName == "Folder")
							{
								// The item deserializer is called with the reader on the Folder
								// start tag and has to leave it past that element, because the
								// loop next inspects whatever node follows.
								DeviceFolder tempElement3 = await (outerClassReference as IXmlSerializer<DeviceFolder>).DeserializeAsync(xmlReader);
								data.Add(tempElement3);
							}
							else
							{
								// SkipAsync on an element passes its whole subtree, so Folder
								// elements nested inside an unknown child are never added.
								await xmlReader.SkipAsync();
							}
							break;
						// Child elements are consumed whole by the branches above, so any end tag
						// reached here belongs to the wrapper. ReadEndElement checks it and moves
						// past it.
						case XmlNodeType.EndElement:
							xmlReader.ReadEndElement();
							return data;
						// Text, whitespace, comments and other non-element nodes between children
						// are stepped over one at a time.
						default:
							await xmlReader.SkipAsync();
							break;
					}
				}
			}
		}
#endregion
#region __InternalSerializer13
		// List serializer for DeviceFolderConfigurationOption items, written as Option children
		// with no namespace. It uses the same read loop as the Folder list above.
		private sealed class __InternalSerializer13 : IXmlSerializer<List<DeviceFolderConfigurationOption>> {
			/// <summary>
			/// The outer serializer, which reads and writes each item's own content. The
			/// constructor sets it once and every item uses it.
			/// </summary>
			private XmlModelObjectSerializer parent;
			public __InternalSerializer13(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			/// <summary>
			/// Writes into a wrapper element the caller has already started. The element argument
			/// must not be null, because foreach over a null list throws NullReferenceException.
			/// </summary>
			async System.Threading.Tasks.Task IXmlSerializer<List<DeviceFolderConfigurationOption>>.SerializeAsync(List<DeviceFolderConfigurationOption> element, System.Xml.XmlWriter xmlWriter) {
				foreach(var item in element)
					{
						// Null entries are left out of the output, so a list with nulls reads back
						// shorter: [a, null, b] writes two Option children and deserializes to two
						// items.
						if(item != null)
						{
							// Only the start tag is written here and nothing in this loop closes
							// it. The item serializer has to write the matching end element, or
							// the output will not nest correctly.
							xmlWriter.WriteStartElement("Option", null);
							await (parent as IXmlSerializer<DeviceFolderConfigurationOption>).SerializeAsync(item, xmlWriter);
						}
					}
				// Closes the innermost open element, which is the caller's wrapper only if every
				// item element was closed. For an empty list this is the only call, and the writer
				// may emit the wrapper as a self-closing tag.
				xmlWriter.WriteEndElement();
			}
			/// <summary>
			/// Mirrors the writer: each Option child becomes one item, other children are skipped,
			/// and a self-closing wrapper gives an empty list.
			/// </summary>
			async System.Threading.Tasks.Task<List<DeviceFolderConfigurationOption>> IXmlSerializer<List<DeviceFolderConfigurationOption>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<DeviceFolderConfigurationOption> data = new List<DeviceFolderConfigurationOption>();
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				bool isEmpty = xmlReader.IsEmptyElement;
				if(!xmlReader.Read() || isEmpty) return data;
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							#pragma warning disable 612, 618
							string namespaceURI = xmlReader.NamespaceURI;
							#pragma warning restore 612, 618
							// As in the Folder list, only the local name decides whether a child
							// is an item.
							if (xmlReader.LocalName == "Option")
							{
								DeviceFolderConfigurationOption tempElement3 = await (parent as IXmlSerializer<DeviceFolderConfigurationOption>).DeserializeAsync(xmlReader);
								data.Add(tempElement3);
							}
							else
							{
								await xmlReader.SkipAsync();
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
			}
		}
#endregion
#region __InternalSerializer14
		// List serializer for DictationAssociateInfo with Associate children in no namespace.
		// Writing and reading work like the Option list above; only the element name and item type
		// differ.
		private sealed class __InternalSerializer14 : IXmlSerializer<List<DictationAssociateInfo>> {
			private XmlModelObjectSerializer parent;
			public __InternalSerializer14(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			async System.Threading.Tasks.Task IXmlSerializer<List<DictationAssociateInfo>>.SerializeAsync(List<DictationAssociateInfo> element, System.Xml.XmlWriter xmlWriter) {
				foreach(var item in element)
					{
						if(item != null)
						{
							// This tag name must equal the one the read loop looks for, or written
							// items would be skipped when read back.
							xmlWriter.WriteStartElement("Associate", null);
							await (parent as IXmlSerializer<DictationAssociateInfo>).SerializeAsync(item, xmlWriter);
						}
					}
				xmlWriter.WriteEndElement();
			}
			/// <summary>
			/// Children other than Associate are skipped, as are non-element nodes. The list keeps
			/// the order of the Associate elements.
			/// </summary>
			async System.Threading.Tasks.Task<List<DictationAssociateInfo>> IXmlSerializer<List<DictationAssociateInfo>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<DictationAssociateInfo> data = new List<DictationAssociateInfo>();
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				bool isEmpty = xmlReader.IsEmptyElement;
				if(!xmlReader.Read() || isEmpty) return data;
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							#pragma warning disable 612, 618
							string namespaceURI = xmlReader.NamespaceURI;
							#pragma warning restore 612, 618
							if (xmlReader.LocalName == "Associate")
							{
								DictationAssociateInfo tempElement3 = await (parent as IXmlSerializer<DictationAssociateInfo>).DeserializeAsync(xmlReader);
								data.Add(tempElement3);
							}
							else
							{
								await xmlReader.SkipAsync();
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
			}
		}
#endregion
#region __InternalSerializer15
		// Same shape for DictationOrderInfo, with Order as the child tag for both writing and
		// reading.
		private sealed class __InternalSerializer15 : IXmlSerializer<List<DictationOrderInfo>> {
			private XmlModelObjectSerializer parent;
			public __InternalSerializer15(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			/// <summary>
			/// As in the other writers, nulls are dropped and the final WriteEndElement closes the
			/// caller's wrapper.
			/// </summary>
			async System.Threading.Tasks.Task IXmlSerializer<List<DictationOrderInfo>>.SerializeAsync(List<DictationOrderInfo> element, System.Xml.XmlWriter xmlWriter) {
				foreach(var item in element)
					{
						if(item != null)
						{
							xmlWriter.WriteStartElement("Order", null);
							await (parent as IXmlSerializer<DictationOrderInfo>).SerializeAsync(item, xmlWriter);
						}
					}
				xmlWriter.WriteEndElement();
			}
			async System.Threading.Tasks.Task<List<DictationOrderInfo>> IXmlSerializer<List<DictationOrderInfo>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<DictationOrderInfo> data = new List<DictationOrderInfo>();
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				bool isEmpty = xmlReader.IsEmptyElement;
				if(!xmlReader.Read() || isEmpty) return data;
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							#pragma warning disable 612, 618
							string namespaceURI = xmlReader.NamespaceURI;
							#pragma warning restore 612, 618
							if (xmlReader.LocalName == "Order")
							{
								DictationOrderInfo tempElement3 = await (parent as IXmlSerializer<DictationOrderInfo>).DeserializeAsync(xmlReader);
								data.Add(tempElement3);
							}
							else
							{
								await xmlReader.SkipAsync();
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
			}
		}
#endregion
#region __InternalSerializer16
		// Same shape for DictationSignatureInfo, with Signer children.
		private sealed class __InternalSerializer16 : IXmlSerializer<List<DictationSignatureInfo>> {
			private XmlModelObjectSerializer parent;
			public __InternalSerializer16(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			async System.Threading.Tasks.Task IXmlSerializer<List<DictationSignatureInfo>>.SerializeAsync(List<DictationSignatureInfo> element, System.Xml.XmlWriter xmlWriter) {
				foreach(var item in element)
					{
						if(item != null)
						{
							xmlWriter.WriteStartElement("Signer", null);
							await (parent as IXmlSerializer<DictationSignatureInfo>).SerializeAsync(item, xmlWriter);
						}
					}
				xmlWriter.WriteEndElement();
			}
			/// <summary>
			/// Reads every Signer child in order. For
			/// &lt;X&gt;&lt;Signer/&gt;&lt;Signer/&gt;&lt;/X&gt; the result has two entries, each
			/// built by the outer serializer.
			/// </summary>
			async System.Threading.Tasks.Task<List<DictationSignatureInfo>> IXmlSerializer<List<DictationSignatureInfo>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<DictationSignatureInfo> data = new List<DictationSignatureInfo>();
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				bool isEmpty = xmlReader.IsEmptyElement;
				if(!xmlReader.Read() || isEmpty) return data;
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							#pragma warning disable 612, 618
							string namespaceURI = xmlReader.NamespaceURI;
							#pragma warning restore 612, 618
							if (xmlReader.LocalName == "Signer")
							{
								DictationSignatureInfo tempElement3 = await (parent as IXmlSerializer<DictationSignatureInfo>).DeserializeAsync(xmlReader);
								data.Add(tempElement3);
							}
							else
							{
								await xmlReader.SkipAsync();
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
			}
		}
#endregion
#region __InternalSerializer17
		// List serializer for LatentInformation whose Latent children are in the ShadowSync
		// namespace. Unlike the lists above, it declares that namespace when writing and checks it
		// when reading.
		private sealed class __InternalSerializer17 : IXmlSerializer<List<LatentInformation>> {
			private XmlModelObjectSerializer parent;
			public __InternalSerializer17(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			async System.Threading.Tasks.Task IXmlSerializer<List<LatentInformation>>.SerializeAsync(List<LatentInformation> element, System.Xml.XmlWriter xmlWriter) {
				// The prefix lookup shows whether an enclosing element already has a prefix for
				// ShadowSync in scope. A declaration is added only when none is found.
				if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				{
					// Written as an attribute, so it goes on the caller's wrapper start tag, which
					// is still open. It must come before the first child start tag, because after
					// that no more attributes can be written on the wrapper.
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
				}
				foreach(var item in element)
					{
						if(item != null)
						{
							// Passing the namespace lets the writer qualify each child with the
							// prefix in scope for that URI.
							xmlWriter.WriteStartElement("Latent", NAMESPACE_ShadowSync);
							await (parent as IXmlSerializer<LatentInformation>).SerializeAsync(item, xmlWriter);
						}
					}
				xmlWriter.WriteEndElement();
			}
			/// <summary>
			/// Unlike the lists without a namespace, a Latent child in a different namespace, or in
			/// none, is skipped instead of read.
			/// </summary>
			async System.Threading.Tasks.Task<List<LatentInformation>> IXmlSerializer<List<LatentInformation>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<LatentInformation> data = new List<LatentInformation>();
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				bool isEmpty = xmlReader.IsEmptyElement;
				if(!xmlReader.Read() || isEmpty) return data;
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							// Compares the resolved namespace URI, not the prefix, so any prefix
							// bound to the same URI is accepted.
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
							{
								if (xmlReader.LocalName == "Latent")
								{
									LatentInformation tempElement3 = await (parent as IXmlSerializer<LatentInformation>).DeserializeAsync(xmlReader);
									data.Add(tempElement3);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else 
							{
								// Elements from other namespaces are skipped whole, including
								// their descendants.
								await xmlReader.SkipAsync();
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
			}
		}
#endregion
#region __InternalSerializer18
		// Same namespaced shape for OptionalVariable, with Item children in the ShadowSync
		// namespace.
		private sealed class __InternalSerializer18 : IXmlSerializer<List<OptionalVariable>> {
			private XmlModelObjectSerializer parent;
			public __InternalSerializer18(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			async System.Threading.Tasks.Task IXmlSerializer<List<OptionalVariable>>.SerializeAsync(List<OptionalVariable> element, System.Xml.XmlWriter xmlWriter) {
				if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
				}
				foreach(var item in element)
					{
						if(item != null)
						{
							// The read loop requires this namespace-qualified Item tag; an Item
							// without the namespace would not be read back.
							xmlWriter.WriteStartElement("Item", NAMESPACE_ShadowSync);
							await (parent as IXmlSerializer<OptionalVariable>).SerializeAsync(item, xmlWriter);
						}
					}
				xmlWriter.WriteEndElement();
			}
			async System.Threading.Tasks.Task<List<OptionalVariable>> IXmlSerializer<List<OptionalVariable>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<OptionalVariable> data = new List<OptionalVariable>();
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				bool isEmpty = xmlReader.IsEmptyElement;
				if(!xmlReader.Read() || isEmpty) return data;
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							// Both checks must pass: the namespace URI first, then the local name
							// Item.
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
							{
								if (xmlReader.LocalName == "Item")
								{
									OptionalVariable tempElement3 = await (parent as IXmlSerializer<OptionalVariable>).DeserializeAsync(xmlReader);
									data.Add(tempElement3);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else 
							{
								await xmlReader.SkipAsync();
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
			}
		}
#endregion
#region __InternalSerializer19
		// PatientOrder list with PatientOrder children in no namespace. Reading matches by local
		// name only, like the Folder and Option lists.
		private sealed class __InternalSerializer19 : IXmlSerializer<List<PatientOrder>> {
			private XmlModelObjectSerializer parent;
			public __InternalSerializer19(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			async System.Threading.Tasks.Task IXmlSerializer<List<PatientOrder>>.SerializeAsync(List<PatientOrder> element, System.Xml.XmlWriter xmlWriter) {
				foreach(var item in element)
					{
						if(item != null)
						{
							xmlWriter.WriteStartElement("PatientOrder", null);
							await (parent as IXmlSerializer<PatientOrder>).SerializeAsync(item, xmlWriter);
						}
					}
				xmlWriter.WriteEndElement();
			}
			async System.Threading.Tasks.Task<List<PatientOrder>> IXmlSerializer<List<PatientOrder>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<PatientOrder> data = new List<PatientOrder>();
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				bool isEmpty = xmlReader.IsEmptyElement;
				if(!xmlReader.Read() || isEmpty) return data;
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							#pragma warning disable 612, 618
							string namespaceURI = xmlReader.NamespaceURI;
							#pragma warning restore 612, 618
							if (xmlReader.LocalName == "PatientOrder")
							{
								PatientOrder tempElement3 = await (parent as IXmlSerializer<PatientOrder>).DeserializeAsync(xmlReader);
								data.Add(tempElement3);
							}
							else
							{
								await xmlReader.SkipAsync();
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
			}
		}
#endregion
#region __InternalSerializer20
		// QAFeedbackRating list using namespaced Item children, the same tag as the
		// OptionalVariable list. The XML alone does not tell the two apart; which serializer the
		// caller picks decides the item type.
		private sealed class __InternalSerializer20 : IXmlSerializer<List<QAFeedbackRating>> {
			private XmlModelObjectSerializer parent;
			public __InternalSerializer20(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			async System.Threading.Tasks.Task IXmlSerializer<List<QAFeedbackRating>>.SerializeAsync(List<QAFeedbackRating> element, System.Xml.XmlWriter xmlWriter) {
				if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
				}
				foreach(var item in element)
					{
						if(item != null)
						{
							// The namespace check above runs once per list call, so all items
							// share the wrapper's declaration instead of each getting its own.
							xmlWriter.WriteStartElement("Item", NAMESPACE_ShadowSync);
							await (parent as IXmlSerializer<QAFeedbackRating>).SerializeAsync(item, xmlWriter);
						}
					}
				xmlWriter.WriteEndElement();
			}
			async System.Threading.Tasks.Task<List<QAFeedbackRating>> IXmlSerializer<List<QAFeedbackRating>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<QAFeedbackRating> data = new List<QAFeedbackRating>();
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				bool isEmpty = xmlReader.IsEmptyElement;
				if(!xmlReader.Read() || isEmpty) return data;
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							// An Item child in another namespace is skipped whole.
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
							{
								if (xmlReader.LocalName == "Item")
								{
									QAFeedbackRating tempElement3 = await (parent as IXmlSerializer<QAFeedbackRating>).DeserializeAsync(xmlReader);
									data.Add(tempElement3);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else 
							{
								await xmlReader.SkipAsync();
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
			}
		}
#endregion
#region __InternalSerializer21
		// UtteranceBillingLogItem list with Utterance children in the ShadowSync namespace.
		private sealed class __InternalSerializer21 : IXmlSerializer<List<UtteranceBillingLogItem>> {
			private XmlModelObjectSerializer parent;
			public __InternalSerializer21(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			async System.Threading.Tasks.Task IXmlSerializer<List<UtteranceBillingLogItem>>.SerializeAsync(List<UtteranceBillingLogItem> element, System.Xml.XmlWriter xmlWriter) {
				if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
				}
				foreach(var item in element)
					{
						if(item != null)
						{
							// Each non-null log item becomes one Utterance child; a list of three
							// entries with one null writes two children.
							xmlWriter.WriteStartElement("Utterance", NAMESPACE_ShadowSync);
							await (parent as IXmlSerializer<UtteranceBillingLogItem>).SerializeAsync(item, xmlWriter);
						}
					}
				xmlWriter.WriteEndElement();
			}
			async System.Threading.Tasks.Task<List<UtteranceBillingLogItem>> IXmlSerializer<List<UtteranceBillingLogItem>>.DeserializeAsync(System.Xml.XmlReader xmlReader)  {
				List<UtteranceBillingLogItem> data = new List<UtteranceBillingLogItem>();
				if(!xmlReader.IsStartElement())  {
					throw new System.InvalidOperationException();
				}
				bool isEmpty = xmlReader.IsEmptyElement;
				if(!xmlReader.Read() || isEmpty) return data;
				while(true)  {
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
							// Same namespace-then-name test as the Latent list. The result is
							// empty when the wrapper holds only foreign elements or text.
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
							{
								if (xmlReader.LocalName == "Utterance")
								{
									UtteranceBillingLogItem tempElement3 = await (parent as IXmlSerializer<UtteranceBillingLogItem>).DeserializeAsync(xmlReader);
									data.Add(tempElement3);
								}
								else
								{
									await xmlReader.SkipAsync();
								}
							}
							else 
							{
								await xmlReader.SkipAsync();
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
			}
		}
#endregion
#region __InternalSerializer22
		private sealed partial class __InternalSerializer22 : IXmlSerializer<List<WorkflowRequestJob>> {
			/// <summary>
			/// The outer serializer, which writes each Job's content.
			/// </summary>
			private XmlModelObjectSerializer parent;
			public __InternalSerializer22(XmlModelObjectSerializer parent) : base() {
				this.parent = parent;
			}
			/// <summary>
			/// Writes WorkflowRequestJob items as namespaced Job children into the caller's open
			/// wrapper. It first declares the ShadowSync namespace on the wrapper if no prefix for
			/// it is in scope.
			/// </summary>
			async System.Threading.Tasks.Task IXmlSerializer<List<WorkflowRequestJob>>.SerializeAsync(List<WorkflowRequestJob> element, System.Xml.XmlWriter xmlWriter) {
				if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
				}
				foreach(var item in element)
					{
						if(item != null)
						{
							xmlWriter.WriteStartElement("Job", NAMESPACE_ShadowSync);
							await (parent as IXmlSerializer<WorkflowRequestJob>).SerializeAsync(item, xmlWriter);
						}
					}
				// Closes the wrapper the caller opened. If no element is open, the writer throws
				// here.
				xmlWriter.WriteEndElement();
			}
		}
#endregion
	}
}
