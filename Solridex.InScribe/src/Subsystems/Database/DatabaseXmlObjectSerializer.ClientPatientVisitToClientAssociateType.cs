/*
 * Converts four database entity types to and from XML elements in the NAMESPACE_Database
 * namespace: visits are only read here, while orders, associates and associate types are both
 * written and read. Each serializer writes into an element its caller has already started,
 * declares the namespace on it if no prefix for it is in scope, emits one child per set property,
 * and then closes that element with WriteEndElement. Each deserializer starts on the wrapper's
 * start tag, walks the children in any order, fills properties by local name, skips everything
 * else, and returns once it has consumed the wrapper's end tag. Date values and the nested
 * AssociateTypes value are handed to the shared externalSerializer1 and internalSerializer7
 * fields, which get the writer or reader positioned at the child element.
 */
namespace Solridex.InScribe.Subsystems.Database
{
    using Solridex.Core;
    using Solridex.InScribe.Subsystems.Database.Entities;
    using System;
    using System.Xml;
    using System.Threading.Tasks;

    public partial class DatabaseXmlObjectSerializer : IXmlSerializer<Client>, IXmlSerializer<ClientPatientVisit>, IXmlSerializer<ClientPatientOrder>, IXmlSerializer<ClientAssociate>, IXmlSerializer<ClientAssociateType>, IXmlSerializer<ClientDocumentType>, IXmlSerializer<ClientDocumentTypeGroup>, IXmlSerializer<ClientDocumentTypeLocation>, IXmlSerializer<ClientDocumentTypeProgram>, IXmlSerializer<ClientDocumentTypeSettings>, IXmlSerializer<ClientLabels>, IXmlSerializer<ClientLocation>, IXmlSerializer<ClientPatient>, IXmlSerializer<ClientPatientLetter>, IXmlSerializer<ClientPoolSettings>, IXmlSerializer<ClientSettings>, IXmlSerializer<ClientUser>, IXmlSerializer<ClientUserDictationTemplate>, IXmlSerializer<ClientUserDocumentTemplate>, IXmlSerializer<ClientUserSettings>, IXmlSerializer<Company>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyPasswordComplexitySettings>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<ClientProblemListCategory>, IXmlSerializer<CompanyQACategory>, IXmlSerializer<CompanyQAProgram>, IXmlSerializer<CompanyQARating>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<HeaderConfigurationContainer>, IXmlSerializer<ClientAddressConfiguration>
    {
        /// <summary>
        /// Builds a ClientPatientVisit from the element the reader is on and leaves the reader just
        /// past that element's end tag, so the caller can go on with the next sibling. A property
        /// whose child is absent keeps what the constructor gave it, and if a child appears twice
        /// the later one wins. For example,
        /// &lt;Visit&gt;&lt;Bed&gt;3&lt;/Bed&gt;&lt;Bed&gt;4&lt;/Bed&gt;&lt;/Visit&gt; yields Bed =
        /// "4" with every other property untouched.
        /// </summary>
        async Task<ClientPatientVisit> IXmlSerializer<ClientPatientVisit>.DeserializeAsync(XmlReader xmlReader)
        {
            // Created before any reading, so the empty-element and end-of-input exits below can
            // still return an object.
            ClientPatientVisit data = new ClientPatientVisit();
            // IsStartElement first moves past whitespace, comments and processing instructions to
            // the next content node, so leading whitespace before the wrapper is accepted. If the
            // reader is on a text node or an end tag instead, the call is a caller error and
            // throws InvalidOperationException without consuming that node.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            // Captured before Read, because Read moves to the next node and IsEmptyElement would
            // then describe that node instead of the wrapper.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // For <Visit/> there is no separate end tag, so this Read has already stepped past the
            // whole element and returning here leaves the reader where a full element would leave
            // it. When Read returns false, the input ended right after the start tag, and the
            // object is returned as it is.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return data;
            }
            // Each pass looks at the current node without calling Read first. Every branch below
            // either consumes its node and lands on the next one, or returns, so the reader only
            // advances through the read and skip calls inside the cases.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case (XmlNodeType.Element):
                        // This is an ordinal string comparison with the class's namespace
                        // constant. A child with a matching local name but no namespace, or a
                        // different one, is not matched and is skipped whole by the else branch.
                        if ((xmlReader.NamespaceURI == NAMESPACE_Database))
                        {
                            var elementName = xmlReader.LocalName;
                            // Local names are matched case-sensitively, so <id> does not fill Id
                            // and falls through to the default skip.
                            switch (elementName)
                            {
                                case ("Id"):
                                    // Id, Patient, Location, AssociatesURL and Type hold Uri
                                    // values and are parsed with ReadElementContentAsUri. All
                                    // other text fields of the visit are kept as the raw element
                                    // strings.
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("AppointmentDate"):
                                    // AppointmentDate, AdmitDate and DischargeDate are passed to
                                    // externalSerializer1 while the reader is still on the child's
                                    // start tag. This loop relies on that call to consume the
                                    // whole child; otherwise the next pass would meet the same
                                    // start tag again.
                                    data.AppointmentDate = await externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case ("Description"):
                                    // ReadElementContentAsString consumes the child from its start
                                    // tag through its end tag and leaves the reader on the next
                                    // node, so each case ends with break and no extra Read. The
                                    // Uri and nullable-boolean readers in this class are used in
                                    // the same position.
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField1"):
                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField2"):
                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField3"):
                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField4"):
                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField5"):
                                    data.UserField5 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("OrderNumber"):
                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Patient"):
                                    data.Patient = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("Location"):
                                    data.Location = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("AssociatesURL"):
                                    data.AssociatesURL = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("AccountNumber"):
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("AdmitDate"):
                                    data.AdmitDate = await externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case ("DischargeDate"):
                                    data.DischargeDate = await externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case ("AdmittingPhysician"):
                                    data.AdmittingPhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("AttendingPhysician"):
                                    data.AttendingPhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("ConsultingPhysician"):
                                    data.ConsultingPhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("ReferringPhysician"):
                                    data.ReferringPhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("PrimaryCarePhysician"):
                                    data.PrimaryCarePhysician = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Bed"):
                                    data.Bed = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Floor"):
                                    data.Floor = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Facility"):
                                    data.Facility = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Room"):
                                    data.Room = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("PatientClass"):
                                    data.PatientClass = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("PatientType"):
                                    data.PatientType = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Type"):
                                    data.Type = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("PatientLocation"):
                                    data.PatientLocation = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("AppointmentStatusID"):
                                    data.AppointmentStatusID = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("AppointmentClientCode"):
                                    data.AppointmentClientCode = xmlReader.ReadElementContentAsString();
                                    break;
                                // A child in the right namespace with an unrecognised name is
                                // skipped together with its whole subtree. For example,
                                // <Extra><A/></Extra> is passed over and the loop resumes at the
                                // following sibling.
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            // Children in any other namespace are skipped whole too, whatever
                            // their local name.
                            await xmlReader.SkipAsync();
                        }
                        break;
                    // The first end tag met at this depth belongs to the wrapper itself, because
                    // every child element is consumed whole by its case. ReadEndElement consumes
                    // it, so the caller next sees whatever follows the wrapper.
                    case (XmlNodeType.EndElement):
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace, comments and other non-element nodes between children
                        // are stepped over. For example, with <Visit>\n  <Bed>3</Bed>\n</Visit>
                        // and whitespace reported by the reader, the first pass lands on the
                        // whitespace node and this branch moves on to <Bed>.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        /// <summary>
        /// Writes a ClientPatientOrder's properties as children of an element the caller has
        /// already started, then closes that element itself. The caller therefore writes only the
        /// start tag before the call and must not write the matching end tag. Null properties
        /// produce no child at all, and the deserializer below then leaves them untouched.
        /// </summary>
        async Task IXmlSerializer<ClientPatientOrder>.SerializeAsync(ClientPatientOrder element, XmlWriter xmlWriter)
        {
            // The namespace declaration has to come first, because attributes can only be written
            // while the caller's start tag is still open, and writing any child closes it.
            // LookupPrefix returns null only when no prefix is bound to the namespace in scope, so
            // a declaration already made on an enclosing element is not repeated.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Database) == null))
            {
                // Writes xmlns:Database on the caller's element. Later WriteElementString calls
                // with NAMESPACE_Database pick up that in-scope prefix, giving children such as
                // <Database:Id>.
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            if ((element.Id != null))
            {
                // Uri-valued properties such as Id, Patient and Appointment are written through
                // ToString. In this method every text value, raw or converted, passes through
                // RemoveInvalidXmlCharacters before it reaches the writer.
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.AccountNumber != null))
            {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_Database, element.AccountNumber.RemoveInvalidXmlCharacters());
            }
            if ((element.AccessionNumber != null))
            {
                xmlWriter.WriteElementString("AccessionNumber", NAMESPACE_Database, element.AccessionNumber.RemoveInvalidXmlCharacters());
            }
            // DateObserved and DateRequested are nullable, so HasValue rather than a null test
            // decides whether the child is written.
            if (element.DateObserved.HasValue)
            {
                xmlWriter.WriteStartElement("DateObserved", NAMESPACE_Database);
                // Only the start tag of DateObserved is written here, and the whole nullable value
                // goes to externalSerializer1. This method relies on that call to close the child;
                // otherwise the next child would nest inside it, and the final WriteEndElement
                // would close it instead of the caller's element.
                await externalSerializer1.SerializeAsync(element.DateObserved, xmlWriter);
            }
            if (element.DateRequested.HasValue)
            {
                xmlWriter.WriteStartElement("DateRequested", NAMESPACE_Database);
                await externalSerializer1.SerializeAsync(element.DateRequested, xmlWriter);
            }
            if ((element.Patient != null))
            {
                xmlWriter.WriteElementString("Patient", NAMESPACE_Database, element.Patient.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.Appointment != null))
            {
                xmlWriter.WriteElementString("Appointment", NAMESPACE_Database, element.Appointment.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.Description != null))
            {
                xmlWriter.WriteElementString("Description", NAMESPACE_Database, element.Description.RemoveInvalidXmlCharacters());
            }
            if ((element.ItemCode != null))
            {
                xmlWriter.WriteElementString("ItemCode", NAMESPACE_Database, element.ItemCode.RemoveInvalidXmlCharacters());
            }
            if ((element.Notes != null))
            {
                xmlWriter.WriteElementString("Notes", NAMESPACE_Database, element.Notes.RemoveInvalidXmlCharacters());
            }
            if ((element.OrderNumber != null))
            {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Database, element.OrderNumber.RemoveInvalidXmlCharacters());
            }
            if ((element.UserField1 != null))
            {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Database, element.UserField1.RemoveInvalidXmlCharacters());
            }
            if ((element.UserField2 != null))
            {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Database, element.UserField2.RemoveInvalidXmlCharacters());
            }
            if ((element.UserField3 != null))
            {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Database, element.UserField3.RemoveInvalidXmlCharacters());
            }
            if ((element.UserField4 != null))
            {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Database, element.UserField4.RemoveInvalidXmlCharacters());
            }
            if ((element.UserField5 != null))
            {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Database, element.UserField5.RemoveInvalidXmlCharacters());
            }
            if ((element.OrderStatusCode != null))
            {
                xmlWriter.WriteElementString("OrderStatusCode", NAMESPACE_Database, element.OrderStatusCode.RemoveInvalidXmlCharacters());
            }
            if ((element.OrderingPhysician != null))
            {
                xmlWriter.WriteElementString("OrderingPhysician", NAMESPACE_Database, element.OrderingPhysician.RemoveInvalidXmlCharacters());
            }
            // This closes the element the caller started, not one opened here. For an order with
            // only Id set, the output is the caller's start tag, the xmlns:Database declaration if
            // needed, one <Database:Id> child, and this end tag.
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Reads back the children the order serializer above writes, under the same names. They
        /// are matched in any order, so input with Notes before Id fills the same properties. The
        /// reader protocol is the same as for visits: start on the wrapper's start tag and finish
        /// just past its end tag.
        /// </summary>
        async Task<ClientPatientOrder> IXmlSerializer<ClientPatientOrder>.DeserializeAsync(XmlReader xmlReader)
        {
            ClientPatientOrder data = new ClientPatientOrder();
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // As with visits, <Order/> gives a new ClientPatientOrder with nothing set, and the
            // reader is already past it.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case (XmlNodeType.Element):
                        if ((xmlReader.NamespaceURI == NAMESPACE_Database))
                        {
                            var elementName = xmlReader.LocalName;
                            switch (elementName)
                            {
                                case ("Id"):
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("AccountNumber"):
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("AccessionNumber"):
                                    data.AccessionNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("DateObserved"):
                                    // Both order dates are read through externalSerializer1, the
                                    // same field that writes them above, with the reader on the
                                    // child's start tag when it is called.
                                    data.DateObserved = await externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case ("DateRequested"):
                                    data.DateRequested = await externalSerializer1.DeserializeAsync(xmlReader);
                                    break;
                                case ("Patient"):
                                    data.Patient = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("Appointment"):
                                    data.Appointment = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("Description"):
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("ItemCode"):
                                    data.ItemCode = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Notes"):
                                    data.Notes = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("OrderNumber"):
                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField1"):
                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField2"):
                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField3"):
                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField4"):
                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("UserField5"):
                                    data.UserField5 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("OrderStatusCode"):
                                    data.OrderStatusCode = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("OrderingPhysician"):
                                    data.OrderingPhysician = xmlReader.ReadElementContentAsString();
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
                    // The loop returns only here or at the empty-input exit above, so an
                    // unexpected child can never end the read early; it is only skipped.
                    case (XmlNodeType.EndElement):
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        /// <summary>
        /// Writes a ClientAssociate under the same protocol as the order serializer. The caller
        /// opens the element; this method declares the namespace if needed, writes one child per
        /// set property in a fixed order, and closes the element.
        /// </summary>
        async Task IXmlSerializer<ClientAssociate>.SerializeAsync(ClientAssociate element, XmlWriter xmlWriter)
        {
            // Same declaration step as for orders. It matters whenever no enclosing element has
            // already bound NAMESPACE_Database to a prefix.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Database) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            if ((element.Id != null))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.LastName != null))
            {
                xmlWriter.WriteElementString("LastName", NAMESPACE_Database, element.LastName.RemoveInvalidXmlCharacters());
            }
            if ((element.FirstName != null))
            {
                xmlWriter.WriteElementString("FirstName", NAMESPACE_Database, element.FirstName.RemoveInvalidXmlCharacters());
            }
            if ((element.MiddleName != null))
            {
                xmlWriter.WriteElementString("MiddleName", NAMESPACE_Database, element.MiddleName.RemoveInvalidXmlCharacters());
            }
            if ((element.Prefix != null))
            {
                xmlWriter.WriteElementString("Prefix", NAMESPACE_Database, element.Prefix.RemoveInvalidXmlCharacters());
            }
            if ((element.Suffix != null))
            {
                xmlWriter.WriteElementString("Suffix", NAMESPACE_Database, element.Suffix.RemoveInvalidXmlCharacters());
            }
            if ((element.FullName != null))
            {
                xmlWriter.WriteElementString("FullName", NAMESPACE_Database, element.FullName.RemoveInvalidXmlCharacters());
            }
            if ((element.Greeting != null))
            {
                xmlWriter.WriteElementString("Greeting", NAMESPACE_Database, element.Greeting.RemoveInvalidXmlCharacters());
            }
            if ((element.Specialty != null))
            {
                xmlWriter.WriteElementString("Specialty", NAMESPACE_Database, element.Specialty.RemoveInvalidXmlCharacters());
            }
            // AutoFax, IsInformal, AddAssociate and IsPCPForPatient are nullable booleans. A child
            // is written only when a value is present, and its text comes from bool.ToString,
            // giving "True" or "False", without going through RemoveInvalidXmlCharacters.
            if (element.AutoFax.HasValue)
            {
                xmlWriter.WriteElementString("AutoFax", NAMESPACE_Database, element.AutoFax.Value.ToString());
            }
            if ((element.Code != null))
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_Database, element.Code.RemoveInvalidXmlCharacters());
            }
            if ((element.DeliveryType != null))
            {
                // DeliveryType, ReferralLocation and ReferralUser are written through ToString
                // like Id, and are read back below with ReadElementContentAsUri.
                xmlWriter.WriteElementString("DeliveryType", NAMESPACE_Database, element.DeliveryType.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.Email != null))
            {
                xmlWriter.WriteElementString("Email", NAMESPACE_Database, element.Email.RemoveInvalidXmlCharacters());
            }
            if ((element.Fax != null))
            {
                xmlWriter.WriteElementString("Fax", NAMESPACE_Database, element.Fax.RemoveInvalidXmlCharacters());
            }
            if ((element.Phone != null))
            {
                xmlWriter.WriteElementString("Phone", NAMESPACE_Database, element.Phone.RemoveInvalidXmlCharacters());
            }
            if ((element.BusinessName != null))
            {
                xmlWriter.WriteElementString("BusinessName", NAMESPACE_Database, element.BusinessName.RemoveInvalidXmlCharacters());
            }
            if ((element.Address1 != null))
            {
                xmlWriter.WriteElementString("Address1", NAMESPACE_Database, element.Address1.RemoveInvalidXmlCharacters());
            }
            if ((element.Address2 != null))
            {
                xmlWriter.WriteElementString("Address2", NAMESPACE_Database, element.Address2.RemoveInvalidXmlCharacters());
            }
            if ((element.Address3 != null))
            {
                xmlWriter.WriteElementString("Address3", NAMESPACE_Database, element.Address3.RemoveInvalidXmlCharacters());
            }
            if ((element.City != null))
            {
                xmlWriter.WriteElementString("City", NAMESPACE_Database, element.City.RemoveInvalidXmlCharacters());
            }
            if ((element.State != null))
            {
                xmlWriter.WriteElementString("State", NAMESPACE_Database, element.State.RemoveInvalidXmlCharacters());
            }
            if ((element.ZipCode != null))
            {
                xmlWriter.WriteElementString("ZipCode", NAMESPACE_Database, element.ZipCode.RemoveInvalidXmlCharacters());
            }
            if ((element.Country != null))
            {
                xmlWriter.WriteElementString("Country", NAMESPACE_Database, element.Country.RemoveInvalidXmlCharacters());
            }
            if ((element.ReferralLocation != null))
            {
                xmlWriter.WriteElementString("ReferralLocation", NAMESPACE_Database, element.ReferralLocation.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.ReferralUser != null))
            {
                xmlWriter.WriteElementString("ReferralUser", NAMESPACE_Database, element.ReferralUser.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.IsInformal.HasValue)
            {
                xmlWriter.WriteElementString("IsInformal", NAMESPACE_Database, element.IsInformal.Value.ToString());
            }
            if (element.AddAssociate.HasValue)
            {
                xmlWriter.WriteElementString("AddAssociate", NAMESPACE_Database, element.AddAssociate.Value.ToString());
            }
            if (element.IsPCPForPatient.HasValue)
            {
                xmlWriter.WriteElementString("IsPCPForPatient", NAMESPACE_Database, element.IsPCPForPatient.Value.ToString());
            }
            if ((element.AssociateTypes != null))
            {
                xmlWriter.WriteStartElement("AssociateTypes", NAMESPACE_Database);
                // AssociateTypes is the only nested structure. Its start tag is written here
                // without an end tag, and internalSerializer7 receives the open element and the
                // whole AssociateTypes value. Closing <AssociateTypes> is left to that call,
                // before this method's final WriteEndElement closes the caller's element.
                await internalSerializer7.SerializeAsync(element.AssociateTypes, xmlWriter);
            }
            // This has to stay last, because any child written after it would land outside the
            // associate element.
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Reads a ClientAssociate with the same loop as the other readers here. Only
        /// AssociateTypes goes into a nested reader call; every other property comes from a single
        /// text-valued child.
        /// </summary>
        async Task<ClientAssociate> IXmlSerializer<ClientAssociate>.DeserializeAsync(XmlReader xmlReader)
        {
            ClientAssociate data = new ClientAssociate();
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
                switch (xmlReader.NodeType)
                {
                    case (XmlNodeType.Element):
                        if ((xmlReader.NamespaceURI == NAMESPACE_Database))
                        {
                            var elementName = xmlReader.LocalName;
                            switch (elementName)
                            {
                                case ("Id"):
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("LastName"):
                                    data.LastName = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("FirstName"):
                                    data.FirstName = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("MiddleName"):
                                    data.MiddleName = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Prefix"):
                                    data.Prefix = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Suffix"):
                                    data.Suffix = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("FullName"):
                                    data.FullName = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Greeting"):
                                    data.Greeting = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Specialty"):
                                    data.Specialty = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("AutoFax"):
                                    // The four flag children are read with
                                    // ReadElementContentAsNullableBoolean and assigned to the
                                    // nullable flag properties, the same ones the serializer tests
                                    // with HasValue.
                                    data.AutoFax = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case ("Code"):
                                    data.Code = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("DeliveryType"):
                                    data.DeliveryType = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("Email"):
                                    data.Email = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Fax"):
                                    data.Fax = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Phone"):
                                    data.Phone = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("BusinessName"):
                                    data.BusinessName = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Address1"):
                                    data.Address1 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Address2"):
                                    data.Address2 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Address3"):
                                    data.Address3 = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("City"):
                                    data.City = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("State"):
                                    data.State = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("ZipCode"):
                                    data.ZipCode = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Country"):
                                    data.Country = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("ReferralLocation"):
                                    data.ReferralLocation = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("ReferralUser"):
                                    data.ReferralUser = xmlReader.ReadElementContentAsUri();
                                    break;
                                case ("IsInformal"):
                                    data.IsInformal = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case ("AddAssociate"):
                                    data.AddAssociate = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case ("IsPCPForPatient"):
                                    data.IsPCPForPatient = xmlReader.ReadElementContentAsNullableBoolean();
                                    break;
                                case ("AssociateTypes"):
                                    // The reader is on the <AssociateTypes> start tag when
                                    // internalSerializer7 is called. This loop relies on that call
                                    // to consume the whole child, just as the serializer hands it
                                    // the open element to finish.
                                    data.AssociateTypes = await internalSerializer7.DeserializeAsync(xmlReader);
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
                    case (XmlNodeType.EndElement):
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
        /// <summary>
        /// The same protocol on a small scale. With Name = "A", the other two properties null, and
        /// the prefix already in scope from an enclosing element, the only output is
        /// &lt;Database:Name&gt;A&lt;/Database:Name&gt; followed by the caller's end tag.
        /// </summary>
        async Task IXmlSerializer<ClientAssociateType>.SerializeAsync(ClientAssociateType element, XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Database) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);
            }
            if ((element.ClientCode != null))
            {
                xmlWriter.WriteElementString("ClientCode", NAMESPACE_Database, element.ClientCode.RemoveInvalidXmlCharacters());
            }
            if ((element.Name != null))
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Database, element.Name.RemoveInvalidXmlCharacters());
            }
            if ((element.Id != null))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the element the caller started, as the other serializers in this class do.
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Reads a ClientAssociateType. The serializer always writes ClientCode, Name and Id in
        /// that order, but this switch accepts them in any order and ignores any other child.
        /// </summary>
        async Task<ClientAssociateType> IXmlSerializer<ClientAssociateType>.DeserializeAsync(XmlReader xmlReader)
        {
            ClientAssociateType data = new ClientAssociateType();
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
                switch (xmlReader.NodeType)
                {
                    case (XmlNodeType.Element):
                        if ((xmlReader.NamespaceURI == NAMESPACE_Database))
                        {
                            var elementName = xmlReader.LocalName;
                            switch (elementName)
                            {
                                case ("ClientCode"):
                                    data.ClientCode = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Name"):
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    break;
                                case ("Id"):
                                    // Id is parsed as a Uri, matching the ToString form the
                                    // serializer above writes.
                                    data.Id = xmlReader.ReadElementContentAsUri();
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
                    case (XmlNodeType.EndElement):
                        // As in the other readers, the end tag reached here is the wrapper's own,
                        // and it is consumed before returning.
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
