/*
 * Reads and writes lists of training entities as XML. Each nested class handles one element type,
 * keeps the outer serializer, and passes every single item to the outer class's serializer for
 * that item type. Writing assumes the caller has already opened the list's wrapper element. The
 * code may add a declaration binding the "Training" prefix to NAMESPACE_Training, writes one start
 * tag per non-null item, lets the item serializer fill it in, then ends the innermost open
 * element. Reading starts on the wrapper's start tag, collects the children in NAMESPACE_Training
 * whose local name matches the item element, skips every other node, and stops after consuming the
 * wrapper's end tag.
 */
using System;
using System.Collections.Generic;
using Solridex.Core;
using Solridex.InScribe.TrainingProxy.Entities;
using System.Xml;
using System.Threading.Tasks;

namespace Solridex.InScribe.TrainingProxy
{
	public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<Program>, IXmlSerializer<Lesson>, IXmlSerializer<Client>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Author>, IXmlSerializer<HeaderConfigurationContainer>, IXmlSerializer<ClientLabels>, IXmlSerializer<ClientSettings>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<AuthorSettings>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<Company>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<ClientDocumentTypeGroup>, IXmlSerializer<ClientUserDictationTemplate>, IXmlSerializer<ClientUserDocumentTemplate>, IXmlSerializer<ClientTemplateContent>, IXmlSerializer<CompanyPasswordComplexitySettings>, IXmlSerializer<CDAOptions>, IXmlSerializer<CDASection>, IXmlSerializer<ClientPatient>, IXmlSerializer<ClientPatientVisit>, IXmlSerializer<ClientPatientOrder>, IXmlSerializer<ClientAssociate>, IXmlSerializer<ClientAssociateType>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<WorkItem>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<CompanyUserContactInfo>
	{
		private partial class __InternalSerializer12 : IXmlSerializer<List<ClientAssociateType>>
		{
			/// <summary>
			/// Parses the wrapper element under the reader into a list of ClientAssociateType,
			/// taking only AssociateType children in NAMESPACE_Training; for example a wrapper
			/// holding AssociateType, Note and AssociateType, all in that namespace, gives a
			/// two-item list and Note is skipped.
			/// </summary>
			async Task<List<ClientAssociateType>> IXmlSerializer<List<ClientAssociateType>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientAssociateType> data = new List<ClientAssociateType>();
				// IsStartElement first moves over whitespace, comments and processing instructions
				// to the next content node, so leading trivia is tolerated; text or an end tag
				// here means the reader is not on a list, and the call fails.
				if (!xmlReader.IsStartElement())
				{
					throw new InvalidOperationException();
				}
				// Captured before Read because Read moves the reader off the start tag, after
				// which IsEmptyElement would describe the new node instead.
				bool isEmptyElement = xmlReader.IsEmptyElement;
				// A self-closing wrapper such as <Training:AssociateTypes/> has no end tag to
				// consume, so the single Read already leaves the reader past the list; returning
				// here keeps the loop from reading into the following siblings. Read returning
				// false means the input ended.
				if (!xmlReader.Read() || isEmptyElement)
				{
					return data;
				}
				while (true)
				{
					// Each pass looks at the current child of the wrapper; every branch except the
					// item call consumes at least one node itself or leaves the loop.
					XmlNodeType nodeType = xmlReader.NodeType;
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							// Provided the item deserializer reads through its own end tag, the
							// only end tag this loop meets is the wrapper's; ReadEndElement moves
							// past it so the caller continues at the wrapper's next sibling.
							xmlReader.ReadEndElement();
							break;
						}
						else
						{
							// Text, whitespace, comments and CDATA between items are dropped; on a
							// non-element node SkipAsync advances just one node.
							await xmlReader.SkipAsync();
						}
					}
					else if (xmlReader.NamespaceURI == NAMESPACE_Training)
					{
						// Matching uses NamespaceURI and LocalName rather than the prefixed name,
						// so any prefix, or a default namespace declaration for the same URI, is
						// accepted.
						if (xmlReader.LocalName == "AssociateType")
						{
							// The reader is handed over while on the item's start tag, and the
							// loop relies on it coming back positioned after that item.
							ClientAssociateType item = await ((IXmlSerializer<ClientAssociateType>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
						}
						else
						{
							// Elements in the right namespace but with another name are skipped
							// along with all their descendants, so extra elements in the wrapper
							// do not stop the read.
							await xmlReader.SkipAsync();
						}
					}
					else
					{
						// Elements from any other namespace, even one named AssociateType, are
						// skipped with their subtree.
						await xmlReader.SkipAsync();
					}
				}
				// Reached only through the break after the wrapper's end tag.
				return data;
			}
		}

