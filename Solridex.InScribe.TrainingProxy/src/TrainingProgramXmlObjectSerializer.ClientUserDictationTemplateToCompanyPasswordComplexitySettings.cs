/*
 * Writes four template and settings entity types as XML in the Training namespace and reads three
 * of them back, as one part of a partial serializer class that implements a separate
 * IXmlSerializer interface per entity. Each SerializeAsync expects its caller to have already
 * opened the entity's start tag. It then adds the namespace declaration if none is in scope,
 * writes one child element per property that holds a value, and closes the element the caller
 * opened. Each DeserializeAsync expects the reader on the entity's start tag, maps children by
 * local name in any order, and leaves the reader just past the matching end tag. LastMTNotesUpdate
 * is handed to externalSerializer3 in both directions, on the same writer or reader and under the
 * same open/close contract.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;
using Solridex.InScribe.TrainingProxy.Entities;
using P=System.Xml.Serialization;
namespace Solridex.InScribe.TrainingProxy{
  public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<Program>,IXmlSerializer<Lesson>,IXmlSerializer<Client>,IXmlSerializer<DocumentType>,IXmlSerializer<Location>,IXmlSerializer<Author>,IXmlSerializer<HeaderConfigurationContainer>,IXmlSerializer<ClientLabels>,IXmlSerializer<ClientSettings>,IXmlSerializer<CompanyClientRelationship>,IXmlSerializer<AuthorSettings>,IXmlSerializer<DocumentTypeSettings>,IXmlSerializer<Company>,IXmlSerializer<CompanySupportInformation>,IXmlSerializer<CompanyUser>,IXmlSerializer<CompanyUserSettings>,IXmlSerializer<ClientDocumentTypeGroup>,IXmlSerializer<ClientUserDictationTemplate>,IXmlSerializer<ClientUserDocumentTemplate>,IXmlSerializer<ClientTemplateContent>,IXmlSerializer<CompanyPasswordComplexitySettings>,IXmlSerializer<CDAOptions>,IXmlSerializer<CDASection>,IXmlSerializer<ClientPatient>,IXmlSerializer<ClientPatientVisit>,IXmlSerializer<ClientPatientOrder>,IXmlSerializer<ClientAssociate>,IXmlSerializer<ClientAssociateType>,IXmlSerializer<TranscriptionTag>,IXmlSerializer<WorkItem>,IXmlSerializer<AddressConfiguration>,IXmlSerializer<CompanyUserContactInfo>{
    /// <summary>
    /// Writes a ClientUserDictationTemplate's properties as children of an element the caller has
    /// already started. This method never writes a start tag of its own but ends with
    /// WriteEndElement, so calling it without an open element closes the wrong element or makes the
    /// writer throw.
    /// </summary>
    async Task IXmlSerializer<ClientUserDictationTemplate>.SerializeAsync(ClientUserDictationTemplate element, XmlWriter xmlWriter){
      // The declaration is added as an xmlns:Training attribute on the caller's open element, so
      // it must come before any child is written; once a child exists the writer has left the
      // start tag and can no longer take attributes. If an ancestor already declared the
      // namespace, LookupPrefix finds it and nothing is added.
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString(prefix:"xmlns",localName: "Training",ns: null,value: NAMESPACE_Training);
      }
      // default(Uri) is null, so each of these tests is a plain null check. A null URI produces no
      // element at all rather than an empty one, and the reader then leaves that property null.
      if(default(System.Uri) != element.Id)
        xmlWriter.WriteElementString("Id",NAMESPACE_Training,element.Id.ToString().RemoveInvalidXmlCharacters());
      // Text values go through RemoveInvalidXmlCharacters before writing. A string that is empty
      // but not null still produces an empty element, which is different from omitting it.
      if(element.Code!=null)
        xmlWriter.WriteElementString("Code",NAMESPACE_Training,element.Code.RemoveInvalidXmlCharacters());
      // Boolean.ToString writes "True" or "False". A null nullable writes nothing, so to the
      // reader a null value and a missing element look the same.
      if (element.CanDismiss.HasValue)
        xmlWriter.WriteElementString("CanDismiss",NAMESPACE_Training,element.CanDismiss.Value.ToString());
      if(element.MTNotes!=null)
        xmlWriter.WriteElementString("MTNotes",NAMESPACE_Training,element.MTNotes.RemoveInvalidXmlCharacters());
      // Opens LastMTNotesUpdate but writes no matching end tag here. externalSerializer3 gets the
      // writer inside that open element and, like the methods in this file, closes the element its
      // caller opened. Adding an end call here would close the parent template element instead.
      if(element.LastMTNotesUpdate != null) {
         xmlWriter.WriteStartElement("LastMTNotesUpdate",NAMESPACE_Training);
         await externalSerializer3.SerializeAsync(element.LastMTNotesUpdate, xmlWriter);
      }
      // Counts are written with Int32.ToString; for example, VisibleCharacters = 120 becomes a
      // Training-namespace VisibleCharacters element whose text is 120.
      if (element.VisibleCharacters.HasValue)
        xmlWriter.WriteElementString("VisibleCharacters",NAMESPACE_Training,element.VisibleCharacters.Value.ToString());
      if (element.NonVisibleCharacters.HasValue)
        xmlWriter.WriteElementString("NonVisibleCharacters",NAMESPACE_Training,element.NonVisibleCharacters.Value.ToString());
      if (element.TemplateVisibleCharacters.HasValue)
        xmlWriter.WriteElementString("TemplateVisibleCharacters",NAMESPACE_Training,element.TemplateVisibleCharacters.Value.ToString());
      if (element.TemplateNonVisibleCharacters.HasValue)
        xmlWriter.WriteElementString("TemplateNonVisibleCharacters",NAMESPACE_Training,element.TemplateNonVisibleCharacters.Value.ToString());
      // Client, User, DocumentType, Location and the URL properties are all Uri values, written as
      // their ToString text.
      if(default(System.Uri) != element.Client)
        xmlWriter.WriteElementString("Client",NAMESPACE_Training,element.Client.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.User)
        xmlWriter.WriteElementString("User",NAMESPACE_Training,element.User.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.DocumentType)
        xmlWriter.WriteElementString("DocumentType",NAMESPACE_Training,element.DocumentType.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.Location)
        xmlWriter.WriteElementString("Location",NAMESPACE_Training,element.Location.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.DictationTemplateURL)
        xmlWriter.WriteElementString("DictationTemplateURL",NAMESPACE_Training,element.DictationTemplateURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.EditMediaURL)
        xmlWriter.WriteElementString("EditMediaURL",NAMESPACE_Training,element.EditMediaURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.UserURL)
        xmlWriter.WriteElementString("UserURL",NAMESPACE_Training,element.UserURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.DocumentTypeURL)
        xmlWriter.WriteElementString("DocumentTypeURL",NAMESPACE_Training,element.DocumentTypeURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.LocationURL)
        xmlWriter.WriteElementString("LocationURL",NAMESPACE_Training,element.LocationURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.ContentType)
        xmlWriter.WriteElementString("ContentType",NAMESPACE_Training,element.ContentType.ToString().RemoveInvalidXmlCharacters());
      // Closes the element the caller started, so the caller must not close it again.
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Builds a ClientUserDictationTemplate from the element at the reader. Any property whose
    /// child element is missing keeps the value it has after the parameterless constructor runs.
    /// </summary>
    async Task<ClientUserDictationTemplate> IXmlSerializer<ClientUserDictationTemplate>.DeserializeAsync(XmlReader xmlReader) {
      var data =new ClientUserDictationTemplate();
      // IsStartElement first skips whitespace, comments and processing instructions to reach
      // content. If the reader is then on anything other than a start tag, such as text or an end
      // tag, this throws InvalidOperationException.
      if (!xmlReader.IsStartElement()) {
        throw new InvalidOperationException();
      }
      // IsEmptyElement must be captured before Read, because after Read the reader is already on
      // the next node. For a self-closing element Read has moved past it, so returning here leaves
      // the reader correctly after the element. A false Read, meaning end of input, returns the
      // same defaulted object.
      bool wasEmpty = xmlReader.IsEmptyElement;
      if (!xmlReader.Read() || wasEmpty) {
        return data;
      }
      // Each pass handles one child node, and the loop ends only at the parent's end tag. Children
      // can appear in any order, and a repeated child overwrites the value read earlier.
      while (true) {
        switch (xmlReader.NodeType) {
          case XmlNodeType.Element:
            // Only children in the Training namespace are mapped. An element with a matching local
            // name but another namespace is skipped whole, along with everything inside it.
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              switch (xmlReader.LocalName) {
                case "Id":
                  data.Id = xmlReader.ReadElementContentAsUri();
                  break;
                case "Code":
                  // ReadElementContentAsString reads the text and moves past the child's end tag.
                  // Every case must likewise leave the reader after its child, or the next pass
                  // would see the same child again.
                  data.Code = xmlReader.ReadElementContentAsString();
                  break;
                case "CanDismiss":
                  data.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean();
                  break;
                case "MTNotes":
                  data.MTNotes = xmlReader.ReadElementContentAsString();
                  break;
                case "LastMTNotesUpdate":
                  // externalSerializer3 receives the reader still on the LastMTNotesUpdate start
                  // tag and has to consume through that tag's end, matching the contract of this
                  // method.
                  data.LastMTNotesUpdate = await externalSerializer3.DeserializeAsync(xmlReader);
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
                case "Client":
                  data.Client = xmlReader.ReadElementContentAsUri();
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
                case "ContentType":
                  data.ContentType = xmlReader.ReadElementContentAsUri();
                  break;
                // Training-namespace children with an unrecognised name are skipped rather than
                // rejected, so extra elements do not break reading.
                default:
                  await xmlReader.SkipAsync();
                  break;
              }
            } else {
              await xmlReader.SkipAsync();
            }
            break;
          // This is the only exit for a non-empty element. ReadEndElement consumes the parent's
          // closing tag, leaving the caller's reader on whatever follows it.
          case XmlNodeType.EndElement:
            xmlReader.ReadEndElement();
            return data;
          // Text, whitespace, comments and CDATA lying directly between children are discarded, so
          // mixed content in the parent element is not kept.
          default:
            await xmlReader.SkipAsync();
            break;
        }
      }
    }
    /// <summary>
    /// Follows the same contract as the dictation-template writer. The fields differ only in
    /// Description instead of Code, DocumentTemplateURL instead of DictationTemplateURL, and an
    /// extra CDAOptionsURL.
    /// </summary>
    async Task IXmlSerializer<ClientUserDocumentTemplate>.SerializeAsync(ClientUserDocumentTemplate element, XmlWriter xmlWriter){
      // As above, the namespace declaration must precede the first child element written.
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString(prefix:"xmlns",localName: "Training",ns: null,value: NAMESPACE_Training);
      }
      if(default(System.Uri) != element.Id)
        xmlWriter.WriteElementString("Id",NAMESPACE_Training,element.Id.ToString().RemoveInvalidXmlCharacters());
      if(element.Description!=null)
        xmlWriter.WriteElementString("Description",NAMESPACE_Training,element.Description.RemoveInvalidXmlCharacters());
      if (element.CanDismiss.HasValue)
        xmlWriter.WriteElementString("CanDismiss",NAMESPACE_Training,element.CanDismiss.Value.ToString());
      if(element.MTNotes!=null)
        xmlWriter.WriteElementString("MTNotes",NAMESPACE_Training,element.MTNotes.RemoveInvalidXmlCharacters());
      // Same nested contract as for dictation templates: externalSerializer3 closes this
      // LastMTNotesUpdate element itself.
      if(element.LastMTNotesUpdate != null) {
         xmlWriter.WriteStartElement("LastMTNotesUpdate",NAMESPACE_Training);
         await externalSerializer3.SerializeAsync(element.LastMTNotesUpdate, xmlWriter);
      }
      if (element.VisibleCharacters.HasValue)
        xmlWriter.WriteElementString("VisibleCharacters",NAMESPACE_Training,element.VisibleCharacters.Value.ToString());
      if (element.NonVisibleCharacters.HasValue)
        xmlWriter.WriteElementString("NonVisibleCharacters",NAMESPACE_Training,element.NonVisibleCharacters.Value.ToString());
      if (element.TemplateVisibleCharacters.HasValue)
        xmlWriter.WriteElementString("TemplateVisibleCharacters",NAMESPACE_Training,element.TemplateVisibleCharacters.Value.ToString());
      if (element.TemplateNonVisibleCharacters.HasValue)
        xmlWriter.WriteElementString("TemplateNonVisibleCharacters",NAMESPACE_Training,element.TemplateNonVisibleCharacters.Value.ToString());
      if(default(System.Uri) != element.Client)
        xmlWriter.WriteElementString("Client",NAMESPACE_Training,element.Client.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.User)
        xmlWriter.WriteElementString("User",NAMESPACE_Training,element.User.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.DocumentType)
        xmlWriter.WriteElementString("DocumentType",NAMESPACE_Training,element.DocumentType.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.Location)
        xmlWriter.WriteElementString("Location",NAMESPACE_Training,element.Location.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.DocumentTemplateURL)
        xmlWriter.WriteElementString("DocumentTemplateURL",NAMESPACE_Training,element.DocumentTemplateURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.EditMediaURL)
        xmlWriter.WriteElementString("EditMediaURL",NAMESPACE_Training,element.EditMediaURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.UserURL)
        xmlWriter.WriteElementString("UserURL",NAMESPACE_Training,element.UserURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.DocumentTypeURL)
        xmlWriter.WriteElementString("DocumentTypeURL",NAMESPACE_Training,element.DocumentTypeURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.LocationURL)
        xmlWriter.WriteElementString("LocationURL",NAMESPACE_Training,element.LocationURL.ToString().RemoveInvalidXmlCharacters());
      // CDAOptionsURL exists only on document templates, and is written here and read back in the
      // matching reader below.
      if(default(System.Uri) != element.CDAOptionsURL)
        xmlWriter.WriteElementString("CDAOptionsURL",NAMESPACE_Training,element.CDAOptionsURL.ToString().RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.ContentType)
        xmlWriter.WriteElementString("ContentType",NAMESPACE_Training,element.ContentType.ToString().RemoveInvalidXmlCharacters());
      // Closes the element the caller opened.
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Mirrors the dictation-template reader. The case labels must match the element names the
    /// writer above emits exactly, because a switch on a string compares ordinally and
    /// case-sensitively.
    /// </summary>
    async Task<ClientUserDocumentTemplate> IXmlSerializer<ClientUserDocumentTemplate>.DeserializeAsync(XmlReader xmlReader) {
      var data =new ClientUserDocumentTemplate();
      if (!xmlReader.IsStartElement()) {
        throw new InvalidOperationException();
      }
      bool wasEmpty = xmlReader.IsEmptyElement;
      // The wasEmpty check and the end-of-input check both return the defaulted object with the
      // reader already past a self-closing element.
      if (!xmlReader.Read() || wasEmpty) {
        return data;
      }
      while (true) {
        switch (xmlReader.NodeType) {
          case XmlNodeType.Element:
            // Foreign-namespace elements are skipped here exactly as in the dictation-template
            // reader.
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              switch (xmlReader.LocalName) {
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
                  // Delegates the nested element to externalSerializer3, which must consume
                  // through the LastMTNotesUpdate end tag.
                  data.LastMTNotesUpdate = await externalSerializer3.DeserializeAsync(xmlReader);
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
                case "Client":
                  data.Client = xmlReader.ReadElementContentAsUri();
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
                case "CDAOptionsURL":
                  data.CDAOptionsURL = xmlReader.ReadElementContentAsUri();
                  break;
                case "ContentType":
                  data.ContentType = xmlReader.ReadElementContentAsUri();
                  break;
                // Unrecognised Training children, including CDAOptionsURL if its name ever differs
                // from the writer's, are silently skipped, and the property stays null.
                default:
                  await xmlReader.SkipAsync();
                  break;
              }
            } else {
              await xmlReader.SkipAsync();
            }
            break;
          case XmlNodeType.EndElement:
            // Consumes the parent's end tag so the caller continues with the next sibling.
            xmlReader.ReadEndElement();
            return data;
          default:
            await xmlReader.SkipAsync();
            break;
        }
      }
    }
    /// <summary>
    /// Writes a ClientTemplateContent with up to four optional children. WriteElementString escapes
    /// the Content text, so markup inside a template body is stored as text, not as nested XML
    /// elements.
    /// </summary>
    async Task IXmlSerializer<ClientTemplateContent>.SerializeAsync(ClientTemplateContent element, XmlWriter xmlWriter){
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString(prefix:"xmlns",localName: "Training",ns: null,value: NAMESPACE_Training);
      }
      if(default(System.Uri) != element.Id)
        xmlWriter.WriteElementString("Id",NAMESPACE_Training,element.Id.ToString().RemoveInvalidXmlCharacters());
      if(element.Content!=null)
        xmlWriter.WriteElementString("Content",NAMESPACE_Training,element.Content.RemoveInvalidXmlCharacters());
      // MediaType is written as plain text; like Content, it is omitted when null.
      if(element.MediaType!=null)
        xmlWriter.WriteElementString("MediaType",NAMESPACE_Training,element.MediaType.RemoveInvalidXmlCharacters());
      if(default(System.Uri) != element.TemplateContentURL)
        xmlWriter.WriteElementString("TemplateContentURL",NAMESPACE_Training,element.TemplateContentURL.ToString().RemoveInvalidXmlCharacters());
      // Closes the caller's element; no start tag was written by this method.
      xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Reads a ClientTemplateContent using the same loop and the same reader-position contract as
    /// the template readers above.
    /// </summary>
    async Task<ClientTemplateContent> IXmlSerializer<ClientTemplateContent>.DeserializeAsync(XmlReader xmlReader) {
      var data =new ClientTemplateContent();
      if (!xmlReader.IsStartElement()) {
        throw new InvalidOperationException();
      }
      bool wasEmpty = xmlReader.IsEmptyElement;
      // A self-closing content element yields an object with every property at its default.
      if (!xmlReader.Read() || wasEmpty) {
        return data;
      }
      while (true) {
        switch (xmlReader.NodeType) {
          case XmlNodeType.Element:
            if (xmlReader.NamespaceURI == NAMESPACE_Training) {
              switch (xmlReader.LocalName) {
                case "Id":
                  data.Id = xmlReader.ReadElementContentAsUri();
                  break;
                case "Content":
                  // ReadElementContentAsString throws XmlException if the child contains elements,
                  // so a template body has to arrive as escaped text, the way the writer above
                  // produces it.
                  data.Content = xmlReader.ReadElementContentAsString();
                  break;
                case "MediaType":
                  data.MediaType = xmlReader.ReadElementContentAsString();
                  break;
                case "TemplateContentURL":
                  data.TemplateContentURL = xmlReader.ReadElementContentAsUri();
                  break;
                default:
                  // Unknown Training children are skipped, so only these four names populate the
                  // result.
                  await xmlReader.SkipAsync();
                  break;
              }
            } else {
              await xmlReader.SkipAsync();
            }
            break;
          case XmlNodeType.EndElement:
            // The end tag of the content element ends the loop and leaves the reader after it.
            xmlReader.ReadEndElement();
            return data;
          default:
            // Non-element nodes between children are skipped rather than treated as errors.
            await xmlReader.SkipAsync();
            break;
        }
      }
    }
    /// <summary>
    /// Writes password complexity settings: nine nullable settings and a self URL, each written
    /// only when set. Like the other writers, it relies on the caller having opened the element and
    /// closes that element at the end.
    /// </summary>
    async Task IXmlSerializer<CompanyPasswordComplexitySettings>.SerializeAsync(CompanyPasswordComplexitySettings element, XmlWriter xmlWriter){
      if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null) {
        xmlWriter.WriteAttributeString(prefix:"xmlns",localName: "Training",ns: null,value: NAMESPACE_Training);
      }
      // A null Id writes nothing, so the output then starts with the first setting that has a
      // value.
      if(default(System.Uri) != element.Id)
        xmlWriter.WriteElementString("Id",NAMESPACE_Training,element.Id.ToString().RemoveInvalidXmlCharacters());
      // Each nullable is written by its ToString; for example, MinimumLength = 8 becomes a
      // MinimumLength element containing 8, and an unset value leaves no element.
      if (element.MinimumLength.HasValue)
        xmlWriter.WriteElementString("MinimumLength",NAMESPACE_Training,element.MinimumLength.Value.ToString());
      if (element.HistoryCount.HasValue)
        xmlWriter.WriteElementString("HistoryCount",NAMESPACE_Training,element.HistoryCount.Value.ToString());
      if (element.PatternLength.HasValue)
        xmlWriter.WriteElementString("PatternLength",NAMESPACE_Training,element.PatternLength.Value.ToString());
      // IsCaseSensitive and the four Require flags are written with each value's ToString in the
      // same way.
      if (element.IsCaseSensitive.HasValue)
        xmlWriter.WriteElementString("IsCaseSensitive",NAMESPACE_Training,element.IsCaseSensitive.Value.ToString());
      if (element.RequireUpperCase.HasValue)
        xmlWriter.WriteElementString("RequireUpperCase",NAMESPACE_Training,element.RequireUpperCase.Value.ToString());
      if (element.RequireLowerCase.HasValue)
        xmlWriter.WriteElementString("RequireLowerCase",NAMESPACE_Training,element.RequireLowerCase.Value.ToString());
      if (element.RequireNumerical.HasValue)
        xmlWriter.WriteElementString("RequireNumerical",NAMESPACE_Training,element.RequireNumerical.Value.ToString());
      if (element.RequireSpecial.HasValue)
        xmlWriter.WriteElementString("RequireSpecial",NAMESPACE_Training,element.RequireSpecial.Value.ToString());
      if (element.UsernamePatternLength.HasValue)
        xmlWriter.WriteElementString("UsernamePatternLength",NAMESPACE_Training,element.UsernamePatternLength.Value.ToString());
      // The settings' own URL is filtered like the other URI values and omitted when null.
      if(default(System.Uri) != element.CompanyPasswordComplexitySettingsURL)
        xmlWriter.WriteElementString("CompanyPasswordComplexitySettingsURL",NAMESPACE_Training,element.CompanyPasswordComplexitySettingsURL.ToString().RemoveInvalidXmlCharacters());
      // Ends the caller's open element, so the caller must not write its own end tag afterwards.
      xmlWriter.WriteEndElement();
    }

  }
}
