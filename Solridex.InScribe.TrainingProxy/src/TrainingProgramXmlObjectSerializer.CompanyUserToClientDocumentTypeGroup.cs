/*
 * Converts three entity types to and from XML elements in the Training namespace: a company user,
 * that user's settings and a client document-type group. Each type has its own explicit interface
 * implementation on one partial serializer class. Each SerializeAsync writes into an element the
 * caller has already opened, writes child elements in a fixed order while leaving out null
 * references, and then closes that element. Each DeserializeAsync starts on the entity's opening
 * tag, fills a new entity from recognised children in any order, skips everything else, and
 * consumes the closing tag before returning. Nested values are handed, with the same writer or
 * reader, to the serializer fields externalSerializer1, externalSerializer2, internalSerializer30
 * and internalSerializer31.
 */
namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProgramXmlObjectSerializer : Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUser>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup>
    {
		/// <summary>
		/// Writes a company user as child elements of an element the caller has already started;
		/// the method ends by closing that element, so the caller opens it and must not close it
		/// again.
		/// </summary>
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUser>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.CompanyUser element, System.Xml.XmlWriter xmlWriter)
		{
			// The namespace declaration is an attribute, so it must be written while the caller's
			// start tag is still open, before any child. When an ancestor already binds the
			// namespace to a prefix, LookupPrefix returns it and no duplicate declaration is
			// written.
			if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
			}



			// Null references are left out entirely, so on reading the property keeps its
			// constructor value. Id is written through ToString and read back with
			// ReadElementContentAsUri, so its text must parse as a URI.
			if (null != element.Id)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
			}



			// Only null is omitted. An empty string still produces an empty UserName element, and
			// ReadElementContentAsString returns an empty string for it, so empty and null stay
			// distinguishable after a round trip.
			if (element.UserName != null)
			{
				xmlWriter.WriteElementString("UserName", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserName));
			}
			
			



			
			{
				// UserId is written with no null check. This method only opens the element; the
				// nested serializer is relied on to write the content and close it, as this file's
				// own SerializeAsync methods do. If it did not, Email and every later element
				// would end up nested inside UserId.
				xmlWriter.WriteStartElement("UserId", NAMESPACE_Training);
				await externalSerializer2.SerializeAsync(element.UserId, xmlWriter);
			}
			

			



			if (element.Email != null)
			{
				xmlWriter.WriteElementString("Email", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Email));
			}
			
			



			if (element.Phone1 != null)
			{
				xmlWriter.WriteElementString("Phone1", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Phone1));
			}
			
			



			if (element.Phone2 != null)
			{
				xmlWriter.WriteElementString("Phone2", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Phone2));
			}
			
			



			// Each URL property follows the same pattern: skipped when null, otherwise written as
			// its ToString text with characters invalid in XML removed.
			if (null != element.CompanyUserURL)
			{
				xmlWriter.WriteElementString("CompanyUserURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.CompanyUserURL.ToString()));
			}



			if (null != element.CompanyURL)
			{
				xmlWriter.WriteElementString("CompanyURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.CompanyURL.ToString()));
			}



			if (null != element.ClientsURL)
			{
				xmlWriter.WriteElementString("ClientsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.ClientsURL.ToString()));
			}



			if (null != element.TranscriptionPoolURL)
			{
				xmlWriter.WriteElementString("TranscriptionPoolURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionPoolURL.ToString()));
			}



			if (null != element.TranscriptionPoolCountsURL)
			{
				xmlWriter.WriteElementString("TranscriptionPoolCountsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionPoolCountsURL.ToString()));
			}



			if (null != element.WorkItemsURL)
			{
				xmlWriter.WriteElementString("WorkItemsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.WorkItemsURL.ToString()));
			}



			if (null != element.IncomingPackagesURL)
			{
				xmlWriter.WriteElementString("IncomingPackagesURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.IncomingPackagesURL.ToString()));
			}



			if (null != element.CheckoutWorkItemsURL)
			{
				xmlWriter.WriteElementString("CheckoutWorkItemsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.CheckoutWorkItemsURL.ToString()));
			}



			if (null != element.TranscriptionsSearchURL)
			{
				xmlWriter.WriteElementString("TranscriptionsSearchURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionsSearchURL.ToString()));
			}



			if (null != element.TranscriptionLogSearchURL)
			{
				xmlWriter.WriteElementString("TranscriptionLogSearchURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionLogSearchURL.ToString()));
			}



			if (null != element.TranscriptionPreviewsURL)
			{
				xmlWriter.WriteElementString("TranscriptionPreviewsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TranscriptionPreviewsURL.ToString()));
			}



			if (null != element.QAFeedbackCountsURL)
			{
				xmlWriter.WriteElementString("QAFeedbackCountsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.QAFeedbackCountsURL.ToString()));
			}



			if (null != element.TicketsURL)
			{
				xmlWriter.WriteElementString("TicketsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.TicketsURL.ToString()));
			}



			if (null != element.SettingsURL)
			{
				xmlWriter.WriteElementString("SettingsURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.SettingsURL.ToString()));
			}



			if (null != element.PasswordURL)
			{
				xmlWriter.WriteElementString("PasswordURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PasswordURL.ToString()));
			}



			// Closes the element the caller opened, not one opened in this method; every element
			// opened above for a nested value has already been closed by its nested serializer.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads one company user element and leaves the reader just past its closing tag, which
		/// lets callers and outer serializers continue with the next sibling.
		/// </summary>
		async System.Threading.Tasks.Task<Solridex.InScribe.TrainingProxy.Entities.CompanyUser> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUser>.DeserializeAsync(System.Xml.XmlReader xmlReader)
		{
			var data = new Solridex.InScribe.TrainingProxy.Entities.CompanyUser();
			// IsStartElement first moves over whitespace, comments and processing instructions,
			// then checks for an element; anything else throws InvalidOperationException with no
			// message.
			if (!xmlReader.IsStartElement())
			{ throw new System.InvalidOperationException(); }

			// The flag must be taken before Read, because afterwards IsEmptyElement describes the
			// next node. For a self-closing tag there is no end tag to consume, so the entity is
			// returned with constructor defaults. It is also returned that way when Read reaches
			// end of input.
			var isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement) { return data; }

			// The loop exits only by returning at the entity's end tag. Every branch must advance
			// the reader: the ReadElementContent calls and SkipAsync move past a whole child, or
			// the loop would spin on one node. For example, with an Email child holding x followed
			// by a child in another namespace, Email is set to x, the second child is skipped, and
			// the end tag returns the result.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case System.Xml.XmlNodeType.Element:
						// Children are matched by namespace as well as local name, so a child
						// named Email in no namespace or any other namespace is skipped, not read.
						if (xmlReader.NamespaceURI == NAMESPACE_Training)
						{
							switch (xmlReader.LocalName)
							{
								// Children may come in any order. Absent ones keep their
								// constructor values, and if a name repeats, the later occurrence
								// overwrites the earlier one.
								case "Id":
									data.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "UserName":
									data.UserName = xmlReader.ReadElementContentAsString();
									break;
								case "UserId":
									// The nested deserializer is given the reader on the UserId
									// start tag and must leave it past the UserId end tag, the
									// same positioning contract this method keeps.
									data.UserId = await externalSerializer2.DeserializeAsync(xmlReader);
									break;
								case "Email":
									data.Email = xmlReader.ReadElementContentAsString();
									break;
								case "Phone1":
									data.Phone1 = xmlReader.ReadElementContentAsString();
									break;
								case "Phone2":
									data.Phone2 = xmlReader.ReadElementContentAsString();
									break;
								case "CompanyUserURL":
									data.CompanyUserURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "CompanyURL":
									data.CompanyURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "ClientsURL":
									data.ClientsURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "TranscriptionPoolURL":
									data.TranscriptionPoolURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "TranscriptionPoolCountsURL":
									data.TranscriptionPoolCountsURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "WorkItemsURL":
									data.WorkItemsURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "IncomingPackagesURL":
									data.IncomingPackagesURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "CheckoutWorkItemsURL":
									data.CheckoutWorkItemsURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "TranscriptionsSearchURL":
									data.TranscriptionsSearchURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "TranscriptionLogSearchURL":
									data.TranscriptionLogSearchURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "TranscriptionPreviewsURL":
									data.TranscriptionPreviewsURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "QAFeedbackCountsURL":
									data.QAFeedbackCountsURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "TicketsURL":
									data.TicketsURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "SettingsURL":
									data.SettingsURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "PasswordURL":
									data.PasswordURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								// Unrecognised names in the Training namespace are skipped with
								// their whole subtree, so extra elements in the input do not cause
								// a failure.
								default:
									await xmlReader.SkipAsync();
									break;
							}
						} else
						{
							await xmlReader.SkipAsync();
						}
						break;
						
					// Because children are always consumed whole, the first end tag seen at this
					// level is the entity's own closing tag. ReadEndElement consumes it, so the
					// caller resumes after the element.
					case System.Xml.XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
						
					// Text, whitespace and comments between children land here and are stepped
					// over.
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}

		/// <summary>
		/// Writes company user settings under the same contract: the caller opens the element and
		/// this method closes it. The two count elements are always written through
		/// externalSerializer2, and the permission and display elements are always written through
		/// externalSerializer1.
		/// </summary>
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings element, System.Xml.XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
			}



			if (null != element.Id)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
			}



			
			{
				xmlWriter.WriteStartElement("MaximumLocalWorkItemCount", NAMESPACE_Training);
				await externalSerializer2.SerializeAsync(element.MaximumLocalWorkItemCount, xmlWriter);
			}
			

			



			
			{
				xmlWriter.WriteStartElement("MaximumIncompleteLocalWorkItemCount", NAMESPACE_Training);
				await externalSerializer2.SerializeAsync(element.MaximumIncompleteLocalWorkItemCount, xmlWriter);
			}
			

			



			
			{
				xmlWriter.WriteStartElement("CanEditPatient", NAMESPACE_Training);
				await externalSerializer1.SerializeAsync(element.CanEditPatient, xmlWriter);
			}
			

			



			
			{
				xmlWriter.WriteStartElement("CanCreateNewTranscriptions", NAMESPACE_Training);
				await externalSerializer1.SerializeAsync(element.CanCreateNewTranscriptions, xmlWriter);
			}
			

			



			
			{
				xmlWriter.WriteStartElement("CanAddAssociates", NAMESPACE_Training);
				await externalSerializer1.SerializeAsync(element.CanAddAssociates, xmlWriter);
			}
			

			



			
			{
				xmlWriter.WriteStartElement("CanViewPool", NAMESPACE_Training);
				await externalSerializer1.SerializeAsync(element.CanViewPool, xmlWriter);
			}
			

			



			
			{
				xmlWriter.WriteStartElement("CanViewPriorTranscriptions", NAMESPACE_Training);
				await externalSerializer1.SerializeAsync(element.CanViewPriorTranscriptions, xmlWriter);
			}
			

			



			// QALevel is nullable, so it is omitted when it has no value. It is written with plain
			// ToString and no character filtering, and read back with
			// ReadElementContentAsNullableInt32. A value of 3 becomes an element with text 3.
			if (element.QALevel.HasValue)
			{
				xmlWriter.WriteElementString("QALevel", NAMESPACE_Training, element.QALevel.Value.ToString());
			}





			
			{
				xmlWriter.WriteStartElement("ShowFinalCounts", NAMESPACE_Training);
				await externalSerializer1.SerializeAsync(element.ShowFinalCounts, xmlWriter);
			}
			

			



			
			{
				xmlWriter.WriteStartElement("CanCheckForNewDictations", NAMESPACE_Training);
				await externalSerializer1.SerializeAsync(element.CanCheckForNewDictations, xmlWriter);
			}
			

			



			// The settings URLs are optional in the same way as the user URLs: null leaves the
			// element out, and otherwise its ToString text is written.
			if (null != element.EditorURL)
			{
				xmlWriter.WriteElementString("EditorURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.EditorURL.ToString()));
			}



			if (null != element.BenchmarkKBInformationURL)
			{
				xmlWriter.WriteElementString("BenchmarkKBInformationURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.BenchmarkKBInformationURL.ToString()));
			}



			if (null != element.FeedbackURL)
			{
				xmlWriter.WriteElementString("FeedbackURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.FeedbackURL.ToString()));
			}



			if (null != element.KnowledgeBaseURL)
			{
				xmlWriter.WriteElementString("KnowledgeBaseURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.KnowledgeBaseURL.ToString()));
			}



			if (null != element.SoftwareURL)
			{
				xmlWriter.WriteElementString("SoftwareURL", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.SoftwareURL.ToString()));
			}



			// Closes the settings element the caller opened.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads settings with the same loop as the company user reader: a start tag is required, a
		/// self-closing tag gives defaults, unknown or foreign-namespace children are skipped, and
		/// the closing tag is consumed before returning.
		/// </summary>
		async System.Threading.Tasks.Task<Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
		{
			var data = new Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings();
			if (!xmlReader.IsStartElement())
			{ throw new System.InvalidOperationException(); }

			var isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement) { return data; }

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case System.Xml.XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_Training)
						{
							switch (xmlReader.LocalName)
							{
								case "Id":
									data.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "MaximumLocalWorkItemCount":
									// Both count elements are decoded by externalSerializer2,
									// matching how they were written, so a change to one side must
									// be mirrored on the other.
									data.MaximumLocalWorkItemCount = await externalSerializer2.DeserializeAsync(xmlReader);
									break;
								case "MaximumIncompleteLocalWorkItemCount":
									data.MaximumIncompleteLocalWorkItemCount = await externalSerializer2.DeserializeAsync(xmlReader);
									break;
								case "CanEditPatient":
									data.CanEditPatient = await externalSerializer1.DeserializeAsync(xmlReader);
									break;
								case "CanCreateNewTranscriptions":
									data.CanCreateNewTranscriptions = await externalSerializer1.DeserializeAsync(xmlReader);
									break;
								case "CanAddAssociates":
									data.CanAddAssociates = await externalSerializer1.DeserializeAsync(xmlReader);
									break;
								case "CanViewPool":
									data.CanViewPool = await externalSerializer1.DeserializeAsync(xmlReader);
									break;
								case "CanViewPriorTranscriptions":
									data.CanViewPriorTranscriptions = await externalSerializer1.DeserializeAsync(xmlReader);
									break;
								case "QALevel":
									// The element is read through the nullable helper, matching
									// the nullable property it fills.
									data.QALevel = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableInt32(xmlReader);
									break;
								case "ShowFinalCounts":
									data.ShowFinalCounts = await externalSerializer1.DeserializeAsync(xmlReader);
									break;
								case "CanCheckForNewDictations":
									data.CanCheckForNewDictations = await externalSerializer1.DeserializeAsync(xmlReader);
									break;
								case "EditorURL":
									data.EditorURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "BenchmarkKBInformationURL":
									data.BenchmarkKBInformationURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "FeedbackURL":
									data.FeedbackURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "KnowledgeBaseURL":
									data.KnowledgeBaseURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "SoftwareURL":
									data.SoftwareURL = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								default:
									await xmlReader.SkipAsync();
									break;
							}
						} else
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
		}

		/// <summary>
		/// Writes a client document-type group under the same caller-opens, method-closes contract,
		/// with optional Name, Client and the two nested collections.
		/// </summary>
		async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup element, System.Xml.XmlWriter xmlWriter)
		{
			if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
			}



			if (null != element.Id)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Id.ToString()));
			}



			if (element.Name != null)
			{
				xmlWriter.WriteElementString("Name", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Name));
			}
			
			



			// Client is written as ToString text and read back as a URI at the matching case
			// below.
			if (null != element.Client)
			{
				xmlWriter.WriteElementString("Client", NAMESPACE_Training, Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Client.ToString()));
			}



			// The DocumentTypes element is opened only for a non-null value, and
			// internalSerializer30 writes its content and closes it. A non-null value therefore
			// always yields an element, while null yields none and leaves the property at its
			// default on reading.
			if (element.DocumentTypes != null)
			{
				xmlWriter.WriteStartElement("DocumentTypes", NAMESPACE_Training);
				await internalSerializer30.SerializeAsync(element.DocumentTypes, xmlWriter);
			}
			



			// Authors follows the same rule through internalSerializer31, which must close the
			// element it is handed before the group's own end tag is written.
			if (element.Authors != null)
			{
				xmlWriter.WriteStartElement("Authors", NAMESPACE_Training);
				await internalSerializer31.SerializeAsync(element.Authors, xmlWriter);
			}
			



			// Closes the group element the caller opened.
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Reads a client document-type group with the same loop, delegating DocumentTypes and
		/// Authors to the same internal serializers used for writing.
		/// </summary>
		async System.Threading.Tasks.Task<Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup>.DeserializeAsync(System.Xml.XmlReader xmlReader)
		{
			var data = new Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup();
			if (!xmlReader.IsStartElement())
			{ throw new System.InvalidOperationException(); }

			var isEmptyElement = xmlReader.IsEmptyElement;
			if (!xmlReader.Read() || isEmptyElement) { return data; }

			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case System.Xml.XmlNodeType.Element:
						if (xmlReader.NamespaceURI == NAMESPACE_Training)
						{
							switch (xmlReader.LocalName)
							{
								case "Id":
									data.Id = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "Name":
									data.Name = xmlReader.ReadElementContentAsString();
									break;
								case "Client":
									data.Client = Solridex.Core.XmlReaderExtensions.ReadElementContentAsUri(xmlReader);
									break;
								case "DocumentTypes":
									// The nested reader starts on the DocumentTypes start tag and
									// must finish past its end tag; otherwise the loop would see
									// that end tag and return early.
									data.DocumentTypes = await internalSerializer30.DeserializeAsync(xmlReader);
									break;
								case "Authors":
									data.Authors = await internalSerializer31.DeserializeAsync(xmlReader);
									break;
								default:
									await xmlReader.SkipAsync();
									break;
							}
						} else
						{
							await xmlReader.SkipAsync();
						}
						break;
						
					case System.Xml.XmlNodeType.EndElement:
						// Consumes the group's closing tag so the caller's reader sits on whatever
						// follows the group.
						xmlReader.ReadEndElement();
						return data;
						
					default:
						await xmlReader.SkipAsync();
						break;
				}
			}
		}
	}
}
