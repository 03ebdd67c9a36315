/*
 * Reads and writes four window-settings types and a keyboard shortcut as XML child elements in a
 * single settings namespace, through explicit implementations of a generic XML serializer
 * interface. Each SerializeAsync runs after the caller has opened the element's start tag: it
 * declares the namespace if needed, writes one child per set property, and closes that element.
 * Each DeserializeAsync does the reverse: it steps into the current element, fills a new object
 * from recognised children, skips everything else, and leaves the reader just past the element's
 * end tag. Nested values are delegated to the shared externalSerializer2 and externalSerializer4
 * fields.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Shortcuts.Entities;

namespace Solridex.InScribe.Subsystems.Settings
{
    public partial class SettingsXmlObjectSerializer : 
		IXmlSerializer<AssociateDetailsSettings>,
		IXmlSerializer<AssociateSearchSettings>,
		IXmlSerializer<PatientDetailsSettings>,
		IXmlSerializer<TranscriptionPoolSettings>,
		IXmlSerializer<Shortcut>
	{
		/// <summary>
		/// Children may come in any order. A child that appears twice overwrites the earlier value,
		/// and a missing child leaves that property at the value of a freshly constructed object.
		/// </summary>
		async Task<AssociateDetailsSettings> IXmlSerializer<AssociateDetailsSettings>.DeserializeAsync(XmlReader xmlReader)
		{
			AssociateDetailsSettings data = new AssociateDetailsSettings();
			
			// IsStartElement first moves past whitespace, comments and processing instructions. It
			// throws if the reader is still not on a start tag, so the caller must position the
			// reader on the element to read.
			if (!xmlReader.IsStartElement())
			{
				throw new InvalidOperationException();
			}
			
			// This is captured before Read because after Read the property describes the next
			// node, not this element.
			bool isEmptyElement = xmlReader.IsEmptyElement;
			// A self-closing element such as <Settings:Left/> has no end tag to consume, so the
			// object is returned with its defaults. Read returning false means the input ended
			// right after the start tag.
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}
			
			while (true) 
			{
				XmlNodeType nodeType = xmlReader.NodeType;
				
				// Any child element is consumed whole by its case below, so the first end tag met
				// at this level belongs to the element being read.
				if (nodeType == XmlNodeType.EndElement) 
				{
					// This consumes the closing tag so the caller resumes on the node after this
					// element, the same position a nested DeserializeAsync leaves behind.
					xmlReader.ReadEndElement();
					return data;
				}
				
				else if (nodeType == XmlNodeType.Element) 
				{
					// The match is on namespace URI plus local name, so the prefix used in the
					// document does not matter. A child named Left in another namespace takes the
					// skip branch instead.
					if (xmlReader.NamespaceURI == NAMESPACE_Settings)
					{
						switch (xmlReader.LocalName)
						{
							case "IsMaximized":
							{
								// The IsMaximized stays null when the element is absent, which
								// mirrors SerializeAsync writing the element only when HasValue is
								// true.
								data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
								break;
							}
							case "Left":
							{
								// The nested deserializer is handed the reader on the Left start
								// tag and must consume the whole element. Otherwise this loop
								// would see the same node again.
								data.Left = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Top":
							{
								data.Top = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Height":
							{
								data.Height = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Width":
							{
								data.Width = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							// Unknown children in the settings namespace are dropped, so a file
							// with extra elements still loads. Those values are lost if the object
							// is written back.
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
					}
					else 
					{
						// SkipAsync moves past the entire element and its descendants, not just
						// the start tag.
						await xmlReader.SkipAsync();
					}
				}
				else 
				{
					// This branch covers text, whitespace, comments and similar nodes between
					// children. For a node that is not an element, SkipAsync simply advances to
					// the next node.
					await xmlReader.SkipAsync();
				}
			}
		}

		async Task IXmlSerializer<AssociateSearchSettings>.SerializeAsync(AssociateSearchSettings element, XmlWriter xmlWriter)
		{
			// The prefix lookup returns null when no in-scope declaration binds the settings URI.
			// The xmlns:Settings attribute is then added to the element the caller opened. This
			// must come before the first child is written, because attributes can only go on a
			// start tag that is still open.
			if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
			}
			// Null properties produce no element at all, so deserialising gives them back as null.
			// For example, IsMaximized = true becomes
			// <Settings:IsMaximized>True</Settings:IsMaximized>, using bool.ToString's capitalised
			// form.
			if (element.IsMaximized.HasValue)
			{
				xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
			}
			if (element.Left.HasValue)
			{
				// Only the start tag is written here. Each SerializeAsync in this file closes its
				// caller's element with its final WriteEndElement, and the nested call is used
				// under that same contract.
				xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
			}
			if (element.Top.HasValue)
			{
				xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
			}
			if (element.Height.HasValue)
			{
				xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
			}
			if (element.Width.HasValue)
			{
				xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
			}
			// This closes the element the caller opened, not one started in this method. A caller
			// that also writes an end tag would close the parent element too.
			xmlWriter.WriteEndElement();
		}

		async Task<AssociateSearchSettings> IXmlSerializer<AssociateSearchSettings>.DeserializeAsync(XmlReader xmlReader)
		{
			AssociateSearchSettings data = new AssociateSearchSettings();
			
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
				
				if (nodeType == XmlNodeType.EndElement) 
				{
					xmlReader.ReadEndElement();
					return data;
				}
				
				else if (nodeType == XmlNodeType.Element) 
				{
					if (xmlReader.NamespaceURI == NAMESPACE_Settings)
					{
						switch (xmlReader.LocalName)
						{
							case "IsMaximized":
							{
								data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
								break;
							}
							case "Left":
							{
								data.Left = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Top":
							{
								data.Top = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Height":
							{
								data.Height = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Width":
							{
								data.Width = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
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
		}

		/// <summary>
		/// The same layout and null handling as the AssociateSearchSettings writer, so both types
		/// produce interchangeable XML for the five window properties.
		/// </summary>
		async Task IXmlSerializer<PatientDetailsSettings>.SerializeAsync(PatientDetailsSettings element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
			}
			if (element.IsMaximized.HasValue)
			{
				xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
			}
			if (element.Left.HasValue)
			{
				xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
			}
			if (element.Top.HasValue)
			{
				xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
			}
			if (element.Height.HasValue)
			{
				xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
			}
			if (element.Width.HasValue)
			{
				xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// This mirrors the PatientDetailsSettings writer above. Each child recognised here is one
		/// that writer can emit.
		/// </summary>
		async Task<PatientDetailsSettings> IXmlSerializer<PatientDetailsSettings>.DeserializeAsync(XmlReader xmlReader)
		{
			PatientDetailsSettings data = new PatientDetailsSettings();
			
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
				
				if (nodeType == XmlNodeType.EndElement) 
				{
					xmlReader.ReadEndElement();
					return data;
				}
				
				else if (nodeType == XmlNodeType.Element) 
				{
					if (xmlReader.NamespaceURI == NAMESPACE_Settings)
					{
						switch (xmlReader.LocalName)
						{
							case "IsMaximized":
							{
								data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
								break;
							}
							case "Left":
							{
								data.Left = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Top":
							{
								data.Top = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Height":
							{
								data.Height = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Width":
							{
								data.Width = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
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
		}

		/// <summary>
		/// Like the other window-settings writers, this emits only the properties that have a
		/// value.
		/// </summary>
		async Task IXmlSerializer<TranscriptionPoolSettings>.SerializeAsync(TranscriptionPoolSettings element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
			}
			if (element.IsMaximized.HasValue)
			{
				xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
			}
			if (element.Left.HasValue)
			{
				xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Left, xmlWriter);
			}
			if (element.Top.HasValue)
			{
				xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Top, xmlWriter);
			}
			if (element.Height.HasValue)
			{
				xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Height, xmlWriter);
			}
			if (element.Width.HasValue)
			{
				xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
				await externalSerializer2.SerializeAsync(element.Width, xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// This reads the same five children as the other window-settings readers, matching this
		/// type's SerializeAsync.
		/// </summary>
		async Task<TranscriptionPoolSettings> IXmlSerializer<TranscriptionPoolSettings>.DeserializeAsync(XmlReader xmlReader)
		{
			TranscriptionPoolSettings data = new TranscriptionPoolSettings();
			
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
				
				if (nodeType == XmlNodeType.EndElement) 
				{
					xmlReader.ReadEndElement();
					return data;
				}
				
				else if (nodeType == XmlNodeType.Element) 
				{
					if (xmlReader.NamespaceURI == NAMESPACE_Settings)
					{
						switch (xmlReader.LocalName)
						{
							case "IsMaximized":
							{
								data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
								break;
							}
							case "Left":
							{
								data.Left = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Top":
							{
								data.Top = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Height":
							{
								data.Height = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							case "Width":
							{
								data.Width = await externalSerializer2.DeserializeAsync(xmlReader);
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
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
		}

		/// <summary>
		/// Id is written before KeyGesture, but the reader accepts them in either order.
		/// </summary>
		async Task IXmlSerializer<Shortcut>.SerializeAsync(Shortcut element, XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
			}
			if (element.Id != null)
			{
				// Characters not allowed in XML are stripped before writing, so WriteElementString
				// does not reject the text. The Id read back can therefore differ from the
				// original string.
				xmlWriter.WriteElementString("Id", NAMESPACE_Settings, element.Id.RemoveInvalidXmlCharacters());
			}
			if (element.KeyGesture != null)
			{
				// The KeyGesture element is opened here and left for the nested serializer to fill
				// and close, as with the window coordinates.
				xmlWriter.WriteStartElement("KeyGesture", NAMESPACE_Settings);
				await externalSerializer4.SerializeAsync(element.KeyGesture, xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// An Id or KeyGesture that is absent stays at the new Shortcut's default.
		/// </summary>
		async Task<Shortcut> IXmlSerializer<Shortcut>.DeserializeAsync(XmlReader xmlReader)
		{
			Shortcut data = new Shortcut();
			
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
				
				if (nodeType == XmlNodeType.EndElement) 
				{
					xmlReader.ReadEndElement();
					return data;
				}
				
				else if (nodeType == XmlNodeType.Element) 
				{
					if (xmlReader.NamespaceURI == NAMESPACE_Settings)
					{
						switch (xmlReader.LocalName)
						{
							case "Id":
							{
								// The text content is read and the reader is advanced past the Id
								// end tag, so the loop continues at the next sibling.
								data.Id = xmlReader.ReadElementContentAsString();
								break;
							}
							case "KeyGesture":
							{
								// This element is handed to the nested deserializer, which must
								// consume it entirely, including its end tag.
								data.KeyGesture = await externalSerializer4.DeserializeAsync(xmlReader);
								break;
							}
							default:
							{
								await xmlReader.SkipAsync();
								break;
							}
						}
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
		}}
}
