/*
 * Converts ClientAssociate, ClientAssociateType, TranscriptionTag and WorkItem objects to and from
 * XML in the Training namespace, and writes AddressConfiguration objects to XML, as explicit
 * IXmlSerializer<T> implementations on one partial serializer class. Each SerializeAsync expects
 * the caller to have already written the element's start tag. It fills that element with one child
 * per non-null property and then writes the matching end tag itself. Each DeserializeAsync expects
 * the reader at the element's start tag, fills a fresh object from the children it recognizes in
 * any order, and returns with the reader past the element. Nested values go to the
 * internalSerializer and externalSerializer fields, and the call sites rely on those serializers
 * to close or consume the child element they were handed.
 */
using Solridex.Core;
using Solridex.InScribe.TrainingProxy.Entities;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProgramXmlObjectSerializer :
        IXmlSerializer<Program>,
        IXmlSerializer<Lesson>,
        IXmlSerializer<Client>,
        IXmlSerializer<DocumentType>,
        IXmlSerializer<Location>,
        IXmlSerializer<Author>,
        IXmlSerializer<HeaderConfigurationContainer>,
        IXmlSerializer<ClientLabels>,
        IXmlSerializer<ClientSettings>,
        IXmlSerializer<CompanyClientRelationship>,
        IXmlSerializer<AuthorSettings>,
        IXmlSerializer<DocumentTypeSettings>,
        IXmlSerializer<Company>,
        IXmlSerializer<CompanySupportInformation>,
        IXmlSerializer<CompanyUser>,
        IXmlSerializer<CompanyUserSettings>,
        IXmlSerializer<ClientDocumentTypeGroup>,
        IXmlSerializer<ClientUserDictationTemplate>,
        IXmlSerializer<ClientUserDocumentTemplate>,
        IXmlSerializer<ClientTemplateContent>,
        IXmlSerializer<CompanyPasswordComplexitySettings>,
        IXmlSerializer<CDAOptions>,
        IXmlSerializer<CDASection>,
        IXmlSerializer<ClientPatient>,
        IXmlSerializer<ClientPatientVisit>,
        IXmlSerializer<ClientPatientOrder>,
        IXmlSerializer<ClientAssociate>,
        IXmlSerializer<ClientAssociateType>,
        IXmlSerializer<TranscriptionTag>,
        IXmlSerializer<WorkItem>,
        IXmlSerializer<AddressConfiguration>,
        IXmlSerializer<CompanyUserContactInfo>
    {

        /// <summary>
        /// Writes the contents of a ClientAssociate into an element whose start tag the caller has
        /// already opened, then closes that element. Properties are emitted in a fixed order, one
        /// child element each, all in the Training namespace. A null property produces no element
        /// at all, so when the XML is read back that property stays as a new ClientAssociate has
        /// it.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<ClientAssociate>.SerializeAsync(ClientAssociate element, System.Xml.XmlWriter xmlWriter)
        {
            // LookupPrefix returns null only when no prefix for the Training namespace is in scope
            // at this point of the writer. When an enclosing element has already declared it, no
            // second declaration is written.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null))
            {
                // With prefix "xmlns", local name "Training" and a null namespace, this call emits
                // xmlns:Training="…" on the start tag the caller opened. It has to come before any
                // child element, because attributes can only be added while that start tag is
                // still open.
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Every property check has this shape: null means skip, and anything else becomes a
            // text-only child element. String text is passed through RemoveInvalidXmlCharacters
            // before WriteElementString escapes markup characters.
            if ((null != element.Id))
            {
                // Id is turned into text with ToString, and DeserializeAsync reads it back with
                // ReadElementContentAsUri. The same pairing holds for DeliveryType, ReferralUser
                // and Client below.
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.LastName))
            {
                xmlWriter.WriteElementString("LastName", NAMESPACE_Training, element.LastName.RemoveInvalidXmlCharacters());
            }
            if ((null != element.FirstName))
            {
                xmlWriter.WriteElementString("FirstName", NAMESPACE_Training, element.FirstName.RemoveInvalidXmlCharacters());
            }
            if ((null != element.MiddleName))
            {
                xmlWriter.WriteElementString("MiddleName", NAMESPACE_Training, element.MiddleName.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Prefix))
            {
                xmlWriter.WriteElementString("Prefix", NAMESPACE_Training, element.Prefix.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Suffix))
            {
                xmlWriter.WriteElementString("Suffix", NAMESPACE_Training, element.Suffix.RemoveInvalidXmlCharacters());
            }
            if ((null != element.FullName))
            {
                xmlWriter.WriteElementString("FullName", NAMESPACE_Training, element.FullName.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Greeting))
            {
                xmlWriter.WriteElementString("Greeting", NAMESPACE_Training, element.Greeting.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Specialty))
            {
                xmlWriter.WriteElementString("Specialty", NAMESPACE_Training, element.Specialty.RemoveInvalidXmlCharacters());
            }
            // For the nullable AutoFax, comparing with null tests HasValue, and Value.ToString
            // writes the bool's own text, "True" or "False". Unlike the string fields, that text
            // is not passed through RemoveInvalidXmlCharacters.
            if ((null != element.AutoFax))
            {
                xmlWriter.WriteElementString("AutoFax", NAMESPACE_Training, element.AutoFax.Value.ToString());
            }
            if ((null != element.Code))
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_Training, element.Code.RemoveInvalidXmlCharacters());
            }
            if ((null != element.DeliveryType))
            {
                // DeliveryType is read back as a Uri, so what lands in the XML is its ToString
                // text, sanitized like the string fields.
                xmlWriter.WriteElementString("DeliveryType", NAMESPACE_Training, element.DeliveryType.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.Email))
            {
                xmlWriter.WriteElementString("Email", NAMESPACE_Training, element.Email.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Fax))
            {
                xmlWriter.WriteElementString("Fax", NAMESPACE_Training, element.Fax.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Phone))
            {
                xmlWriter.WriteElementString("Phone", NAMESPACE_Training, element.Phone.RemoveInvalidXmlCharacters());
            }
            if ((null != element.BusinessName))
            {
                xmlWriter.WriteElementString("BusinessName", NAMESPACE_Training, element.BusinessName.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Address1))
            {
                xmlWriter.WriteElementString("Address1", NAMESPACE_Training, element.Address1.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Address2))
            {
                xmlWriter.WriteElementString("Address2", NAMESPACE_Training, element.Address2.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Address3))
            {
                xmlWriter.WriteElementString("Address3", NAMESPACE_Training, element.Address3.RemoveInvalidXmlCharacters());
            }
            if ((null != element.City))
            {
                xmlWriter.WriteElementString("City", NAMESPACE_Training, element.City.RemoveInvalidXmlCharacters());
            }
            if ((null != element.State))
            {
                xmlWriter.WriteElementString("State", NAMESPACE_Training, element.State.RemoveInvalidXmlCharacters());
            }
            if ((null != element.ZipCode))
            {
                xmlWriter.WriteElementString("ZipCode", NAMESPACE_Training, element.ZipCode.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Country))
            {
                xmlWriter.WriteElementString("Country", NAMESPACE_Training, element.Country.RemoveInvalidXmlCharacters());
            }
            if ((null != element.ReferralUser))
            {
                xmlWriter.WriteElementString("ReferralUser", NAMESPACE_Training, element.ReferralUser.ToString().RemoveInvalidXmlCharacters());
            }
            // IsInformal, AddAssociate and IsPCPForPatient follow the same nullable-bool pattern
            // as AutoFax: present only when they have a value, written without sanitizing.
            if ((null != element.IsInformal))
            {
                xmlWriter.WriteElementString("IsInformal", NAMESPACE_Training, element.IsInformal.Value.ToString());
            }
            if ((null != element.AddAssociate))
            {
                xmlWriter.WriteElementString("AddAssociate", NAMESPACE_Training, element.AddAssociate.Value.ToString());
            }
            if ((null != element.IsPCPForPatient))
            {
                xmlWriter.WriteElementString("IsPCPForPatient", NAMESPACE_Training, element.IsPCPForPatient.Value.ToString());
            }
            if ((null != element.Client))
            {
                // Client is written as ToString text and read back as a Uri, in the same way as
                // Id.
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.AssociateTypes))
            {
                // Only the start tag of AssociateTypes is written here; this method writes no end
                // tag for it. The element is left for internalSerializer33 to fill and close,
                // matching the contract this method itself follows for its caller.
                xmlWriter.WriteStartElement("AssociateTypes", NAMESPACE_Training);
                await this.internalSerializer33.SerializeAsync(element.AssociateTypes, xmlWriter);
            }
            // Closes the element the caller opened. If AssociateTypes was written, correct nesting
            // relies on internalSerializer33 having already closed that child. When every property
            // is null, at most the namespace declaration was written, so XmlWriter emits a
            // self-closing tag. DeserializeAsync handles that case through its IsEmptyElement
            // check.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads one ClientAssociate element and returns a new object populated from it. The reader
        /// must be at the element's start tag, with at most whitespace, comments or processing
        /// instructions before it. On return, the reader is past the element, ready for the
        /// caller's next sibling. Children may come in any order, and a repeated child overwrites
        /// the value taken from the earlier one.
        /// </summary>
        async System.Threading.Tasks.Task<ClientAssociate> IXmlSerializer<ClientAssociate>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // The object is created up front so that the early return below still hands back an
            // object. Any child that never appears leaves its property as the constructor set it.
            ClientAssociate data = new ClientAssociate();
            // IsStartElement first moves past whitespace, comments and processing instructions,
            // then reports whether the current node is a start tag or an empty-element tag.
            // Anything else, such as an end tag or text, is rejected with
            // InvalidOperationException.
            if ((xmlReader.IsStartElement() == false))
            {
                throw new System.InvalidOperationException();
            }
            // IsEmptyElement must be captured before Read is called. Afterwards the reader sits on
            // the next node, and the flag would no longer describe this element.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // Read steps past the start tag onto the first child node, or past the whole element
            // when it is a self-closing tag.
            bool success = xmlReader.Read();
            // For <ClientAssociate/> there are no children and no separate end tag. isEmptyElement
            // is true, Read has already moved past the element, and ReadEndElement would find
            // nothing to consume, so the defaults are returned here. A false from Read means the
            // input has ended.
            if (((success == false) 
                        || isEmptyElement))
            {
                return data;
            }
            // Each pass either consumes one whole child element or skips one node. The loop
            // therefore stops only when the reader reaches the end tag of the ClientAssociate
            // element itself.
            for (; (xmlReader.NodeType != System.Xml.XmlNodeType.EndElement); )
            {
                if ((xmlReader.NodeType != System.Xml.XmlNodeType.Element))
                {
                    // Text, whitespace, comments and other non-element nodes between children are
                    // skipped. On such leaf nodes SkipAsync only advances to the next node.
                    await xmlReader.SkipAsync();
                }
                else
                {
                    // Only children in the Training namespace are matched by name. A child with
                    // the same local name in another namespace, or in none, is skipped as a whole.
                    if ((xmlReader.NamespaceURI == NAMESPACE_Training))
                    {
                        string localName = xmlReader.LocalName;
                        switch (localName)
                        {
                            case "Id":
                                {
                                    // The loop relies on each ReadElementContentAs call consuming
                                    // the whole child element, as XmlReader's own
                                    // ReadElementContentAsString does, and leaving the reader on
                                    // the node that follows it.
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "LastName":
                                {
                                    // ReadElementContentAsString returns the element's text. For a
                                    // self-closing <LastName/> it returns an empty string rather
                                    // than null.
                                    data.LastName = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "FirstName":
                                {
                                    data.FirstName = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "MiddleName":
                                {
                                    data.MiddleName = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Prefix":
                                {
                                    data.Prefix = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Suffix":
                                {
                                    data.Suffix = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "FullName":
                                {
                                    data.FullName = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Greeting":
                                {
                                    data.Greeting = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Specialty":
                                {
                                    data.Specialty = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "AutoFax":
                                {
                                    // AutoFax is read with ReadElementContentAsNullableBoolean,
                                    // the counterpart of the Value.ToString text written by
                                    // SerializeAsync. IsInformal, AddAssociate and IsPCPForPatient
                                    // below are read the same way.
                                    data.AutoFax = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                }
                            case "Code":
                                {
                                    data.Code = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "DeliveryType":
                                {
                                    data.DeliveryType = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "Email":
                                {
                                    data.Email = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Fax":
                                {
                                    data.Fax = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Phone":
                                {
                                    data.Phone = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "BusinessName":
                                {
                                    data.BusinessName = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Address1":
                                {
                                    data.Address1 = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Address2":
                                {
                                    data.Address2 = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Address3":
                                {
                                    data.Address3 = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "City":
                                {
                                    data.City = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "State":
                                {
                                    data.State = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "ZipCode":
                                {
                                    data.ZipCode = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Country":
                                {
                                    data.Country = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "ReferralUser":
                                {
                                    data.ReferralUser = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "IsInformal":
                                {
                                    data.IsInformal = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                }
                            case "AddAssociate":
                                {
                                    data.AddAssociate = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                }
                            case "IsPCPForPatient":
                                {
                                    data.IsPCPForPatient = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                }
                            case "Client":
                                {
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "AssociateTypes":
                                {
                                    // AssociateTypes is handed to internalSerializer33 while the
                                    // reader is still on its start tag. That serializer is relied
                                    // on to return past the child's end tag; if it stopped on that
                                    // end tag instead, the loop condition would end this
                                    // ClientAssociate early.
                                    data.AssociateTypes = await this.internalSerializer33.DeserializeAsync(xmlReader);
                                    break;
                                }
                            default:
                                {
                                    // A Training child whose name is not listed above is skipped
                                    // together with all its descendants. Unknown fields are
                                    // ignored instead of failing the read.
                                    await xmlReader.SkipAsync();
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Children outside the Training namespace are skipped whole in the same
                        // way.
                        await xmlReader.SkipAsync();
                    }
                }
            }
            // Consumes the ClientAssociate end tag that the loop stopped on, so the caller's
            // reader continues with whatever follows this element.
            xmlReader.ReadEndElement();
            return data;
        }

        /// <summary>
        /// Writes a ClientAssociateType's five properties as children of the element the caller
        /// opened, then closes it. When this element sits inside one that already declared the
        /// Training prefix, the LookupPrefix check below finds it in scope and writes no second
        /// declaration.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<ClientAssociateType>.SerializeAsync(ClientAssociateType element, System.Xml.XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.ClientCode))
            {
                xmlWriter.WriteElementString("ClientCode", NAMESPACE_Training, element.ClientCode.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Name))
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, element.Name.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.Client))
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.ClientAssociateTypeURL))
            {
                // ClientAssociateTypeURL is written as ToString text and read back with
                // ReadElementContentAsUri, like Id and Client.
                xmlWriter.WriteElementString("ClientAssociateTypeURL", NAMESPACE_Training, element.ClientAssociateTypeURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the caller's element. With all five properties null this yields a
            // self-closing tag, which the reader turns into a default ClientAssociateType.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Mirrors the writer above: reads one ClientAssociateType element, accepts its five
        /// children in any order, ignores anything else, and leaves the reader past the element.
        /// </summary>
        async System.Threading.Tasks.Task<ClientAssociateType> IXmlSerializer<ClientAssociateType>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            ClientAssociateType data = new ClientAssociateType();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new System.InvalidOperationException();
            }
            // IsEmptyElement is captured before Read for the same reason as in the ClientAssociate
            // reader: after Read the flag would describe the next node.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            bool success = xmlReader.Read();
            if (((success == false) 
                        || isEmptyElement))
            {
                return data;
            }
            for (; (xmlReader.NodeType != System.Xml.XmlNodeType.EndElement); )
            {
                if ((xmlReader.NodeType != System.Xml.XmlNodeType.Element))
                {
                    await xmlReader.SkipAsync();
                }
                else
                {
                    if ((xmlReader.NamespaceURI == NAMESPACE_Training))
                    {
                        // The switch compares LocalName with ordinal, case-sensitive string
                        // matching. For example, <name> in the Training namespace falls to the
                        // default case and is skipped.
                        switch (xmlReader.LocalName)
                        {
                            case "ClientCode":
                                {
                                    data.ClientCode = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Name":
                                {
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Id":
                                {
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "Client":
                                {
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "ClientAssociateTypeURL":
                                {
                                    data.ClientAssociateTypeURL = xmlReader.ReadElementContentAsUri();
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
            }
            // Consumes the closing tag of the ClientAssociateType element.
            xmlReader.ReadEndElement();
            return data;
        }

        /// <summary>
        /// Writes a TranscriptionTag's Id, Name, Color, nested Clients and TranscriptionTagURL into
        /// the caller's open element, in that order, then closes it.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<TranscriptionTag>.SerializeAsync(TranscriptionTag element, System.Xml.XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.Name))
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, element.Name.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Color))
            {
                xmlWriter.WriteElementString("Color", NAMESPACE_Training, element.Color.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Clients))
            {
                // As with AssociateTypes, only the start tag of Clients is written here, and
                // internalSerializer34 is left to fill and close it. TranscriptionTagURL is
                // written after that call, so it lands as a sibling of Clients only if Clients was
                // closed first.
                xmlWriter.WriteStartElement("Clients", NAMESPACE_Training);
                await this.internalSerializer34.SerializeAsync(element.Clients, xmlWriter);
            }
            if ((null != element.TranscriptionTagURL))
            {
                xmlWriter.WriteElementString("TranscriptionTagURL", NAMESPACE_Training, element.TranscriptionTagURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the TranscriptionTag element. Correct nesting depends on internalSerializer34
            // having closed Clients whenever that branch ran.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads a TranscriptionTag element. The Clients child is handed to internalSerializer34,
        /// and the other four children are read as strings or Uris.
        /// </summary>
        async System.Threading.Tasks.Task<TranscriptionTag> IXmlSerializer<TranscriptionTag>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            TranscriptionTag data = new TranscriptionTag();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            bool success = xmlReader.Read();
            if (((success == false) 
                        || isEmptyElement))
            {
                return data;
            }
            // Loops until the TranscriptionTag's own end tag. Nested end tags do not stop it,
            // because each child is consumed whole before the condition is checked again.
            for (; (xmlReader.NodeType != System.Xml.XmlNodeType.EndElement); )
            {
                if ((xmlReader.NodeType != System.Xml.XmlNodeType.Element))
                {
                    await xmlReader.SkipAsync();
                }
                else
                {
                    if ((xmlReader.NamespaceURI == NAMESPACE_Training))
                    {
                        string localName = xmlReader.LocalName;
                        switch (localName)
                        {
                            case "Id":
                                {
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "Name":
                                {
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Color":
                                {
                                    data.Color = xmlReader.ReadElementContentAsString();
                                    break;
                                }
                            case "Clients":
                                {
                                    // internalSerializer34 is called on the Clients start tag and
                                    // is relied on to return past Clients' end tag. If it stopped
                                    // on that end tag, the loop would stop early and
                                    // ReadEndElement would consume the wrong tag.
                                    data.Clients = await this.internalSerializer34.DeserializeAsync(xmlReader);
                                    break;
                                }
                            case "TranscriptionTagURL":
                                {
                                    data.TranscriptionTagURL = xmlReader.ReadElementContentAsUri();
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
            }
            // Consumes the TranscriptionTag end tag.
            xmlReader.ReadEndElement();
            return data;
        }

        /// <summary>
        /// Writes a WorkItem into the caller's open element. Reference values are written as
        /// ToString text, two nullable integers with Value.ToString, three values through the
        /// externalSerializer fields, and ReceiptCode as sanitized text. The element is closed at
        /// the end.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<WorkItem>.SerializeAsync(WorkItem element, System.Xml.XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            // TranscriptionID is a nullable integer written with Value.ToString and read back by
            // ReadElementContentAsNullableInt32. For example, a value of 42 becomes the element
            // text 42.
            if ((null != element.TranscriptionID))
            {
                xmlWriter.WriteElementString("TranscriptionID", NAMESPACE_Training, element.TranscriptionID.Value.ToString());
            }
            if ((null != element.Client))
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.Author))
            {
                xmlWriter.WriteElementString("Author", NAMESPACE_Training, element.Author.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.Location))
            {
                xmlWriter.WriteElementString("Location", NAMESPACE_Training, element.Location.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.DocumentType))
            {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_Training, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
            }
            // Priority follows the same nullable-integer pattern as TranscriptionID.
            if ((null != element.Priority))
            {
                xmlWriter.WriteElementString("Priority", NAMESPACE_Training, element.Priority.Value.ToString());
            }
            if ((null != element.DateDictationReceived))
            {
                // DateDictationReceived goes through externalSerializer3. As with the internal
                // serializers, only the start tag is written here, and that serializer is left to
                // supply the content and the end tag.
                xmlWriter.WriteStartElement("DateDictationReceived", NAMESPACE_Training);
                await this.externalSerializer3.SerializeAsync(element.DateDictationReceived, xmlWriter);
            }
            if ((null != element.DueDate))
            {
                xmlWriter.WriteStartElement("DueDate", NAMESPACE_Training);
                // DueDate uses the same externalSerializer3 instance under the same contract, so
                // both values are written the same way.
                await this.externalSerializer3.SerializeAsync(element.DueDate, xmlWriter);
            }
            if ((null != element.DictationLength))
            {
                xmlWriter.WriteStartElement("DictationLength", NAMESPACE_Training);
                // DictationLength uses externalSerializer0 under the same contract: start tag
                // here, content and end tag there.
                await this.externalSerializer0.SerializeAsync(element.DictationLength, xmlWriter);
            }
            if ((null != element.ReceiptCode))
            {
                xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_Training, element.ReceiptCode.RemoveInvalidXmlCharacters());
            }
            // Closes the WorkItem element. This presumes each external serializer call above
            // closed the child it was given; otherwise ReceiptCode and this end tag would land
            // inside that child.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads a WorkItem element, pairing each case with the reader counterpart of how
        /// SerializeAsync wrote it. It uses Uri text for references, nullable integers for
        /// TranscriptionID and Priority, the matching external serializer for the three delegated
        /// values, and plain text for ReceiptCode.
        /// </summary>
        async System.Threading.Tasks.Task<WorkItem> IXmlSerializer<WorkItem>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            WorkItem data = new WorkItem();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new System.InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            bool success = xmlReader.Read();
            if (((success == false) 
                        || isEmptyElement))
            {
                return data;
            }
            for (; (xmlReader.NodeType != System.Xml.XmlNodeType.EndElement); )
            {
                if ((xmlReader.NodeType != System.Xml.XmlNodeType.Element))
                {
                    await xmlReader.SkipAsync();
                }
                else
                {
                    if ((xmlReader.NamespaceURI == NAMESPACE_Training))
                    {
                        string localName = xmlReader.LocalName;
                        switch (localName)
                        {
                            case "Id":
                                {
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "TranscriptionID":
                                {
                                    // TranscriptionID is read with
                                    // ReadElementContentAsNullableInt32, the counterpart of the
                                    // Value.ToString text written for it. Priority below is read
                                    // the same way.
                                    data.TranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                }
                            case "Client":
                                {
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "Author":
                                {
                                    data.Author = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "Location":
                                {
                                    data.Location = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "DocumentType":
                                {
                                    data.DocumentType = xmlReader.ReadElementContentAsUri();
                                    break;
                                }
                            case "Priority":
                                {
                                    data.Priority = xmlReader.ReadElementContentAsNullableInt32();
                                    break;
                                }
                            case "DateDictationReceived":
                                {
                                    // The same externalSerializer3 instance reads both
                                    // DateDictationReceived and DueDate, matching the writer. It
                                    // is called on the child's start tag and must return past the
                                    // child's end tag for the loop to continue correctly.
                                    data.DateDictationReceived = await this.externalSerializer3.DeserializeAsync(xmlReader);
                                    break;
                                }
                            case "DueDate":
                                {
                                    data.DueDate = await this.externalSerializer3.DeserializeAsync(xmlReader);
                                    break;
                                }
                            case "DictationLength":
                                {
                                    // DictationLength is read by externalSerializer0, the same
                                    // serializer field that wrote it.
                                    data.DictationLength = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                    break;
                                }
                            case "ReceiptCode":
                                {
                                    data.ReceiptCode = xmlReader.ReadElementContentAsString();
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
            }
            // Consumes the WorkItem end tag so the caller continues after this element.
            xmlReader.ReadEndElement();
            return data;
        }

        /// <summary>
        /// Writes an AddressConfiguration into the caller's open element, then closes it. Id and
        /// Client are written as ToString text, followed by eight label strings and
        /// AddressConfigurationURL.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<AddressConfiguration>.SerializeAsync(AddressConfiguration element, System.Xml.XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.Client))
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            // Each label is handled independently. A null label is left out, while an empty one is
            // written as a self-closing child element, so the two cases stay distinguishable in
            // the XML.
            if ((null != element.Address1Label))
            {
                xmlWriter.WriteElementString("Address1Label", NAMESPACE_Training, element.Address1Label.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Address2Label))
            {
                xmlWriter.WriteElementString("Address2Label", NAMESPACE_Training, element.Address2Label.RemoveInvalidXmlCharacters());
            }
            if ((null != element.Address3Label))
            {
                xmlWriter.WriteElementString("Address3Label", NAMESPACE_Training, element.Address3Label.RemoveInvalidXmlCharacters());
            }
            if ((null != element.CityLabel))
            {
                xmlWriter.WriteElementString("CityLabel", NAMESPACE_Training, element.CityLabel.RemoveInvalidXmlCharacters());
            }
            if ((null != element.StateLabel))
            {
                xmlWriter.WriteElementString("StateLabel", NAMESPACE_Training, element.StateLabel.RemoveInvalidXmlCharacters());
            }
            if ((null != element.ZipLabel))
            {
                xmlWriter.WriteElementString("ZipLabel", NAMESPACE_Training, element.ZipLabel.RemoveInvalidXmlCharacters());
            }
            if ((null != element.CompanyLabel))
            {
                xmlWriter.WriteElementString("CompanyLabel", NAMESPACE_Training, element.CompanyLabel.RemoveInvalidXmlCharacters());
            }
            if ((null != element.CountryLabel))
            {
                xmlWriter.WriteElementString("CountryLabel", NAMESPACE_Training, element.CountryLabel.RemoveInvalidXmlCharacters());
            }
            if ((null != element.AddressConfigurationURL))
            {
                // AddressConfigurationURL is turned into text with ToString, like the other
                // reference values in this file.
                xmlWriter.WriteElementString("AddressConfigurationURL", NAMESPACE_Training, element.AddressConfigurationURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the AddressConfiguration element the caller opened. With every property null,
            // only the optional namespace declaration was written, so the element comes out as a
            // self-closing tag.
            xmlWriter.WriteEndElement();
        }
    }
}
