/*
 * Converts several database entity types to and from XML, as part of one partial serializer class
 * that implements IXmlSerializer for many entities. Each SerializeAsync writes one child element
 * per non-null field into an element the caller has already opened, then closes that element. Each
 * DeserializeAsync starts on the entity's start element, fills properties by matching child local
 * names in NAMESPACE_Database, and returns once it has consumed the matching end element. A few
 * date or option fields are written and read through externalSerializer1 and externalSerializer3
 * rather than inline.
 */
using System;
using System.Xml;
using System.Threading.Tasks;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.Core;

#pragma warning disable 1591

namespace Solridex.InScribe.Subsystems.Database
{
		public partial class DatabaseXmlObjectSerializer : IXmlSerializer<Client>,IXmlSerializer<ClientPatientVisit>,IXmlSerializer<ClientPatientOrder>,IXmlSerializer<ClientAssociate>,IXmlSerializer<ClientAssociateType>,IXmlSerializer<ClientDocumentType>,IXmlSerializer<ClientDocumentTypeGroup>,IXmlSerializer<ClientDocumentTypeLocation>,IXmlSerializer<ClientDocumentTypeProgram>,IXmlSerializer<ClientDocumentTypeSettings>,IXmlSerializer<ClientLabels>,IXmlSerializer<ClientLocation>,IXmlSerializer<ClientPatient>,IXmlSerializer<ClientPatientLetter>,IXmlSerializer<ClientPoolSettings>,IXmlSerializer<ClientSettings>,IXmlSerializer<ClientUser>,IXmlSerializer<ClientUserDictationTemplate>,IXmlSerializer<ClientUserDocumentTemplate>,IXmlSerializer<ClientUserSettings>,IXmlSerializer<Company>,IXmlSerializer<CompanyClientRelationship>,IXmlSerializer<CompanyPasswordComplexitySettings>,IXmlSerializer<CompanySupportInformation>,IXmlSerializer<CompanyUser>,IXmlSerializer<CompanyUserSettings>,IXmlSerializer<ClientProblemListCategory>,IXmlSerializer<CompanyQACategory>,IXmlSerializer<CompanyQAProgram>,IXmlSerializer<CompanyQARating>,IXmlSerializer<TranscriptionTag>,IXmlSerializer<HeaderConfigurationContainer>,IXmlSerializer<ClientAddressConfiguration>
	{
		/// <summary>
		/// Builds a ClientUserDictationTemplate from the element the reader is positioned on.
		/// Properties whose child elements are absent keep the defaults of a newly constructed
		/// object. If a child appears twice, the later value overwrites the earlier one.
		/// </summary>
		async Task<ClientUserDictationTemplate> IXmlSerializer<ClientUserDictationTemplate>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new ClientUserDictationTemplate();

			// IsStartElement first moves past whitespace, comments and processing instructions to
			// content. Anything other than a start element there is a caller error and throws.
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

			// The flag is captured before Read because, once Read runs, IsEmptyElement describes
			// the next node instead of this one. For input like <X/>, Read steps past the whole
			// element and the method returns a default object with no end tag left to consume.
			var isEmptyElement = xmlReader.IsEmptyElement;

