/*
 * Converts several model types to or from XML elements in the ShadowSync and UserFields
 * namespaces, each through an explicit IXmlSerializer<T> implementation on one shared serializer
 * object. Writing follows one contract: the caller opens the element, SerializeAsync declares the
 * namespace prefix if it is not yet in scope, writes one child element per non-null value, then
 * closes the element it did not open. Reading mirrors it: DeserializeAsync starts on the object's
 * start tag, fills a new object from recognised children in any order, skips everything else, and
 * returns with the reader just past the matching end tag. Appointment, AppointmentSearch and
 * Checkout nest by opening a child element and handing it to another serializer, relying on that
 * serializer to close the child, as the ones in this file do.
 */
#pragma warning disable
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers
{
   public partial class XmlModelObjectSerializer : IXmlSerializer<AddressConstruct>, IXmlSerializer<UriKeyValueConstruct>, IXmlSerializer<DateRangeConstruct>, IXmlSerializer<Associate>, IXmlSerializer<AssociateType>, IXmlSerializer<AdditionalAuthenticator>, IXmlSerializer<AuthorGroup>, IXmlSerializer<CDASection>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<PoolCounts>, IXmlSerializer<Ticket>, IXmlSerializer<EncounterSearch>, IXmlSerializer<LocationResource>, IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Encounter>, IXmlSerializer<EncounterTarget>, IXmlSerializer<PatientLetter>, IXmlSerializer<FeedbackCounts>, IXmlSerializer<AccountLink>, IXmlSerializer<TranscriptionCounts>, IXmlSerializer<TranscriptionReportSearch>, IXmlSerializer<TranscriptionReportEntry>, IXmlSerializer<TranscriptionLogSearch>, IXmlSerializer<TranscriptionLogEntry>, IXmlSerializer<DocumentTypeGroup>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<ProblemListCategory>, IXmlSerializer<Authentication>, IXmlSerializer<Attestation>, IXmlSerializer<TranscriptionAppends>, IXmlSerializer<DictationTemplateInfo>, IXmlSerializer<DocumentTemplateInfo>, IXmlSerializer<QARatingSettings>, IXmlSerializer<QAFeedbackRating>, IXmlSerializer<QACategory>, IXmlSerializer<OptionalVariable>, IXmlSerializer<PoolSettings>, IXmlSerializer<QAProgram>, IXmlSerializer<QARating>, IXmlSerializer<Resource>, IXmlSerializer<UserFieldsConstruct>, IXmlSerializer<NameConstruct>, IXmlSerializer<Appointment>, IXmlSerializer<AppointmentSearch>, IXmlSerializer<Checkout>, IXmlSerializer<ClientLabels>, IXmlSerializer<Patient>, IXmlSerializer<PasswordComplexitySettings>, IXmlSerializer<Transcription>, IXmlSerializer<TranscriptionSearch>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<CDAOptions>, IXmlSerializer<WorkflowFolder>, IXmlSerializer<WorkItemLogEntry>, IXmlSerializer<WorkItem>, IXmlSerializer<Client>, IXmlSerializer<ClientUser>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserContactInfo>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Emulation>, IXmlSerializer<EmulationPrompt>, IXmlSerializer<EmulationListenPrompt>, IXmlSerializer<PatientVisit>, IXmlSerializer<PatientVisit_WITHPATIENT>, IXmlSerializer<PatientOrder>, IXmlSerializer<DictationInfo>, IXmlSerializer<DictationOrderInfo>, IXmlSerializer<DictationAssociateInfo>, IXmlSerializer<DictationSignatureInfo>, IXmlSerializer<Program>, IXmlSerializer<TicketAttachment>, IXmlSerializer<DocumentServiceJob>, IXmlSerializer<Device>, IXmlSerializer<DeviceFolder>, IXmlSerializer<DeviceFolderConfigurationOption>, IXmlSerializer<Notification>, IXmlSerializer<ClientSupportInformation>, IXmlSerializer<WorkflowSearch>, IXmlSerializer<UserAppointmentSearch>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<ClientUserContactInfo>, IXmlSerializer<InTouchUser>, IXmlSerializer<LatentInformation>, IXmlSerializer<DictationLatents>, IXmlSerializer<Record>, IXmlSerializer<WorkflowRequest>, IXmlSerializer<WorkflowRequestJob>, IXmlSerializer<WorkflowCompleteAction>, IXmlSerializer<WorkflowResponse>, IXmlSerializer<WorkflowResponseJob>, IXmlSerializer<WorkflowCompleteResult>, IXmlSerializer<CodigoWorksheet>, IXmlSerializer<CodigoMessage>, IXmlSerializer<CodigoDemographics>, IXmlSerializer<CodigoReceiptAcknowledgment>, IXmlSerializer<DictationSearch>, IXmlSerializer<AzureSpeechToken>, IXmlSerializer<UtteranceBillingLog>, IXmlSerializer<UtteranceBillingLogItem>, IXmlSerializer<STTDraft>, IXmlSerializer<InstaNoteTryItNowInfo>, IXmlSerializer<InstaNoteTryItNowJobInfo>, IXmlSerializer<CorrectionNoteJobInfo>, IXmlSerializer<InstaNoteReprocessJobInfo>, IXmlSerializer<SonioxSpeechToken>, IXmlSerializer<InstaNoteHighlightTermsInfo>, IXmlSerializer<HighlightWords>
   {
      #region QAProgram Serialization
      // Reads one QAProgram element into a new object. The reader must sit on (or just before) the
      // QAProgram start tag, and it is left just past the matching end tag, so a parent's read
      // loop can go on from the next sibling. Children may come in any order; Name, Description
      // and IsActive are taken from the ShadowSync namespace and every other child is skipped.
      // Each DeserializeAsync below works the same way.
      async Task<QAProgram> IXmlSerializer<QAProgram>.DeserializeAsync(XmlReader xmlReader)
      {
         // Created before any reading so that children missing from the XML leave their properties
         // at the values the constructor gives, and an empty element still yields an object.
         var data = new QAProgram();
         // IsStartElement first moves past whitespace, comments and processing instructions, then
         // tests for a start tag; anything else, such as text or an end tag, is rejected with an
         // exception.
         if(!xmlReader.IsStartElement())
         {
            throw new InvalidOperationException();
         }
         // Must be read before Read(), because after Read() IsEmptyElement describes the next node
         // instead of this one. For <QAProgram/> this is false and no child loop runs.
         bool processChildNodes = !xmlReader.IsEmptyElement;
         // Read() steps past the start tag. A false result means the input ended, and a
         // self-closing element has no children and no end tag to consume, so both cases return
         // the object as it is.
         if(!xmlReader.Read() || !processChildNodes)
         {
            return data;
         }
         // Each pass handles the node the reader is on and ends with the reader on the following
         // node; the loop only ends at the end tag of this element.
         while(true)
         {
            switch(xmlReader.NodeType)
            {
               case XmlNodeType.Element:
               {
                  // Only children in the ShadowSync namespace are mapped; a child with the same
                  // local name in another namespace falls through to the skip below.
                  if(xmlReader.NamespaceURI == NAMESPACE_ShadowSync)
                  {
                     switch(xmlReader.LocalName)
                     {
                        case "Name":
                        {
                           // ReadElementContentAsString consumes the start tag, the text and the
                           // end tag, leaving the reader on the next node, so no extra move is
                           // needed before continue. If a name occurs twice, the later value
                           // overwrites the earlier one.
                           data.Name = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "Description":
                        {
                           data.Description = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "IsActive":
                        {
                           // ReadElementContentAsNullableBoolean comes from Solridex.Core; its
                           // result is stored as is.
                           data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                           continue;
                        }
                        default:
                        {
                           // An unrecognised child is skipped as a whole, including any nested
                           // elements, so its content is never mistaken for fields of this object.
                           await xmlReader.SkipAsync();
                           continue;
                        }
                     }
                  }
                  // Reached for elements outside the ShadowSync namespace; the whole subtree is
                  // skipped.
                  await xmlReader.SkipAsync();
                  continue;
               }
               case XmlNodeType.EndElement:
               {
                  // Every child's end tag is consumed by the reads above, so the only end tag
                  // reached here is the one closing this element. ReadEndElement steps past it,
                  // which gives the caller the same position that ReadElementContentAs* would
                  // leave.
                  xmlReader.ReadEndElement();
                  return data;
               }
            }
            // Any other node kind between children, such as whitespace, text or a comment, is
            // stepped over so the switch sees the next node.
            await xmlReader.SkipAsync();
         }
      }
      #endregion
      #region QARating Serialization
      // Writes the children of a QARating into an element the caller has already opened, then
      // closes it. Values that are null or have no value are left out, so a rating with only
      // Points = 3 writes just <Points>3</Points> before the closing tag.
      async Task IXmlSerializer<QARating>.SerializeAsync(QARating element, XmlWriter xmlWriter)
      {
         // LookupPrefix returns null when no ancestor already maps the namespace; only then is
         // xmlns:ShadowSync written. It has to come first, because XmlWriter accepts attributes
         // only before the first child is written.
         if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
         {
            xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
         }
         if(null != element.Category)
         {
            // Category is written through its ToString() form and passed through
            // RemoveInvalidXmlCharacters; the reader turns it back with ReadElementContentAsUri.
            xmlWriter.WriteElementString("Category", NAMESPACE_ShadowSync, element.Category.ToString().RemoveInvalidXmlCharacters());
         }
         if(element.Description != null)
         {
            xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
         }
         if(element.Points.HasValue)
         {
            // The invariant culture keeps the decimal point fixed, so 2.5 is written as "2.5"
            // whatever the thread culture is, and not as "2,5".
            xmlWriter.WriteElementString("Points", NAMESPACE_ShadowSync, element.Points.Value.ToString(CultureInfo.InvariantCulture));
         }
         if(element.SortOrder.HasValue)
         {
            xmlWriter.WriteElementString("SortOrder", NAMESPACE_ShadowSync, element.SortOrder.Value.ToString());
         }
         if(element.IsActive.HasValue)
         {
            // Boolean.ToString() gives "True" or "False".
            xmlWriter.WriteElementString("IsActive", NAMESPACE_ShadowSync, element.IsActive.Value.ToString());
         }
         if(element.Shortcut != null)
         {
            xmlWriter.WriteElementString("Shortcut", NAMESPACE_ShadowSync, element.Shortcut.RemoveInvalidXmlCharacters());
         }
         // Closes the element the caller opened, not one opened in this method; without it the
         // caller's next write would land inside this element.
         xmlWriter.WriteEndElement();
      }

      // Reads a QARating with the same protocol as the QAProgram reader, mapping the six children
      // that the serializer above writes; element order does not matter and unknown children are
      // skipped.
      async Task<QARating> IXmlSerializer<QARating>.DeserializeAsync(XmlReader xmlReader)
      {
         var data = new QARating();
         if(!xmlReader.IsStartElement())
         {
            throw new InvalidOperationException();
         }
         bool processChildNodes = !xmlReader.IsEmptyElement;
         if(!xmlReader.Read() || !processChildNodes)
         {
            return data;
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
                        case "Category":
                        {
                           // Category is read as a URI, matching the ToString() form the
                           // serializer writes.
                           data.Category = xmlReader.ReadElementContentAsUri();
                           continue;
                        }
                        case "Description":
                        {
                           data.Description = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "Points":
                        {
                           // Points is read as a nullable decimal, the counterpart of the
                           // invariant-culture text written above.
                           data.Points = xmlReader.ReadElementContentAsNullableDecimal();
                           continue;
                        }
                        case "SortOrder":
                        {
                           data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
                           continue;
                        }
                        case "IsActive":
                        {
                           data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                           continue;
                        }
                        case "Shortcut":
                        {
                           data.Shortcut = xmlReader.ReadElementContentAsString();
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
                  continue;
               }
               case XmlNodeType.EndElement:
               {
                  xmlReader.ReadEndElement();
                  return data;
               }
            }
            // Steps over whitespace or text between children.
            await xmlReader.SkipAsync();
         }
      }
      #endregion
      #region Resource Serialization
      // Writes Id, Code and Name into a caller-opened element and closes it; the Appointment
      // serializer calls this for its Resource child after opening <Resource>.
      async Task IXmlSerializer<Resource>.SerializeAsync(Resource element, XmlWriter xmlWriter)
      {
         if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
         {
            xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
         }
         if(null != element.Id)
         {
            // Id is written through ToString() and read back with ReadElementContentAsUri.
            xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
         }
         if(element.Code != null)
         {
            xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
         }
         if(element.Name != null)
         {
            xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
         }
         xmlWriter.WriteEndElement();
      }

      // Called by the Appointment reader with the reader on <Resource>; on return the reader is
      // past </Resource>, so the Appointment loop carries on with its next child.
      async Task<Resource> IXmlSerializer<Resource>.DeserializeAsync(XmlReader xmlReader)
      {
         var data = new Resource();
         if(!xmlReader.IsStartElement())
         {
            throw new InvalidOperationException();
         }
         bool processChildNodes = !xmlReader.IsEmptyElement;
         if(!xmlReader.Read() || !processChildNodes)
         {
            return data;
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
                        case "Id":
                        {
                           // The Id text is parsed as a URI.
                           data.Id = xmlReader.ReadElementContentAsUri();
                           continue;
                        }
                        case "Code":
                        {
                           data.Code = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "Name":
                        {
                           data.Name = xmlReader.ReadElementContentAsString();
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
      #endregion
      #region UserFieldsConstruct Serialization
      // Writes the six user field strings in the UserFields namespace, not ShadowSync, into a
      // caller-opened element and closes it; null fields are left out.
      async Task IXmlSerializer<UserFieldsConstruct>.SerializeAsync(UserFieldsConstruct element, XmlWriter xmlWriter)
      {
         // When this runs for an Appointment's Data child, the Appointment serializer has already
         // declared the UserFields prefix on the parent, so it is not declared again here.
         if(xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
         {
            xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
         }
         if(element.UserField1 != null)
         {
            xmlWriter.WriteElementString("UserField1", NAMESPACE_UserFields, element.UserField1.RemoveInvalidXmlCharacters());
         }
         if(element.UserField2 != null)
         {
            xmlWriter.WriteElementString("UserField2", NAMESPACE_UserFields, element.UserField2.RemoveInvalidXmlCharacters());
         }
         if(element.UserField3 != null)
         {
            xmlWriter.WriteElementString("UserField3", NAMESPACE_UserFields, element.UserField3.RemoveInvalidXmlCharacters());
         }
         if(element.UserField4 != null)
         {
            xmlWriter.WriteElementString("UserField4", NAMESPACE_UserFields, element.UserField4.RemoveInvalidXmlCharacters());
         }
         if(element.UserField5 != null)
         {
            xmlWriter.WriteElementString("UserField5", NAMESPACE_UserFields, element.UserField5.RemoveInvalidXmlCharacters());
         }
         if(element.OrderNumber != null)
         {
            xmlWriter.WriteElementString("OrderNumber", NAMESPACE_UserFields, element.OrderNumber.RemoveInvalidXmlCharacters());
         }
         xmlWriter.WriteEndElement();
      }

      // Reads the user fields from the UserFields namespace only; a child named UserField1 in the
      // ShadowSync namespace is skipped, not mapped.
      async Task<UserFieldsConstruct> IXmlSerializer<UserFieldsConstruct>.DeserializeAsync(XmlReader xmlReader)
      {
         var data = new UserFieldsConstruct();
         if(!xmlReader.IsStartElement())
         {
            throw new InvalidOperationException();
         }
         bool processChildNodes = !xmlReader.IsEmptyElement;
         if(!xmlReader.Read() || !processChildNodes)
         {
            return data;
         }
         while(true)
         {
            switch(xmlReader.NodeType)
            {
               case XmlNodeType.Element:
               {
                  // The namespace test here is against NAMESPACE_UserFields, matching the
                  // namespace the serializer above writes.
                  if(xmlReader.NamespaceURI == NAMESPACE_UserFields)
                  {
                     switch(xmlReader.LocalName)
                     {
                        case "UserField1":
                        {
                           data.UserField1 = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "UserField2":
                        {
                           data.UserField2 = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "UserField3":
                        {
                           data.UserField3 = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "UserField4":
                        {
                           data.UserField4 = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "UserField5":
                        {
                           data.UserField5 = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "OrderNumber":
                        {
                           data.OrderNumber = xmlReader.ReadElementContentAsString();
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
      #endregion
      #region NameConstruct Serialization
      // Writes the parts of a name into a caller-opened element and closes it; each string that is
      // null is left out, and UseCommaBeforeSuffix is written only when it has a value.
      async Task IXmlSerializer<NameConstruct>.SerializeAsync(NameConstruct element, XmlWriter xmlWriter)
      {
         if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
         {
            xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
         }
         if(element.FullName != null)
         {
            xmlWriter.WriteElementString("FullName", NAMESPACE_ShadowSync, element.FullName.RemoveInvalidXmlCharacters());
         }
         if(element.First != null)
         {
            xmlWriter.WriteElementString("First", NAMESPACE_ShadowSync, element.First.RemoveInvalidXmlCharacters());
         }
         if(element.Middle != null)
         {
            xmlWriter.WriteElementString("Middle", NAMESPACE_ShadowSync, element.Middle.RemoveInvalidXmlCharacters());
         }
         if(element.Last != null)
         {
            xmlWriter.WriteElementString("Last", NAMESPACE_ShadowSync, element.Last.RemoveInvalidXmlCharacters());
         }
         if(element.Prefix != null)
         {
            xmlWriter.WriteElementString("Prefix", NAMESPACE_ShadowSync, element.Prefix.RemoveInvalidXmlCharacters());
         }
         if(element.Suffix != null)
         {
            xmlWriter.WriteElementString("Suffix", NAMESPACE_ShadowSync, element.Suffix.RemoveInvalidXmlCharacters());
         }
         if(element.UseCommaBeforeSuffix.HasValue)
         {
            // Written as "True" or "False" from Boolean.ToString().
            xmlWriter.WriteElementString("UseCommaBeforeSuffix", NAMESPACE_ShadowSync, element.UseCommaBeforeSuffix.Value.ToString());
         }
         xmlWriter.WriteEndElement();
      }

      // Reads a NameConstruct from ShadowSync children in any order; parts not present stay at
      // their defaults.
      async Task<NameConstruct> IXmlSerializer<NameConstruct>.DeserializeAsync(XmlReader xmlReader)
      {
         var data = new NameConstruct();
         if(!xmlReader.IsStartElement())
         {
            throw new InvalidOperationException();
         }
         bool processChildNodes = !xmlReader.IsEmptyElement;
         if(!xmlReader.Read() || !processChildNodes)
         {
            return data;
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
                        case "FullName":
                        {
                           data.FullName = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "First":
                        {
                           data.First = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "Middle":
                        {
                           data.Middle = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "Last":
                        {
                           data.Last = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "Prefix":
                        {
                           data.Prefix = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "Suffix":
                        {
                           data.Suffix = xmlReader.ReadElementContentAsString();
                           continue;
                        }
                        case "UseCommaBeforeSuffix":
                        {
                           data.UseCommaBeforeSuffix = xmlReader.ReadElementContentAsNullableBoolean();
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
      #endregion
      #region Appointment Serialization
      // Writes an Appointment whose children come from two namespaces and include nested objects.
      // Each nested object follows the open-then-delegate pattern: this method writes the child's
      // start tag and the called serializer writes the child's content and its end tag.
      async Task IXmlSerializer<Appointment>.SerializeAsync(Appointment element, XmlWriter xmlWriter)
      {
         if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
         {
            xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
         }
         // Both prefixes are declared before any child, since attributes can no longer be added to
         // this element once <Date> or another child has been written, and the Data child needs
         // the UserFields namespace.
         if(xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
         {
            xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
         }
         // Date is written only when it has a value; the nullable value itself is passed on.
         if(element.Date.HasValue)
         {
            xmlWriter.WriteStartElement("Date", NAMESPACE_ShadowSync);
            // The Date element is opened here but not closed, so externalSerializer0 must close it
            // for the WriteEndElement at the end to close the Appointment.
            await externalSerializer0.SerializeAsync(element.Date, xmlWriter);
         }
         if(element.Patient != null)
         {
            xmlWriter.WriteStartElement("Patient", NAMESPACE_ShadowSync);
            // The cast is needed because each IXmlSerializer<T> method is implemented explicitly
            // and is not reachable through this alone.
            await ((IXmlSerializer<Patient>)this).SerializeAsync(element.Patient, xmlWriter);
         }
         if(element.Description != null)
         {
            xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
         }
         if(element.Data != null)
         {
            // Data is the one child in the UserFields namespace; the UserFieldsConstruct
            // serializer writes its fields and closes it.
            xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
            await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
         }
         if(element.Location != null)
         {
            xmlWriter.WriteStartElement("Location", NAMESPACE_ShadowSync);
            await ((IXmlSerializer<Location>)this).SerializeAsync(element.Location, xmlWriter);
         }
         if(element.HasDictation.HasValue)
         {
            // HasDictation is written between Location and Resource; the reader accepts children
            // in any order, so this order does not need to match the reader's case order.
            xmlWriter.WriteElementString("HasDictation", NAMESPACE_ShadowSync, element.HasDictation.Value.ToString());
         }
         if(element.Resource != null)
         {
            xmlWriter.WriteStartElement("Resource", NAMESPACE_ShadowSync);
            await ((IXmlSerializer<Resource>)this).SerializeAsync(element.Resource, xmlWriter);
         }
         if(element.AccountNumber != null)
         {
            xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
         }
         // Closes the Appointment element the caller opened.
         xmlWriter.WriteEndElement();
      }

      // Reads an Appointment, picking each child's handler by namespace first and local name
      // second, and delegating nested objects to their own readers.
      async Task<Appointment> IXmlSerializer<Appointment>.DeserializeAsync(XmlReader xmlReader)
      {
         var data = new Appointment();
         if(!xmlReader.IsStartElement())
         {
            throw new InvalidOperationException();
         }
         bool processChildNodes = !xmlReader.IsEmptyElement;
         if(!xmlReader.Read() || !processChildNodes)
         {
            return data;
         }
         while(true)
         {
            switch(xmlReader.NodeType)
            {
               case XmlNodeType.Element:
               {
                  // Switching on the namespace lets the same local name mean different things in
                  // each namespace; only Data is recognised under UserFields.
                  switch(xmlReader.NamespaceURI)
                  {
                     case NAMESPACE_ShadowSync:
                     {
                        switch(xmlReader.LocalName)
                        {
                           case "Date":
                           {
                              // externalSerializer0 is handed the reader on <Date> and is relied
                              // on to leave it past </Date>, like the nested readers below.
                              data.Date = await externalSerializer0.DeserializeAsync(xmlReader);
                              continue;
                           }
                           case "Patient":
                           {
                              // The nested reader starts on <Patient> and returns past </Patient>,
                              // so continue resumes with the next child of the Appointment.
                              data.Patient = await ((IXmlSerializer<Patient>)this).DeserializeAsync(xmlReader);
                              continue;
                           }
                           case "Description":
                           {
                              data.Description = xmlReader.ReadElementContentAsString();
                              continue;
                           }
                           case "Location":
                           {
                              data.Location = await ((IXmlSerializer<Location>)this).DeserializeAsync(xmlReader);
                              continue;
                           }
                           case "Resource":
                           {
                              data.Resource = await ((IXmlSerializer<Resource>)this).DeserializeAsync(xmlReader);
                              continue;
                           }
                           case "HasDictation":
                           {
                              data.HasDictation = xmlReader.ReadElementContentAsNullableBoolean();
                              continue;
                           }
                           case "AccountNumber":
                           {
                              data.AccountNumber = xmlReader.ReadElementContentAsString();
                              continue;
                           }
                           default:
                           {
                              await xmlReader.SkipAsync();
                              continue;
                           }
                        }
                     }
                     // Children in the UserFields namespace other than Data are skipped.
                     case NAMESPACE_UserFields:
                     {
                        switch(xmlReader.LocalName)
                        {
                           case "Data":
                           {
                              data.Data = await ((IXmlSerializer<UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
                              continue;
                           }
                           default:
                           {
                              await xmlReader.SkipAsync();
                              continue;
                           }
                        }
                     }
                     // Children in any other namespace are skipped with their whole subtree.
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
                  return data;
               }
            }
            // Steps over whitespace or text between children.
            await xmlReader.SkipAsync();
         }
      }
      #endregion
      #region AppointmentSearch Serialization
      // Writes a search made of an optional MatchAnyCriteria flag and an optional Criteria
      // appointment, then closes the caller-opened element.
      async Task IXmlSerializer<AppointmentSearch>.SerializeAsync(AppointmentSearch element, XmlWriter xmlWriter)
      {
         if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
         {
            xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
         }
         if(element.MatchAnyCriteria.HasValue)
         {
            xmlWriter.WriteElementString("MatchAnyCriteria", NAMESPACE_ShadowSync, element.MatchAnyCriteria.Value.ToString());
         }
         if(element.Criteria != null)
         {
            xmlWriter.WriteStartElement("Criteria", NAMESPACE_ShadowSync);
            // Criteria reuses the Appointment serializer, which adds an xmlns:UserFields
            // declaration on <Criteria> when the outer elements have not declared it.
            await ((IXmlSerializer<Appointment>)this).SerializeAsync(element.Criteria, xmlWriter);
         }
         xmlWriter.WriteEndElement();
      }

      // Reads MatchAnyCriteria and a nested Criteria appointment; the Appointment reader consumes
      // the whole <Criteria> element, including its end tag.
      async Task<AppointmentSearch> IXmlSerializer<AppointmentSearch>.DeserializeAsync(XmlReader xmlReader)
      {
         var data = new AppointmentSearch();
         if(!xmlReader.IsStartElement())
         {
            throw new InvalidOperationException();
         }
         bool processChildNodes = !xmlReader.IsEmptyElement;
         if(!xmlReader.Read() || !processChildNodes)
         {
            return data;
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
                        case "MatchAnyCriteria":
                        {
                           data.MatchAnyCriteria = xmlReader.ReadElementContentAsNullableBoolean();
                           continue;
                        }
                        case "Criteria":
                        {
                           // The Appointment reader is given the reader on <Criteria> and leaves
                           // it past </Criteria>.
                           data.Criteria = await ((IXmlSerializer<Appointment>)this).DeserializeAsync(xmlReader);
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
      #endregion
      #region Checkout Serialization
      // Writes up to three children, each only when not null; the two collections go to
      // internalSerializer34 and internalSerializer35 after their start tags are opened, and
      // CorrectionItem goes to its own IXmlSerializer implementation.
      async Task IXmlSerializer<Checkout>.SerializeAsync(Checkout element, XmlWriter xmlWriter)
      {
         if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
         {
            xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
         }
         if(element.WorkItemTypes != null)
         {
            xmlWriter.WriteStartElement("WorkItemTypes", NAMESPACE_ShadowSync);
            // <WorkItemTypes> is opened here; internalSerializer34 must close it before the next
            // child is written.
            await internalSerializer34.SerializeAsync(element.WorkItemTypes, xmlWriter);
         }
         if(element.LocalWorkItems != null)
         {
            xmlWriter.WriteStartElement("LocalWorkItems", NAMESPACE_ShadowSync);
            // <LocalWorkItems> is opened here; internalSerializer35 must close it, as with the
            // collection above.
            await internalSerializer35.SerializeAsync(element.LocalWorkItems, xmlWriter);
         }
         if(element.CorrectionItem != null)
         {
            xmlWriter.WriteStartElement("CorrectionItem", NAMESPACE_ShadowSync);
            await ((IXmlSerializer<CorrectionItem>)this).SerializeAsync(element.CorrectionItem, xmlWriter);
         }
         // Closes the Checkout element the caller opened, after every nested child has closed its
         // own element.
         xmlWriter.WriteEndElement();
      }
      #endregion
   }
}
