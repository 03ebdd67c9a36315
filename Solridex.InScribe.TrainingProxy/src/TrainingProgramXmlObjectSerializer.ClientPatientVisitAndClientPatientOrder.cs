/*
 * Serializes ClientPatientVisit and ClientPatientOrder records to XML elements in the
 * NAMESPACE_Training namespace, and reads them back, as one part of a partial class that
 * implements IXmlSerializer for many entity types. Each SerializeAsync writes into an element
 * whose start tag the caller has already opened. It declares the Training prefix if that is still
 * needed, writes one child element per present member in a fixed order, and then closes the
 * caller's element. Each DeserializeAsync starts on the record's start tag and walks its children
 * by local name in any order, skipping unknown or foreign-namespace nodes. It leaves the reader
 * just past the record's end tag. The date members go to externalSerializer3 and the visit's
 * SchedulingResourceUsers goes to internalSerializer32, each handed the writer or reader on the
 * wrapping child element.
 */
using Solridex.Core;

namespace Solridex.InScribe.TrainingProxy
{
    /// <summary>
    /// Provides XML serialization and deserialization of various data objects that are XML Root elements.
    /// </summary>
    public partial class TrainingProgramXmlObjectSerializer :
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Program>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Lesson>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Client>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.DocumentType>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Location>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Author>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientLabels>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.AuthorSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Company>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUser>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientUserDictationTemplate>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientTemplateContent>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyPasswordComplexitySettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CDAOptions>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CDASection>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatient>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientAssociate>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientAssociateType>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.WorkItem>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.AddressConfiguration>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserContactInfo>
    {
        #region ITrainingProgramXmlObjectSerializer Implementation
        //--------------------------------------------------
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit element, System.Xml.XmlWriter xmlWriter)
        {
            // Attributes can only be added while the caller's start tag is still open, so this
            // check has to come before any child element is written. If an ancestor already
            // declared NAMESPACE_Training, no second declaration is emitted. Otherwise the
            // Training prefix is bound here, and every child element below reuses it.
            if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Members compared with default are omitted when they hold their type's default value.
            // The string members are omitted only when null, so an empty string is still written
            // as an empty element and reads back as an empty string. An omitted member keeps
            // whatever value the constructor gave it when DeserializeAsync builds a new object.
            if (element.Id != default)
            {
                // The value is written as its ToString text after the RemoveInvalidXmlCharacters
                // extension, and DeserializeAsync parses it back with ReadElementContentAsUri.
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.AppointmentDate != null)
            {
                // Only the wrapper start tag is written here. No end call follows, so closing
                // AppointmentDate is left to externalSerializer3, the same contract this method
                // keeps with its own caller.
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_Training);
                await this.externalSerializer3.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            if (element.Description != null)
            {
                // The text goes through RemoveInvalidXmlCharacters before writing.
                // WriteElementString itself escapes markup characters such as < and &, so those
                // need no separate handling.
                xmlWriter.WriteElementString("Description", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Description));
            }
            if (element.UserField1 != null)
            {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField1));
            }
            if (element.UserField2 != null)
            {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField2));
            }
            if (element.UserField3 != null)
            {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField3));
            }
            if (element.UserField4 != null)
            {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField4));
            }
            if (element.UserField5 != null)
            {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField5));
            }
            if (element.OrderNumber != null)
            {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.OrderNumber));
            }
            if (element.AccountNumber != null)
            {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AccountNumber));
            }
            if (element.AdmitDate != null)
            {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_Training);
                // AdmitDate and DischargeDate use the same delegate and the same
                // open-but-not-closed wrapper as AppointmentDate.
                await this.externalSerializer3.SerializeAsync(element.AdmitDate, xmlWriter);
            }
            if (element.DischargeDate != null)
            {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_Training);
                await this.externalSerializer3.SerializeAsync(element.DischargeDate, xmlWriter);
            }
            if (element.AdmittingPhysician != null)
            {
                // Each physician member is a single string element. A blank name is still written,
                // because only null is checked.
                xmlWriter.WriteElementString("AdmittingPhysician", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AdmittingPhysician));
            }
            if (element.AttendingPhysician != null)
            {
                xmlWriter.WriteElementString("AttendingPhysician", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AttendingPhysician));
            }
            if (element.ConsultingPhysician != null)
            {
                xmlWriter.WriteElementString("ConsultingPhysician", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.ConsultingPhysician));
            }
            if (element.ReferringPhysician != null)
            {
                xmlWriter.WriteElementString("ReferringPhysician", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.ReferringPhysician));
            }
            if (element.PrimaryCarePhysician != null)
            {
                xmlWriter.WriteElementString("PrimaryCarePhysician", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PrimaryCarePhysician));
            }
            if (element.Bed != null)
            {
                xmlWriter.WriteElementString("Bed", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Bed));
            }
            if (element.Floor != null)
            {
                xmlWriter.WriteElementString("Floor", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Floor));
            }
            if (element.Facility != null)
            {
                xmlWriter.WriteElementString("Facility", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Facility));
            }
            if (element.Room != null)
            {
                xmlWriter.WriteElementString("Room", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Room));
            }
            if (element.PatientClass != null)
            {
                xmlWriter.WriteElementString("PatientClass", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PatientClass));
            }
            if (element.PatientType != null)
            {
                xmlWriter.WriteElementString("PatientType", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PatientType));
            }
            if (element.PatientLocation != null)
            {
                xmlWriter.WriteElementString("PatientLocation", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.PatientLocation));
            }
            if (element.AppointmentStatusID != null)
            {
                xmlWriter.WriteElementString("AppointmentStatusID", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AppointmentStatusID));
            }
            if (element.AppointmentClientCode != null)
            {
                xmlWriter.WriteElementString("AppointmentClientCode", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AppointmentClientCode));
            }
            // From here on, the reference members (Type, Client, Patient, Location and the two URL
            // members) are skipped at default rather than only at null. They are written as their
            // ToString text.
            if (element.Type != default)
            {
                xmlWriter.WriteElementString("Type", NAMESPACE_Training, element.Type.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Client != default)
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Patient != default)
            {
                xmlWriter.WriteElementString("Patient", NAMESPACE_Training, element.Patient.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Location != default)
            {
                xmlWriter.WriteElementString("Location", NAMESPACE_Training, element.Location.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.AssociatesURL != default)
            {
                xmlWriter.WriteElementString("AssociatesURL", NAMESPACE_Training, element.AssociatesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.PatientVisitURL != default)
            {
                xmlWriter.WriteElementString("PatientVisitURL", NAMESPACE_Training, element.PatientVisitURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.SchedulingResourceUsers != null)
            {
                // The collection gets a SchedulingResourceUsers wrapper start tag, and
                // internalSerializer32 writes its contents and closes it. A non-null but empty
                // collection still produces the wrapper, because only null is tested.
                xmlWriter.WriteStartElement("SchedulingResourceUsers", NAMESPACE_Training);
                await this.internalSerializer32.SerializeAsync(element.SchedulingResourceUsers, xmlWriter);
            }
            // Closes the element the caller opened before calling this method. The caller must
            // have an open start tag and must not write that element's end tag itself.
            xmlWriter.WriteEndElement();
        }

        // Expects the reader on the visit's start tag and consumes everything through the matching
        // end tag. Children may come in any order, and a repeated child overwrites the value read
        // earlier.
        async System.Threading.Tasks.Task<Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // Created before any checks so that the empty-element and end-of-input exits return an
            // object that has only constructor-set values.
            var data = new Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit();
            // IsStartElement first moves past whitespace, comments and processing instructions. An
            // end tag, text or end of input found here throws InvalidOperationException with no
            // message.
            if (!xmlReader.IsStartElement())
            {
                throw new global::System.InvalidOperationException();
            }
            // Must be captured before Read, which moves the reader off the start tag so the flag
            // can no longer be seen. For <ClientPatientVisit/> there is no end tag to consume, and
            // Read alone has already moved past the whole element.
            var isEmpty = xmlReader.IsEmptyElement;
            // Read returns false at end of input, and that case also returns the default object
            // without entering the loop.
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }
            // Each pass handles the node the reader is currently on. Trace for
            // <V><Bed>3A</Bed><X/></V>: Read lands on Bed, the switch sets Bed to 3A, and the
            // reader moves to X. X has no case, so it is skipped, the reader reaches </V>, and the
            // method returns.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        // A match needs both the Training namespace and the local name, so an Id
                        // element from any other namespace is skipped, not read.
                        if (xmlReader.NamespaceURI == NAMESPACE_Training)
                        {
                            var elementName = xmlReader.LocalName;
                            // There is no default case. An unrecognized name in the Training
                            // namespace leaves this switch and falls through to the skip below.
                            // Each continue restarts the enclosing while loop, because a switch
                            // does not capture continue, and by then the reader is already past
                            // the child just read.
                            switch (elementName)
                            {
                                case "Id":
                                    // ReadElementContentAsUri is not a member of XmlReader, so it
                                    // resolves to an extension method. It parses the text that
                                    // SerializeAsync wrote from ToString.
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AppointmentDate":
                                    // The reader is still on the AppointmentDate start tag.
                                    // externalSerializer3 therefore consumes the wrapper element
                                    // itself, in the same way this method consumes its own
                                    // element.
                                    data.AppointmentDate = await this.externalSerializer3.DeserializeAsync(xmlReader);
                                    continue;
                                case "Description":
                                    // ReadElementContentAsString reads the text and moves past the
                                    // end tag. An empty <Description/> yields an empty string
                                    // rather than null, and a child element inside Description
                                    // makes the call throw.
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField1":
                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField2":
                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField3":
                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField4":
                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField5":
                                    data.UserField5 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderNumber":
                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AccountNumber":
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AdmitDate":
                                    // AdmitDate and DischargeDate below are read by the same
                                    // delegate as AppointmentDate, starting on their own wrapper
                                    // tags.
                                    data.AdmitDate = await this.externalSerializer3.DeserializeAsync(xmlReader);
                                    continue;
                                case "DischargeDate":
                                    data.DischargeDate = await this.externalSerializer3.DeserializeAsync(xmlReader);
                                    continue;
                                case "AdmittingPhysician":
                                    data.AdmittingPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AttendingPhysician":
                                    data.AttendingPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ConsultingPhysician":
                                    data.ConsultingPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ReferringPhysician":
                                    data.ReferringPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PrimaryCarePhysician":
                                    data.PrimaryCarePhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Bed":
                                    data.Bed = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Floor":
                                    data.Floor = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Facility":
                                    data.Facility = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Room":
                                    data.Room = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PatientClass":
                                    data.PatientClass = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PatientType":
                                    data.PatientType = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "PatientLocation":
                                    data.PatientLocation = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AppointmentStatusID":
                                    data.AppointmentStatusID = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AppointmentClientCode":
                                    data.AppointmentClientCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Type":
                                    // Type, Client, Patient, Location and the two URL members all
                                    // take the same ToString-to-ReadElementContentAsUri path used
                                    // for Id.
                                    data.Type = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Client":
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Patient":
                                    data.Patient = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Location":
                                    data.Location = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AssociatesURL":
                                    data.AssociatesURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "PatientVisitURL":
                                    data.PatientVisitURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "SchedulingResourceUsers":
                                    // The result from internalSerializer32 replaces the member
                                    // whole. If the element is absent, the constructor's value
                                    // stays in place.
                                    data.SchedulingResourceUsers = await this.internalSerializer32.DeserializeAsync(xmlReader);
                                    continue;
                            }
                        }
                        // Reached for elements in a foreign namespace and for unknown names.
                        // SkipAsync jumps over the whole subtree, so nested content in such
                        // elements never reaches the switch.
                        await xmlReader.SkipAsync();
                        continue;
					case System.Xml.XmlNodeType.EndElement:
						// The first end tag met at this level belongs to the visit element itself,
						// because every child was consumed up to and including its own end tag.
						// ReadEndElement consumes it, leaving the caller's reader on the node that
						// follows.
						xmlReader.ReadEndElement();
						return data;
                }
                // Text, whitespace, comments and other non-element nodes between children land
                // here. Skipping a non-element node advances the reader by one node.
                await xmlReader.SkipAsync();
            }
        }
        // Uses the same writing contract as the visit serializer: the caller opens the start tag,
        // and this method adds the namespace declaration if needed, the child elements and the end
        // tag. It has no collection member, and its only nested values are DateObserved and
        // DateRequested.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder element, System.Xml.XmlWriter xmlWriter)
        {
            // Must come before the first child element, while the caller's start tag can still
            // take attributes.
            if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Id is omitted at default, and otherwise written as ToString text for
            // ReadElementContentAsUri to parse back.
            if (element.Id != default)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.AccountNumber != null)
            {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AccountNumber));
            }
            if (element.AccessionNumber != null)
            {
                xmlWriter.WriteElementString("AccessionNumber", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.AccessionNumber));
            }
            if (element.DateObserved != null)
            {
                xmlWriter.WriteStartElement("DateObserved", NAMESPACE_Training);
                // The DateObserved wrapper is closed by externalSerializer3, not here.
                // DateRequested below follows the same pattern.
                await this.externalSerializer3.SerializeAsync(element.DateObserved, xmlWriter);
            }
            if (element.DateRequested != null)
            {
                xmlWriter.WriteStartElement("DateRequested", NAMESPACE_Training);
                await this.externalSerializer3.SerializeAsync(element.DateRequested, xmlWriter);
            }
            // Patient, Appointment and Client refer to other records through their ToString text,
            // and they are omitted at default rather than only at null.
            if (element.Patient != default)
            {
                xmlWriter.WriteElementString("Patient", NAMESPACE_Training, element.Patient.ToString().RemoveInvalidXmlCharacters());
            }
            if (element.Appointment != default)
            {
                xmlWriter.WriteElementString("Appointment", NAMESPACE_Training, element.Appointment.ToString().RemoveInvalidXmlCharacters());
            }
            // The string members from here to OrderingPhysician are omitted only when null. An
            // empty value is still written and reads back as an empty string.
            if (element.Description != null)
            {
                xmlWriter.WriteElementString("Description", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Description));
            }
            if (element.ItemCode != null)
            {
                xmlWriter.WriteElementString("ItemCode", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.ItemCode));
            }
            if (element.Notes != null)
            {
                xmlWriter.WriteElementString("Notes", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.Notes));
            }
            if (element.OrderNumber != null)
            {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.OrderNumber));
            }
            if (element.UserField1 != null)
            {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField1));
            }
            if (element.UserField2 != null)
            {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField2));
            }
            if (element.UserField3 != null)
            {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField3));
            }
            if (element.UserField4 != null)
            {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField4));
            }
            if (element.UserField5 != null)
            {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.UserField5));
            }
            if (element.OrderStatusCode != null)
            {
                xmlWriter.WriteElementString("OrderStatusCode", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.OrderStatusCode));
            }
            if (element.OrderingPhysician != null)
            {
                xmlWriter.WriteElementString("OrderingPhysician", NAMESPACE_Training, global::Solridex.Core.StringExtensions.RemoveInvalidXmlCharacters(element.OrderingPhysician));
            }
            if (element.Client != default)
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            // ClientPatientOrderURL is the last child written, and it is read back by
            // ReadElementContentAsUri like the other references.
            if (element.ClientPatientOrderURL != default)
            {
                xmlWriter.WriteElementString("ClientPatientOrderURL", NAMESPACE_Training, element.ClientPatientOrderURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the caller's element. The order has no trailing collection, so this follows
            // directly after the last reference.
            xmlWriter.WriteEndElement();
        }

        // Uses the same reading contract as the visit deserializer. It starts on the order's start
        // tag, accepts children in any order, keeps the last of any repeated child, and finishes
        // just past the order's end tag.
        async System.Threading.Tasks.Task<Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder> Solridex.Core.IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // Returned as-is on the early exits, so members the input never supplies keep their
            // constructor values.
            var data = new Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder();
            // Throws before anything is consumed if the reader, after moving past whitespace and
            // comments, is not on a start tag.
            if (!xmlReader.IsStartElement())
            {
                throw new global::System.InvalidOperationException();
            }
            // Captured before Read moves off the start tag. An empty <ClientPatientOrder/> has no
            // end tag for the loop to find, so the default object is returned at once.
            var isEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || isEmpty)
            {
                return data;
            }
            while (true)
            {
                // Element children are dispatched or skipped, the parent's end tag ends the
                // method, and any other node is skipped at the bottom of the loop.
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        // Elements with the same name in any other namespace fall through to the
                        // skip below.
                        if (xmlReader.NamespaceURI == NAMESPACE_Training)
                        {
                            var elementName = xmlReader.LocalName;
                            switch (elementName)
                            {
                                case "Id":
                                    // Parses the ToString text that SerializeAsync wrote. The
                                    // reader moves past the Id end tag before the loop continues.
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AccountNumber":
                                    data.AccountNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AccessionNumber":
                                    data.AccessionNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "DateObserved":
                                    // externalSerializer3 receives the reader on the DateObserved
                                    // start tag. The loop relies on it to leave the reader past
                                    // that element's end tag, and DateRequested is read the same
                                    // way.
                                    data.DateObserved = await this.externalSerializer3.DeserializeAsync(xmlReader);
                                    continue;
                                case "DateRequested":
                                    data.DateRequested = await this.externalSerializer3.DeserializeAsync(xmlReader);
                                    continue;
                                case "Patient":
                                    data.Patient = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Appointment":
                                    data.Appointment = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Description":
                                    // Each string case reads the element's text and leaves the
                                    // reader on the following node. The reader is never left
                                    // inside the child.
                                    data.Description = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ItemCode":
                                    data.ItemCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Notes":
                                    data.Notes = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderNumber":
                                    data.OrderNumber = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField1":
                                    data.UserField1 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField2":
                                    data.UserField2 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField3":
                                    data.UserField3 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField4":
                                    data.UserField4 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UserField5":
                                    data.UserField5 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderStatusCode":
                                    data.OrderStatusCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "OrderingPhysician":
                                    data.OrderingPhysician = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Client":
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "ClientPatientOrderURL":
                                    data.ClientPatientOrderURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                            }
                        }
                        // Unknown names and foreign-namespace elements are skipped with their
                        // whole subtree, so later children are still read.
                        await xmlReader.SkipAsync();
                        continue;
					case System.Xml.XmlNodeType.EndElement:
						// Every child at this level has already been consumed through its own end
						// tag, so this end tag is the order's. Consuming it hands the reader back
						// to the caller on the next node.
						xmlReader.ReadEndElement();
						return data;
                }
                // Whitespace, comments and other non-element nodes are passed over one at a time.
                await xmlReader.SkipAsync();
            }
        }
        #endregion
    }
}
