/*
 * Reads and writes several model types as XML elements in the ShadowSync namespace, as one part of
 * a serializer class that implements IXmlSerializer for many types. Each SerializeAsync here
 * expects the caller to have already opened the object's element. It declares the ShadowSync
 * prefix when none is in scope, writes one child element per non-null member, and then closes the
 * caller's element. Each DeserializeAsync expects the reader on the object's start tag and reads
 * children up to the matching end tag, which it consumes so the reader ends just past the object.
 * Nested members are handed to another IXmlSerializer view of this class, or to
 * internalSerializer9, under the same open-then-delegate rule.
 */
using System;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers;

public partial class XmlModelObjectSerializer :
  IXmlSerializer<AddressConstruct>,
  IXmlSerializer<UriKeyValueConstruct>,
  IXmlSerializer<DateRangeConstruct>,
  IXmlSerializer<Associate>,
  IXmlSerializer<AssociateType>,
  IXmlSerializer<AdditionalAuthenticator>,
  IXmlSerializer<AuthorGroup>,
  IXmlSerializer<CDASection>,
  IXmlSerializer<CompanySupportInformation>,
  IXmlSerializer<PoolCounts>,
  IXmlSerializer<Ticket>,
  IXmlSerializer<EncounterSearch>,
  IXmlSerializer<LocationResource>,
  IXmlSerializer<ProgramVersion>,
  IXmlSerializer<CorrectionItem>,
  IXmlSerializer<CompanyClientRelationship>,
  IXmlSerializer<CompanyUserSettings>,
  IXmlSerializer<Company>,
  IXmlSerializer<ClientSettings>,
  IXmlSerializer<ClientUserSettings>,
  IXmlSerializer<Encounter>,
  IXmlSerializer<EncounterTarget>,
  IXmlSerializer<PatientLetter>,
  IXmlSerializer<FeedbackCounts>,
  IXmlSerializer<AccountLink>,
  IXmlSerializer<TranscriptionCounts>,
  IXmlSerializer<TranscriptionReportSearch>,
  IXmlSerializer<TranscriptionReportEntry>,
  IXmlSerializer<TranscriptionLogSearch>,
  IXmlSerializer<TranscriptionLogEntry>,
  IXmlSerializer<DocumentTypeGroup>,
  IXmlSerializer<DocumentTypeSettings>,
  IXmlSerializer<ProblemListCategory>,
  IXmlSerializer<Authentication>,
  IXmlSerializer<Attestation>,
  IXmlSerializer<TranscriptionAppends>,
  IXmlSerializer<DictationTemplateInfo>,
  IXmlSerializer<DocumentTemplateInfo>,
  IXmlSerializer<QARatingSettings>,
  IXmlSerializer<QAFeedbackRating>,
  IXmlSerializer<QACategory>,
  IXmlSerializer<OptionalVariable>,
  IXmlSerializer<PoolSettings>,
  IXmlSerializer<QAProgram>,
  IXmlSerializer<QARating>,
  IXmlSerializer<Resource>,
  IXmlSerializer<UserFieldsConstruct>,
  IXmlSerializer<NameConstruct>,
  IXmlSerializer<Appointment>,
  IXmlSerializer<AppointmentSearch>,
  IXmlSerializer<Checkout>,
  IXmlSerializer<ClientLabels>,
  IXmlSerializer<Patient>,
  IXmlSerializer<PasswordComplexitySettings>,
  IXmlSerializer<Transcription>,
  IXmlSerializer<TranscriptionSearch>,
  IXmlSerializer<TranscriptionTag>,
  IXmlSerializer<CDAOptions>,
  IXmlSerializer<WorkflowFolder>,
  IXmlSerializer<WorkItemLogEntry>,
  IXmlSerializer<WorkItem>,
  IXmlSerializer<Client>,
  IXmlSerializer<ClientUser>,
  IXmlSerializer<CompanyUser>,
  IXmlSerializer<CompanyUserContactInfo>,
  IXmlSerializer<DocumentType>,
  IXmlSerializer<Location>,
  IXmlSerializer<Emulation>,
  IXmlSerializer<EmulationPrompt>,
  IXmlSerializer<EmulationListenPrompt>,
  IXmlSerializer<PatientVisit>,
  IXmlSerializer<PatientVisit_WITHPATIENT>,
  IXmlSerializer<PatientOrder>,
  IXmlSerializer<DictationInfo>,
  IXmlSerializer<DictationOrderInfo>,
  IXmlSerializer<DictationAssociateInfo>,
  IXmlSerializer<DictationSignatureInfo>,
  IXmlSerializer<Program>,
  IXmlSerializer<TicketAttachment>,
  IXmlSerializer<DocumentServiceJob>,
  IXmlSerializer<Device>,
  IXmlSerializer<DeviceFolder>,
  IXmlSerializer<DeviceFolderConfigurationOption>,
  IXmlSerializer<Notification>,
  IXmlSerializer<ClientSupportInformation>,
  IXmlSerializer<WorkflowSearch>,
  IXmlSerializer<UserAppointmentSearch>,
  IXmlSerializer<AddressConfiguration>,
  IXmlSerializer<ClientUserContactInfo>,
  IXmlSerializer<InTouchUser>,
  IXmlSerializer<LatentInformation>,
  IXmlSerializer<DictationLatents>,
  IXmlSerializer<Record>,
  IXmlSerializer<WorkflowRequest>,
  IXmlSerializer<WorkflowRequestJob>,
  IXmlSerializer<WorkflowCompleteAction>,
  IXmlSerializer<WorkflowResponse>,
  IXmlSerializer<WorkflowResponseJob>,
  IXmlSerializer<WorkflowCompleteResult>,
  IXmlSerializer<CodigoWorksheet>,
  IXmlSerializer<CodigoMessage>,
  IXmlSerializer<CodigoDemographics>,
  IXmlSerializer<CodigoReceiptAcknowledgment>,
  IXmlSerializer<DictationSearch>,
  IXmlSerializer<AzureSpeechToken>,
  IXmlSerializer<UtteranceBillingLog>,
  IXmlSerializer<UtteranceBillingLogItem>,
  IXmlSerializer<STTDraft>,
  IXmlSerializer<InstaNoteTryItNowInfo>,
  IXmlSerializer<InstaNoteTryItNowJobInfo>,
  IXmlSerializer<CorrectionNoteJobInfo>,
  IXmlSerializer<InstaNoteReprocessJobInfo>,
  IXmlSerializer<SonioxSpeechToken>,
  IXmlSerializer<InstaNoteHighlightTermsInfo>,
  IXmlSerializer<HighlightWords>
{
  // Builds a TranscriptionSearch only from the child elements that are present. Absent children
  // leave the values of a new instance, and a repeated child overwrites the earlier one. Unlike
  // the other readers here, it matches children in two namespaces: ShadowSync for the search
  // fields and NAMESPACE_UserFields for Data.
  async Task<TranscriptionSearch> IXmlSerializer<TranscriptionSearch>.DeserializeAsync(XmlReader xmlReader)
  {
    var data = new TranscriptionSearch();

    // Code One - This will always be the case, but just in case we are not at
    //            an appropriate reader position or element tag...
    if (!xmlReader.IsStartElement())
    {
      // IsStartElement first moves past whitespace, comments and similar nodes, so this throws
      // only when the next content node is not a start tag, such as an end tag or text.
      throw new InvalidOperationException();
    }

    // Captured before Read because afterwards IsEmptyElement describes the next node. A
    // self-closing tag such as <TranscriptionSearch/> produces no EndElement node, so without the
    // early return the loop would consume the parent's end tag instead.
    var wasEmptyElement = xmlReader.IsEmptyElement;
    var readSuccessful    = xmlReader.Read();
    if (!readSuccessful || wasEmptyElement)
    {
      return data;
    }

    // Each pass handles one node, and every branch either consumes that node or returns, so the
    // loop moves forward until this object's end tag. Child reads leave the reader just after the
    // child element, which lets the next pass see the following sibling.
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
                case "AppointmentDate":
                  // The nested reader is handed the reader while it sits on the child's start tag,
                  // and this loop expects it back positioned past that child's end tag.
                  data.AppointmentDate = await ((IXmlSerializer<DateRangeConstruct>)this).DeserializeAsync(xmlReader);
                  break;

                case "DateDictated":
                  data.DateDictated = await ((IXmlSerializer<DateRangeConstruct>)this).DeserializeAsync(xmlReader);
                  break;

                case "Client":
                  // Client, Clinician, Location, WorkType and AdditionalAuthenticator are read
                  // with ReadElementContentAsUri, which takes the element's text and moves past
                  // the element in one step.
                  data.Client = xmlReader.ReadElementContentAsUri();
                  break;

                case "Clinician":
                  data.Clinician = xmlReader.ReadElementContentAsUri();
                  break;

                case "Patient":
                  data.Patient = await ((IXmlSerializer<Patient>)this).DeserializeAsync(xmlReader);
                  break;

                case "Location":
                  data.Location = xmlReader.ReadElementContentAsUri();
                  break;

                case "WorkType":
                  data.WorkType = xmlReader.ReadElementContentAsUri();
                  break;

                case "TID":
                  data.TID = xmlReader.ReadElementContentAsNullableInt32();
                  break;

                case "ReceiptCode":
                  data.ReceiptCode = xmlReader.ReadElementContentAsString();
                  break;

                case "AdditionalAuthenticator":
                  data.AdditionalAuthenticator = xmlReader.ReadElementContentAsUri();
                  break;

                default:
                  // Unknown ShadowSync children are skipped together with their descendants, so
                  // extra fields do not stop the read. SkipAsync requires the reader to have been
                  // created with asynchronous support enabled.
                  await xmlReader.SkipAsync();
                  break;
              }
              break;

            case NAMESPACE_UserFields:
              switch (xmlReader.LocalName)
              {
                case "Data":
                  // Data is matched only in the user-fields namespace. A Data element in the
                  // ShadowSync namespace falls to the default branch above and is skipped.
                  data.Data = await ((IXmlSerializer<UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
                  break;

                default:
                  await xmlReader.SkipAsync();
                  break;
              }
              break;

            default:
              // Elements in any other namespace are skipped together with their subtrees.
              await xmlReader.SkipAsync();
              break;
          }
          break;

        case XmlNodeType.EndElement:
          // Consumes this object's closing tag so the caller's loop resumes on the next sibling.
          // This leaves the reader where the ReadElementContentAs calls leave it after a simple
          // child.
          xmlReader.ReadEndElement();
          return data;

        default:
          // Text, whitespace, comments and other non-element nodes between children are passed
          // over.
          await xmlReader.SkipAsync();
          break;
      }
    }
  }

  // Writes Id, Name and Color as children of an element the caller has already opened, then closes
  // it. Example: with Name "Urgent" and Id and Color null, the caller's open <X> becomes
  // <X><Name>Urgent</Name></X>.
  async Task IXmlSerializer<TranscriptionTag>.SerializeAsync(
    TranscriptionTag  element,
    XmlWriter         xmlWriter)
  {
    // Declares the prefix on the caller's open element only when no ancestor has already bound it,
    // so nested objects do not repeat the declaration. It must come before any child is written,
    // because attributes can be added only while the start tag is still open.
    if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
    {
      xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
    }

    // Code One - Do not construct the starting tag

    // Code Two - Emit the xml for the current model

    if (element.Id != null)
    {
      // Id is written from its string form and read back in DeserializeAsync with
      // ReadElementContentAsUri. String values pass through RemoveInvalidXmlCharacters before they
      // are written.
      xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
    }

    if (element.Name != null)
    {
      xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
    }

    if (element.Color != null)
    {
      xmlWriter.WriteElementString("Color", NAMESPACE_ShadowSync, element.Color.RemoveInvalidXmlCharacters());
    }

    // Closes the element the caller opened. The caller must not write its own end tag as well, or
    // the extra close would end the parent element.
    xmlWriter.WriteEndElement();
  }

  // Reads Id as a URI and Name and Color as strings from ShadowSync children. Example: for
  // <Tag><Name>Urgent</Name></Tag>, the reader steps to Name, stores "Urgent", reaches </Tag>,
  // consumes it and returns a tag whose Id and Color are unset.
  async Task<TranscriptionTag> IXmlSerializer<TranscriptionTag>.DeserializeAsync(XmlReader xmlReader)
  {
    var data = new TranscriptionTag();

    // Code One - This will always be the case, but just in case we are not at
    //            an appropriate reader position or element tag...
    if (!xmlReader.IsStartElement())
    {
      throw new InvalidOperationException();
    }

    var wasEmptyElement = xmlReader.IsEmptyElement;
    var readSuccessful    = xmlReader.Read();
    if (!readSuccessful || wasEmptyElement)
    {
      return data;
    }

    while (true)
    {
      switch (xmlReader.NodeType)
      {
        case XmlNodeType.Element:
          if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
          {
            switch (xmlReader.LocalName)
            {
              case "Id":
                data.Id = xmlReader.ReadElementContentAsUri();
                break;

              case "Name":
                data.Name = xmlReader.ReadElementContentAsString();
                break;

              case "Color":
                data.Color = xmlReader.ReadElementContentAsString();
                break;

              default:
                await xmlReader.SkipAsync();
                break;
            }
          }
          else
          {
            // Children from other namespaces are skipped here without a separate namespace switch,
            // since this type has no fields outside ShadowSync.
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

  // Writes Version and MaximumDepth as integer text. AvailableSections is written as a nested
  // element whose content comes from internalSerializer9.
  async Task IXmlSerializer<CDAOptions>.SerializeAsync(
    CDAOptions  element,
    XmlWriter   xmlWriter)
  {
    if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
    {
      xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
    }

    // Code One - Do not construct the starting tag

    // Code Two - Emit the xml for the current model

    if (element.Version != null)
    {
      // Writing from .Value inside the null check means an unset value produces no element at all
      // rather than an empty one. DeserializeAsync then leaves that property as a new CDAOptions
      // has it.
      xmlWriter.WriteElementString("Version", NAMESPACE_ShadowSync, element.Version.Value.ToString());
    }

    if (element.MaximumDepth != null)
    {
      xmlWriter.WriteElementString("MaximumDepth", NAMESPACE_ShadowSync, element.MaximumDepth.Value.ToString());
    }

    if (element.AvailableSections != null)
    {
      // Only the start tag is written here. internalSerializer9 receives the writer with
      // AvailableSections open, and the final WriteEndElement below nests correctly only if that
      // call has closed it.
      xmlWriter.WriteStartElement("AvailableSections", NAMESPACE_ShadowSync);
      await internalSerializer9.SerializeAsync(element.AvailableSections, xmlWriter);
    }

    // Closes the caller's element after any AvailableSections subtree has been written.
    xmlWriter.WriteEndElement();
  }

  // Mirrors SerializeAsync. Version and MaximumDepth are parsed as nullable integers, and
  // AvailableSections is handed to internalSerializer9 while the reader is on its start tag.
  async Task<CDAOptions> IXmlSerializer<CDAOptions>.DeserializeAsync(XmlReader xmlReader)
  {
    var data = new CDAOptions();

    // Code One - This will always be the case, but just in case we are not at
    //            an appropriate reader position or element tag...
    if (!xmlReader.IsStartElement())
    {
      throw new InvalidOperationException();
    }

    var wasEmptyElement = xmlReader.IsEmptyElement;
    var readSuccessful    = xmlReader.Read();
    if (!readSuccessful || wasEmptyElement)
    {
      return data;
    }

    while (true)
    {
      switch (xmlReader.NodeType)
      {
        case XmlNodeType.Element:
          if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
          {
            switch (xmlReader.LocalName)
            {
              case "Version":
                data.Version = xmlReader.ReadElementContentAsNullableInt32();
                break;

              case "MaximumDepth":
                data.MaximumDepth = xmlReader.ReadElementContentAsNullableInt32();
                break;

              case "AvailableSections":
                // The same field that wrote AvailableSections reads it back, so the two sides must
                // agree on that element's inner layout.
                data.AvailableSections = await internalSerializer9.DeserializeAsync(xmlReader);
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

        case XmlNodeType.EndElement:
          xmlReader.ReadEndElement();
          return data;

        default:
          await xmlReader.SkipAsync();
          break;
      }
    }
  }

  // Writes the folder's name, label, three flags and count as ShadowSync children of the caller's
  // open element. Booleans and the count are written from their .Value text.
  async Task IXmlSerializer<WorkflowFolder>.SerializeAsync(
    WorkflowFolder  element,
    XmlWriter       xmlWriter)
  {
    if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
    {
      xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
    }

    // Code One - Do not construct the starting tag

    // Code Two - Emit the xml for the current model

    if (element.Name != null)
    {
      xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
    }

    if (element.CanCompleteAll != null)
    {
      xmlWriter.WriteElementString("CanCompleteAll", NAMESPACE_ShadowSync, element.CanCompleteAll.Value.ToString());
    }

    if (element.CompleteLabel != null)
    {
      xmlWriter.WriteElementString("CompleteLabel", NAMESPACE_ShadowSync, element.CompleteLabel.RemoveInvalidXmlCharacters());
    }

    if (element.IsEnabled != null)
    {
      xmlWriter.WriteElementString("IsEnabled", NAMESPACE_ShadowSync, element.IsEnabled.Value.ToString());
    }

    if (element.IsLocationBased != null)
    {
      xmlWriter.WriteElementString("IsLocationBased", NAMESPACE_ShadowSync, element.IsLocationBased.Value.ToString());
    }

    if (element.TranscriptionCount != null)
    {
      xmlWriter.WriteElementString("TranscriptionCount", NAMESPACE_ShadowSync, element.TranscriptionCount.Value.ToString());
    }

    if (element.BracketedFieldBehavior != null)
    {
      // BracketedFieldBehavior and Status are written from ToString, and DeserializeAsync parses
      // them back with ReadElementContentAsUri, so their string form has to be acceptable to that
      // reader.
      xmlWriter.WriteElementString("BracketedFieldBehavior", NAMESPACE_ShadowSync, element.BracketedFieldBehavior.ToString().RemoveInvalidXmlCharacters());
    }

    if (element.Status != null)
    {
      xmlWriter.WriteElementString("Status", NAMESPACE_ShadowSync, element.Status.ToString().RemoveInvalidXmlCharacters());
    }

    xmlWriter.WriteEndElement();
  }

  // Builds a WorkflowFolder from ShadowSync children, parsing CanCompleteAll, IsEnabled and
  // IsLocationBased as nullable booleans and TranscriptionCount as a nullable integer. A missing
  // child leaves its property as a new WorkflowFolder has it.
  async Task<WorkflowFolder> IXmlSerializer<WorkflowFolder>.DeserializeAsync(XmlReader xmlReader)
  {
    var data = new WorkflowFolder();

    // Code One - This will always be the case, but just in case we are not at
    //            an appropriate reader position or element tag...
    if (!xmlReader.IsStartElement())
    {
      throw new InvalidOperationException();
    }

    var wasEmptyElement = xmlReader.IsEmptyElement;
    var readSuccessful    = xmlReader.Read();
    if (!readSuccessful || wasEmptyElement)
    {
      return data;
    }

    while (true)
    {
      switch (xmlReader.NodeType)
      {
        case XmlNodeType.Element:
          if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
          {
            switch (xmlReader.LocalName)
            {
              case "Name":
                data.Name = xmlReader.ReadElementContentAsString();
                break;

              case "CanCompleteAll":
                data.CanCompleteAll = xmlReader.ReadElementContentAsNullableBoolean();
                break;

              case "CompleteLabel":
                data.CompleteLabel = xmlReader.ReadElementContentAsString();
                break;

              case "IsEnabled":
                data.IsEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                break;

              case "IsLocationBased":
                data.IsLocationBased = xmlReader.ReadElementContentAsNullableBoolean();
                break;

              case "TranscriptionCount":
                data.TranscriptionCount = xmlReader.ReadElementContentAsNullableInt32();
                break;

              case "BracketedFieldBehavior":
                // Read as URIs to match the ToString form that SerializeAsync writes for these two
                // members.
                data.BracketedFieldBehavior = xmlReader.ReadElementContentAsUri();
                break;

              case "Status":
                data.Status = xmlReader.ReadElementContentAsUri();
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

        case XmlNodeType.EndElement:
          xmlReader.ReadEndElement();
          return data;

        default:
          await xmlReader.SkipAsync();
          break;
      }
    }
  }

  // Writes UserId, UserName, Initials and a nested Name construct under the caller's open element,
  // skipping any member that is null.
  async Task IXmlSerializer<WorkItemLogEntry>.SerializeAsync(
    WorkItemLogEntry  element,
    XmlWriter         xmlWriter)
  {
    if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
    {
      xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
    }

    // Code One - Do not construct the starting tag

    // Code Two - Emit the xml for the current model

    if (element.UserId != null)
    {
      xmlWriter.WriteElementString("UserId", NAMESPACE_ShadowSync, element.UserId.Value.ToString());
    }

    if (element.UserName != null)
    {
      xmlWriter.WriteElementString("UserName", NAMESPACE_ShadowSync, element.UserName.RemoveInvalidXmlCharacters());
    }

    if (element.Initials != null)
    {
      xmlWriter.WriteElementString("Initials", NAMESPACE_ShadowSync, element.Initials.RemoveInvalidXmlCharacters());
    }

    if (element.Name != null)
    {
      // Opens Name here and leaves its children and closing tag to the NameConstruct serializer,
      // the same caller-opens, callee-closes rule this method follows. The ShadowSync prefix
      // declared above is already in scope for anything written inside.
      xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
      await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
    }

    // Closes the caller's element after Name, so Name's own end tag must already have been written
    // by the nested call for the output to nest correctly.
    xmlWriter.WriteEndElement();
  }

  // Reads UserId as a nullable integer, UserName and Initials as strings, and Name through the
  // NameConstruct reader. Children from other namespaces or with other names are skipped.
  async Task<WorkItemLogEntry> IXmlSerializer<WorkItemLogEntry>.DeserializeAsync(XmlReader xmlReader)
  {
    var data = new WorkItemLogEntry();

    // Code One - This will always be the case, but just in case we are not at
    //            an appropriate reader position or element tag...
    if (!xmlReader.IsStartElement())
    {
      throw new InvalidOperationException();
    }

    var wasEmptyElement = xmlReader.IsEmptyElement;
    var readSuccessful    = xmlReader.Read();
    if (!readSuccessful || wasEmptyElement)
    {
      return data;
    }

    while (true)
    {
      switch (xmlReader.NodeType)
      {
        case XmlNodeType.Element:
          if (xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
          {
            switch (xmlReader.LocalName)
            {
              case "UserId":
                data.UserId = xmlReader.ReadElementContentAsNullableInt32();
                break;

              case "UserName":
                data.UserName = xmlReader.ReadElementContentAsString();
                break;

              case "Initials":
                data.Initials = xmlReader.ReadElementContentAsString();
                break;

              case "Name":
                // The NameConstruct reader starts on Name's start tag and must return past its end
                // tag so that this loop continues with the next sibling.
                data.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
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

        case XmlNodeType.EndElement:
          xmlReader.ReadEndElement();
          // Returns only after consuming the WorkItemLogEntry end tag, the same exit step as the
          // other readers in this class.
          return data;

        default:
          await xmlReader.SkipAsync();
          break;
      }
    }
  }
}