			// A false result from Read means the stream ended right after the start tag, so the
			// empty object is returned.
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}
			// The loop exits only through the EndElement branch. Every branch must move the reader
			// forward, otherwise the same node is seen again and the loop never ends.
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
							// Elements in any other namespace are skipped whole, including their
							// descendants, so foreign extensions do not stop parsing.
							if (xmlReader.NamespaceURI == NAMESPACE_Database)
							{
								switch (xmlReader.LocalName)
								{
									case "Id":
										// Each ReadElementContentAs call consumes the entire child
										// element, including its end tag, so the next iteration
										// starts on the following sibling.
										data.Id = xmlReader.ReadElementContentAsUri();
										break;
									case "Code":
										data.Code = xmlReader.ReadElementContentAsString();
										break;
									case "CanDismiss":
										data.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean();
										break;
									case "MTNotes":
										data.MTNotes = xmlReader.ReadElementContentAsString();
										break;
									case "LastMTNotesUpdate":
										// The reader is handed over while still on the
										// LastMTNotesUpdate start element. externalSerializer1
										// must consume that element completely so the loop resumes
										// on the next sibling.
										data.LastMTNotesUpdate = await externalSerializer1.DeserializeAsync(xmlReader);
										break;
									case "VisibleCharacters":
										data.VisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "NonVisibleCharacters":
										data.NonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "TemplateVisibleCharacters":
										data.TemplateVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "TemplateNonVisibleCharacters":
										data.TemplateNonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "User":
										data.User = xmlReader.ReadElementContentAsUri();
										break;
									case "DocumentType":
										data.DocumentType = xmlReader.ReadElementContentAsUri();
										break;
									case "Location":
										data.Location = xmlReader.ReadElementContentAsUri();
										break;
									case "DictationTemplateURL":
										data.DictationTemplateURL = xmlReader.ReadElementContentAsUri();
										break;
									case "EditMediaURL":
										data.EditMediaURL = xmlReader.ReadElementContentAsUri();
										break;
									case "UserURL":
										data.UserURL = xmlReader.ReadElementContentAsUri();
										break;
									case "DocumentTypeURL":
										data.DocumentTypeURL = xmlReader.ReadElementContentAsUri();
										break;
									case "LocationURL":
										data.LocationURL = xmlReader.ReadElementContentAsUri();
										break;
									// Unknown names are skipped rather than rejected. This
									// includes names such as Description or CDAOptionsURL that
									// belong to other template types.
									default:
										await xmlReader.SkipAsync();
										break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
						break;
					// Because every child element is consumed whole, the only end tag this loop
					// can meet is the outer element's own. ReadEndElement consumes it, leaving the
					// caller's reader just past this entity.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					// Text, whitespace or comments lying directly inside the outer element are
					// stepped over one node at a time.
					default:
						await xmlReader.SkipAsync();
						break;
				}

			}

		}
		
		
		/// <summary>
		/// Writes a ClientUserDocumentTemplate as children of an element the caller has already
		/// started with WriteStartElement. The method ends that element itself, so the caller must
		/// not close it again.
		/// </summary>
		async Task IXmlSerializer<ClientUserDocumentTemplate>.SerializeAsync(ClientUserDocumentTemplate element, XmlWriter xmlWriter)
		{
          
			// The Database prefix is declared only when it is not already in scope, so nested
			// entities do not repeat the xmlns attribute. This must happen before any child is
			// written, because attributes can be added only while the start tag is still open.
			if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
			}
		
			// Each reference-type field is written only when non-null, so a null field becomes an
			// absent element, which the deserializer leaves at its default.
			if (element.Id != null)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.Description != null)
			{
				xmlWriter.WriteElementString("Description", NAMESPACE_Database, element.Description.RemoveInvalidXmlCharacters());
			}
		
			// Nullable values are written only when HasValue is true. The text comes from the
			// value's own ToString, so a bool becomes True or False.
			if (element.CanDismiss.HasValue)
			{
				xmlWriter.WriteElementString("CanDismiss", NAMESPACE_Database, element.CanDismiss.Value.ToString());
			}
		
			if (element.MTNotes != null)
			{
				xmlWriter.WriteElementString("MTNotes", NAMESPACE_Database, element.MTNotes.RemoveInvalidXmlCharacters());
			}
		
			// The LastMTNotesUpdate element is opened here, but nothing in this method closes it.
			// externalSerializer1 must write the content and the end tag; otherwise, every later
			// field would be nested inside this element.
			if (element.LastMTNotesUpdate.HasValue)
			{
				xmlWriter.WriteStartElement("LastMTNotesUpdate", NAMESPACE_Database);
				await externalSerializer1.SerializeAsync(element.LastMTNotesUpdate, xmlWriter);
			}
		
			if (element.VisibleCharacters.HasValue)
			{
				xmlWriter.WriteElementString("VisibleCharacters", NAMESPACE_Database, element.VisibleCharacters.Value.ToString());
			}
		
			if (element.NonVisibleCharacters.HasValue)
			{
				xmlWriter.WriteElementString("NonVisibleCharacters", NAMESPACE_Database, element.NonVisibleCharacters.Value.ToString());
			}
		
			if (element.TemplateVisibleCharacters.HasValue)
			{
				xmlWriter.WriteElementString("TemplateVisibleCharacters", NAMESPACE_Database, element.TemplateVisibleCharacters.Value.ToString());
			}
		
			if (element.TemplateNonVisibleCharacters.HasValue)
			{
				xmlWriter.WriteElementString("TemplateNonVisibleCharacters", NAMESPACE_Database, element.TemplateNonVisibleCharacters.Value.ToString());
			}
		
			if (element.User != null)
			{
				xmlWriter.WriteElementString("User", NAMESPACE_Database, element.User.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.DocumentType != null)
			{
				xmlWriter.WriteElementString("DocumentType", NAMESPACE_Database, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.Location != null)
			{
				xmlWriter.WriteElementString("Location", NAMESPACE_Database, element.Location.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.DocumentTemplateURL != null)
			{
				xmlWriter.WriteElementString("DocumentTemplateURL", NAMESPACE_Database, element.DocumentTemplateURL.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.EditMediaURL != null)
			{
				xmlWriter.WriteElementString("EditMediaURL", NAMESPACE_Database, element.EditMediaURL.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.UserURL != null)
			{
				xmlWriter.WriteElementString("UserURL", NAMESPACE_Database, element.UserURL.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.DocumentTypeURL != null)
			{
				xmlWriter.WriteElementString("DocumentTypeURL", NAMESPACE_Database, element.DocumentTypeURL.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.LocationURL != null)
			{
				xmlWriter.WriteElementString("LocationURL", NAMESPACE_Database, element.LocationURL.ToString().RemoveInvalidXmlCharacters());
			}

			// CDAOptionsURL exists only on document templates. DeserializeAsync for this type has
			// a matching case, so the value survives a round trip.
			if (element.CDAOptionsURL != null)
			{
				xmlWriter.WriteElementString("CDAOptionsURL", NAMESPACE_Database, element.CDAOptionsURL.ToString().RemoveInvalidXmlCharacters());
			}

			// Closes the element the caller opened. XmlWriter throws InvalidOperationException if
			// no element is open at this point.
			xmlWriter.WriteEndElement();
		}
            
		/// <summary>
		/// Reads a ClientUserDocumentTemplate with the same loop as the dictation template. It adds
		/// Description, DocumentTemplateURL and CDAOptionsURL, and has no Code case. Every element
		/// name written by SerializeAsync above has a matching case here, so each non-null field
		/// written there is read back into the same property.
		/// </summary>
		async Task<ClientUserDocumentTemplate> IXmlSerializer<ClientUserDocumentTemplate>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new ClientUserDocumentTemplate();

			// Same precondition as the other readers: the reader must be on the entity's own start
			// element, not on its parent or a sibling.
			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

			var isEmptyElement = xmlReader.IsEmptyElement;

			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_Database)
							{
								switch (xmlReader.LocalName)
								{
									case "Id":
										data.Id = xmlReader.ReadElementContentAsUri();
										break;
									case "Description":
										data.Description = xmlReader.ReadElementContentAsString();
										break;
									case "CanDismiss":
										data.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean();
										break;
									case "MTNotes":
										data.MTNotes = xmlReader.ReadElementContentAsString();
										break;
									case "LastMTNotesUpdate":
										data.LastMTNotesUpdate = await externalSerializer1.DeserializeAsync(xmlReader);
										break;
									case "VisibleCharacters":
										data.VisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "NonVisibleCharacters":
										data.NonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "TemplateVisibleCharacters":
										data.TemplateVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "TemplateNonVisibleCharacters":
										data.TemplateNonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
										break;
									case "User":
										data.User = xmlReader.ReadElementContentAsUri();
										break;
									case "DocumentType":
										data.DocumentType = xmlReader.ReadElementContentAsUri();
										break;
									case "Location":
										data.Location = xmlReader.ReadElementContentAsUri();
										break;
									case "DocumentTemplateURL":
										data.DocumentTemplateURL = xmlReader.ReadElementContentAsUri();
										break;
									case "EditMediaURL":
										data.EditMediaURL = xmlReader.ReadElementContentAsUri();
										break;
									case "UserURL":
										data.UserURL = xmlReader.ReadElementContentAsUri();
										break;
									case "DocumentTypeURL":
										data.DocumentTypeURL = xmlReader.ReadElementContentAsUri();
										break;
									case "LocationURL":
										data.LocationURL = xmlReader.ReadElementContentAsUri();
										break;
									// Matching is by local name only, so element order in the
									// input does not matter. A CDAOptionsURL placed first is read
									// just as one placed last.
									case "CDAOptionsURL":
										data.CDAOptionsURL = xmlReader.ReadElementContentAsUri();
										break;
									default:
										await xmlReader.SkipAsync();
										break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
						break;
					// Consuming the end tag here is what lets a caller reading a list of templates
					// continue directly with the next sibling.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}

			}

		}
		
		
		/// <summary>
		/// Writes ClientUserSettings fields as children of the caller's open element. It uses the
		/// same prefix check, null omission and final WriteEndElement as the other writers.
		/// </summary>
		async Task IXmlSerializer<ClientUserSettings>.SerializeAsync(ClientUserSettings element, XmlWriter xmlWriter)
		{
          
			if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
			}
		
			if (element.Id != null)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.SessionTimeout.HasValue)
			{
				// SessionTimeout is written as the integer's ToString text. It is read back with
				// ReadElementContentAsNullableInt32, so an absent element stays null rather than
				// zero.
				xmlWriter.WriteElementString("SessionTimeout", NAMESPACE_Database, element.SessionTimeout.Value.ToString());
			}
		
			if (element.CanSaveMobilePassword.HasValue)
			{
				xmlWriter.WriteElementString("CanSaveMobilePassword", NAMESPACE_Database, element.CanSaveMobilePassword.Value.ToString());
			}
		
			if (element.CanResumeMobileSession.HasValue)
			{
				xmlWriter.WriteElementString("CanResumeMobileSession", NAMESPACE_Database, element.CanResumeMobileSession.Value.ToString());
			}
		
			if (element.CanSaveInSyncPassword.HasValue)
			{
				xmlWriter.WriteElementString("CanSaveInSyncPassword", NAMESPACE_Database, element.CanSaveInSyncPassword.Value.ToString());
			}
		
			if (element.CanDictate.HasValue)
			{
				xmlWriter.WriteElementString("CanDictate", NAMESPACE_Database, element.CanDictate.Value.ToString());
			}
		
			if (element.CanAccessSearchAll.HasValue)
			{
				xmlWriter.WriteElementString("CanAccessSearchAll", NAMESPACE_Database, element.CanAccessSearchAll.Value.ToString());
			}
		
			// PreferredTranscriptionFormat is written from its ToString text. It is read back
			// through ReadElementContentAsUri in DeserializeAsync below.
			if (element.PreferredTranscriptionFormat != null)
			{
				xmlWriter.WriteElementString("PreferredTranscriptionFormat", NAMESPACE_Database, element.PreferredTranscriptionFormat.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.RequiresAdditionalSignature.HasValue)
			{
				xmlWriter.WriteElementString("RequiresAdditionalSignature", NAMESPACE_Database, element.RequiresAdditionalSignature.Value.ToString());
			}

			// Ends the caller's element. The caller must therefore open exactly one element before
			// calling, or the document structure shifts by one level.
			xmlWriter.WriteEndElement();
		}
            
		/// <summary>
		/// Reads ClientUserSettings. Flags absent from the input stay null, so a reader of the
		/// result can tell "not specified" apart from false.
		/// </summary>
		async Task<ClientUserSettings> IXmlSerializer<ClientUserSettings>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new ClientUserSettings();

			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

			var isEmptyElement = xmlReader.IsEmptyElement;

			// For an empty <ClientUserSettings/> element, this returns an object with every
			// property unset and the reader already past the element.
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_Database)
							{
								switch (xmlReader.LocalName)
								{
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
									// Names not in the list, including any added later to the
									// writer without a matching case here, are silently dropped on
									// read.
									default:
										await xmlReader.SkipAsync();
										break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
						break;
					// Returning only on EndElement keeps the reader's depth balanced: it exits
					// this method at the same depth it entered.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}

			}

		}
		
		
		/// <summary>
		/// Writes a Company. Its element order (Code and Name first, Id near the end) differs from
		/// the other entities, which is harmless because the reader matches by name.
		/// </summary>
		async Task IXmlSerializer<Company>.SerializeAsync(Company element, XmlWriter xmlWriter)
		{
          
			if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
			}
		
			// Code and Name are already strings, so they go through RemoveInvalidXmlCharacters
			// without a ToString call.
			if (element.Code != null)
			{
				xmlWriter.WriteElementString("Code", NAMESPACE_Database, element.Code.RemoveInvalidXmlCharacters());
			}
		
			if (element.Name != null)
			{
				xmlWriter.WriteElementString("Name", NAMESPACE_Database, element.Name.RemoveInvalidXmlCharacters());
			}
		
			if (element.PasswordComplexitySettingsURL != null)
			{
				xmlWriter.WriteElementString("PasswordComplexitySettingsURL", NAMESPACE_Database, element.PasswordComplexitySettingsURL.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.QAProgramsURL != null)
			{
				xmlWriter.WriteElementString("QAProgramsURL", NAMESPACE_Database, element.QAProgramsURL.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.ClientsURL != null)
			{
				xmlWriter.WriteElementString("ClientsURL", NAMESPACE_Database, element.ClientsURL.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.SupportInformationURL != null)
			{
				xmlWriter.WriteElementString("SupportInformationURL", NAMESPACE_Database, element.SupportInformationURL.ToString().RemoveInvalidXmlCharacters());
			}
		
			if (element.Id != null)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
			}

			// IsGenAIEnabled is written only when set, and the Company reader maps it back with
			// ReadElementContentAsNullableBoolean.
			if (element.IsGenAIEnabled.HasValue)
			{
				xmlWriter.WriteElementString("IsGenAIEnabled", NAMESPACE_Database, element.IsGenAIEnabled.Value.ToString());
			}

			// Closes the caller's Company element once the last optional field has been written.
			xmlWriter.WriteEndElement();
		}
            
		/// <summary>
		/// Reads a Company using the shared loop. Each of the eight names the writer emits has a
		/// case, and anything else is skipped.
		/// </summary>
		async Task<Company> IXmlSerializer<Company>.DeserializeAsync(XmlReader xmlReader)
		{
			var data = new Company();

			if (!xmlReader.IsStartElement()) throw new InvalidOperationException();

			var isEmptyElement = xmlReader.IsEmptyElement;

			// The isEmptyElement check must come after Read is attempted but must use the flag
			// saved before it. The short-circuit order here keeps both conditions correct.
			if (!xmlReader.Read() || isEmptyElement)
			{
				return data;
			}
			while (true)
			{
				switch (xmlReader.NodeType)
				{
					case XmlNodeType.Element:
							if (xmlReader.NamespaceURI == NAMESPACE_Database)
							{
								switch (xmlReader.LocalName)
								{
									case "Code":
										data.Code = xmlReader.ReadElementContentAsString();
										break;
									case "Name":
										data.Name = xmlReader.ReadElementContentAsString();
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
									case "Id":
										data.Id = xmlReader.ReadElementContentAsUri();
										break;
									case "IsGenAIEnabled":
										data.IsGenAIEnabled = xmlReader.ReadElementContentAsNullableBoolean();
										break;
									default:
										await xmlReader.SkipAsync();
										break;
								}
							}
							else
							{
								await xmlReader.SkipAsync();
							}
						break;
					// This end tag belongs to the Company element itself, since each child case
					// consumes its own end tag.
					case XmlNodeType.EndElement:
						xmlReader.ReadEndElement();
						return data;
					default:
						await xmlReader.SkipAsync();
						break;
				}

			}

		}
		
		
		/// <summary>
		/// Writes a CompanyClientRelationship into the caller's open element. Only the writing
		/// direction for this type appears here.
		/// </summary>
		async Task IXmlSerializer<CompanyClientRelationship>.SerializeAsync(CompanyClientRelationship element, XmlWriter xmlWriter)
		{
          
			if (xmlWriter.LookupPrefix(NAMESPACE_Database) == null)
			{
				xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
			}
		
			if (element.Id != null)
			{
				xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
			}
		
			// StatusLevels is written using the ToString text of the nullable's underlying value.
			if (element.StatusLevels.HasValue)
			{
				xmlWriter.WriteElementString("StatusLevels", NAMESPACE_Database, element.StatusLevels.Value.ToString());
			}
		
			if (element.AutomaticDictationCheckIn.HasValue)
			{
				// As with LastMTNotesUpdate, the child element is opened here and left for
				// externalSerializer3 to fill and close. The still-nullable value is passed
				// through unchanged.
				xmlWriter.WriteStartElement("AutomaticDictationCheckIn", NAMESPACE_Database);
				await externalSerializer3.SerializeAsync(element.AutomaticDictationCheckIn, xmlWriter);
			}
		
			if (element.MarkTextFromPriorTranscriptionAsQT.HasValue)
			{
				xmlWriter.WriteElementString("MarkTextFromPriorTranscriptionAsQT", NAMESPACE_Database, element.MarkTextFromPriorTranscriptionAsQT.Value.ToString());
			}
		
			if (element.EnableRetrieveAndCorrect.HasValue)
			{
				xmlWriter.WriteElementString("EnableRetrieveAndCorrect", NAMESPACE_Database, element.EnableRetrieveAndCorrect.Value.ToString());
			}
		
			if (element.EnableClientFeedback.HasValue)
			{
				xmlWriter.WriteElementString("EnableClientFeedback", NAMESPACE_Database, element.EnableClientFeedback.Value.ToString());
			}
		
			if (element.CanKeepWorkLocal.HasValue)
			{
				xmlWriter.WriteElementString("CanKeepWorkLocal", NAMESPACE_Database, element.CanKeepWorkLocal.Value.ToString());
			}
		
			if (element.QABeforeRelease.HasValue)
			{
				xmlWriter.WriteElementString("QABeforeRelease", NAMESPACE_Database, element.QABeforeRelease.Value.ToString());
			}
		
			if (element.CanAddAssociates.HasValue)
			{
				xmlWriter.WriteElementString("CanAddAssociates", NAMESPACE_Database, element.CanAddAssociates.Value.ToString());
			}
		
			if (element.QAIsOptional.HasValue)
			{
				xmlWriter.WriteElementString("QAIsOptional", NAMESPACE_Database, element.QAIsOptional.Value.ToString());
			}

			// IsClientPrimaryCompany follows the same rule as the other flags: it is omitted when
			// null, and otherwise written as the bool's text.
			if (element.IsClientPrimaryCompany.HasValue)
			{
				xmlWriter.WriteElementString("IsClientPrimaryCompany", NAMESPACE_Database, element.IsClientPrimaryCompany.Value.ToString());
			}

			// Closes the relationship element. After this call, the writer is back at the caller's
			// level, ready for a sibling or the parent's end tag.
			xmlWriter.WriteEndElement();
		}
            
	}
}

#pragma warning restore 1591
