/*
 * Converts DictationInfo, DictationOrderInfo and DictationAssociateInfo objects to and from XML
 * elements in the ShadowSync namespace, with the user-field Data element placed in the UserFields
 * namespace. Each SerializeAsync writes only an element's inner content: the caller has already
 * opened the start tag, and the method adds any missing namespace declarations, writes one child
 * for each non-null property it handles, and closes the element with WriteEndElement. Each
 * DeserializeAsync starts on the element's start tag, fills a new object from child elements in
 * any order, skips anything it does not recognise, and leaves the reader past the end tag. Nested
 * values such as dates, the length and the Orders, Associates and Signers collections go to the
 * externalSerializer and internalSerializer fields. For those, this code opens the start tag and
 * does not close it, so the end tag is left to the nested serializer, just as this method's own
 * WriteEndElement closes its caller's tag.
 */
using System;
using System.Xml;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.ShadowSync.Model.Serializers;

namespace Solridex.ShadowSync.Model.Serializers
{
    public partial class XmlModelObjectSerializer
    {
        /// <summary>
        /// Requires xmlWriter to have a start tag still open for this element, because the
        /// namespace declarations below are written as attributes of that tag. Children appear in a
        /// fixed order, but DeserializeAsync does not depend on that order.
        /// </summary>
        async Task IXmlSerializer<DictationInfo>.SerializeAsync(DictationInfo element, XmlWriter xmlWriter)
        {
            // Declares xmlns:ShadowSync (and xmlns:UserFields on the next line) only when no
            // prefix for the namespace is in scope yet, so nested elements don't repeat the
            // declaration. These calls must come before the first child element, while attributes
            // can still be added to the open tag.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) { xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync); }
            if (xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null) { xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields); }
            // Null properties produce no element at all. On the read side, a missing element
            // leaves the property at its default from new DictationInfo(), so null survives a
            // round trip. An empty string is written as an empty element, and
            // ReadElementContentAsString turns that back into "", not null.
            if (element.AccountNumber != null)
            {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
            }

            // Appointment is written through ToString(), and the read side parses it back with
            // ReadElementContentAsUri. Client, DictationSource, DocumentType, Location,
            // PatientVisit and User follow the same write-and-parse pairing.
            if (null != element.Appointment)
            {
                xmlWriter.WriteElementString("Appointment", NAMESPACE_ShadowSync, element.Appointment.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.AppointmentDate.HasValue)
            {
                // The start tag is opened here and left open, so externalSerializer3 must write
                // the value and the end tag. The same serializer reads AppointmentDate and
                // DateDictated back, so changing it on one side means changing it on the other.
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
                await externalSerializer3.SerializeAsync(element.AppointmentDate, xmlWriter);
            }

            if (element.AudioFilePath != null)
            {
                xmlWriter.WriteElementString("AudioFilePath", NAMESPACE_ShadowSync, element.AudioFilePath.RemoveInvalidXmlCharacters());
            }

            if (null != element.Client)
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.Data != null)
            {
                // Data is the only child placed in the UserFields namespace. The reader looks for
                // it only under NAMESPACE_UserFields, so a Data element in the ShadowSync
                // namespace would be skipped.
                xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
                // The cast is needed because the UserFieldsConstruct serializer is an explicit
                // interface implementation on this same class and can't be called as an ordinary
                // member. Like this method, it is handed an open start tag.
                await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
            }

            if (element.DateDictated.HasValue)
            {
                xmlWriter.WriteStartElement("DateDictated", NAMESPACE_ShadowSync);
                await externalSerializer3.SerializeAsync(element.DateDictated, xmlWriter);
            }

            if (element.DictationLength.HasValue)
            {
                xmlWriter.WriteStartElement("DictationLength", NAMESPACE_ShadowSync);
                // DictationLength uses externalSerializer1, the same serializer DeserializeAsync
                // uses for this element; the two sides must stay paired.
                await externalSerializer1.SerializeAsync(element.DictationLength, xmlWriter);
            }

            if (null != element.DictationSource)
            {
                xmlWriter.WriteElementString("DictationSource", NAMESPACE_ShadowSync, element.DictationSource.ToString().RemoveInvalidXmlCharacters());
            }

            if (null != element.DocumentType)
            {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.Id.HasValue)
            {
                // Value-type fields such as Id and IsStat are written with ToString() directly,
                // without RemoveInvalidXmlCharacters, while string and reference fields are passed
                // through it.
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.Value.ToString());
            }

