/*
 * Converts WorkItem, Client, ClientUser and CompanyUser objects to and from XML through explicit
 * IXmlSerializer implementations on one partial serializer class: WorkItem has a reader,
 * CompanyUser a writer, and Client and ClientUser both. Each reader expects the XmlReader on the
 * object's start element. It assigns each child element in the ShadowSync namespace to a property
 * by local name, skips everything else, and returns after consuming the object's end tag. Nested
 * objects go to other implementations reached by casting this, or to serializer fields, and each
 * must leave the reader just past the element it read. Each writer expects its caller to have
 * opened the element already. It declares the ShadowSync prefix if needed, writes one child per
 * non-null property and closes the element itself, so a nested write opens a child element and
 * leaves closing it to the nested serializer.
 */
using System;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using Solridex.Core;
using Solridex.ShadowSync.Model;

namespace Solridex.ShadowSync.Model.Serializers
{
    #region Serializer

    public partial class XmlModelObjectSerializer
        : IXmlSerializer<WorkItem>
    {
        /// <summary>
        /// Builds a WorkItem from the element the reader is on. Children may come in any order. A
        /// repeated child overwrites the earlier value, and a missing one leaves the property as
        /// the new object had it. SkipAsync and the nested serializers are awaited, so the reader
        /// must allow async calls. On return the reader sits just after the WorkItem's end tag, or
        /// just after the tag itself for an empty element.
        /// </summary>
        async Task<WorkItem> IXmlSerializer<WorkItem>.DeserializeAsync(XmlReader xmlReader)
        {
            // Created up front so that an empty element or an early return still yields an object,
            // with no properties set from XML.
            WorkItem data = new WorkItem();
            // IsStartElement first moves past whitespace, comments and similar nodes. If the
            // reader is then not on an element, for example because it is on an end tag or at end
            // of input, reading cannot start.
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            // Captured before Read, because after Read the reader is on the next node and
            // IsEmptyElement would describe that node instead. For an empty WorkItem tag this is
            // true, Read steps past the tag and the method returns at once, because there is no
            // end tag to consume.
            var isEmpty = xmlReader.IsEmptyElement;

            // Read past the start element
            if (!xmlReader.Read() || isEmpty)
                return data;

            // Loop over the child elements...
            while (true)
            {
                // Each pass handles exactly one node at this depth. Every case either consumes a
                // whole child element or skips a node, so the next pass starts on the following
                // sibling or on the parent's end tag.
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Elements are matched on namespace URI, not on prefix. An unqualified
                        // Comments element therefore falls to the default branch and is skipped,
                        // even though its local name matches a case.
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {
                                    // The ReadElementContentAs calls consume the element from its
                                    // start tag to its end tag and leave the reader on the next
                                    // node, so the loop can continue without an extra Read.
                                    case "IsCompleted":
                                        data.IsCompleted = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "IsInvalidated":
                                        data.IsInvalidated = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "IsRepooled":
                                        data.IsRepooled = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "IsModified":
                                        data.IsModified = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "Client":
                                        data.Client = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "Author":
                                        data.Author = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "Location":
                                        data.Location = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "DocumentType":
                                        data.DocumentType = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "PatientLetter":
                                        data.PatientLetter = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "HeaderConfiguration":
                                        data.HeaderConfiguration = xmlReader.ReadElementContentAsUri();
                                        break;

                                    // DateDictated, AppointmentDate, DateDictationReceived,
                                    // DueDate, AdmitDate and DischargeDate all go through the
                                    // single externalSerializer0 field, so they share whatever
                                    // format it accepts. Like every delegated reader it must
                                    // consume the whole element, or the loop would misread the
                                    // remaining children.
                                    case "DateDictated":
                                        data.DateDictated = await externalSerializer0.DeserializeAsync(xmlReader);
                                        break;

                                    case "AppointmentDate":
                                        data.AppointmentDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                        break;

                                    case "Patient":
                                        // Casting this reaches the explicit
                                        // IXmlSerializer<Patient> implementation on this same
                                        // serializer instance, and explicit interface members
                                        // cannot be called without that cast. PoolSettings,
                                        // QARatingSettings, PatientVisit and Dictation use the
                                        // same pattern.
                                        data.Patient = await ((IXmlSerializer<Patient>)this).DeserializeAsync(xmlReader);
                                        break;

                                    // ReadElementContentAsString returns an empty string for an
                                    // empty Comments element. An empty element therefore gives "",
                                    // while an absent element leaves the property untouched, and
                                    // this holds for every string child.
                                    case "Comments":
                                        data.Comments = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "TranscriptionID":
                                        data.TranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "OriginalTranscriptionID":
                                        data.OriginalTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "AppendTranscriptionID":
                                        data.AppendTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "CorrectionTranscriptionID":
                                        data.CorrectionTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "Priority":
                                        data.Priority = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "DateDictationReceived":
                                        data.DateDictationReceived = await externalSerializer0.DeserializeAsync(xmlReader);
                                        break;

                                    case "DueDate":
                                        data.DueDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                        break;

                                    // DictationLength, TotalIdleTime, InitialIdleTime,
                                    // TotalActiveTime and DictationIndex share
                                    // externalSerializer1, which is a separate field from the one
                                    // used for the date children.
                                    case "DictationLength":
                                        data.DictationLength = await externalSerializer1.DeserializeAsync(xmlReader);
                                        break;

                                    case "ReceiptCode":
                                        data.ReceiptCode = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "WorkflowOverride":
                                        data.WorkflowOverride = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "IsMarkedForClientReview":
                                        data.IsMarkedForClientReview = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "IsMarkedForQA":
                                        data.IsMarkedForQA = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "QARatingsAreFeedbackOnly":
                                        data.QARatingsAreFeedbackOnly = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "WasSplit":
                                        data.WasSplit = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "ContentType":
                                        data.ContentType = xmlReader.ReadElementContentAsUri();
                                        break;

                                    case "TotalIdleTime":
                                        data.TotalIdleTime = await externalSerializer1.DeserializeAsync(xmlReader);
                                        break;

                                    case "InitialIdleTime":
                                        data.InitialIdleTime = await externalSerializer1.DeserializeAsync(xmlReader);
                                        break;

                                    case "TotalActiveTime":
                                        data.TotalActiveTime = await externalSerializer1.DeserializeAsync(xmlReader);
                                        break;

                                    case "AutoTextCharacters":
                                        data.AutoTextCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "TemplateQTVisibleCharacters":
                                        data.TemplateQTVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "TemplateQTNonVisibleCharacters":
                                        data.TemplateQTNonVisibleCharacters = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "DictationIndex":
                                        data.DictationIndex = await externalSerializer1.DeserializeAsync(xmlReader);
                                        break;

                                    case "Description":
                                        data.Description = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "AdmitDate":
                                        data.AdmitDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                        break;

                                    case "DischargeDate":
                                        data.DischargeDate = await externalSerializer0.DeserializeAsync(xmlReader);
                                        break;

                                    case "AccountNumber":
                                        data.AccountNumber = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "Bed":
                                        data.Bed = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "Floor":
                                        data.Floor = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "PatientLocation":
                                        data.PatientLocation = xmlReader.ReadElementContentAsString();
                                        break;

                                    // Tags, AdditionalAuthenticators, Associates,
                                    // OptionalVariables, QAFeedbackRatings and PatientOrders each
                                    // go to a different internalSerializer field. Each field
                                    // receives the reader on the child's start tag and must return
                                    // with the child fully consumed.
                                    case "Tags":
                                        data.Tags = await internalSerializer36.DeserializeAsync(xmlReader);
                                        break;

                                    case "AdditionalAuthenticators":
                                        data.AdditionalAuthenticators = await internalSerializer8.DeserializeAsync(xmlReader);
                                        break;

                                    case "Associates":
                                        data.Associates = await internalSerializer7.DeserializeAsync(xmlReader);
                                        break;

                                    case "OptionalVariables":
                                        data.OptionalVariables = await internalSerializer18.DeserializeAsync(xmlReader);
                                        break;

                                    case "QAFeedbackRatings":
                                        data.QAFeedbackRatings = await internalSerializer20.DeserializeAsync(xmlReader);
                                        break;

                                    case "PoolSettings":
                                        data.PoolSettings = await((IXmlSerializer<PoolSettings>)this).DeserializeAsync(xmlReader);
                                        break;

                                    case "QARatingSettings":
                                        data.QARatingSettings = await((IXmlSerializer<QARatingSettings>)this).DeserializeAsync(xmlReader);
                                        break;

                                    case "Initials":
                                        data.Initials = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "PatientVisit":
                                        data.PatientVisit = await((IXmlSerializer<PatientVisit>)this).DeserializeAsync(xmlReader);
                                        break;

                                    case "PatientOrders":
                                        data.PatientOrders = await internalSerializer19.DeserializeAsync(xmlReader);
                                        break;

                                    case "Dictation":
                                        data.Dictation = await((IXmlSerializer<DictationInfo>)this).DeserializeAsync(xmlReader);
                                        break;

                                    case "AudioPlayed":
                                        data.AudioPlayed = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    case "AudioPlayedFully":
                                        data.AudioPlayedFully = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                        // Unrecognised local names in the ShadowSync namespace are
                                        // skipped together with their whole subtree rather than
                                        // rejected, so extra elements do not stop the read.
                                        default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }
                                break;
                            // A second namespace is accepted at this level, but only for its Data
                            // element, which fills data.Data through the UserFieldsConstruct
                            // serializer. Any other element in that namespace is skipped.
                            case "http://solridex.com/Transcription/LegacyUserFields":
                                if(xmlReader.LocalName == "Data")
                                    data.Data = await((IXmlSerializer<UserFieldsConstruct>)this).DeserializeAsync(xmlReader);
                                else
                                    await xmlReader.SkipAsync();
                                break;
                            // Elements from any other namespace are skipped whole, including their
                            // descendants.
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }
                        break;

                    // Every child was consumed above, so the first end tag seen here is the
                    // WorkItem's own. ReadEndElement consumes it, and the caller continues on the
                    // next sibling.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;

                    // Text, whitespace, comments and other non-element nodes directly inside the
                    // WorkItem are stepped over and discarded.
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
    }

    public partial class XmlModelObjectSerializer
        : IXmlSerializer<Client>
    {
        /// <summary>
        /// Writes a Client's children and closes its element. The caller must already have called
        /// WriteStartElement for the Client, because the namespace attribute below can only follow
        /// an open start tag and the final WriteEndElement closes that caller-opened element.
        /// Children come out in a fixed order, Id through InTouchGreeting. A null property produces
        /// no element, so on reading that property stays as a new Client has it.
        /// </summary>
        async Task IXmlSerializer<Client>.SerializeAsync(Client element, XmlWriter xmlWriter)
        {
            // Declares xmlns:ShadowSync on the open element only when no prefix is in scope for
            // the namespace. When Client is written inside an outer element that already declared
            // it, no duplicate appears, and child elements pick up the ShadowSync prefix. This
            // must run before any child is written, because attributes are only allowed directly
            // after the start tag.
            if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns",
                                               "ShadowSync", null,
                                               NAMESPACE_ShadowSync);

            // Id is written with ToString and read back with ReadElementContentAsUri. String
            // values pass through RemoveInvalidXmlCharacters, while the booleans and integers
            // below are written with ToString directly.
            if (null != element.Id)
                xmlWriter.WriteElementString("Id",
                                             NAMESPACE_ShadowSync,
                                             element.Id.ToString().RemoveInvalidXmlCharacters());

            if (element.Code != null)
                xmlWriter.WriteElementString("Code",
                                             NAMESPACE_ShadowSync,
                                             element.Code.RemoveInvalidXmlCharacters());

            if (element.Name != null)
                xmlWriter.WriteElementString("Name",
                                             NAMESPACE_ShadowSync,
                                             element.Name.RemoveInvalidXmlCharacters());

            // Value is only read after HasValue is checked, so a null IsActive writes nothing at
            // all rather than an empty element.
            if (element.IsActive.HasValue)
                xmlWriter.WriteElementString("IsActive",
                                             NAMESPACE_ShadowSync,
                                             element.IsActive.Value.ToString());

            // Opens the Address element and leaves it open, because the matching WriteEndElement
            // is expected from the AddressConstruct serializer, just as this method closes the
            // element its own caller opened. Without that close, every later child would nest
            // inside Address.
            if (element.Address != null)
            {
                xmlWriter.WriteStartElement("Address", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<AddressConstruct>)this).SerializeAsync(element.Address, xmlWriter);
            }

            if (element.ClientId.HasValue)
                xmlWriter.WriteElementString("ClientId",
                                             NAMESPACE_ShadowSync,
                                             element.ClientId.Value.ToString());

            if (element.InTouchSuspendedAutoUploadHours.HasValue)
                xmlWriter.WriteElementString("InTouchSuspendedAutoUploadHours",
                                             NAMESPACE_ShadowSync,
                                             element.InTouchSuspendedAutoUploadHours.Value.ToString());

            if (element.InTouchGreeting != null)
                xmlWriter.WriteElementString("InTouchGreeting",
                                             NAMESPACE_ShadowSync,
                                             element.InTouchGreeting.RemoveInvalidXmlCharacters());

            // Closes the element the caller opened, which returns the writer to the caller's
            // level, ready for the next sibling.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads a Client with the same loop as the WorkItem reader. The reader arrives on the
        /// start tag and leaves past the end tag, ShadowSync children are matched by local name in
        /// any order, and everything else is skipped. Only Address is delegated, to the
        /// AddressConstruct reader.
        /// </summary>
        async Task<Client> IXmlSerializer<Client>.DeserializeAsync(XmlReader xmlReader)
        {
            Client data = new Client();
            if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
            var isEmpty = xmlReader.IsEmptyElement;

            // Read past the start element
            if (!xmlReader.Read() || isEmpty)
                return data;

            // Loop over the child elements...
            while (true)
            {
                // Trace for a Client holding Code "A1", a comment, then Name "N", all in the
                // ShadowSync namespace. Read lands on Code, which yields "A1". The comment falls
                // to the outer default and is skipped, and Name yields "N". The end tag then
                // returns the Client with Id, Address and the rest left unset.
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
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

                                    case "IsActive":
                                        data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                        break;

                                    // The AddressConstruct reader gets the reader on the Address
                                    // start tag and must return just after its end tag. If it
                                    // stopped short, the loop would treat Address's inner nodes as
                                    // Client children.
                                    case "Address":
                                        data.Address = await ((IXmlSerializer<AddressConstruct>)this).DeserializeAsync(xmlReader);
                                        break;

                                    case "ClientId":
                                        data.ClientId = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "InTouchSuspendedAutoUploadHours":
                                        data.InTouchSuspendedAutoUploadHours = xmlReader.ReadElementContentAsNullableInt32();
                                        break;

                                    case "InTouchGreeting":
                                        data.InTouchGreeting = xmlReader.ReadElementContentAsString();
                                        break;

                                    default:
                                        await xmlReader.SkipAsync();
                                        break;
                                }

                                break;
                            // Unlike the WorkItem reader, this one recognises no second namespace,
                            // so all non-ShadowSync elements are skipped.
                            default:
                                await xmlReader.SkipAsync();
                                break;
                        }

                        break;

                    // Consumes the Client's end tag, leaving the caller's reader on whatever
                    // follows it.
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

    public partial class XmlModelObjectSerializer
            : IXmlSerializer<ClientUser>
        {
            /// <summary>
            /// Writes a ClientUser's children, Id through UserLogin in that order, into an element
            /// the caller has already opened, then closes that element. Null properties are
            /// omitted, so on reading they keep whatever a new ClientUser holds.
            /// </summary>
            async Task IXmlSerializer<ClientUser>.SerializeAsync(ClientUser element, XmlWriter xmlWriter)
            {
                // Uses the same conditional prefix declaration as the Client writer, so nothing is
                // added when ClientUser is nested inside an element that already declared the
                // prefix.
                if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                    xmlWriter.WriteAttributeString("xmlns",
                                                   "ShadowSync", null,
                                                   NAMESPACE_ShadowSync);

                if (null != element.Id)
                    xmlWriter.WriteElementString("Id",
                                                 NAMESPACE_ShadowSync,
                                                 element.Id.ToString().RemoveInvalidXmlCharacters());

                // Name is a nested NameConstruct rather than a string. Its element is opened here,
                // and the NameConstruct serializer writes the children and closes it.
                if (element.Name != null)
                {
                    xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
                    await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
                }

                if (element.ClientCode != null)
                    xmlWriter.WriteElementString("ClientCode",
                                                 NAMESPACE_ShadowSync,
                                                 element.ClientCode.RemoveInvalidXmlCharacters());

                if (element.DictationId != null)
                    xmlWriter.WriteElementString("DictationId",
                                                 NAMESPACE_ShadowSync,
                                                 element.DictationId.RemoveInvalidXmlCharacters());

                if (element.UserName != null)
                    xmlWriter.WriteElementString("UserName",
                                                 NAMESPACE_ShadowSync,
                                                 element.UserName.RemoveInvalidXmlCharacters());

                // Like Id, WorklistSchedulingResource is checked against null, written as text via
                // ToString and read back as a Uri.
                if (null != element.WorklistSchedulingResource)
                    xmlWriter.WriteElementString("WorklistSchedulingResource",
                                                 NAMESPACE_ShadowSync,
                                                 element.WorklistSchedulingResource.ToString().RemoveInvalidXmlCharacters());

                if (element.UserLogin != null)
                    xmlWriter.WriteElementString("UserLogin",
                                                 NAMESPACE_ShadowSync,
                                                 element.UserLogin.RemoveInvalidXmlCharacters());

                // Closes the caller-opened ClientUser element.
                xmlWriter.WriteEndElement();
            }

            /// <summary>
            /// Reads a ClientUser from the element under the reader, using the same start-tag
            /// check, empty-element shortcut and child loop as the Client reader. The reader ends
            /// just past the ClientUser's end tag.
            /// </summary>
            async Task<ClientUser> IXmlSerializer<ClientUser>.DeserializeAsync(XmlReader xmlReader)
            {
                ClientUser data = new ClientUser();
                if (!xmlReader.IsStartElement()) throw new InvalidOperationException();
                // Must be captured before Read. For an empty ClientUser tag it is true, and
                // returning right after Read is correct because an empty element has no end tag
                // for ReadEndElement to consume.
                var isEmpty = xmlReader.IsEmptyElement;

                // Read past the start element
                if (!xmlReader.Read() || isEmpty)
                    return data;

                // Loop over the child elements...
                while (true)
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI)
                            {
                                case NAMESPACE_ShadowSync:
                                    // Every element name the writer above emits has a matching
                                    // case here, and the reader skips any name the writer never
                                    // produces.
                                    switch (xmlReader.LocalName)
                                    {
                                        case "Id":
                                            data.Id = xmlReader.ReadElementContentAsUri();
                                            break;

                                        // Hands the nested Name element to the NameConstruct
                                        // reader, which must leave the reader after Name's end
                                        // tag.
                                        case "Name":
                                            data.Name = await ((IXmlSerializer<NameConstruct>)this).DeserializeAsync(xmlReader);
                                            break;

                                        case "ClientCode":
                                            data.ClientCode = xmlReader.ReadElementContentAsString();
                                            break;

                                        case "DictationId":
                                            data.DictationId = xmlReader.ReadElementContentAsString();
                                            break;

                                        case "UserName":
                                            data.UserName = xmlReader.ReadElementContentAsString();
                                            break;

                                        case "WorklistSchedulingResource":
                                            data.WorklistSchedulingResource = xmlReader.ReadElementContentAsUri();
                                            break;

                                        case "UserLogin":
                                            data.UserLogin = xmlReader.ReadElementContentAsString();
                                            break;

                                        default:
                                        await xmlReader.SkipAsync();
                                            break;
                                    }

                                    break;
                                default:
                                    await xmlReader.SkipAsync();
                                    break;
                            }

                            break;

                        // Reached only after all children are consumed, so this end tag is the
                        // ClientUser's own.
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            return data;

                        // Non-element nodes between children, such as whitespace from indented
                        // output, are skipped.
                        default:
                        await xmlReader.SkipAsync();
                            break;
                    }
                }
            }
        }

        public partial class XmlModelObjectSerializer
            : IXmlSerializer<CompanyUser>
        {
            /// <summary>
            /// Writes a CompanyUser's children into an element the caller opened, then closes it.
            /// The children are UserName, a nested Name, UserId, PasswordDaysLeft, Email, Phone1
            /// and Phone2, and each is written only when its property is non-null. The caller must
            /// have just called WriteStartElement, for the same reasons as with the Client writer.
            /// </summary>
            async Task IXmlSerializer<CompanyUser>.SerializeAsync(CompanyUser element, XmlWriter xmlWriter)
            {
                // Declares the ShadowSync prefix on the CompanyUser element only if it is not
                // already in scope. It comes before the children because attributes must directly
                // follow the start tag.
                if(xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                    xmlWriter.WriteAttributeString("xmlns",
                                                   "ShadowSync", null,
                                                   NAMESPACE_ShadowSync);

                if (element.UserName != null)
                    xmlWriter.WriteElementString("UserName",
                                                 NAMESPACE_ShadowSync,
                                                 element.UserName.RemoveInvalidXmlCharacters());

                // The NameConstruct serializer closes the Name element opened here, so no
                // WriteEndElement follows it.
                if (element.Name != null)
                {
                    xmlWriter.WriteStartElement("Name", NAMESPACE_ShadowSync);
                    await ((IXmlSerializer<NameConstruct>)this).SerializeAsync(element.Name, xmlWriter);
                }

                // Integers are written with ToString and do not pass through
                // RemoveInvalidXmlCharacters. A null UserId or PasswordDaysLeft writes no element.
                if (element.UserId.HasValue)
                    xmlWriter.WriteElementString("UserId",
                                                 NAMESPACE_ShadowSync,
                                                 element.UserId.Value.ToString());

                if (element.PasswordDaysLeft.HasValue)
                    xmlWriter.WriteElementString("PasswordDaysLeft",
                                                 NAMESPACE_ShadowSync,
                                                 element.PasswordDaysLeft.Value.ToString());

                if (element.Email != null)
                    xmlWriter.WriteElementString("Email",
                                                 NAMESPACE_ShadowSync,
                                                 element.Email.RemoveInvalidXmlCharacters());

                if (element.Phone1 != null)
                    xmlWriter.WriteElementString("Phone1",
                                                 NAMESPACE_ShadowSync,
                                                 element.Phone1.RemoveInvalidXmlCharacters());

                if (element.Phone2 != null)
                    xmlWriter.WriteElementString("Phone2",
                                                 NAMESPACE_ShadowSync,
                                                 element.Phone2.RemoveInvalidXmlCharacters());

                // Closes the caller-opened CompanyUser element, so callers must not close it
                // again.
                xmlWriter.WriteEndElement();
            }
    }

    #endregion
}
