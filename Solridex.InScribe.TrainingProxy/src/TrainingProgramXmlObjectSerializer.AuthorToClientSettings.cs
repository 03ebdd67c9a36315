/*
 * Converts four training entities (Author, HeaderConfigurationContainer, ClientLabels and
 * ClientSettings) to and from XML elements in the Training namespace, as one part of a partial
 * class that implements IXmlSerializer for many entity types. Each SerializeAsync declares the
 * namespace if it is not yet in scope, writes one child element per non-null property, and then
 * closes an element its caller opened. Each DeserializeAsync starts on the entity's start element
 * and fills a new object from the recognized children, which may come in any order. It skips
 * everything else and leaves the reader after the matching end tag. The header configuration's
 * Model is handed to externalSerializer4 in both directions, so that nested serializer has to
 * follow the same open and close contract.
 */
namespace Solridex.InScribe.TrainingProxy
{
    using Solridex.Core;
    using System;
    using System.Threading.Tasks;
    using System.Xml;

    public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<Entities.Program>, IXmlSerializer<Entities.Lesson>, IXmlSerializer<Entities.Client>, IXmlSerializer<Entities.DocumentType>, IXmlSerializer<Entities.Location>, IXmlSerializer<Entities.Author>, IXmlSerializer<Entities.HeaderConfigurationContainer>, IXmlSerializer<Entities.ClientLabels>, IXmlSerializer<Entities.ClientSettings>, IXmlSerializer<Entities.CompanyClientRelationship>, IXmlSerializer<Entities.AuthorSettings>, IXmlSerializer<Entities.DocumentTypeSettings>, IXmlSerializer<Entities.Company>, IXmlSerializer<Entities.CompanySupportInformation>, IXmlSerializer<Entities.CompanyUser>, IXmlSerializer<Entities.CompanyUserSettings>, IXmlSerializer<Entities.ClientDocumentTypeGroup>, IXmlSerializer<Entities.ClientUserDictationTemplate>, IXmlSerializer<Entities.ClientUserDocumentTemplate>, IXmlSerializer<Entities.ClientTemplateContent>, IXmlSerializer<Entities.CompanyPasswordComplexitySettings>, IXmlSerializer<Entities.CDAOptions>, IXmlSerializer<Entities.CDASection>, IXmlSerializer<Entities.ClientPatient>, IXmlSerializer<Entities.ClientPatientVisit>, IXmlSerializer<Entities.ClientPatientOrder>, IXmlSerializer<Entities.ClientAssociate>, IXmlSerializer<Entities.ClientAssociateType>, IXmlSerializer<Entities.TranscriptionTag>, IXmlSerializer<Entities.WorkItem>, IXmlSerializer<Entities.AddressConfiguration>, IXmlSerializer<Entities.CompanyUserContactInfo>
    {
        /// <summary>
        /// Writes the author's fields as children of an element the caller has already started, and
        /// ends by closing that element, so calling it without a matching WriteStartElement
        /// unbalances the writer. A null property produces no element at all, so a null round-trips
        /// as an absent child and reads back as the property's default.
        /// </summary>
        async Task IXmlSerializer<Entities.Author>.SerializeAsync(Entities.Author element, XmlWriter xmlWriter)
        {
            // The namespace attribute can only be added while the caller's start tag is still
            // open, which is why this check comes before any child element. Once a child is
            // written, the writer can no longer add attributes to the parent. If an ancestor
            // already bound the namespace, LookupPrefix returns that prefix and no second
            // declaration is emitted.
            if (xmlWriter.LookupPrefix("http://solridex.com/InScribe/6/Training") == null)
            {
                // Binds the prefix "Training" on the current element, so the WriteElementString
                // calls below that pass the same namespace resolve to that prefix.
                xmlWriter.WriteAttributeString("xmlns", "Training", null, "http://solridex.com/InScribe/6/Training");
            }

            // Id is written through ToString and read back with ReadElementContentAsUri, so its
            // text form has to survive that conversion for a round trip.
            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", "http://solridex.com/InScribe/6/Training", element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            // The element is named "Name" while the property is FullName, and DeserializeAsync
            // maps "Name" back to FullName, so renaming either side alone breaks the round trip.
            if (element.FullName != null)
            {
                xmlWriter.WriteElementString("Name", "http://solridex.com/InScribe/6/Training", element.FullName.RemoveInvalidXmlCharacters());
            }

            // Plain string properties go through RemoveInvalidXmlCharacters before being written.
            // An empty string is still written as an empty element and reads back as an empty
            // string, so only null becomes an absent child.
            if (element.FirstName != null)
            {
                xmlWriter.WriteElementString("FirstName", "http://solridex.com/InScribe/6/Training", element.FirstName.RemoveInvalidXmlCharacters());
            }

            if (element.LastName != null)
            {
                xmlWriter.WriteElementString("LastName", "http://solridex.com/InScribe/6/Training", element.LastName.RemoveInvalidXmlCharacters());
            }

            if (null != element.AuthorURL)
            {
                xmlWriter.WriteElementString("AuthorURL", "http://solridex.com/InScribe/6/Training", element.AuthorURL.ToString().RemoveInvalidXmlCharacters());
            }

            // Client is written as the string form of a reference, not as a nested client element,
            // and it is read back as a URI.
            if (null != element.Client)
            {
                xmlWriter.WriteElementString("Client", "http://solridex.com/InScribe/6/Training", element.Client.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.AuthorSettingsURL)
            {
                xmlWriter.WriteElementString("AuthorSettingsURL", "http://solridex.com/InScribe/6/Training", element.AuthorSettingsURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.AssociatesURL)
            {
                xmlWriter.WriteElementString("AssociatesURL", "http://solridex.com/InScribe/6/Training", element.AssociatesURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.AuthenticatorsURL)
            {
                xmlWriter.WriteElementString("AuthenticatorsURL", "http://solridex.com/InScribe/6/Training", element.AuthenticatorsURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.DictationTemplatesURL)
            {
                xmlWriter.WriteElementString("DictationTemplatesURL", "http://solridex.com/InScribe/6/Training", element.DictationTemplatesURL.ToString().RemoveInvalidXmlCharacters());
            }

            // Closes the element the caller opened; this method never starts a wrapper element of
            // its own.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader on the author's start element and returns with the reader positioned
        /// just after that element's end tag, so the caller can continue with the next sibling.
        /// </summary>
        async Task<Entities.Author> IXmlSerializer<Entities.Author>.DeserializeAsync(XmlReader xmlReader)
        {
            // The object is created before any checks, so an empty element still yields an
            // instance with every property left at its default.
            var data = new Entities.Author();
            // IsStartElement moves past leading whitespace, comments and processing instructions
            // before testing the node. Anything other than a start element at that point is
            // rejected with an exception.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // IsEmptyElement has to be captured before Read, because after Read the reader sits on
            // the next node and the flag would describe that node instead. For a self-closing
            // element there is no end tag: Read alone moves past it, and returning here keeps the
            // loop from reading into the parent's content.
            var isEmpty = xmlReader.IsEmptyElement;
            // Read returning false means the input ended right after the start tag; the empty
            // object is returned in that case too.
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }

            // Each pass handles one node at the level of the author's children. Recognized
            // children are read as whole elements and everything else is skipped with its subtree,
            // so the EndElement reached here is the author's own closing tag.
            for (; ; )
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // An element in any other namespace is skipped even when its local name
                        // matches, so the names below only count when they are qualified with the
                        // Training namespace.
                        if (xmlReader.NamespaceURI == "http://solridex.com/InScribe/6/Training")
                        {
                            // Children may arrive in any order. If one appears twice, the later
                            // value overwrites the earlier one.
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "Name":
                                    // ReadElementContentAsString returns the element's text and
                                    // moves past its end tag. It throws if the element contains
                                    // child elements.
                                    data.FullName = xmlReader.ReadElementContentAsString();
                                    break;

                                case "FirstName":
                                    data.FirstName = xmlReader.ReadElementContentAsString();
                                    break;

                                case "LastName":
                                    data.LastName = xmlReader.ReadElementContentAsString();
                                    break;

                                case "AuthorURL":
                                    data.AuthorURL = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "Client":
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "AuthorSettingsURL":
                                    data.AuthorSettingsURL = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "AssociatesURL":
                                    data.AssociatesURL = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "AuthenticatorsURL":
                                    data.AuthenticatorsURL = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "DictationTemplatesURL":
                                    data.DictationTemplatesURL = xmlReader.ReadElementContentAsUri();
                                    break;

                                // An unknown name in the Training namespace is skipped together
                                // with its whole subtree, so extra fields in the input do not
                                // cause a failure here.
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            // Foreign-namespace elements are discarded whole, including any
                            // Training-namespace elements nested inside them.
                            await xmlReader.SkipAsync();
                        }
                        break;

                    case XmlNodeType.EndElement:
                        // Consumes the author's closing tag so the reader stands on whatever
                        // follows the element.
                        xmlReader.ReadEndElement();
                        return data;

                    // Text, whitespace, comments and any other node kinds between the children are
                    // ignored.
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Follows the same layout and closing contract as the author serializer, except that Model
        /// is written as a nested element by externalSerializer4 rather than as text.
        /// </summary>
        async Task IXmlSerializer<Entities.HeaderConfigurationContainer>.SerializeAsync(Entities.HeaderConfigurationContainer element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix("http://solridex.com/InScribe/6/Training") == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, "http://solridex.com/InScribe/6/Training");
            }

            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", "http://solridex.com/InScribe/6/Training", element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            // A null Model writes nothing, so the nested serializer is only ever called with a
            // non-null value.
            if (element.Model != null)
            {
                // Only the start tag is written here. The nested SerializeAsync writes Model's
                // content and has to close it, the same way every SerializeAsync in this file ends
                // with WriteEndElement, or the following siblings would land inside Model.
                xmlWriter.WriteStartElement("Model", "http://solridex.com/InScribe/6/Training");
                // Because the Model start tag is still open when the nested call begins, that
                // serializer can add its own namespace declaration to Model before writing any
                // children.
                await externalSerializer4.SerializeAsync(element.Model, xmlWriter);
            }

            if (null != element.HeaderConfigurationURL)
            {
                xmlWriter.WriteElementString("HeaderConfigurationURL", "http://solridex.com/InScribe/6/Training", element.HeaderConfigurationURL.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.Client)
            {
                xmlWriter.WriteElementString("Client", "http://solridex.com/InScribe/6/Training", element.Client.ToString().RemoveInvalidXmlCharacters());
            }

            // Closes the container element the caller opened; Model was already closed by the
            // nested serializer.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads a header configuration container. The reader has to start on its start element,
        /// and it ends just after the container's end tag.
        /// </summary>
        async Task<Entities.HeaderConfigurationContainer> IXmlSerializer<Entities.HeaderConfigurationContainer>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new Entities.HeaderConfigurationContainer();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }

            for (; ; )
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/InScribe/6/Training")
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;

                                // The reader is still on the Model start tag, which is what a
                                // DeserializeAsync in this pattern expects. The nested call has to
                                // consume everything up to and including Model's end tag so this
                                // loop resumes on the next sibling.
                                case "Model":
                                    data.Model = await externalSerializer4.DeserializeAsync(xmlReader);
                                    break;

                                case "HeaderConfigurationURL":
                                    data.HeaderConfigurationURL = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "Client":
                                    data.Client = xmlReader.ReadElementContentAsUri();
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

                    // Reached only after Model, if present, has been fully consumed by the nested
                    // reader, so this end tag belongs to the container itself.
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
        /// Writes each label as a plain string element, one per non-null property. Apart from Id,
        /// Client and ClientLabelsURL, every field is emitted as text without conversion.
        /// </summary>
        async Task IXmlSerializer<Entities.ClientLabels>.SerializeAsync(Entities.ClientLabels element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix("http://solridex.com/InScribe/6/Training") == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, "http://solridex.com/InScribe/6/Training");
            }

            // Id is the first child written; the element order here only affects the output,
            // because DeserializeAsync accepts the children in any order.
            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", "http://solridex.com/InScribe/6/Training", element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            // Each label is written only when it is non-null, so an unset label leaves no trace in
            // the XML and stays null after a read.
            if (element.Encounter != null)
            {
                xmlWriter.WriteElementString("Encounter", "http://solridex.com/InScribe/6/Training", element.Encounter.RemoveInvalidXmlCharacters());
            }

            if (element.AppointmentDate != null)
            {
                xmlWriter.WriteElementString("AppointmentDate", "http://solridex.com/InScribe/6/Training", element.AppointmentDate.RemoveInvalidXmlCharacters());
            }

            if (element.Birthdate != null)
            {
                xmlWriter.WriteElementString("Birthdate", "http://solridex.com/InScribe/6/Training", element.Birthdate.RemoveInvalidXmlCharacters());
            }

            if (element.Dictator != null)
            {
                xmlWriter.WriteElementString("Dictator", "http://solridex.com/InScribe/6/Training", element.Dictator.RemoveInvalidXmlCharacters());
            }

            if (element.Gender != null)
            {
                xmlWriter.WriteElementString("Gender", "http://solridex.com/InScribe/6/Training", element.Gender.RemoveInvalidXmlCharacters());
            }

            if (element.OrderNumber != null)
            {
                xmlWriter.WriteElementString("OrderNumber", "http://solridex.com/InScribe/6/Training", element.OrderNumber.RemoveInvalidXmlCharacters());
            }

            if (element.PatientId != null)
            {
                xmlWriter.WriteElementString("PatientId", "http://solridex.com/InScribe/6/Training", element.PatientId.RemoveInvalidXmlCharacters());
            }

            if (element.PatientName != null)
            {
                xmlWriter.WriteElementString("PatientName", "http://solridex.com/InScribe/6/Training", element.PatientName.RemoveInvalidXmlCharacters());
            }

            // The five numbered user fields are independent elements; any subset of them can be
            // present.
            if (element.UserField1 != null)
            {
                xmlWriter.WriteElementString("UserField1", "http://solridex.com/InScribe/6/Training", element.UserField1.RemoveInvalidXmlCharacters());
            }

            if (element.UserField2 != null)
            {
                xmlWriter.WriteElementString("UserField2", "http://solridex.com/InScribe/6/Training", element.UserField2.RemoveInvalidXmlCharacters());
            }

            if (element.UserField3 != null)
            {
                xmlWriter.WriteElementString("UserField3", "http://solridex.com/InScribe/6/Training", element.UserField3.RemoveInvalidXmlCharacters());
            }

            if (element.UserField4 != null)
            {
                xmlWriter.WriteElementString("UserField4", "http://solridex.com/InScribe/6/Training", element.UserField4.RemoveInvalidXmlCharacters());
            }

            if (element.UserField5 != null)
            {
                xmlWriter.WriteElementString("UserField5", "http://solridex.com/InScribe/6/Training", element.UserField5.RemoveInvalidXmlCharacters());
            }

            if (element.PatientLetter != null)
            {
                xmlWriter.WriteElementString("PatientLetter", "http://solridex.com/InScribe/6/Training", element.PatientLetter.RemoveInvalidXmlCharacters());
            }

            if (element.Patient != null)
            {
                xmlWriter.WriteElementString("Patient", "http://solridex.com/InScribe/6/Training", element.Patient.RemoveInvalidXmlCharacters());
            }

            if (element.Patients != null)
            {
                xmlWriter.WriteElementString("Patients", "http://solridex.com/InScribe/6/Training", element.Patients.RemoveInvalidXmlCharacters());
            }

            if (element.AccountNumber != null)
            {
                xmlWriter.WriteElementString("AccountNumber", "http://solridex.com/InScribe/6/Training", element.AccountNumber.RemoveInvalidXmlCharacters());
            }

            if (element.AdmitDate != null)
            {
                xmlWriter.WriteElementString("AdmitDate", "http://solridex.com/InScribe/6/Training", element.AdmitDate.RemoveInvalidXmlCharacters());
            }

            if (element.DischargeDate != null)
            {
                xmlWriter.WriteElementString("DischargeDate", "http://solridex.com/InScribe/6/Training", element.DischargeDate.RemoveInvalidXmlCharacters());
            }

            if (element.PatientClass != null)
            {
                xmlWriter.WriteElementString("PatientClass", "http://solridex.com/InScribe/6/Training", element.PatientClass.RemoveInvalidXmlCharacters());
            }

            if (element.PatientType != null)
            {
                xmlWriter.WriteElementString("PatientType", "http://solridex.com/InScribe/6/Training", element.PatientType.RemoveInvalidXmlCharacters());
            }

            if (element.Floor != null)
            {
                xmlWriter.WriteElementString("Floor", "http://solridex.com/InScribe/6/Training", element.Floor.RemoveInvalidXmlCharacters());
            }

            if (element.Bed != null)
            {
                xmlWriter.WriteElementString("Bed", "http://solridex.com/InScribe/6/Training", element.Bed.RemoveInvalidXmlCharacters());
            }

            if (element.Orders != null)
            {
                xmlWriter.WriteElementString("Orders", "http://solridex.com/InScribe/6/Training", element.Orders.RemoveInvalidXmlCharacters());
            }

            if (element.OrdersOrderNumber != null)
            {
                xmlWriter.WriteElementString("OrdersOrderNumber", "http://solridex.com/InScribe/6/Training", element.OrdersOrderNumber.RemoveInvalidXmlCharacters());
            }

            if (element.OrderDescription != null)
            {
                xmlWriter.WriteElementString("OrderDescription", "http://solridex.com/InScribe/6/Training", element.OrderDescription.RemoveInvalidXmlCharacters());
            }

            if (element.Appointments != null)
            {
                xmlWriter.WriteElementString("Appointments", "http://solridex.com/InScribe/6/Training", element.Appointments.RemoveInvalidXmlCharacters());
            }

            if (element.Appointment != null)
            {
                xmlWriter.WriteElementString("Appointment", "http://solridex.com/InScribe/6/Training", element.Appointment.RemoveInvalidXmlCharacters());
            }

            if (element.Order != null)
            {
                xmlWriter.WriteElementString("Order", "http://solridex.com/InScribe/6/Training", element.Order.RemoveInvalidXmlCharacters());
            }

            // Client and ClientLabelsURL go through ToString and are read back with
            // ReadElementContentAsUri, unlike the text labels above them.
            if (null != element.Client)
            {
                xmlWriter.WriteElementString("Client", "http://solridex.com/InScribe/6/Training", element.Client.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.ClientLabelsURL)
            {
                xmlWriter.WriteElementString("ClientLabelsURL", "http://solridex.com/InScribe/6/Training", element.ClientLabelsURL.ToString().RemoveInvalidXmlCharacters());
            }

            // Closes the labels element the caller opened.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads a labels element by matching each Training-namespace child name to its property.
        /// Every label comes back as raw text from ReadElementContentAsString, and a label without
        /// an element stays null.
        /// </summary>
        async Task<Entities.ClientLabels> IXmlSerializer<Entities.ClientLabels>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new Entities.ClientLabels();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }

            for (; ; )
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/InScribe/6/Training")
                        {
                            switch (xmlReader.LocalName)
                            {
                                // Id, Client and ClientLabelsURL are the only children here parsed
                                // as URIs; a child holding markup instead of text would make the
                                // string reads below throw.
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "Encounter":
                                    data.Encounter = xmlReader.ReadElementContentAsString();
                                    break;

                                case "AppointmentDate":
                                    data.AppointmentDate = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Birthdate":
                                    data.Birthdate = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Dictator":
                                    data.Dictator = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Gender":
                                    data.Gender = xmlReader.ReadElementContentAsString();
                                    break;

                                case "OrderNumber":
                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                    break;

                                case "PatientId":
                                    data.PatientId = xmlReader.ReadElementContentAsString();
                                    break;

                                case "PatientName":
                                    data.PatientName = xmlReader.ReadElementContentAsString();
                                    break;

                                case "UserField1":
                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                    break;

                                case "UserField2":
                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                    break;

                                case "UserField3":
                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                    break;

                                case "UserField4":
                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                    break;

                                case "UserField5":
                                    data.UserField5 = xmlReader.ReadElementContentAsString();
                                    break;

                                case "PatientLetter":
                                    data.PatientLetter = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Patient":
                                    data.Patient = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Patients":
                                    data.Patients = xmlReader.ReadElementContentAsString();
                                    break;

                                case "AccountNumber":
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    break;

                                case "AdmitDate":
                                    data.AdmitDate = xmlReader.ReadElementContentAsString();
                                    break;

                                case "DischargeDate":
                                    data.DischargeDate = xmlReader.ReadElementContentAsString();
                                    break;

                                case "PatientClass":
                                    data.PatientClass = xmlReader.ReadElementContentAsString();
                                    break;

                                case "PatientType":
                                    data.PatientType = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Floor":
                                    data.Floor = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Bed":
                                    data.Bed = xmlReader.ReadElementContentAsString();
                                    break;

                                // "Orders", "OrdersOrderNumber" and "Order" are matched by their
                                // full local name, so each one fills only its own property.
                                case "Orders":
                                    data.Orders = xmlReader.ReadElementContentAsString();
                                    break;

                                case "OrdersOrderNumber":
                                    data.OrdersOrderNumber = xmlReader.ReadElementContentAsString();
                                    break;

                                case "OrderDescription":
                                    data.OrderDescription = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Appointments":
                                    data.Appointments = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Appointment":
                                    data.Appointment = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Order":
                                    data.Order = xmlReader.ReadElementContentAsString();
                                    break;

                                case "Client":
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "ClientLabelsURL":
                                    data.ClientLabelsURL = xmlReader.ReadElementContentAsUri();
                                    break;

                                // Any Training-namespace element not named above is skipped whole,
                                // so misspelled label names are silently dropped rather than
                                // reported.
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

                    // Consumes the labels element's closing tag so the caller's reader continues
                    // at the next sibling.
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
        /// Writes client settings. The nullable flags are emitted only when they have a value, and
        /// they skip RemoveInvalidXmlCharacters because Boolean.ToString yields only "True" or
        /// "False".
        /// </summary>
        async Task IXmlSerializer<Entities.ClientSettings>.SerializeAsync(Entities.ClientSettings element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix("http://solridex.com/InScribe/6/Training") == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, "http://solridex.com/InScribe/6/Training");
            }

            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", "http://solridex.com/InScribe/6/Training", element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            // For example, CanSaveMobilePassword set to true writes an element with the text
            // "True", while a null value writes nothing and the property stays null after a read.
            if (element.CanSaveMobilePassword.HasValue)
            {
                xmlWriter.WriteElementString("CanSaveMobilePassword", "http://solridex.com/InScribe/6/Training", element.CanSaveMobilePassword.Value.ToString());
            }

            if (element.CanSaveInSyncPassword.HasValue)
            {
                xmlWriter.WriteElementString("CanSaveInSyncPassword", "http://solridex.com/InScribe/6/Training", element.CanSaveInSyncPassword.Value.ToString());
            }

            // PreferredTranscriptionFormat is a reference value rather than a flag. It is written
            // through ToString and read back with ReadElementContentAsUri.
            if (null != element.PreferredTranscriptionFormat)
            {
                xmlWriter.WriteElementString("PreferredTranscriptionFormat", "http://solridex.com/InScribe/6/Training", element.PreferredTranscriptionFormat.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.UseProblemList.HasValue)
            {
                xmlWriter.WriteElementString("UseProblemList", "http://solridex.com/InScribe/6/Training", element.UseProblemList.Value.ToString());
            }

            if (element.IsBenchmarkKBEnabled.HasValue)
            {
                xmlWriter.WriteElementString("IsBenchmarkKBEnabled", "http://solridex.com/InScribe/6/Training", element.IsBenchmarkKBEnabled.Value.ToString());
            }

            if (element.ShowCommentOnCopy.HasValue)
            {
                xmlWriter.WriteElementString("ShowCommentOnCopy", "http://solridex.com/InScribe/6/Training", element.ShowCommentOnCopy.Value.ToString());
            }

            // Client and ClientSettingsURL are written last, but like the other fields they can be
            // read in any order.
            if (null != element.Client)
            {
                xmlWriter.WriteElementString("Client", "http://solridex.com/InScribe/6/Training", element.Client.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.ClientSettingsURL)
            {
                xmlWriter.WriteElementString("ClientSettingsURL", "http://solridex.com/InScribe/6/Training", element.ClientSettingsURL.ToString().RemoveInvalidXmlCharacters());
            }

            // Closes the settings element the caller opened.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads client settings, filling the flags through ReadElementContentAsNullableBoolean and
        /// the references through ReadElementContentAsUri. The reader has to start on the settings
        /// start element and ends just after its end tag.
        /// </summary>
        async Task<Entities.ClientSettings> IXmlSerializer<Entities.ClientSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new Entities.ClientSettings();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }

            for (; ; )
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == "http://solridex.com/InScribe/6/Training")
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;

                                // A flag whose element is missing stays null. A flag element that
                                // is present is parsed by ReadElementContentAsNullableBoolean,
                                // whose input is the "True" or "False" text that SerializeAsync
                                // writes.
                                case "CanSaveMobilePassword":
                                    data.CanSaveMobilePassword = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "CanSaveInSyncPassword":
                                    data.CanSaveInSyncPassword = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                // This field is parsed as a URI, matching the ToString form
                                // written by SerializeAsync.
                                case "PreferredTranscriptionFormat":
                                    data.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "UseProblemList":
                                    data.UseProblemList = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "IsBenchmarkKBEnabled":
                                    data.IsBenchmarkKBEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "ShowCommentOnCopy":
                                    data.ShowCommentOnCopy = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;

                                case "Client":
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    break;

                                case "ClientSettingsURL":
                                    data.ClientSettingsURL = xmlReader.ReadElementContentAsUri();
                                    break;

                                // An unrecognized setting in the Training namespace is skipped
                                // with its subtree, so extra settings in the input leave the
                                // returned object unchanged.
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

                    // The settings element's own closing tag; consuming it leaves the reader on
                    // the node after the element.
                    case XmlNodeType.EndElement:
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
