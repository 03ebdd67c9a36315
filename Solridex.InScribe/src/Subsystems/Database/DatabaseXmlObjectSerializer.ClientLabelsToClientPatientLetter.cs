/*
 * Converts several database entities to and from XML in the NAMESPACE_Database namespace, using
 * explicit interface implementations on one partial class so each entity type gets its own
 * SerializeAsync or DeserializeAsync. The writers expect the caller to have already written the
 * entity's start tag. They declare the namespace prefix if it is not in scope, write one child
 * element per non-null property, and then close the tag the caller opened. The readers start on
 * the entity's start tag, walk its children, fill the matching properties, skip everything else,
 * and return once they consume the matching end tag. ClientPatient nests a ClientLocation through
 * the same pair of methods on this instance and hands its two date fields to externalSerializer1.
 */
namespace Solridex.InScribe.Subsystems.Database;

using System;
using System.Threading.Tasks;
using System.Xml;

using Solridex.Core;
using Solridex.InScribe.Subsystems.Database.Entities;

public partial class DatabaseXmlObjectSerializer :
    IXmlSerializer<Client>,
    IXmlSerializer<ClientPatientVisit>,
    IXmlSerializer<ClientPatientOrder>,
    IXmlSerializer<ClientAssociate>,
    IXmlSerializer<ClientAssociateType>,
    IXmlSerializer<ClientDocumentType>,
    IXmlSerializer<ClientDocumentTypeGroup>,
    IXmlSerializer<ClientDocumentTypeLocation>,
    IXmlSerializer<ClientDocumentTypeProgram>,
    IXmlSerializer<ClientDocumentTypeSettings>,
    IXmlSerializer<ClientLabels>,
    IXmlSerializer<ClientLocation>,
    IXmlSerializer<ClientPatient>,
    IXmlSerializer<ClientPatientLetter>,
    IXmlSerializer<ClientPoolSettings>,
    IXmlSerializer<ClientSettings>,
    IXmlSerializer<ClientUser>,
    IXmlSerializer<ClientUserDictationTemplate>,
    IXmlSerializer<ClientUserDocumentTemplate>,
    IXmlSerializer<ClientUserSettings>,
    IXmlSerializer<Company>,
    IXmlSerializer<CompanyClientRelationship>,
    IXmlSerializer<CompanyPasswordComplexitySettings>,
    IXmlSerializer<CompanySupportInformation>,
    IXmlSerializer<CompanyUser>,
    IXmlSerializer<CompanyUserSettings>,
    IXmlSerializer<ClientProblemListCategory>,
    IXmlSerializer<CompanyQACategory>,
    IXmlSerializer<CompanyQAProgram>,
    IXmlSerializer<CompanyQARating>,
    IXmlSerializer<TranscriptionTag>,
    IXmlSerializer<HeaderConfigurationContainer>,
    IXmlSerializer<ClientAddressConfiguration>
{
    /// <summary>
    /// Reads a ClientLabels from the element the reader is on and leaves the reader just past that
    /// element's end tag. Id is parsed as a Uri; every other field, dates included, is kept as raw
    /// text, so no date format is checked here. A child that appears twice overwrites the earlier
    /// value, and one that never appears leaves the property as the new instance holds it.
    /// </summary>
    async Task<ClientLabels> IXmlSerializer<ClientLabels>.DeserializeAsync(XmlReader xmlReader)
    {
        // Created before any checks so that the empty-element early return below still hands back
        // an instance rather than null.
        ClientLabels data = new ClientLabels();

        // IsStartElement calls MoveToContent first, so leading whitespace, comments or an XML
        // declaration are passed over. Any other position, such as an end tag, throws
        // InvalidOperationException.
        if (!xmlReader.IsStartElement())
            throw new InvalidOperationException();

        // IsEmptyElement has to be captured before Read, because after Read the reader sits on the
        // next node and the flag would describe that node instead. For a self-closing element the
        // flag is true, Read moves past the whole element, and the method returns at once with no
        // end tag to consume.
        var wasEmpty = xmlReader.IsEmptyElement;
        // Read returning false means the stream ended right after the start tag; the default
        // instance is returned in that case too.
        if (!xmlReader.Read() || wasEmpty)
            return data;

        // Each pass must advance the reader. ReadElementContentAs* consumes a whole child element
        // including its end tag, and SkipAsync moves past the current node and any subtree, so no
        // node is visited twice. The normal exit is the end tag that closes this element.
        while (true)
        {
            switch (xmlReader.NodeType)
            {
                case XmlNodeType.Element:
                    // Only children in the database namespace are mapped. An element with a
                    // matching local name from another namespace is skipped whole, so a foreign Id
                    // never overwrites data.Id.
                    if (xmlReader.NamespaceURI == NAMESPACE_Database)
                    {
                        // LocalName rather than Name is compared, so the prefix the writer chose
                        // for the namespace URI has no effect on the match.
                        switch (xmlReader.LocalName)
                        {
                            case "Id":
                                // Id is the only label field read as a Uri; every field after it
                                // stays a plain string.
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
                            case "Orders":
                                data.Orders = xmlReader.ReadElementContentAsString();
                                break;
                            // The match is exact and case-sensitive, so OrderNumber,
                            // OrdersOrderNumber, Orders and Order each reach only their own
                            // property.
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
                            default:
                                // A database-namespace child without a case here is skipped
                                // together with its subtree, so an extra element is tolerated
                                // rather than rejected.
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else
                        await xmlReader.SkipAsync();
                    break;
                // An end tag at this depth means every child has been consumed, because nested end
                // tags are swallowed by the read and skip calls above.
                case XmlNodeType.EndElement:
                    // Moving past the end tag leaves the caller positioned on whatever follows
                    // this element.
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    // Text, whitespace, comments and processing instructions between children are
                    // passed over; on a node without children SkipAsync advances by one node.
                    await xmlReader.SkipAsync();
                    break;
            }
        }
    }

    /// <summary>
    /// Writes the contents of a ClientLocation whose start tag the caller has already written, then
    /// closes that tag. A null property produces no element, and the reader then leaves that
    /// property as a new instance holds it. Nothing is awaited inside, so the returned task has
    /// already completed when the call returns.
    /// </summary>
    async Task IXmlSerializer<ClientLocation>.SerializeAsync(ClientLocation element, XmlWriter xmlWriter)
    {
        // The prefix has to be declared before any child is written, because XmlWriter only
        // accepts attributes while the start tag is still open. When an enclosing element already
        // declared the namespace, as happens for a Location nested in a ClientPatient,
        // LookupPrefix finds it and no second xmlns:Database attribute is written.
        if(xmlWriter.LookupPrefix(NAMESPACE_Database) is null)
            xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);

        // A Uri goes through ToString before the invalid-character filter, the same as plain
        // strings; the reader parses it back with ReadElementContentAsUri.
        if (element.Id is not null)
            xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());

        if (element.Code is not null)
            xmlWriter.WriteElementString("Code", NAMESPACE_Database, element.Code.RemoveInvalidXmlCharacters());

        if (element.Name is not null)
            xmlWriter.WriteElementString("Name", NAMESPACE_Database, element.Name.RemoveInvalidXmlCharacters());

        // LocationId is a nullable number, so .Value cannot throw after the null check and its
        // digits need no character filtering. For example, a LocationId of 42 is written as the
        // element text 42.
        if (element.LocationId is not null)
            xmlWriter.WriteElementString("LocationId", NAMESPACE_Database, element.LocationId.Value.ToString());

        if (element.LocationURL is not null)
            xmlWriter.WriteElementString("LocationURL", NAMESPACE_Database, element.LocationURL.ToString().RemoveInvalidXmlCharacters());


        // Closes the element the caller opened. This is why callers write only WriteStartElement
        // before handing the writer over, as the Location branch of the ClientPatient writer does.
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Mirrors the writer above. It reads Id and LocationURL as Uris, LocationId as a nullable int,
    /// and Code and Name as text, and it leaves the reader after this element's end tag. It is also
    /// called from the ClientPatient reader for the nested Location.
    /// </summary>
    async Task<ClientLocation> IXmlSerializer<ClientLocation>.DeserializeAsync(XmlReader xmlReader)
    {
        ClientLocation data = new ClientLocation();

        if (!xmlReader.IsStartElement())
            throw new InvalidOperationException();

        // Uses the same empty-element check as the labels reader: a self-closing Location yields a
        // ClientLocation with no properties set.
        var wasEmpty = xmlReader.IsEmptyElement;
        if (!xmlReader.Read() || wasEmpty)
            return data;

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
                            case "Code":
                                data.Code = xmlReader.ReadElementContentAsString();
                                break;
                            case "Name":
                                data.Name = xmlReader.ReadElementContentAsString();
                                break;
                            case "LocationId":
                                // Read through the nullable helper so that the value fits the int?
                                // property.
                                data.LocationId = xmlReader.ReadElementContentAsNullableInt32();
                                break;
                            case "LocationURL":
                                data.LocationURL = xmlReader.ReadElementContentAsUri();
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else
                        await xmlReader.SkipAsync();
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

    /// <summary>
    /// Writes a ClientPatient's fields in a fixed order, each as a child element only when it is
    /// non-null. Most fields are strings passed through the invalid-character filter. Birthdate and
    /// AppointmentDate are delegated to externalSerializer1, Location recurses into the
    /// ClientLocation writer on this instance, and AddToDB is written from its boolean value. The
    /// reader dispatches on element names, so this order is not required when reading.
    /// </summary>
    async Task IXmlSerializer<ClientPatient>.SerializeAsync(ClientPatient element, XmlWriter xmlWriter)
    {
        // If the caller's start tag is already in this namespace, LookupPrefix finds the binding
        // and nothing is added.
        if(xmlWriter.LookupPrefix(NAMESPACE_Database) is null)
            xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);

        if (element.Id is not null)
            xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());

        if (element.Code is not null)
            xmlWriter.WriteElementString("Code", NAMESPACE_Database, element.Code.RemoveInvalidXmlCharacters());

        if (element.Gender is not null)
            xmlWriter.WriteElementString("Gender", NAMESPACE_Database, element.Gender.RemoveInvalidXmlCharacters());

        if (element.FullName is not null)
            xmlWriter.WriteElementString("FullName", NAMESPACE_Database, element.FullName.RemoveInvalidXmlCharacters());

        if (element.FirstName is not null)
            xmlWriter.WriteElementString("FirstName", NAMESPACE_Database, element.FirstName.RemoveInvalidXmlCharacters());

        if (element.MiddleName is not null)
            xmlWriter.WriteElementString("MiddleName", NAMESPACE_Database, element.MiddleName.RemoveInvalidXmlCharacters());

        if (element.LastName is not null)
            xmlWriter.WriteElementString("LastName", NAMESPACE_Database, element.LastName.RemoveInvalidXmlCharacters());

        if (element.Prefix is not null)
            xmlWriter.WriteElementString("Prefix", NAMESPACE_Database, element.Prefix.RemoveInvalidXmlCharacters());

        if (element.Suffix is not null)
            xmlWriter.WriteElementString("Suffix", NAMESPACE_Database, element.Suffix.RemoveInvalidXmlCharacters());

        if (element.HomePhone is not null)
            xmlWriter.WriteElementString("HomePhone", NAMESPACE_Database, element.HomePhone.RemoveInvalidXmlCharacters());

        if (element.WorkPhone is not null)
            xmlWriter.WriteElementString("WorkPhone", NAMESPACE_Database, element.WorkPhone.RemoveInvalidXmlCharacters());

        if (element.Birthdate is not null)
        {
            // Only the start tag is written here. The tag is left open for externalSerializer1,
            // which must close it for the next sibling to land in the right place; the Location
            // branch below relies on the same contract.
            xmlWriter.WriteStartElement("Birthdate", NAMESPACE_Database);
            // The null-forgiving operator assumes externalSerializer1 has been assigned before any
            // patient with a Birthdate is serialized.
            await externalSerializer1!.SerializeAsync(element.Birthdate, xmlWriter);
        }

        if (element.AppointmentDate is not null)
        {
            xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_Database);
            // Uses the same external serializer, precondition and open-tag hand-off as Birthdate.
            await externalSerializer1!.SerializeAsync(element.AppointmentDate, xmlWriter);
        }

        if (element.Address1 is not null)
            xmlWriter.WriteElementString("Address1", NAMESPACE_Database, element.Address1.RemoveInvalidXmlCharacters());

        if (element.Address2 is not null)
            xmlWriter.WriteElementString("Address2", NAMESPACE_Database, element.Address2.RemoveInvalidXmlCharacters());

        if (element.Address3 is not null)
            xmlWriter.WriteElementString("Address3", NAMESPACE_Database, element.Address3.RemoveInvalidXmlCharacters());

        if (element.City is not null)
            xmlWriter.WriteElementString("City", NAMESPACE_Database, element.City.RemoveInvalidXmlCharacters());

        if (element.State is not null)
            xmlWriter.WriteElementString("State", NAMESPACE_Database, element.State.RemoveInvalidXmlCharacters());

        if (element.ZipCode is not null)
            xmlWriter.WriteElementString("ZipCode", NAMESPACE_Database, element.ZipCode.RemoveInvalidXmlCharacters());

        if (element.Country is not null)
            xmlWriter.WriteElementString("Country", NAMESPACE_Database, element.Country.RemoveInvalidXmlCharacters());

        if (element.UserField1 is not null)
            xmlWriter.WriteElementString("UserField1", NAMESPACE_Database, element.UserField1.RemoveInvalidXmlCharacters());

        if (element.UserField2 is not null)
            xmlWriter.WriteElementString("UserField2", NAMESPACE_Database, element.UserField2.RemoveInvalidXmlCharacters());

        if (element.UserField3 is not null)
            xmlWriter.WriteElementString("UserField3", NAMESPACE_Database, element.UserField3.RemoveInvalidXmlCharacters());

        if (element.UserField4 is not null)
            xmlWriter.WriteElementString("UserField4", NAMESPACE_Database, element.UserField4.RemoveInvalidXmlCharacters());

        if (element.UserField5 is not null)
            xmlWriter.WriteElementString("UserField5", NAMESPACE_Database, element.UserField5.RemoveInvalidXmlCharacters());

        if (element.OrderNumber is not null)
            xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Database, element.OrderNumber.RemoveInvalidXmlCharacters());

        if (element.Location is not null)
        {
            // This start tag is in the database namespace. Inside it, the ClientLocation writer
            // finds the prefix already declared and writes only the child elements and the closing
            // tag.
            xmlWriter.WriteStartElement("Location", NAMESPACE_Database);
            // The cast is needed because the method is an explicit interface implementation and
            // cannot be called on this directly.
            await ((IXmlSerializer<ClientLocation>)this).SerializeAsync(element.Location, xmlWriter);
        }

        // AddToDB is a nullable bool written with bool.ToString, which gives the text True or
        // False.
        if (element.AddToDB is not null)
            xmlWriter.WriteElementString("AddToDB", NAMESPACE_Database, element.AddToDB.Value.ToString());

        // The three URL properties are Uris rendered with ToString and filtered; the reader parses
        // them back as Uris.
        if (element.ProblemListURL is not null)
            xmlWriter.WriteElementString("ProblemListURL", NAMESPACE_Database, element.ProblemListURL.ToString().RemoveInvalidXmlCharacters());

        if (element.AssociatesURL is not null)
            xmlWriter.WriteElementString("AssociatesURL", NAMESPACE_Database, element.AssociatesURL.ToString().RemoveInvalidXmlCharacters());

        if (element.PrimaryAssociateURL is not null)
            xmlWriter.WriteElementString("PrimaryAssociateURL", NAMESPACE_Database, element.PrimaryAssociateURL.ToString().RemoveInvalidXmlCharacters());


        // By this point the Location writer has closed its own element, so this closes the
        // caller's patient tag.
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Reads a ClientPatient by dispatching each database-namespace child on its name. Location and
    /// the two dates are handed to nested readers that consume their own element, so the loop
    /// resumes on the next sibling.
    /// </summary>
    async Task<ClientPatient> IXmlSerializer<ClientPatient>.DeserializeAsync(XmlReader xmlReader)
    {
        ClientPatient data = new ClientPatient();

        if (!xmlReader.IsStartElement())
            throw new InvalidOperationException();

        var wasEmpty = xmlReader.IsEmptyElement;
        // A self-closing patient element returns an instance with no properties set and no end tag
        // to read.
        if (!xmlReader.Read() || wasEmpty)
            return data;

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
                            case "Code":
                                data.Code = xmlReader.ReadElementContentAsString();
                                break;
                            case "Gender":
                                data.Gender = xmlReader.ReadElementContentAsString();
                                break;
                            case "FullName":
                                data.FullName = xmlReader.ReadElementContentAsString();
                                break;
                            case "FirstName":
                                data.FirstName = xmlReader.ReadElementContentAsString();
                                break;
                            case "MiddleName":
                                data.MiddleName = xmlReader.ReadElementContentAsString();
                                break;
                            case "LastName":
                                data.LastName = xmlReader.ReadElementContentAsString();
                                break;
                            case "Prefix":
                                data.Prefix = xmlReader.ReadElementContentAsString();
                                break;
                            case "Suffix":
                                data.Suffix = xmlReader.ReadElementContentAsString();
                                break;
                            case "HomePhone":
                                data.HomePhone = xmlReader.ReadElementContentAsString();
                                break;
                            case "WorkPhone":
                                data.WorkPhone = xmlReader.ReadElementContentAsString();
                                break;
                            case "Birthdate":
                                // externalSerializer1 receives the reader on the Birthdate start
                                // tag and must leave it past the matching end tag. Otherwise this
                                // loop would meet that end tag in the EndElement case and return
                                // the patient early.
                                data.Birthdate = await externalSerializer1!.DeserializeAsync(xmlReader);
                                break;
                            case "AppointmentDate":
                                // AppointmentDate carries the same requirement on
                                // externalSerializer1 as Birthdate.
                                data.AppointmentDate = await externalSerializer1!.DeserializeAsync(xmlReader);
                                break;
                            case "Address1":
                                data.Address1 = xmlReader.ReadElementContentAsString();
                                break;
                            case "Address2":
                                data.Address2 = xmlReader.ReadElementContentAsString();
                                break;
                            case "Address3":
                                data.Address3 = xmlReader.ReadElementContentAsString();
                                break;
                            case "City":
                                data.City = xmlReader.ReadElementContentAsString();
                                break;
                            case "State":
                                data.State = xmlReader.ReadElementContentAsString();
                                break;
                            case "ZipCode":
                                data.ZipCode = xmlReader.ReadElementContentAsString();
                                break;
                            case "Country":
                                data.Country = xmlReader.ReadElementContentAsString();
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
                            case "OrderNumber":
                                data.OrderNumber = xmlReader.ReadElementContentAsString();
                                break;
                            case "Location":
                                // The nested reader starts at the Location start tag and returns
                                // after its end tag. A self-closing Location still produces a
                                // ClientLocation instance, not null.
                                data.Location = await ((IXmlSerializer<ClientLocation>)this).DeserializeAsync(xmlReader);
                                break;
                            case "AddToDB":
                                // Read through the nullable helper so that the value fits the
                                // bool? property.
                                data.AddToDB = xmlReader.ReadElementContentAsNullableBoolean();
                                break;
                            case "ProblemListURL":
                                data.ProblemListURL = xmlReader.ReadElementContentAsUri();
                                break;
                            case "AssociatesURL":
                                data.AssociatesURL = xmlReader.ReadElementContentAsUri();
                                break;
                            case "PrimaryAssociateURL":
                                data.PrimaryAssociateURL = xmlReader.ReadElementContentAsUri();
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else
                        await xmlReader.SkipAsync();
                    break;
                // For a Patient element holding a Code of A1 and a Location holding a Name of W,
                // the loop reads Code, lets the Location reader consume that whole subtree, then
                // meets the Patient end tag here and returns.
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
    /// Writes a letter's Id, Name and three Uri-valued links under the database namespace, omitting
    /// any null property, and closes the caller's start tag.
    /// </summary>
    async Task IXmlSerializer<ClientPatientLetter>.SerializeAsync(ClientPatientLetter element, XmlWriter xmlWriter)
    {
        if(xmlWriter.LookupPrefix(NAMESPACE_Database) is null)
            xmlWriter.WriteAttributeString("xmlns", "Database", null, NAMESPACE_Database);

        if (element.Id is not null)
            xmlWriter.WriteElementString("Id", NAMESPACE_Database, element.Id.ToString().RemoveInvalidXmlCharacters());

        if (element.Name is not null)
            xmlWriter.WriteElementString("Name", NAMESPACE_Database, element.Name.RemoveInvalidXmlCharacters());

        // DocumentType is written with ToString and read back as a Uri, so it travels as a URI
        // string like the URL fields that follow it.
        if (element.DocumentType is not null)
            xmlWriter.WriteElementString("DocumentType", NAMESPACE_Database, element.DocumentType.ToString().RemoveInvalidXmlCharacters());

        if (element.DocumentTypeURL is not null)
            xmlWriter.WriteElementString("DocumentTypeURL", NAMESPACE_Database, element.DocumentTypeURL.ToString().RemoveInvalidXmlCharacters());

        if (element.PatientLetterURL is not null)
            xmlWriter.WriteElementString("PatientLetterURL", NAMESPACE_Database, element.PatientLetterURL.ToString().RemoveInvalidXmlCharacters());


        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Reads a ClientPatientLetter, parsing every field except Name as a Uri; unrecognised and
    /// foreign-namespace children are skipped.
    /// </summary>
    async Task<ClientPatientLetter> IXmlSerializer<ClientPatientLetter>.DeserializeAsync(XmlReader xmlReader)
    {
        ClientPatientLetter data = new ClientPatientLetter();

        if (!xmlReader.IsStartElement())
            throw new InvalidOperationException();

        var wasEmpty = xmlReader.IsEmptyElement;
        // A self-closing letter element returns an instance with no properties set.
        if (!xmlReader.Read() || wasEmpty)
            return data;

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
                            case "Name":
                                data.Name = xmlReader.ReadElementContentAsString();
                                break;
                            case "DocumentType":
                                // DocumentType is parsed the same way as DocumentTypeURL even
                                // though the two properties are stored separately.
                                data.DocumentType = xmlReader.ReadElementContentAsUri();
                                break;
                            case "DocumentTypeURL":
                                data.DocumentTypeURL = xmlReader.ReadElementContentAsUri();
                                break;
                            case "PatientLetterURL":
                                data.PatientLetterURL = xmlReader.ReadElementContentAsUri();
                                break;
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                    }
                    else
                        await xmlReader.SkipAsync();
                    break;
                case XmlNodeType.EndElement:
                    // Consumes the letter's end tag so the caller continues at the next sibling.
                    xmlReader.ReadEndElement();
                    return data;
                default:
                    await xmlReader.SkipAsync();
                    break;
            }
        }
    }
}