            if (element.InTouchFileRateId != null)
            {
                xmlWriter.WriteElementString("InTouchFileRateId", NAMESPACE_ShadowSync, element.InTouchFileRateId.RemoveInvalidXmlCharacters());
            }

            if (element.IsStat.HasValue)
            {
                // bool.ToString() produces "True" or "False". The read side parses this with
                // ReadElementContentAsNullableBoolean, as it does for EnableAssociateReplacement
                // and EnableSignatureReplacement.
                xmlWriter.WriteElementString("IsStat", NAMESPACE_ShadowSync, element.IsStat.Value.ToString());
            }

            if (null != element.Location)
            {
                xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.OrderNumber != null)
            {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_ShadowSync, element.OrderNumber.RemoveInvalidXmlCharacters());
            }

            if (element.Patient != null)
            {
                xmlWriter.WriteElementString("Patient", NAMESPACE_ShadowSync, element.Patient.RemoveInvalidXmlCharacters());
            }

            if (null != element.PatientVisit)
            {
                xmlWriter.WriteElementString("PatientVisit", NAMESPACE_ShadowSync, element.PatientVisit.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.ReceiptCode != null)
            {
                xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_ShadowSync, element.ReceiptCode.RemoveInvalidXmlCharacters());
            }

            if (element.SourceMachineName != null)
            {
                xmlWriter.WriteElementString("SourceMachineName", NAMESPACE_ShadowSync, element.SourceMachineName.RemoveInvalidXmlCharacters());
            }

            if (null != element.User)
            {
                xmlWriter.WriteElementString("User", NAMESPACE_ShadowSync, element.User.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.Comment != null)
            {
                xmlWriter.WriteElementString("Comment", NAMESPACE_ShadowSync, element.Comment.RemoveInvalidXmlCharacters());
            }

            if (element.EnableAssociateReplacement.HasValue)
            {
                xmlWriter.WriteElementString("EnableAssociateReplacement", NAMESPACE_ShadowSync, element.EnableAssociateReplacement.Value.ToString());
            }

            if (element.EnableSignatureReplacement.HasValue)
            {
                xmlWriter.WriteElementString("EnableSignatureReplacement", NAMESPACE_ShadowSync, element.EnableSignatureReplacement.Value.ToString());
            }

            if (element.Orders != null)
            {
                // Orders, Associates and Signers are each handed an open start tag. They use
                // internalSerializer15, 14 and 16, respectively, and DeserializeAsync reads each
                // with the same serializer.
                xmlWriter.WriteStartElement("Orders", NAMESPACE_ShadowSync);
                await internalSerializer15.SerializeAsync(element.Orders, xmlWriter);
            }

            if (element.Associates != null)
            {
                xmlWriter.WriteStartElement("Associates", NAMESPACE_ShadowSync);
                await internalSerializer14.SerializeAsync(element.Associates, xmlWriter);
            }

            if (element.Signers != null)
            {
                xmlWriter.WriteStartElement("Signers", NAMESPACE_ShadowSync);
                await internalSerializer16.SerializeAsync(element.Signers, xmlWriter);
            }

            if (element.PatientFullName != null)
            {
                xmlWriter.WriteElementString("PatientFullName", NAMESPACE_ShadowSync, element.PatientFullName.RemoveInvalidXmlCharacters());
            }

            if (element.Gender != null)
            {
                xmlWriter.WriteElementString("Gender", NAMESPACE_ShadowSync, element.Gender.RemoveInvalidXmlCharacters());
            }

            if (element.Birthdate.HasValue)
            {
                xmlWriter.WriteStartElement("Birthdate", NAMESPACE_ShadowSync);
                // Birthdate, AdmitDate and DischargeDate use externalSerializer0, while
                // AppointmentDate and DateDictated use externalSerializer3. A new date property
                // has to pick one and use it consistently on both sides.
                await externalSerializer0.SerializeAsync(element.Birthdate, xmlWriter);
            }

            if (element.AdmitDate.HasValue)
            {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter);
            }

            if (element.DischargeDate.HasValue)
            {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter);
            }

            if (element.Bed != null)
            {
                xmlWriter.WriteElementString("Bed", NAMESPACE_ShadowSync, element.Bed.RemoveInvalidXmlCharacters());
            }

            if (element.Floor != null)
            {
                xmlWriter.WriteElementString("Floor", NAMESPACE_ShadowSync, element.Floor.RemoveInvalidXmlCharacters());
            }

            // Closes the element whose start tag the caller opened. That tag carries the xmlns
            // attributes written at the top of the method.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader to be positioned at or before this element's start tag, and returns
        /// once its matching end tag has been consumed. This lets a parent loop continue with the
        /// next sibling. SkipAsync is used below, so the XmlReader must be created with
        /// XmlReaderSettings.Async set to true.
        /// </summary>
        async Task<DictationInfo> IXmlSerializer<DictationInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            // Every property not found in the XML keeps the default set by this constructor.
            DictationInfo data = new DictationInfo();
            // Read past the outer element
            if(!xmlReader.IsStartElement()) { throw new InvalidOperationException(); }
            // IsEmptyElement must be captured before Read(), because Read() moves the reader off
            // the start tag and the flag then describes a different node.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // For <DictationInfo/>, there is no content and no separate end tag, so the default
            // object is returned right after Read() steps past it. If Read() returns false, the
            // input has ended, and the same default object is returned.
            if (!xmlReader.Read() || isEmptyElement) { return data; }

            // Each case ends with continue, which applies to this while loop and not to the
            // switch. Every handled branch must move the reader forward, or the loop would see the
            // same node again.
            while (true)
            {
                switch(xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Elements are matched on both namespace URI and local name, so children
                        // may come in any order. If a name occurs twice, the later value
                        // overwrites the earlier one.
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {
                                    case "AccountNumber":
                                        {
                                            // ReadElementContentAsString reads the text and moves
                                            // past the element's end tag, leaving the reader on
                                            // the next sibling for the loop. It throws if the
                                            // element contains child elements.
                                            data.AccountNumber = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "Appointment":
                                        {
                                            // Like the other ReadElementContentAs helpers in this
                                            // switch, this call must leave the reader past the
                                            // element's end tag, so that the next pass of the loop
                                            // sees the following sibling.
                                            data.Appointment = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        }

                                    case "AppointmentDate":
                                        {
                                            // The nested serializer receives the reader on this
                                            // child's start tag and has to consume the child
                                            // through its end tag, the same contract this method
                                            // keeps with its own caller.
                                            data.AppointmentDate = await externalSerializer3.DeserializeAsync(xmlReader);
                                            continue;
                                        }

                                    case "AudioFilePath":
                                        {
                                            data.AudioFilePath = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "Client":
                                        {
                                            data.Client = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        }


                                    case "DateDictated":
                                        {
                                            data.DateDictated = await externalSerializer3.DeserializeAsync(xmlReader);
                                            continue;
                                        }

                                    case "DictationLength":
                                        {
                                            data.DictationLength = await externalSerializer1.DeserializeAsync(xmlReader);
                                            continue;
                                        }

                                    case "DictationSource":
                                        {
                                            data.DictationSource = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        }

                                    case "DocumentType":
                                        {
                                            data.DocumentType = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        }

                                    case "Id":
                                        {
                                            // Id is written as an int by ToString() and read back
                                            // with ReadElementContentAsNullableInt32. IsStat is
                                            // handled the same way below with
                                            // ReadElementContentAsNullableBoolean.
                                            data.Id = xmlReader.ReadElementContentAsNullableInt32();
                                            continue;
                                        }

                                    case "InTouchFileRateId":
                                        {
                                            data.InTouchFileRateId = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "IsStat":
                                        {
                                            data.IsStat = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        }

                                    case "Location":
                                        {
                                            data.Location = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        }

                                    case "OrderNumber":
                                        {
                                            data.OrderNumber = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "Patient":
                                        {
                                            data.Patient = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "PatientVisit":
                                        {
                                            data.PatientVisit = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        }

                                    case "ReceiptCode":
                                        {
                                            data.ReceiptCode = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "SourceMachineName":
                                        {
                                            data.SourceMachineName = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "User":
                                        {
                                            data.User = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        }

                                    case "Comment":
                                        {
                                            data.Comment = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "EnableAssociateReplacement":
                                        {
                                            data.EnableAssociateReplacement = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        }

                                    case "EnableSignatureReplacement":
                                        {
                                            data.EnableSignatureReplacement = xmlReader.ReadElementContentAsNullableBoolean();
                                            continue;
                                        }

                                    case "Orders":
                                        {
                                            data.Orders = await internalSerializer15.DeserializeAsync(xmlReader);
                                            continue;
                                        }

                                    case "Associates":
                                        {
                                            data.Associates = await internalSerializer14.DeserializeAsync(xmlReader);
                                            continue;
                                        }

                                    case "Signers":
                                        {
                                            data.Signers = await internalSerializer16.DeserializeAsync(xmlReader);
                                            continue;
                                        }

                                    case "PatientFullName":
                                        {
                                            data.PatientFullName = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "Gender":
                                        {
                                            data.Gender = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "Birthdate":
                                        {
                                            data.Birthdate = await externalSerializer0.DeserializeAsync(xmlReader);
                                            continue;
                                        }

                                    case "AdmitDate":
                                        {
                                            data.AdmitDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                            continue;
                                        }

                                    case "DischargeDate":
                                        {
                                            data.DischargeDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                            continue;
                                        }

                                    case "Bed":
                                        {
                                            data.Bed = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }

                                    case "Floor":
                                        {
                                            data.Floor = xmlReader.ReadElementContentAsString();
                                            continue;
                                        }


                                    // An unknown name in the ShadowSync namespace is skipped
                                    // together with its whole subtree. Input with extra fields
                                    // therefore still loads, and those fields are dropped.
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }

                            // In the UserFields namespace only Data is recognised. Any other
                            // element there is skipped.
                            case NAMESPACE_UserFields:
                                switch (xmlReader.LocalName)
                                {
                                    case "Data":
                                        // Calls this class's explicit UserFieldsConstruct
                                        // implementation through the interface, which then reads
                                        // the Data element through its end tag.
                                        data.Data = await (this as IXmlSerializer<UserFieldsConstruct>).DeserializeAsync(xmlReader);
                                        continue;
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }

                            // Elements from any other namespace are skipped entirely. This
                            // includes unqualified elements, whose NamespaceURI is the empty
                            // string.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }

                    // The first EndElement seen at this level belongs to the outer element,
                    // because every child element is fully consumed by its case. ReadEndElement
                    // consumes it and leaves the reader on the parent's next node.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;

                    // Text, whitespace, comments and other non-element nodes land here. For a node
                    // that is not an element, Skip behaves like a single Read, so the loop moves
                    // forward one node at a time.
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }



        /// <summary>
        /// Follows the same contract as the DictationInfo writer: the start tag is already open,
        /// only the ShadowSync namespace may need declaring, and WriteEndElement closes the
        /// element.
        /// </summary>
        async Task IXmlSerializer<DictationOrderInfo>.SerializeAsync(DictationOrderInfo element, XmlWriter xmlWriter)
        {
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) { xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync); }
            // Id is a reference that is null-checked and written via ToString(). DeserializeAsync
            // reads it back with ReadElementContentAsUri.
            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            // Closes the caller's start tag. When Id is null, this produces an element with no
            // children, which the reader turns into a DictationOrderInfo with a null Id.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Uses the same read loop as the DictationInfo reader, with Id as the only recognised
        /// child. Other children, other namespaces and non-element nodes are skipped, and the
        /// method returns after ReadEndElement.
        /// </summary>
        async Task<DictationOrderInfo> IXmlSerializer<DictationOrderInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            DictationOrderInfo data = new DictationOrderInfo();
            // Read past the outer element
            if (!xmlReader.IsStartElement()) { throw new InvalidOperationException(); }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // As above, the empty-element flag is taken before Read(). For <DictationOrderInfo/>,
            // a default object is returned without looking for a separate end tag.
            if (!xmlReader.Read() || isEmptyElement) { return data; }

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
                                    case "Id":
                                        {
                                            // Parses the text written by element.Id.ToString()
                                            // back into the Id property. If the same name occurs
                                            // more than once, the last value wins.
                                            data.Id = xmlReader.ReadElementContentAsUri();
                                            continue;
                                        }


                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }

                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }

                    // All children have been consumed, so this is the outer element's own end tag.
                    // Consuming it here leaves the reader positioned for the caller.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;

                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }



        /// <summary>
        /// Writes the inner content of a DictationAssociateInfo: identifiers, name parts, address
        /// and contact fields, and a primary flag. As with the other writers, the caller opens the
        /// start tag and this method closes it.
        /// </summary>
        async Task IXmlSerializer<DictationAssociateInfo>.SerializeAsync(DictationAssociateInfo element, XmlWriter xmlWriter)
        {
            // Only the ShadowSync namespace is declared here, since every child below is written
            // in that namespace.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null) { xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync); }
            // Id is null-checked as a reference and written through ToString() and
            // RemoveInvalidXmlCharacters. ClientId, AssociateId and DictationId below are nullable
            // values whose Value.ToString() is written as is.
            if (null != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            }

            if (element.ClientId.HasValue)
            {
                xmlWriter.WriteElementString("ClientId", NAMESPACE_ShadowSync, element.ClientId.Value.ToString());
            }

            if (element.AssociateId.HasValue)
            {
                xmlWriter.WriteElementString("AssociateId", NAMESPACE_ShadowSync, element.AssociateId.Value.ToString());
            }

            if (element.DictationId.HasValue)
            {
                xmlWriter.WriteElementString("DictationId", NAMESPACE_ShadowSync, element.DictationId.Value.ToString());
            }

            // Each string field is written only when it is non-null, after passing through
            // RemoveInvalidXmlCharacters. An empty string still produces an element, while null
            // produces none.
            if (element.AssociateClientCode != null)
            {
                xmlWriter.WriteElementString("AssociateClientCode", NAMESPACE_ShadowSync, element.AssociateClientCode.RemoveInvalidXmlCharacters());
            }

            if (element.NamePrefix != null)
            {
                xmlWriter.WriteElementString("NamePrefix", NAMESPACE_ShadowSync, element.NamePrefix.RemoveInvalidXmlCharacters());
            }

            if (element.NameFirst != null)
            {
                xmlWriter.WriteElementString("NameFirst", NAMESPACE_ShadowSync, element.NameFirst.RemoveInvalidXmlCharacters());
            }

            if (element.NameMiddle != null)
            {
                xmlWriter.WriteElementString("NameMiddle", NAMESPACE_ShadowSync, element.NameMiddle.RemoveInvalidXmlCharacters());
            }

            if (element.NameLast != null)
            {
                xmlWriter.WriteElementString("NameLast", NAMESPACE_ShadowSync, element.NameLast.RemoveInvalidXmlCharacters());
            }

            if (element.NameSuffix != null)
            {
                xmlWriter.WriteElementString("NameSuffix", NAMESPACE_ShadowSync, element.NameSuffix.RemoveInvalidXmlCharacters());
            }

            if (element.BusinessName != null)
            {
                xmlWriter.WriteElementString("BusinessName", NAMESPACE_ShadowSync, element.BusinessName.RemoveInvalidXmlCharacters());
            }

            if (element.Specialty != null)
            {
                xmlWriter.WriteElementString("Specialty", NAMESPACE_ShadowSync, element.Specialty.RemoveInvalidXmlCharacters());
            }

            if (element.Greeting != null)
            {
                xmlWriter.WriteElementString("Greeting", NAMESPACE_ShadowSync, element.Greeting.RemoveInvalidXmlCharacters());
            }

            if (element.Address1 != null)
            {
                xmlWriter.WriteElementString("Address1", NAMESPACE_ShadowSync, element.Address1.RemoveInvalidXmlCharacters());
            }

            if (element.Address2 != null)
            {
                xmlWriter.WriteElementString("Address2", NAMESPACE_ShadowSync, element.Address2.RemoveInvalidXmlCharacters());
            }

            if (element.Address3 != null)
            {
                xmlWriter.WriteElementString("Address3", NAMESPACE_ShadowSync, element.Address3.RemoveInvalidXmlCharacters());
            }

            if (element.City != null)
            {
                xmlWriter.WriteElementString("City", NAMESPACE_ShadowSync, element.City.RemoveInvalidXmlCharacters());
            }

            if (element.State != null)
            {
                xmlWriter.WriteElementString("State", NAMESPACE_ShadowSync, element.State.RemoveInvalidXmlCharacters());
            }

            if (element.ZipCode != null)
            {
                xmlWriter.WriteElementString("ZipCode", NAMESPACE_ShadowSync, element.ZipCode.RemoveInvalidXmlCharacters());
            }

            if (element.Phone != null)
            {
                xmlWriter.WriteElementString("Phone", NAMESPACE_ShadowSync, element.Phone.RemoveInvalidXmlCharacters());
            }

            if (element.IsPrimary.HasValue)
            {
                // IsPrimary is written as bool.ToString(), that is "True" or "False", and is
                // omitted when it has no value.
                xmlWriter.WriteElementString("IsPrimary", NAMESPACE_ShadowSync, element.IsPrimary.Value.ToString());
            }

            if (element.Fax != null)
            {
                xmlWriter.WriteElementString("Fax", NAMESPACE_ShadowSync, element.Fax.RemoveInvalidXmlCharacters());
            }

            if (element.Email != null)
            {
                xmlWriter.WriteElementString("Email", NAMESPACE_ShadowSync, element.Email.RemoveInvalidXmlCharacters());
            }

            if (element.AssociateCompany != null)
            {
                xmlWriter.WriteElementString("AssociateCompany", NAMESPACE_ShadowSync, element.AssociateCompany.RemoveInvalidXmlCharacters());
            }

            // Ends the element the caller opened, as the other SerializeAsync methods in this
            // class do.
            xmlWriter.WriteEndElement();
        }

    }
}
