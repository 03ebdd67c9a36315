/*
 * Converts lists of workflow jobs, strings and URIs to and from XML through small nested
 * serializer classes, each implementing Solridex.Core.IXmlSerializer for one list type. Writing
 * assumes the caller has already opened the wrapper element: each SerializeAsync writes one child
 * element per non-null item and then closes that wrapper with WriteEndElement, and the job lists
 * hand each item to the owning XmlModelObjectSerializer after opening its Job element. Reading
 * starts on the wrapper's start tag, collects matching children in document order, skips any other
 * child with its subtree, and consumes the wrapper's end tag before returning. Some lists use Item
 * or Job elements qualified by NAMESPACE_ShadowSync and declare the ShadowSync prefix when it is
 * not yet in scope, while the Message, Recipient, QuickResponse and Word lists use unqualified
 * names and match children by local name alone.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Threading.Tasks;

namespace Solridex.ShadowSync.Model.Serializers
{
	/// <summary>
	/// Container class for XML serializer instances.
	/// </summary>
	public partial class XmlModelObjectSerializer : 
		Solridex.Core.IXmlSerializer<AddressConstruct>,
		Solridex.Core.IXmlSerializer<UriKeyValueConstruct>,
		Solridex.Core.IXmlSerializer<DateRangeConstruct>,
		Solridex.Core.IXmlSerializer<Associate>,
		Solridex.Core.IXmlSerializer<AssociateType>,
		Solridex.Core.IXmlSerializer<AdditionalAuthenticator>,
		Solridex.Core.IXmlSerializer<AuthorGroup>,
		Solridex.Core.IXmlSerializer<CDASection>,
		Solridex.Core.IXmlSerializer<CompanySupportInformation>,
		Solridex.Core.IXmlSerializer<PoolCounts>,
		Solridex.Core.IXmlSerializer<Ticket>,
		Solridex.Core.IXmlSerializer<EncounterSearch>,
		Solridex.Core.IXmlSerializer<LocationResource>,
		Solridex.Core.IXmlSerializer<ProgramVersion>,
		Solridex.Core.IXmlSerializer<CorrectionItem>,
		Solridex.Core.IXmlSerializer<CompanyClientRelationship>,
		Solridex.Core.IXmlSerializer<CompanyUserSettings>,
		Solridex.Core.IXmlSerializer<Company>,
		Solridex.Core.IXmlSerializer<ClientSettings>,
		Solridex.Core.IXmlSerializer<ClientUserSettings>,
		Solridex.Core.IXmlSerializer<Encounter>,
		Solridex.Core.IXmlSerializer<EncounterTarget>,
		Solridex.Core.IXmlSerializer<PatientLetter>,
		Solridex.Core.IXmlSerializer<FeedbackCounts>,
		Solridex.Core.IXmlSerializer<AccountLink>,
		Solridex.Core.IXmlSerializer<TranscriptionCounts>,
		Solridex.Core.IXmlSerializer<TranscriptionReportSearch>,
		Solridex.Core.IXmlSerializer<TranscriptionReportEntry>,
		Solridex.Core.IXmlSerializer<TranscriptionLogSearch>,
		Solridex.Core.IXmlSerializer<TranscriptionLogEntry>,
		Solridex.Core.IXmlSerializer<DocumentTypeGroup>,
		Solridex.Core.IXmlSerializer<DocumentTypeSettings>,
		Solridex.Core.IXmlSerializer<ProblemListCategory>,
		Solridex.Core.IXmlSerializer<Authentication>,
		Solridex.Core.IXmlSerializer<Attestation>,
		Solridex.Core.IXmlSerializer<TranscriptionAppends>,
		Solridex.Core.IXmlSerializer<DictationTemplateInfo>,
		Solridex.Core.IXmlSerializer<DocumentTemplateInfo>,
		Solridex.Core.IXmlSerializer<QARatingSettings>,
		Solridex.Core.IXmlSerializer<QAFeedbackRating>,
		Solridex.Core.IXmlSerializer<QACategory>,
		Solridex.Core.IXmlSerializer<OptionalVariable>,
		Solridex.Core.IXmlSerializer<PoolSettings>,
		Solridex.Core.IXmlSerializer<QAProgram>,
		Solridex.Core.IXmlSerializer<QARating>,
		Solridex.Core.IXmlSerializer<Resource>,
		Solridex.Core.IXmlSerializer<UserFieldsConstruct>,
		Solridex.Core.IXmlSerializer<NameConstruct>,
		Solridex.Core.IXmlSerializer<Appointment>,
		Solridex.Core.IXmlSerializer<AppointmentSearch>,
		Solridex.Core.IXmlSerializer<Checkout>,
		Solridex.Core.IXmlSerializer<ClientLabels>,
		Solridex.Core.IXmlSerializer<Patient>,
		Solridex.Core.IXmlSerializer<PasswordComplexitySettings>,
		Solridex.Core.IXmlSerializer<Transcription>,
		Solridex.Core.IXmlSerializer<TranscriptionSearch>,
		Solridex.Core.IXmlSerializer<TranscriptionTag>,
		Solridex.Core.IXmlSerializer<CDAOptions>,
		Solridex.Core.IXmlSerializer<WorkflowFolder>,
		Solridex.Core.IXmlSerializer<WorkItemLogEntry>,
		Solridex.Core.IXmlSerializer<WorkItem>,
		Solridex.Core.IXmlSerializer<Client>,
		Solridex.Core.IXmlSerializer<ClientUser>,
		Solridex.Core.IXmlSerializer<CompanyUser>,
		Solridex.Core.IXmlSerializer<CompanyUserContactInfo>,
		Solridex.Core.IXmlSerializer<DocumentType>,
		Solridex.Core.IXmlSerializer<Location>,
		Solridex.Core.IXmlSerializer<Emulation>,
		Solridex.Core.IXmlSerializer<EmulationPrompt>,
		Solridex.Core.IXmlSerializer<EmulationListenPrompt>,
		Solridex.Core.IXmlSerializer<PatientVisit>,
		Solridex.Core.IXmlSerializer<PatientVisit_WITHPATIENT>,
		Solridex.Core.IXmlSerializer<PatientOrder>,
		Solridex.Core.IXmlSerializer<DictationInfo>,
		Solridex.Core.IXmlSerializer<DictationOrderInfo>,
		Solridex.Core.IXmlSerializer<DictationAssociateInfo>,
		Solridex.Core.IXmlSerializer<DictationSignatureInfo>,
		Solridex.Core.IXmlSerializer<Program>,
		Solridex.Core.IXmlSerializer<TicketAttachment>,
		Solridex.Core.IXmlSerializer<DocumentServiceJob>,
		Solridex.Core.IXmlSerializer<Device>,
		Solridex.Core.IXmlSerializer<DeviceFolder>,
		Solridex.Core.IXmlSerializer<DeviceFolderConfigurationOption>,
		Solridex.Core.IXmlSerializer<Notification>,
		Solridex.Core.IXmlSerializer<ClientSupportInformation>,
		Solridex.Core.IXmlSerializer<WorkflowSearch>,
		Solridex.Core.IXmlSerializer<UserAppointmentSearch>,
		Solridex.Core.IXmlSerializer<AddressConfiguration>,
		Solridex.Core.IXmlSerializer<ClientUserContactInfo>,
		Solridex.Core.IXmlSerializer<InTouchUser>,
		Solridex.Core.IXmlSerializer<LatentInformation>,
		Solridex.Core.IXmlSerializer<DictationLatents>,
		Solridex.Core.IXmlSerializer<Record>,
		Solridex.Core.IXmlSerializer<WorkflowRequest>,
		Solridex.Core.IXmlSerializer<WorkflowRequestJob>,
		Solridex.Core.IXmlSerializer<WorkflowCompleteAction>,
		Solridex.Core.IXmlSerializer<WorkflowResponse>,
		Solridex.Core.IXmlSerializer<WorkflowResponseJob>,
		Solridex.Core.IXmlSerializer<WorkflowCompleteResult>,
		Solridex.Core.IXmlSerializer<CodigoWorksheet>,
		Solridex.Core.IXmlSerializer<CodigoMessage>,
		Solridex.Core.IXmlSerializer<CodigoDemographics>,
		Solridex.Core.IXmlSerializer<CodigoReceiptAcknowledgment>,
		Solridex.Core.IXmlSerializer<DictationSearch>,
		Solridex.Core.IXmlSerializer<AzureSpeechToken>,
		Solridex.Core.IXmlSerializer<UtteranceBillingLog>,
		Solridex.Core.IXmlSerializer<UtteranceBillingLogItem>,
		Solridex.Core.IXmlSerializer<STTDraft>,
		Solridex.Core.IXmlSerializer<InstaNoteTryItNowInfo>,
		Solridex.Core.IXmlSerializer<InstaNoteTryItNowJobInfo>,
		Solridex.Core.IXmlSerializer<CorrectionNoteJobInfo>,
		Solridex.Core.IXmlSerializer<InstaNoteReprocessJobInfo>,
		Solridex.Core.IXmlSerializer<SonioxSpeechToken>,
		Solridex.Core.IXmlSerializer<InstaNoteHighlightTermsInfo>,
		Solridex.Core.IXmlSerializer<HighlightWords>
		{
		partial class __InternalSerializer22 : Solridex.Core.IXmlSerializer<List<WorkflowRequestJob>>
			{
			/// <summary>
			/// Reads a list of WorkflowRequestJob from the wrapper element the reader is on; each
			/// ShadowSync-qualified Job child is parsed by the owner's
			/// IXmlSerializer&lt;WorkflowRequestJob&gt; implementation, and the reader is left just
			/// after the wrapper's end tag so the caller can continue with the next sibling.
			/// </summary>
			async Task<List<WorkflowRequestJob>> Solridex.Core.IXmlSerializer<List<WorkflowRequestJob>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<WorkflowRequestJob> data = new List<WorkflowRequestJob>();
				// IsStartElement moves past whitespace, comments and processing instructions and
				// then tests for a start tag; being positioned on anything else, such as an end
				// tag or text, is treated as a caller error and raises InvalidOperationException.
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				// IsEmptyElement has to be captured before Read, because after Read it describes
				// the next node; a self-closing wrapper has no end tag to consume, so the method
				// returns the empty list straight away instead of entering the loop.
				bool isEmptyElement = xmlReader.IsEmptyElement;
				// Read returning false means the stream ended right after the start tag; both this
				// case and the self-closing case yield an empty list rather than null.
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				// The loop exits only through the EndElement case or an exception, so every branch
				// has to advance the reader, either by consuming a whole child element or by
				// skipping a node.
				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							// Only children in NAMESPACE_ShadowSync named Job become list entries;
							// a Job element in another namespace or with no namespace falls
							// through to the skip below and is ignored.
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
								string localName = xmlReader.LocalName;
								if (localName == "Job")
									{
									// The item deserializer starts on the Job start tag and is
									// relied on to leave the reader past that element, which is
									// why the loop continues without moving the reader itself. Its
									// result is added as returned, with no null check.
									WorkflowRequestJob elem = await ((Solridex.Core.IXmlSerializer<WorkflowRequestJob>)parent).DeserializeAsync(xmlReader);
									data.Add(elem);
									continue;
									}
								}

							// Unrecognized children are skipped together with their subtree, so
							// for example a Note element that itself contains a Job contributes
							// nothing to the list.
							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							// Because child elements are always consumed whole, the first end tag
							// met at this depth is the wrapper's own; ReadEndElement checks that
							// and moves past it.
							xmlReader.ReadEndElement();
							return data;
							}
						}

					// Text, whitespace, comments and other non-element nodes between children land
					// here; on such nodes Skip simply moves to the next node, so they never reach
					// the list.
					await xmlReader.SkipAsync();
					}
				}
			}
		// Writes and reads a list of WorkflowResponseJob as ShadowSync-qualified Job children of a
		// wrapper element, delegating each job's body to the owning serializer.
		class __InternalSerializer23 : Solridex.Core.IXmlSerializer<List<WorkflowResponseJob>>
			{
			/// <summary>
			/// Owning serializer; every job-level SerializeAsync and DeserializeAsync call in this
			/// class is routed through its IXmlSerializer&lt;WorkflowResponseJob&gt;
			/// implementation.
			/// </summary>
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer23(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			/// <summary>
			/// Must be called while the wrapper's start tag is still open and before any of its
			/// content, because the xmlns attribute below can only be added there. An empty list
			/// leaves the wrapper with no children, which the reader turns back into an empty list.
			/// </summary>
			async Task Solridex.Core.IXmlSerializer<List<WorkflowResponseJob>>.SerializeAsync(List<WorkflowResponseJob> element, XmlWriter xmlWriter)
				{
				// LookupPrefix returns null when no prefix for NAMESPACE_ShadowSync is in scope;
				// declaring it once on the wrapper lets every Job child reuse the ShadowSync
				// prefix instead of repeating the namespace on each element.
				if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
					{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
					}

				foreach (var item in element)
					{
					// Null entries are dropped, so a three-entry list with a null in the middle is
					// written as two Job elements and reads back with a count of two, shifting the
					// positions of later entries.
					if (item != null)
						{
						// Only the start tag is written here; the job serializer writes the
						// contents and, by the same convention this method follows for its own
						// wrapper, closes the Job element itself.
						xmlWriter.WriteStartElement("Job", NAMESPACE_ShadowSync);
						await ((Solridex.Core.IXmlSerializer<WorkflowResponseJob>)parent).SerializeAsync(item, xmlWriter);
						}
					}

				// Closes the wrapper element the caller opened; without it the caller's next
				// sibling would be written inside the wrapper.
				xmlWriter.WriteEndElement();
				}
			/// <summary>
			/// Mirrors the request-job reader above for WorkflowResponseJob, with the same
			/// empty-element, skip and end-tag handling and the same ShadowSync Job match.
			/// </summary>
			async Task<List<WorkflowResponseJob>> Solridex.Core.IXmlSerializer<List<WorkflowResponseJob>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<WorkflowResponseJob> data = new List<WorkflowResponseJob>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
								string localName = xmlReader.LocalName;
								if (localName == "Job")
									{
									WorkflowResponseJob elem = await ((Solridex.Core.IXmlSerializer<WorkflowResponseJob>)parent).DeserializeAsync(xmlReader);
									data.Add(elem);
									continue;
									}
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		// Writes and reads a list of strings as ShadowSync-qualified Item elements holding text
		// content.
		class __InternalSerializer24 : Solridex.Core.IXmlSerializer<List<string>>
			{
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer24(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			/// <summary>
			/// Declares the ShadowSync prefix on the open wrapper when needed, writes one Item per
			/// non-null string, then closes the wrapper the caller opened; an empty list produces a
			/// wrapper with no children.
			/// </summary>
			async Task Solridex.Core.IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
				{
				if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
					{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
					}

				foreach (var item in element)
					{
					if (item != null)
						{
						// Each string passes through RemoveInvalidXmlCharacters before
						// WriteElementString, which also escapes markup characters such as < and
						// &; what is read back is the cleaned text, so it can differ from the
						// original string.
						xmlWriter.WriteElementString("Item", NAMESPACE_ShadowSync, Core.StringExtensions.RemoveInvalidXmlCharacters(item));
						}
					}

				// Closes the caller's wrapper element, matching the job serializers so that every
				// list serializer here can be used the same way by its caller.
				xmlWriter.WriteEndElement();
				}
			/// <summary>
			/// Reads Item text children back into strings in document order, using the same
			/// start-tag check, empty-wrapper shortcut and skip rules as the job readers.
			/// </summary>
			async Task<List<string>> Solridex.Core.IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<string> data = new List<string>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
								string localName = xmlReader.LocalName;
								if (localName == "Item")
									{
									// ReadElementContentAsString returns the element's text and
									// moves past its end tag, so the loop continues at the next
									// sibling; an Item that contains child elements makes it throw
									// instead of being skipped.
									string elem = xmlReader.ReadElementContentAsString();
									data.Add(elem);
									continue;
									}
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		// Same wire shape as the previous class: ShadowSync-qualified Item elements with string
		// text, written and read in the same way.
		class __InternalSerializer25 : Solridex.Core.IXmlSerializer<List<string>>
			{
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer25(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			async Task Solridex.Core.IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
				{
				if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
					{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
					}

				foreach (var item in element)
					{
					if (item != null)
						{
						xmlWriter.WriteElementString("Item", NAMESPACE_ShadowSync, Core.StringExtensions.RemoveInvalidXmlCharacters(item));
						}
					}

				xmlWriter.WriteEndElement();
				}
			async Task<List<string>> Solridex.Core.IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<string> data = new List<string>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
								string localName = xmlReader.LocalName;
								if (localName == "Item")
									{
									string elem = xmlReader.ReadElementContentAsString();
									data.Add(elem);
									continue;
									}
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		// Writes and reads a list of strings as Message elements without a namespace; unlike the
		// Item lists it never declares the ShadowSync prefix.
		class __InternalSerializer26 : Solridex.Core.IXmlSerializer<List<string>>
			{
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer26(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			/// <summary>
			/// Writes each non-null string as a Message element with a null namespace argument and
			/// no xmlns declaration, then closes the wrapper the caller opened.
			/// </summary>
			async Task Solridex.Core.IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
				{
				foreach (var item in element)
					{
					if (item != null)
						{
						// Strings are cleaned by RemoveInvalidXmlCharacters before writing, so the
						// text read back is the cleaned form; null entries are dropped and shorten
						// the list.
						xmlWriter.WriteElementString("Message", null, Core.StringExtensions.RemoveInvalidXmlCharacters(item));
						}
					}

				xmlWriter.WriteEndElement();
				}
			/// <summary>
			/// Reads Message children into strings, keeping document order; other elements and
			/// non-element nodes are skipped and the wrapper's end tag is consumed before
			/// returning.
			/// </summary>
			async Task<List<string>> Solridex.Core.IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<string> data = new List<string>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							// Matching is on LocalName alone, so a Message element in any
							// namespace, prefixed or not, is accepted; with children Message a,
							// Other and Message b the result is a then b.
							string localName = xmlReader.LocalName;
							if (localName == "Message")
								{
								// Reads the text and moves past the end tag, which is why the loop
								// continues directly to the next node.
								string elem = xmlReader.ReadElementContentAsString();
								data.Add(elem);
								continue;
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		// Same shape as the Message list, with Recipient as the element name for each string.
		class __InternalSerializer27 : Solridex.Core.IXmlSerializer<List<string>>
			{
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer27(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			async Task Solridex.Core.IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
				{
				foreach (var item in element)
					{
					if (item != null)
						{
						// Null recipients are dropped and the rest are cleaned by
						// RemoveInvalidXmlCharacters before being written without a namespace.
						xmlWriter.WriteElementString("Recipient", null, Core.StringExtensions.RemoveInvalidXmlCharacters(item));
						}
					}

				xmlWriter.WriteEndElement();
				}
			async Task<List<string>> Solridex.Core.IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<string> data = new List<string>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							string localName = xmlReader.LocalName;
							// As with Message, the namespace is ignored: a prefixed Recipient and
							// a plain Recipient both become entries.
							if (localName == "Recipient")
								{
								string elem = xmlReader.ReadElementContentAsString();
								data.Add(elem);
								continue;
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		// Same shape as the Message list, with QuickResponse as the element name for each string.
		class __InternalSerializer28 : Solridex.Core.IXmlSerializer<List<string>>
			{
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer28(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			async Task Solridex.Core.IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
				{
				foreach (var item in element)
					{
					if (item != null)
						{
						// Null entries are dropped and each other string is cleaned before being
						// written as an unqualified QuickResponse element.
						xmlWriter.WriteElementString("QuickResponse", null, Core.StringExtensions.RemoveInvalidXmlCharacters(item));
						}
					}

				xmlWriter.WriteEndElement();
				}
			async Task<List<string>> Solridex.Core.IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<string> data = new List<string>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							string localName = xmlReader.LocalName;
							// Local-name match only, so QuickResponse elements in any namespace
							// are read; everything else is skipped with its subtree.
							if (localName == "QuickResponse")
								{
								string elem = xmlReader.ReadElementContentAsString();
								data.Add(elem);
								continue;
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		// Same shape as the Message list, with Word as the element name for each string.
		class __InternalSerializer29 : Solridex.Core.IXmlSerializer<List<string>>
			{
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer29(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			async Task Solridex.Core.IXmlSerializer<List<string>>.SerializeAsync(List<string> element, XmlWriter xmlWriter)
				{
				foreach (var item in element)
					{
					if (item != null)
						{
						// Null words are dropped and each other word is cleaned by
						// RemoveInvalidXmlCharacters before being written without a namespace.
						xmlWriter.WriteElementString("Word", null, Core.StringExtensions.RemoveInvalidXmlCharacters(item));
						}
					}

				xmlWriter.WriteEndElement();
				}
			async Task<List<string>> Solridex.Core.IXmlSerializer<List<string>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<string> data = new List<string>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							string localName = xmlReader.LocalName;
							// Local-name match only; a Word element with child elements makes
							// ReadElementContentAsString throw rather than being skipped.
							if (localName == "Word")
								{
								string elem = xmlReader.ReadElementContentAsString();
								data.Add(elem);
								continue;
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		// Writes and reads a list of Uri as ShadowSync-qualified Item elements whose text is the
		// URI string.
		class __InternalSerializer30 : Solridex.Core.IXmlSerializer<List<Uri>>
			{
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer30(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			/// <summary>
			/// Declares the ShadowSync prefix on the open wrapper when needed, writes one Item per
			/// non-null Uri, then closes the wrapper the caller opened.
			/// </summary>
			async Task Solridex.Core.IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter)
				{
				if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
					{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
					}

				foreach (var item in element)
					{
					if (item != null)
						{
						// The text comes from Uri.ToString(), which gives the unescaped canonical
						// form rather than OriginalString, and is then cleaned; the Uri read back
						// is built from that text, so its string form may not match what was
						// originally given.
						xmlWriter.WriteElementString("Item", NAMESPACE_ShadowSync, Core.StringExtensions.RemoveInvalidXmlCharacters(item.ToString()));
						}
					}

				xmlWriter.WriteEndElement();
				}
			/// <summary>
			/// Reads ShadowSync Item children as Uri values in document order, with the same
			/// start-tag check, empty-wrapper shortcut and skip rules as the other list readers.
			/// </summary>
			async Task<List<Uri>> Solridex.Core.IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<Uri> data = new List<Uri>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
								string localName = xmlReader.LocalName;
								if (localName == "Item")
									{
									// Converts the Item text with the shared reader extension; the
									// loop continues directly, relying on this call to move the
									// reader past the Item element as the string readers do.
									Uri elem = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									data.Add(elem);
									continue;
									}
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		// Same wire shape as the previous Uri list: ShadowSync-qualified Item elements written
		// from Uri.ToString() and read back as Uri.
		class __InternalSerializer31 : Solridex.Core.IXmlSerializer<List<Uri>>
			{
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer31(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			async Task Solridex.Core.IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter)
				{
				if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
					{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
					}

				foreach (var item in element)
					{
					if (item != null)
						{
						xmlWriter.WriteElementString("Item", NAMESPACE_ShadowSync, Core.StringExtensions.RemoveInvalidXmlCharacters(item.ToString()));
						}
					}

				xmlWriter.WriteEndElement();
				}
			async Task<List<Uri>> Solridex.Core.IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<Uri> data = new List<Uri>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
								string localName = xmlReader.LocalName;
								if (localName == "Item")
									{
									Uri elem = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									data.Add(elem);
									continue;
									}
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		// Same wire shape as the other Uri lists, with identical writing and reading rules.
		class __InternalSerializer32 : Solridex.Core.IXmlSerializer<List<Uri>>
			{
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer32(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			async Task Solridex.Core.IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter)
				{
				if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
					{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
					}

				foreach (var item in element)
					{
					if (item != null)
						{
						xmlWriter.WriteElementString("Item", NAMESPACE_ShadowSync, Core.StringExtensions.RemoveInvalidXmlCharacters(item.ToString()));
						}
					}

				xmlWriter.WriteEndElement();
				}
			async Task<List<Uri>> Solridex.Core.IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader)
				{
				List<Uri> data = new List<Uri>();
				if (!xmlReader.IsStartElement())
					{
					throw new InvalidOperationException();
					}

				bool isEmptyElement = xmlReader.IsEmptyElement;
				if (!xmlReader.Read() || isEmptyElement)
					{
					return data;
					}

				while (true)
					{
					switch (xmlReader.NodeType)
						{
						case XmlNodeType.Element:
							{
							if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
								{
								string localName = xmlReader.LocalName;
								if (localName == "Item")
									{
									Uri elem = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									data.Add(elem);
									continue;
									}
								}

							await xmlReader.SkipAsync();
							continue;
							}
						case XmlNodeType.EndElement:
							{
							xmlReader.ReadEndElement();
							return data;
							}
						}

					await xmlReader.SkipAsync();
					}
				}
			}
		partial class __InternalSerializer33 : Solridex.Core.IXmlSerializer<List<Uri>>
			{
			/// <summary>
			/// Owning serializer, stored by the constructor below.
			/// </summary>
			private XmlModelObjectSerializer parent;
			/// <param name="parent">Owning <see cref="XmlModelObjectSerializer"/> instance.</param>
			public __InternalSerializer33(XmlModelObjectSerializer parent)
				{
				this.parent = parent;
				}
			/// <summary>
			/// Writes the ShadowSync Item shape used by the other Uri lists; the prefix declaration
			/// has to come before the first child because it is added as an attribute on the
			/// still-open wrapper.
			/// </summary>
			async Task Solridex.Core.IXmlSerializer<List<Uri>>.SerializeAsync(List<Uri> element, XmlWriter xmlWriter)
				{
				if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
					{
					xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
					}

				foreach (var item in element)
					{
					if (item != null)
						{
						// Null Uri entries are skipped, so they do not appear when the list is
						// read back; the rest are written from ToString() after cleaning.
						xmlWriter.WriteElementString("Item", NAMESPACE_ShadowSync, Core.StringExtensions.RemoveInvalidXmlCharacters(item.ToString()));
						}
					}

				// Closes the wrapper the caller opened, which also ends the namespace scope
				// declared above.
				xmlWriter.WriteEndElement();
				}
			}
		}
	}