		/// <summary>
		/// Handles lists of ClientDocumentTypeGroup whose items are DocumentTypeGroup elements;
		/// each group is written and read by the outer serializer's ClientDocumentTypeGroup
		/// implementation.
		/// </summary>
		private class __InternalSerializer13 : IXmlSerializer<List<ClientDocumentTypeGroup>>
		{
			/// <summary>
			/// Set once by the constructor and used for every item; if it is null, the first
			/// non-null item fails with a NullReferenceException, because casting null to the
			/// interface succeeds but the call does not.
			/// </summary>
			private TrainingProgramXmlObjectSerializer parent;

			public __InternalSerializer13(TrainingProgramXmlObjectSerializer parent)
			{
				this.parent = parent;
			}

			/// <summary>
			/// Must be called while the wrapper's start tag is still open and before any child
			/// content, because XmlWriter accepts an attribute only directly after a start element.
			/// </summary>
			async Task IXmlSerializer<List<ClientDocumentTypeGroup>>.SerializeAsync(List<ClientDocumentTypeGroup> element, XmlWriter xmlWriter)
			{
				// LookupPrefix returns null when no prefix in scope maps to NAMESPACE_Training;
				// only then is xmlns:Training added to the wrapper, so a declaration already made
				// by an ancestor is reused.
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
				}
				// Items keep list order, and null entries produce no element, so [g1, null, g2]
				// writes two DocumentTypeGroup elements and reads back as two items, not three.
				foreach (ClientDocumentTypeGroup item in element)
				{
					if (item != null)
					{
						// Only the start tag is written here; the loop writes no end tag for the
						// item, so closing each DocumentTypeGroup is left to the item serializer.
						xmlWriter.WriteStartElement("DocumentTypeGroup", NAMESPACE_Training);
						await ((IXmlSerializer<ClientDocumentTypeGroup>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				// Ends the innermost open element; once the item elements are closed, that is the
				// wrapper the caller opened, so the caller must not close it again.
				xmlWriter.WriteEndElement();
			}

			async Task<List<ClientDocumentTypeGroup>> IXmlSerializer<List<ClientDocumentTypeGroup>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientDocumentTypeGroup> data = new List<ClientDocumentTypeGroup>();
				if (!xmlReader.IsStartElement())
				{
					throw new InvalidOperationException();
				}
				bool isEmptyElement = xmlReader.IsEmptyElement;
				// Example: for an empty wrapper, IsEmptyElement is true, Read moves past it, and
				// an empty list returns without entering the loop.
				if (!xmlReader.Read() || isEmptyElement)
				{
					return data;
				}
				while (true)
				{
					XmlNodeType nodeType = xmlReader.NodeType;
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							xmlReader.ReadEndElement();
							break;
						}
						else
						{
							await xmlReader.SkipAsync();
						}
					}
					else if (xmlReader.NamespaceURI == NAMESPACE_Training)
					{
						if (xmlReader.LocalName == "DocumentTypeGroup")
						{
							ClientDocumentTypeGroup item = await ((IXmlSerializer<ClientDocumentTypeGroup>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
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
				}
				return data;
			}
		}

		/// <summary>
		/// Handles lists of ClientLabels; the item element is also named ClientLabels, so the
		/// wrapper holds repeated ClientLabels children.
		/// </summary>
		private class __InternalSerializer14 : IXmlSerializer<List<ClientLabels>>
		{
			private TrainingProgramXmlObjectSerializer parent;

			public __InternalSerializer14(TrainingProgramXmlObjectSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<ClientLabels>>.SerializeAsync(List<ClientLabels> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
				{
					// Declaring the prefix on the wrapper puts NAMESPACE_Training in scope for
					// every item element written inside it.
					xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
				}
				foreach (ClientLabels item in element)
				{
					if (item != null)
					{
						xmlWriter.WriteStartElement("ClientLabels", NAMESPACE_Training);
						await ((IXmlSerializer<ClientLabels>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				// If the list is empty or holds only nulls, this still closes the wrapper, leaving
				// an element with at most the namespace declaration.
				xmlWriter.WriteEndElement();
			}

			async Task<List<ClientLabels>> IXmlSerializer<List<ClientLabels>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientLabels> data = new List<ClientLabels>();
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
					XmlNodeType nodeType = xmlReader.NodeType;
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							xmlReader.ReadEndElement();
							break;
						}
						else
						{
							await xmlReader.SkipAsync();
						}
					}
					else if (xmlReader.NamespaceURI == NAMESPACE_Training)
					{
						if (xmlReader.LocalName == "ClientLabels")
						{
							// Each parsed item is appended in document order, so the list mirrors
							// the order of ClientLabels elements in the input.
							ClientLabels item = await ((IXmlSerializer<ClientLabels>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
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
				}
				return data;
			}
		}

		/// <summary>
		/// Handles lists of ClientPatient written as Patient elements in NAMESPACE_Training.
		/// </summary>
		private class __InternalSerializer15 : IXmlSerializer<List<ClientPatient>>
		{
			private TrainingProgramXmlObjectSerializer parent;

			public __InternalSerializer15(TrainingProgramXmlObjectSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<ClientPatient>>.SerializeAsync(List<ClientPatient> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
				}
				// The list itself must not be null: foreach over a null reference throws a
				// NullReferenceException after the namespace attribute may already have been
				// written.
				foreach (ClientPatient item in element)
				{
					if (item != null)
					{
						xmlWriter.WriteStartElement("Patient", NAMESPACE_Training);
						await ((IXmlSerializer<ClientPatient>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<ClientPatient>> IXmlSerializer<List<ClientPatient>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientPatient> data = new List<ClientPatient>();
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
					XmlNodeType nodeType = xmlReader.NodeType;
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							xmlReader.ReadEndElement();
							break;
						}
						else
						{
							await xmlReader.SkipAsync();
						}
					}
					else if (xmlReader.NamespaceURI == NAMESPACE_Training)
					{
						// Only Patient elements are collected; a PatientVisit or PatientOrder
						// element inside the same wrapper is skipped here.
						if (xmlReader.LocalName == "Patient")
						{
							ClientPatient item = await ((IXmlSerializer<ClientPatient>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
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
				}
				return data;
			}
		}

		/// <summary>
		/// Handles lists of ClientPatientOrder written as PatientOrder elements; the write and read
		/// steps match the patient list, with only the item element name and type changed.
		/// </summary>
		private class __InternalSerializer16 : IXmlSerializer<List<ClientPatientOrder>>
		{
			private TrainingProgramXmlObjectSerializer parent;

			public __InternalSerializer16(TrainingProgramXmlObjectSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<ClientPatientOrder>>.SerializeAsync(List<ClientPatientOrder> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
				}
				foreach (ClientPatientOrder item in element)
				{
					if (item != null)
					{
						xmlWriter.WriteStartElement("PatientOrder", NAMESPACE_Training);
						await ((IXmlSerializer<ClientPatientOrder>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<ClientPatientOrder>> IXmlSerializer<List<ClientPatientOrder>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientPatientOrder> data = new List<ClientPatientOrder>();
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
					XmlNodeType nodeType = xmlReader.NodeType;
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							xmlReader.ReadEndElement();
							break;
						}
						else
						{
							await xmlReader.SkipAsync();
						}
					}
					else if (xmlReader.NamespaceURI == NAMESPACE_Training)
					{
						// A PatientOrder element whose namespace URI differs from
						// NAMESPACE_Training never reaches this test, so it is skipped even though
						// its name matches.
						if (xmlReader.LocalName == "PatientOrder")
						{
							ClientPatientOrder item = await ((IXmlSerializer<ClientPatientOrder>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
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
				}
				return data;
			}
		}

		/// <summary>
		/// Handles lists of ClientPatientVisit written as PatientVisit elements and passes each one
		/// to the outer ClientPatientVisit serializer.
		/// </summary>
		private class __InternalSerializer17 : IXmlSerializer<List<ClientPatientVisit>>
		{
			private TrainingProgramXmlObjectSerializer parent;

			public __InternalSerializer17(TrainingProgramXmlObjectSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<ClientPatientVisit>>.SerializeAsync(List<ClientPatientVisit> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
				}
				foreach (ClientPatientVisit item in element)
				{
					if (item != null)
					{
						xmlWriter.WriteStartElement("PatientVisit", NAMESPACE_Training);
						await ((IXmlSerializer<ClientPatientVisit>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<ClientPatientVisit>> IXmlSerializer<List<ClientPatientVisit>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientPatientVisit> data = new List<ClientPatientVisit>();
				if (!xmlReader.IsStartElement())
				{
					throw new InvalidOperationException();
				}
				bool isEmptyElement = xmlReader.IsEmptyElement;
				// A wrapper with only whitespace inside, such as an open and a close tag around a
				// newline, is not an empty element; it enters the loop, skips the whitespace and
				// returns an empty list at the end tag.
				if (!xmlReader.Read() || isEmptyElement)
				{
					return data;
				}
				while (true)
				{
					XmlNodeType nodeType = xmlReader.NodeType;
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							xmlReader.ReadEndElement();
							break;
						}
						else
						{
							await xmlReader.SkipAsync();
						}
					}
					else if (xmlReader.NamespaceURI == NAMESPACE_Training)
					{
						if (xmlReader.LocalName == "PatientVisit")
						{
							ClientPatientVisit item = await ((IXmlSerializer<ClientPatientVisit>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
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
				}
				return data;
			}
		}

		/// <summary>
		/// Handles lists of ClientSettings; as with labels, the item element carries the type's own
		/// name.
		/// </summary>
		private class __InternalSerializer18 : IXmlSerializer<List<ClientSettings>>
		{
			private TrainingProgramXmlObjectSerializer parent;

			public __InternalSerializer18(TrainingProgramXmlObjectSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<ClientSettings>>.SerializeAsync(List<ClientSettings> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
				}
				foreach (ClientSettings item in element)
				{
					if (item != null)
					{
						// Element name and namespace here must match the check in the reader
						// below, or written items would be skipped when read back.
						xmlWriter.WriteStartElement("ClientSettings", NAMESPACE_Training);
						await ((IXmlSerializer<ClientSettings>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<ClientSettings>> IXmlSerializer<List<ClientSettings>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientSettings> data = new List<ClientSettings>();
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
					XmlNodeType nodeType = xmlReader.NodeType;
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							xmlReader.ReadEndElement();
							break;
						}
						else
						{
							await xmlReader.SkipAsync();
						}
					}
					else if (xmlReader.NamespaceURI == NAMESPACE_Training)
					{
						if (xmlReader.LocalName == "ClientSettings")
						{
							ClientSettings item = await ((IXmlSerializer<ClientSettings>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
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
				}
				return data;
			}
		}

		/// <summary>
		/// Handles lists of ClientTemplateContent, whose items use the element name
		/// TemplateContentItem rather than the type name.
		/// </summary>
		private class __InternalSerializer19 : IXmlSerializer<List<ClientTemplateContent>>
		{
			private TrainingProgramXmlObjectSerializer parent;

			public __InternalSerializer19(TrainingProgramXmlObjectSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<ClientTemplateContent>>.SerializeAsync(List<ClientTemplateContent> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
				}
				foreach (ClientTemplateContent item in element)
				{
					if (item != null)
					{
						xmlWriter.WriteStartElement("TemplateContentItem", NAMESPACE_Training);
						await ((IXmlSerializer<ClientTemplateContent>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<ClientTemplateContent>> IXmlSerializer<List<ClientTemplateContent>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientTemplateContent> data = new List<ClientTemplateContent>();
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
					XmlNodeType nodeType = xmlReader.NodeType;
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							xmlReader.ReadEndElement();
							break;
						}
						else
						{
							await xmlReader.SkipAsync();
						}
					}
					else if (xmlReader.NamespaceURI == NAMESPACE_Training)
					{
						// A child named ClientTemplateContent is not an item here and is skipped;
						// only TemplateContentItem is read.
						if (xmlReader.LocalName == "TemplateContentItem")
						{
							ClientTemplateContent item = await ((IXmlSerializer<ClientTemplateContent>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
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
				}
				return data;
			}
		}

		/// <summary>
		/// Handles lists of ClientUserDictationTemplate written as ClientUserDictationTemplate
		/// elements in NAMESPACE_Training.
		/// </summary>
		private class __InternalSerializer20 : IXmlSerializer<List<ClientUserDictationTemplate>>
		{
			private TrainingProgramXmlObjectSerializer parent;

			public __InternalSerializer20(TrainingProgramXmlObjectSerializer parent)
			{
				this.parent = parent;
			}

			async Task IXmlSerializer<List<ClientUserDictationTemplate>>.SerializeAsync(List<ClientUserDictationTemplate> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
				{
					xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
				}
				foreach (ClientUserDictationTemplate item in element)
				{
					if (item != null)
					{
						xmlWriter.WriteStartElement("ClientUserDictationTemplate", NAMESPACE_Training);
						await ((IXmlSerializer<ClientUserDictationTemplate>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}

			async Task<List<ClientUserDictationTemplate>> IXmlSerializer<List<ClientUserDictationTemplate>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientUserDictationTemplate> data = new List<ClientUserDictationTemplate>();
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
					XmlNodeType nodeType = xmlReader.NodeType;
					// Any node other than an element or end tag, such as a comment placed between
					// two templates, goes to the branch that skips one node.
					if (nodeType != XmlNodeType.Element)
					{
						if (nodeType == XmlNodeType.EndElement)
						{
							xmlReader.ReadEndElement();
							break;
						}
						else
						{
							await xmlReader.SkipAsync();
						}
					}
					else if (xmlReader.NamespaceURI == NAMESPACE_Training)
					{
						if (xmlReader.LocalName == "ClientUserDictationTemplate")
						{
							ClientUserDictationTemplate item = await ((IXmlSerializer<ClientUserDictationTemplate>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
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
				}
				return data;
			}
		}

		private partial class __InternalSerializer21 : IXmlSerializer<List<ClientUserDocumentTemplate>>
		{
			/// <summary>
			/// Outer serializer through which this class reaches the ClientUserDocumentTemplate
			/// item serializer.
			/// </summary>
			private TrainingProgramXmlObjectSerializer parent;

			/// <summary>
			/// Stores the outer serializer so list items can be routed back to its item-level
			/// implementations.
			/// </summary>
			public __InternalSerializer21(TrainingProgramXmlObjectSerializer parent)
			{
				this.parent = parent;
			}
		}
	}
}
