/*
 * Converts training-service entities to and from XML in one shared namespace, with one explicit
 * interface implementation per entity type and nested helper classes for lists of entities. Each
 * serializer shown expects the caller to have already written the element's start tag, and closes
 * that tag itself. Each deserializer shown expects the reader on a start tag and leaves it just
 * past the matching end tag. The list helpers keep a reference to the outer serializer and pass
 * each item to its per-type implementation, writing and matching a fixed child element name for
 * each type. On read, unknown elements, elements in other namespaces and non-element nodes are
 * skipped, so extra content does not break parsing.
 */
namespace Solridex.InScribe.TrainingProxy 
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Solridex.InScribe.TrainingProxy.Entities;
    using Solridex.Core;
    public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<Program>, 
        IXmlSerializer<Lesson>, IXmlSerializer<Client>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Author>, IXmlSerializer<HeaderConfigurationContainer>, IXmlSerializer<ClientLabels>, IXmlSerializer<ClientSettings>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<AuthorSettings>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<Company>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<ClientDocumentTypeGroup>, IXmlSerializer<ClientUserDictationTemplate>, IXmlSerializer<ClientUserDocumentTemplate>, IXmlSerializer<ClientTemplateContent>, IXmlSerializer<CompanyPasswordComplexitySettings>, IXmlSerializer<CDAOptions>, IXmlSerializer<CDASection>, IXmlSerializer<ClientPatient>, IXmlSerializer<ClientPatientVisit>, IXmlSerializer<ClientPatientOrder>, IXmlSerializer<ClientAssociate>, IXmlSerializer<ClientAssociateType>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<WorkItem>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<CompanyUserContactInfo>
    {

		/// <summary>
		/// Builds an AddressConfiguration from the element under the reader. It starts from a new
		/// instance, so any child element that is absent leaves that property at its default value.
		/// If a known child appears twice, the later one overwrites the earlier, because each case
		/// only assigns.
		/// </summary>
		async Task<AddressConfiguration> IXmlSerializer<AddressConfiguration>.DeserializeAsync(XmlReader xmlReader)
		{
			AddressConfiguration data = new AddressConfiguration();
			// The reader must sit on a start tag; IsStartElement first moves past whitespace and
			// comments to find one. Anything else, including end of input, throws before any
			// content is read.
			if (!xmlReader.IsStartElement()) {
				throw new InvalidOperationException();
			}
			// The single | evaluates both sides, so Read runs even for an empty element such as
			// <AddressConfiguration/>, moving the reader past it before the default-valued object
			// is returned. For a non-empty element, Read moves onto the first child node. If Read
			// fails, the object is also returned unfilled.
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) {
				return data;
			}
			while (true) 
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
					{
						// Children are matched by name only in the Training namespace; a
						// same-named element in another namespace falls through to the skip below.
						if (xmlReader.NamespaceURI == NAMESPACE_Training)
						{
							switch (xmlReader.LocalName)
							{
								// Each ReadElementContentAs call consumes the whole child, end tag
								// included, and leaves the reader on the next node. That is why
								// each case continues the loop instead of reading again.
								case "Id":
									data.Id = xmlReader.ReadElementContentAsUri();
									continue;
								case "Client":
									data.Client = xmlReader.ReadElementContentAsUri();
									continue;
								case "Address1Label":
									data.Address1Label = xmlReader.ReadElementContentAsString();
									continue;
								case "Address2Label":
									data.Address2Label = xmlReader.ReadElementContentAsString();
									continue;
								case "Address3Label":
									data.Address3Label = xmlReader.ReadElementContentAsString();
									continue;
								case "CityLabel":
									data.CityLabel = xmlReader.ReadElementContentAsString();
									continue;
								case "StateLabel":
									data.StateLabel = xmlReader.ReadElementContentAsString();
									continue;
								case "ZipLabel":
									data.ZipLabel = xmlReader.ReadElementContentAsString();
									continue;
								case "CompanyLabel":
									data.CompanyLabel = xmlReader.ReadElementContentAsString();
									continue;
								case "CountryLabel":
									data.CountryLabel = xmlReader.ReadElementContentAsString();
									continue;
								case "AddressConfigurationURL":
									data.AddressConfigurationURL = xmlReader.ReadElementContentAsUri();
									continue;
							}
						}
						// An unrecognized child is skipped together with its whole subtree, so the
						// loop resumes at the following sibling.
						await xmlReader.SkipAsync();
						continue;
					}
					case XmlNodeType.EndElement: 
					{ 
						// An end tag at this level means all children have been read.
						// ReadEndElement consumes the parent's closing tag, so the caller sees the
						// node after it.
						xmlReader.ReadEndElement(); 
						return data; 
					}
					// Text, whitespace, comments and other non-element nodes between children are
					// discarded.
					default:  {await xmlReader.SkipAsync(); continue;}
				}
			}
		}
		
		/// <summary>
		/// Writes the contents of a CompanyUserContactInfo into a start tag the caller has already
		/// opened, then closes that tag. A null property produces no element at all, so on read it
		/// comes back as the default.
		/// </summary>
		async Task IXmlSerializer<CompanyUserContactInfo>.SerializeAsync(CompanyUserContactInfo element, XmlWriter xmlWriter)
		{
			// The namespace declaration is written as an attribute, so it must come before any
			// child element. It is added only when no prefix for the Training namespace is in
			// scope yet, which keeps it from being repeated on nested elements.
			if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
				xmlWriter.WriteAttributeString("xmlns", @"Training", null, NAMESPACE_Training);
			}
			if (null != element.Id)
			{
					// Id is written through ToString, and every value passes through
					// RemoveInvalidXmlCharacters before it is written.
					xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
			}
			if (null != element.Email)
			{
					xmlWriter.WriteElementString("Email", NAMESPACE_Training, element.Email.RemoveInvalidXmlCharacters());
			}
			if (null != element.Phone1)
			{
					xmlWriter.WriteElementString("Phone1", NAMESPACE_Training, element.Phone1.RemoveInvalidXmlCharacters());
			}
			if (null != element.Phone2)
			{
					xmlWriter.WriteElementString("Phone2", NAMESPACE_Training, element.Phone2.RemoveInvalidXmlCharacters());
			}
			// Closes the element the caller started; the caller must not close it again.
			xmlWriter.WriteEndElement();
		}
		
		/// <summary>
		/// Reads the format written above, using the same element names. The start-tag check, the
		/// empty-element handling, the skipping of unknown nodes and the return on the end tag work
		/// as in the AddressConfiguration reader.
		/// </summary>
		async Task<CompanyUserContactInfo> IXmlSerializer<CompanyUserContactInfo>.DeserializeAsync(XmlReader xmlReader)
		{
			CompanyUserContactInfo data = new CompanyUserContactInfo();
			if (!xmlReader.IsStartElement()) {
				throw new InvalidOperationException();
			}
			if (xmlReader.IsEmptyElement | !xmlReader.Read()) {
				return data;
			}
			while (true) 
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
					{
						if (xmlReader.NamespaceURI == NAMESPACE_Training)
						{
							switch (xmlReader.LocalName)
							{
								case "Id":
									data.Id = xmlReader.ReadElementContentAsUri();
									continue;
								case "Email":
									data.Email = xmlReader.ReadElementContentAsString();
									continue;
								case "Phone1":
									data.Phone1 = xmlReader.ReadElementContentAsString();
									continue;
								case "Phone2":
									data.Phone2 = xmlReader.ReadElementContentAsString();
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
					default:  {await xmlReader.SkipAsync(); continue;}
				}
			}
		}
		
		
		/// <summary>
		/// Handles a list of AddressConfiguration as a wrapper element holding one
		/// AddressConfiguration child per item. It has no per-item logic of its own and passes each
		/// item to the outer serializer.
		/// </summary>
		private class __InternalSerializer5 : IXmlSerializer<List<AddressConfiguration>>
		{
			/// <summary>
			/// The outer serializer whose per-type implementations do the item work; it is set once
			/// in the constructor.
			/// </summary>
			private TrainingProgramXmlObjectSerializer parent;
			
			public __InternalSerializer5(TrainingProgramXmlObjectSerializer parent) 
			{
				this.parent = parent;
			}
			/// <summary>
			/// Writes the list inside a wrapper start tag the caller has opened, and closes it at
			/// the end. Null entries are dropped: a list [a, null, b] yields two
			/// AddressConfiguration children and reads back as a two-item list.
			/// </summary>
			async Task IXmlSerializer<List<AddressConfiguration>>.SerializeAsync(List<AddressConfiguration> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
					xmlWriter.WriteAttributeString("xmlns", @"Training", null, NAMESPACE_Training);
				}
				foreach (AddressConfiguration item in element)
				{
					if (null != item)
					{
						xmlWriter.WriteStartElement("AddressConfiguration", NAMESPACE_Training);
						// The cast is needed because the per-type methods are explicit interface
						// implementations and cannot be called through the class type. The item
						// serializer also writes that item's end tag, balancing the
						// WriteStartElement above.
						await ((IXmlSerializer<AddressConfiguration>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				// Closes the wrapper element, so an empty list still produces an empty wrapper
				// element.
				xmlWriter.WriteEndElement();
			}
			
			/// <summary>
			/// Returns a new list on every path that returns, and items come back in document
			/// order.
			/// </summary>
			async Task<List<AddressConfiguration>> IXmlSerializer<List<AddressConfiguration>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<AddressConfiguration> data = new List<AddressConfiguration>();
				if (!xmlReader.IsStartElement()) {
					throw new InvalidOperationException();
				}
				// As in the single-entity readers, both sides of | run, so an empty wrapper is
				// consumed before the empty list is returned.
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) {
					return data;
				}
				while (true) 
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
						{
							// Only children named AddressConfiguration in the Training namespace
							// count as items. The name must match the one SerializeAsync writes
							// for a round trip to work.
							if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "AddressConfiguration")
							{
							// The item deserializer consumes the child from its start tag through
							// its end tag, so the loop continues straight at the next sibling.
							var item = await ((IXmlSerializer<AddressConfiguration>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
							}
							else
							{
								// Non-item children in the wrapper are skipped with their subtrees
								// and contribute nothing to the list.
								await xmlReader.SkipAsync();
							}
							continue;
						}
						case XmlNodeType.EndElement: 
						{ 
							xmlReader.ReadEndElement(); 
							return data; 
						}
						// Whitespace, text and comments between items are discarded.
						default: { await xmlReader.SkipAsync(); continue; }
					}
					
				}
			}
		}
		/// <summary>
		/// Applies the same wrapper-and-delegate scheme to Author lists, writing and reading each
		/// item as an Author element.
		/// </summary>
		private class __InternalSerializer6 : IXmlSerializer<List<Author>>
		{
			private TrainingProgramXmlObjectSerializer parent;
			
			public __InternalSerializer6(TrainingProgramXmlObjectSerializer parent) 
			{
				this.parent = parent;
			}
			async Task IXmlSerializer<List<Author>>.SerializeAsync(List<Author> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
					xmlWriter.WriteAttributeString("xmlns", @"Training", null, NAMESPACE_Training);
				}
				foreach (Author item in element)
				{
					if (null != item)
					{
						xmlWriter.WriteStartElement("Author", NAMESPACE_Training);
						await ((IXmlSerializer<Author>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			async Task<List<Author>> IXmlSerializer<List<Author>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<Author> data = new List<Author>();
				if (!xmlReader.IsStartElement()) {
					throw new InvalidOperationException();
				}
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) {
					return data;
				}
				while (true) 
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
						{
							if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "Author")
							{
							var item = await ((IXmlSerializer<Author>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							continue;
						}
						case XmlNodeType.EndElement: 
						{ 
							xmlReader.ReadEndElement(); 
							return data; 
						}
						default: { await xmlReader.SkipAsync(); continue; }
					}
					
				}
			}
		}
		/// <summary>
		/// Applies the same scheme to AuthorSettings lists, with AuthorSettings as the item element
		/// name.
		/// </summary>
		private class __InternalSerializer7 : IXmlSerializer<List<AuthorSettings>>
		{
			private TrainingProgramXmlObjectSerializer parent;
			
			public __InternalSerializer7(TrainingProgramXmlObjectSerializer parent) 
			{
				this.parent = parent;
			}
			async Task IXmlSerializer<List<AuthorSettings>>.SerializeAsync(List<AuthorSettings> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
					xmlWriter.WriteAttributeString("xmlns", @"Training", null, NAMESPACE_Training);
				}
				foreach (AuthorSettings item in element)
				{
					if (null != item)
					{
						xmlWriter.WriteStartElement("AuthorSettings", NAMESPACE_Training);
						await ((IXmlSerializer<AuthorSettings>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			async Task<List<AuthorSettings>> IXmlSerializer<List<AuthorSettings>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<AuthorSettings> data = new List<AuthorSettings>();
				if (!xmlReader.IsStartElement()) {
					throw new InvalidOperationException();
				}
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) {
					return data;
				}
				while (true) 
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
						{
							if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "AuthorSettings")
							{
							var item = await ((IXmlSerializer<AuthorSettings>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							continue;
						}
						case XmlNodeType.EndElement: 
						{ 
							xmlReader.ReadEndElement(); 
							return data; 
						}
						default: { await xmlReader.SkipAsync(); continue; }
					}
					
				}
			}
		}
		/// <summary>
		/// Applies the same scheme to CDAOptions lists. The item element name here is the singular
		/// CDAOption, which both the writer and the reader below use.
		/// </summary>
		private class __InternalSerializer8 : IXmlSerializer<List<CDAOptions>>
		{
			private TrainingProgramXmlObjectSerializer parent;
			
			public __InternalSerializer8(TrainingProgramXmlObjectSerializer parent) 
			{
				this.parent = parent;
			}
			async Task IXmlSerializer<List<CDAOptions>>.SerializeAsync(List<CDAOptions> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
					xmlWriter.WriteAttributeString("xmlns", @"Training", null, NAMESPACE_Training);
				}
				foreach (CDAOptions item in element)
				{
					if (null != item)
					{
						xmlWriter.WriteStartElement("CDAOption", NAMESPACE_Training);
						await ((IXmlSerializer<CDAOptions>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			async Task<List<CDAOptions>> IXmlSerializer<List<CDAOptions>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<CDAOptions> data = new List<CDAOptions>();
				if (!xmlReader.IsStartElement()) {
					throw new InvalidOperationException();
				}
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) {
					return data;
				}
				while (true) 
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
						{
							// This name must stay CDAOption to match what SerializeAsync writes;
							// an element named CDAOptions would be skipped.
							if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "CDAOption")
							{
							var item = await ((IXmlSerializer<CDAOptions>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							continue;
						}
						case XmlNodeType.EndElement: 
						{ 
							xmlReader.ReadEndElement(); 
							return data; 
						}
						default: { await xmlReader.SkipAsync(); continue; }
					}
					
				}
			}
		}
		/// <summary>
		/// Applies the same scheme to CDASection lists, with CDASection as the item element name.
		/// </summary>
		private class __InternalSerializer9 : IXmlSerializer<List<CDASection>>
		{
			private TrainingProgramXmlObjectSerializer parent;
			
			public __InternalSerializer9(TrainingProgramXmlObjectSerializer parent) 
			{
				this.parent = parent;
			}
			async Task IXmlSerializer<List<CDASection>>.SerializeAsync(List<CDASection> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
					xmlWriter.WriteAttributeString("xmlns", @"Training", null, NAMESPACE_Training);
				}
				foreach (CDASection item in element)
				{
					if (null != item)
					{
						xmlWriter.WriteStartElement("CDASection", NAMESPACE_Training);
						await ((IXmlSerializer<CDASection>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			async Task<List<CDASection>> IXmlSerializer<List<CDASection>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<CDASection> data = new List<CDASection>();
				if (!xmlReader.IsStartElement()) {
					throw new InvalidOperationException();
				}
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) {
					return data;
				}
				while (true) 
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
						{
							if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "CDASection")
							{
							var item = await ((IXmlSerializer<CDASection>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							continue;
						}
						case XmlNodeType.EndElement: 
						{ 
							xmlReader.ReadEndElement(); 
							return data; 
						}
						default: { await xmlReader.SkipAsync(); continue; }
					}
					
				}
			}
		}
		/// <summary>
		/// Applies the same scheme to Client lists, with Client as the item element name.
		/// </summary>
		private class __InternalSerializer10 : IXmlSerializer<List<Client>>
		{
			private TrainingProgramXmlObjectSerializer parent;
			
			public __InternalSerializer10(TrainingProgramXmlObjectSerializer parent) 
			{
				this.parent = parent;
			}
			async Task IXmlSerializer<List<Client>>.SerializeAsync(List<Client> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
					xmlWriter.WriteAttributeString("xmlns", @"Training", null, NAMESPACE_Training);
				}
				foreach (Client item in element)
				{
					if (null != item)
					{
						xmlWriter.WriteStartElement("Client", NAMESPACE_Training);
						await ((IXmlSerializer<Client>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			async Task<List<Client>> IXmlSerializer<List<Client>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<Client> data = new List<Client>();
				if (!xmlReader.IsStartElement()) {
					throw new InvalidOperationException();
				}
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) {
					return data;
				}
				while (true) 
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
						{
							if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "Client")
							{
							var item = await ((IXmlSerializer<Client>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							continue;
						}
						case XmlNodeType.EndElement: 
						{ 
							xmlReader.ReadEndElement(); 
							return data; 
						}
						default: { await xmlReader.SkipAsync(); continue; }
					}
					
				}
			}
		}
		/// <summary>
		/// Applies the same scheme to ClientAssociate lists, but items are written and read under
		/// the shorter element name Associate rather than the type name.
		/// </summary>
		private class __InternalSerializer11 : IXmlSerializer<List<ClientAssociate>>
		{
			private TrainingProgramXmlObjectSerializer parent;
			
			public __InternalSerializer11(TrainingProgramXmlObjectSerializer parent) 
			{
				this.parent = parent;
			}
			async Task IXmlSerializer<List<ClientAssociate>>.SerializeAsync(List<ClientAssociate> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
					xmlWriter.WriteAttributeString("xmlns", @"Training", null, NAMESPACE_Training);
				}
				foreach (ClientAssociate item in element)
				{
					if (null != item)
					{
						xmlWriter.WriteStartElement("Associate", NAMESPACE_Training);
						await ((IXmlSerializer<ClientAssociate>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				xmlWriter.WriteEndElement();
			}
			
			async Task<List<ClientAssociate>> IXmlSerializer<List<ClientAssociate>>.DeserializeAsync(XmlReader xmlReader)
			{
				List<ClientAssociate> data = new List<ClientAssociate>();
				if (!xmlReader.IsStartElement()) {
					throw new InvalidOperationException();
				}
				if (xmlReader.IsEmptyElement | !xmlReader.Read()) {
					return data;
				}
				while (true) 
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Element:
						{
							// Elements named ClientAssociate are not recognized here and are
							// skipped; only Associate matches.
							if (xmlReader.NamespaceURI == NAMESPACE_Training && xmlReader.LocalName == "Associate")
							{
							var item = await ((IXmlSerializer<ClientAssociate>)parent).DeserializeAsync(xmlReader);
							data.Add(item);
							}
							else
							{
								await xmlReader.SkipAsync();
							}
							continue;
						}
						case XmlNodeType.EndElement: 
						{ 
							xmlReader.ReadEndElement(); 
							return data; 
						}
						default: { await xmlReader.SkipAsync(); continue; }
					}
					
				}
			}
		}
		private partial class __InternalSerializer12 : IXmlSerializer<List<ClientAssociateType>>
		{
			private TrainingProgramXmlObjectSerializer parent;
			
			public __InternalSerializer12(TrainingProgramXmlObjectSerializer parent) 
			{
				this.parent = parent;
			}
			/// <summary>
			/// Writes a list of ClientAssociateType inside a wrapper start tag the caller has
			/// opened. Each non-null item goes out as an AssociateType element whose contents the
			/// outer serializer writes.
			/// </summary>
			async Task IXmlSerializer<List<ClientAssociateType>>.SerializeAsync(List<ClientAssociateType> element, XmlWriter xmlWriter)
			{
				if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
					xmlWriter.WriteAttributeString("xmlns", @"Training", null, NAMESPACE_Training);
				}
				foreach (ClientAssociateType item in element)
				{
					if (null != item)
					{
						xmlWriter.WriteStartElement("AssociateType", NAMESPACE_Training);
						await ((IXmlSerializer<ClientAssociateType>)parent).SerializeAsync(item, xmlWriter);
					}
				}
				// Closes the caller's wrapper element after the last item.
				xmlWriter.WriteEndElement();
			}
		}
	}
}
