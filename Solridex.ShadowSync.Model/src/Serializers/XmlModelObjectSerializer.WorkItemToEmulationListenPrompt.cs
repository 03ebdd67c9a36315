/*
 * Writes and reads XML for work items, address labels, dictation associates and signers, devices
 * with their folder trees, document service jobs and emulation listen prompts, and holds the
 * child-reading loop those readers share. Each writer declares the ShadowSync prefix on the
 * element the caller opened if it is not yet in scope. It then writes each set member as a child
 * in a fixed order, hands nested objects and lists to other serializers after opening their
 * element, and closes the caller's element at the end. Each reader creates an empty object and
 * runs ReadChildrenAsync, whose callback matches a child by local name, reads it into the object,
 * and reports whether it took it. Unmatched children are skipped, so child order does not matter
 * on reading.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using Solridex.Core;

namespace Solridex.ShadowSync.Model.Serializers
{
    /// <summary>
    /// The members that no piece of this class and no XmlModelSerializer method holds, written to
    /// the element names of the readers and lists that call them.
    /// </summary>
    public partial class XmlModelObjectSerializer
    {
        // Writes every set member of a work item under the element the caller opened, and closes
        // it. The names are the ones the WorkItem reader takes; Data goes in the UserFields
        // namespace.
        async Task IXmlSerializer<WorkItem>.SerializeAsync(WorkItem element, XmlWriter xmlWriter)
        {
            // This has to run before any child is written, because an attribute can only be added
            // while the caller's start tag is still open. Once the prefix is declared here, every
            // child in that namespace can reuse it instead of carrying its own declaration.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // The Data test keeps the UserFields declaration off work items that will have no Data
            // child. When an enclosing element already declared a prefix for it, LookupPrefix
            // finds it and nothing is added.
            if (element.Data != null && xmlWriter.LookupPrefix(NAMESPACE_UserFields) == null)
                xmlWriter.WriteAttributeString("xmlns", "UserFields", null, NAMESPACE_UserFields);
            // bool.ToString writes True or False. A flag with no value writes no element at all.
            if (element.IsCompleted.HasValue)
                xmlWriter.WriteElementString("IsCompleted", NAMESPACE_ShadowSync, element.IsCompleted.Value.ToString());
            if (element.IsInvalidated.HasValue)
                xmlWriter.WriteElementString("IsInvalidated", NAMESPACE_ShadowSync, element.IsInvalidated.Value.ToString());
            if (element.IsRepooled.HasValue)
                xmlWriter.WriteElementString("IsRepooled", NAMESPACE_ShadowSync, element.IsRepooled.Value.ToString());
            if (element.IsModified.HasValue)
                xmlWriter.WriteElementString("IsModified", NAMESPACE_ShadowSync, element.IsModified.Value.ToString());
            // Reference members such as Client are written through ToString and then
            // RemoveInvalidXmlCharacters, the same two steps WriteUri in XmlWriterExtensions
            // applies to a Uri.
            if (element.Client != null)
                xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
            if (element.Author != null)
                xmlWriter.WriteElementString("Author", NAMESPACE_ShadowSync, element.Author.ToString().RemoveInvalidXmlCharacters());
            if (element.Location != null)
                xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
            if (element.DocumentType != null)
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
            if (element.PatientLetter != null)
                xmlWriter.WriteElementString("PatientLetter", NAMESPACE_ShadowSync, element.PatientLetter.ToString().RemoveInvalidXmlCharacters());
            if (element.HeaderConfiguration != null)
                xmlWriter.WriteElementString("HeaderConfiguration", NAMESPACE_ShadowSync, element.HeaderConfiguration.ToString().RemoveInvalidXmlCharacters());
            if (element.DateDictated != null)
            {
                // Only the start tag is written here. By the class rule, externalSerializer0
                // writes the date and closes DateDictated, so no WriteEndElement follows; the
                // other dates below take the same path.
                xmlWriter.WriteStartElement("DateDictated", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.DateDictated, xmlWriter);
            }
            if (element.AppointmentDate != null)
            {
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            if (element.Data != null)
            {
                // Data is the only member in the UserFields namespace, which is why its prefix was
                // declared above. Its content and end tag come from this class's
                // UserFieldsConstruct serializer.
                xmlWriter.WriteStartElement("Data", NAMESPACE_UserFields);
                await ((IXmlSerializer<UserFieldsConstruct>)this).SerializeAsync(element.Data, xmlWriter);
            }
            // Strings are tested only for null, so an empty Comments string still gives an empty
            // Comments element.
            if (element.Comments != null)
                xmlWriter.WriteElementString("Comments", NAMESPACE_ShadowSync, element.Comments.RemoveInvalidXmlCharacters());
            // The transcription IDs and Priority are nullable values, written with ToString only
            // when they have one. For example, a TranscriptionID of 42 becomes a TranscriptionID
            // element with the text 42.
            if (element.TranscriptionID.HasValue)
                xmlWriter.WriteElementString("TranscriptionID", NAMESPACE_ShadowSync, element.TranscriptionID.Value.ToString());
            if (element.OriginalTranscriptionID.HasValue)
                xmlWriter.WriteElementString("OriginalTranscriptionID", NAMESPACE_ShadowSync, element.OriginalTranscriptionID.Value.ToString());
            if (element.AppendTranscriptionID.HasValue)
                xmlWriter.WriteElementString("AppendTranscriptionID", NAMESPACE_ShadowSync, element.AppendTranscriptionID.Value.ToString());
            if (element.CorrectionTranscriptionID.HasValue)
                xmlWriter.WriteElementString("CorrectionTranscriptionID", NAMESPACE_ShadowSync, element.CorrectionTranscriptionID.Value.ToString());
            if (element.Priority.HasValue)
                xmlWriter.WriteElementString("Priority", NAMESPACE_ShadowSync, element.Priority.Value.ToString());
            if (element.DateDictationReceived != null)
            {
                xmlWriter.WriteStartElement("DateDictationReceived", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.DateDictationReceived, xmlWriter);
            }
            if (element.DueDate != null)
            {
                xmlWriter.WriteStartElement("DueDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.DueDate, xmlWriter);
            }
            if (element.DictationLength != null)
            {
                // Durations go through externalSerializer1, the TimeSpanSerializer that
                // ReadElementContentAsAtomTimeSpan also uses. DictationLength, the three idle and
                // active times, and DictationIndex therefore share one text form.
                xmlWriter.WriteStartElement("DictationLength", NAMESPACE_ShadowSync);
                await externalSerializer1.SerializeAsync(element.DictationLength, xmlWriter);
            }
            // ReceiptCode is a plain string, so it needs no ToString before
            // RemoveInvalidXmlCharacters.
            if (element.ReceiptCode != null)
                xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_ShadowSync, element.ReceiptCode.RemoveInvalidXmlCharacters());
            if (element.WorkflowOverride != null)
                xmlWriter.WriteElementString("WorkflowOverride", NAMESPACE_ShadowSync, element.WorkflowOverride.ToString().RemoveInvalidXmlCharacters());
            if (element.IsMarkedForClientReview.HasValue)
                xmlWriter.WriteElementString("IsMarkedForClientReview", NAMESPACE_ShadowSync, element.IsMarkedForClientReview.Value.ToString());
            if (element.IsMarkedForQA.HasValue)
                xmlWriter.WriteElementString("IsMarkedForQA", NAMESPACE_ShadowSync, element.IsMarkedForQA.Value.ToString());
            if (element.QARatingsAreFeedbackOnly.HasValue)
                xmlWriter.WriteElementString("QARatingsAreFeedbackOnly", NAMESPACE_ShadowSync, element.QARatingsAreFeedbackOnly.Value.ToString());
            if (element.WasSplit.HasValue)
                xmlWriter.WriteElementString("WasSplit", NAMESPACE_ShadowSync, element.WasSplit.Value.ToString());
            if (element.ContentType != null)
                xmlWriter.WriteElementString("ContentType", NAMESPACE_ShadowSync, element.ContentType.ToString().RemoveInvalidXmlCharacters());
            if (element.TotalIdleTime != null)
            {
                xmlWriter.WriteStartElement("TotalIdleTime", NAMESPACE_ShadowSync);
                await externalSerializer1.SerializeAsync(element.TotalIdleTime, xmlWriter);
            }
            if (element.InitialIdleTime != null)
            {
                xmlWriter.WriteStartElement("InitialIdleTime", NAMESPACE_ShadowSync);
                await externalSerializer1.SerializeAsync(element.InitialIdleTime, xmlWriter);
            }
            if (element.TotalActiveTime != null)
            {
                xmlWriter.WriteStartElement("TotalActiveTime", NAMESPACE_ShadowSync);
                await externalSerializer1.SerializeAsync(element.TotalActiveTime, xmlWriter);
            }
            // The character counts are nullable values and, like the IDs, are not passed through
            // RemoveInvalidXmlCharacters.
            if (element.AutoTextCharacters.HasValue)
                xmlWriter.WriteElementString("AutoTextCharacters", NAMESPACE_ShadowSync, element.AutoTextCharacters.Value.ToString());
            if (element.TemplateQTVisibleCharacters.HasValue)
                xmlWriter.WriteElementString("TemplateQTVisibleCharacters", NAMESPACE_ShadowSync, element.TemplateQTVisibleCharacters.Value.ToString());
            if (element.TemplateQTNonVisibleCharacters.HasValue)
                xmlWriter.WriteElementString("TemplateQTNonVisibleCharacters", NAMESPACE_ShadowSync, element.TemplateQTNonVisibleCharacters.Value.ToString());
            if (element.DictationIndex != null)
            {
                xmlWriter.WriteStartElement("DictationIndex", NAMESPACE_ShadowSync);
                await externalSerializer1.SerializeAsync(element.DictationIndex, xmlWriter);
            }
            if (element.Description != null)
                xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
            // AdmitDate and DischargeDate use the same RFC3339Serializer instance as DateDictated.
            if (element.AdmitDate != null)
            {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter);
            }
            if (element.DischargeDate != null)
            {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_ShadowSync);
                await externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter);
            }
            if (element.AccountNumber != null)
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_ShadowSync, element.AccountNumber.RemoveInvalidXmlCharacters());
            if (element.Bed != null)
                xmlWriter.WriteElementString("Bed", NAMESPACE_ShadowSync, element.Bed.RemoveInvalidXmlCharacters());
            if (element.Floor != null)
                xmlWriter.WriteElementString("Floor", NAMESPACE_ShadowSync, element.Floor.RemoveInvalidXmlCharacters());
            if (element.PatientLocation != null)
                xmlWriter.WriteElementString("PatientLocation", NAMESPACE_ShadowSync, element.PatientLocation.RemoveInvalidXmlCharacters());
            // Tags goes through internalSerializer36, an __InternalSerializer33 whose reader, at
            // the end of this file, takes each ShadowSync Item child as a Uri.
            // DocumentServiceJob.Tags uses internalSerializer30 instead.
            if (element.Tags != null)
            {
                xmlWriter.WriteStartElement("Tags", NAMESPACE_ShadowSync);
                await internalSerializer36.SerializeAsync(element.Tags, xmlWriter);
            }
            // AdditionalAuthenticators is handed to internalSerializer8, the List<Authentication>
            // serializer, after its list element is opened here.
            if (element.AdditionalAuthenticators != null)
            {
                xmlWriter.WriteStartElement("AdditionalAuthenticators", NAMESPACE_ShadowSync);
                await internalSerializer8.SerializeAsync(element.AdditionalAuthenticators, xmlWriter);
            }
            // Each list member follows the same steps: open the list element, then let the list
            // serializer write the items and, by the class rule, close the list element.
            if (element.Associates != null)
            {
                xmlWriter.WriteStartElement("Associates", NAMESPACE_ShadowSync);
                await internalSerializer7.SerializeAsync(element.Associates, xmlWriter);
            }
            if (element.OptionalVariables != null)
            {
                xmlWriter.WriteStartElement("OptionalVariables", NAMESPACE_ShadowSync);
                await internalSerializer18.SerializeAsync(element.OptionalVariables, xmlWriter);
            }
            if (element.QAFeedbackRatings != null)
            {
                xmlWriter.WriteStartElement("QAFeedbackRatings", NAMESPACE_ShadowSync);
                await internalSerializer20.SerializeAsync(element.QAFeedbackRatings, xmlWriter);
            }
            // The casts are needed because the PoolSettings, QARatingSettings, Patient,
            // PatientVisit and DictationInfo serializers are explicit interface implementations of
            // this class.
            if (element.PoolSettings != null)
            {
                xmlWriter.WriteStartElement("PoolSettings", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<PoolSettings>)this).SerializeAsync(element.PoolSettings, xmlWriter);
            }
            if (element.QARatingSettings != null)
            {
                xmlWriter.WriteStartElement("QARatingSettings", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<QARatingSettings>)this).SerializeAsync(element.QARatingSettings, xmlWriter);
            }
            if (element.Patient != null)
            {
                xmlWriter.WriteStartElement("Patient", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<Patient>)this).SerializeAsync(element.Patient, xmlWriter);
            }
            // PatientVisit reaches the writer that forwards to
            // modelSerializer.WritePatientVisitAsync and then closes this PatientVisit element.
            if (element.PatientVisit != null)
            {
                xmlWriter.WriteStartElement("PatientVisit", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<PatientVisit>)this).SerializeAsync(element.PatientVisit, xmlWriter);
            }
            if (element.PatientOrders != null)
            {
                xmlWriter.WriteStartElement("PatientOrders", NAMESPACE_ShadowSync);
                await internalSerializer19.SerializeAsync(element.PatientOrders, xmlWriter);
            }
            if (element.Initials != null)
                xmlWriter.WriteElementString("Initials", NAMESPACE_ShadowSync, element.Initials.RemoveInvalidXmlCharacters());
            if (element.Dictation != null)
            {
                xmlWriter.WriteStartElement("Dictation", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<DictationInfo>)this).SerializeAsync(element.Dictation, xmlWriter);
            }
            // AudioPlayed and AudioPlayedFully are the last members written, so they end up just
            // before the work item's end tag.
            if (element.AudioPlayed.HasValue)
                xmlWriter.WriteElementString("AudioPlayed", NAMESPACE_ShadowSync, element.AudioPlayed.Value.ToString());
            if (element.AudioPlayedFully.HasValue)
                xmlWriter.WriteElementString("AudioPlayedFully", NAMESPACE_ShadowSync, element.AudioPlayedFully.Value.ToString());
            // This closes the caller's work item element. Each nested writer above has already
            // closed its own element, so this end tag pairs with the caller's start tag.
            xmlWriter.WriteEndElement();
        }

        // Writes the labels that the AddressConfiguration reader takes.
        async Task IXmlSerializer<AddressConfiguration>.SerializeAsync(AddressConfiguration element, XmlWriter xmlWriter)
        {
            // Same prefix check as in every writer here, and it must come before the first child
            // element.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Each of the eight labels is written only when not null, in the order Address1 to
            // Address3, City, State, Zip, Company, Country.
            if (element.Address1Label != null)
                xmlWriter.WriteElementString("Address1Label", NAMESPACE_ShadowSync, element.Address1Label.RemoveInvalidXmlCharacters());
            if (element.Address2Label != null)
                xmlWriter.WriteElementString("Address2Label", NAMESPACE_ShadowSync, element.Address2Label.RemoveInvalidXmlCharacters());
            if (element.Address3Label != null)
                xmlWriter.WriteElementString("Address3Label", NAMESPACE_ShadowSync, element.Address3Label.RemoveInvalidXmlCharacters());
            if (element.CityLabel != null)
                xmlWriter.WriteElementString("CityLabel", NAMESPACE_ShadowSync, element.CityLabel.RemoveInvalidXmlCharacters());
            if (element.StateLabel != null)
                xmlWriter.WriteElementString("StateLabel", NAMESPACE_ShadowSync, element.StateLabel.RemoveInvalidXmlCharacters());
            if (element.ZipLabel != null)
                xmlWriter.WriteElementString("ZipLabel", NAMESPACE_ShadowSync, element.ZipLabel.RemoveInvalidXmlCharacters());
            if (element.CompanyLabel != null)
                xmlWriter.WriteElementString("CompanyLabel", NAMESPACE_ShadowSync, element.CompanyLabel.RemoveInvalidXmlCharacters());
            if (element.CountryLabel != null)
                xmlWriter.WriteElementString("CountryLabel", NAMESPACE_ShadowSync, element.CountryLabel.RemoveInvalidXmlCharacters());
            // Closes the element the caller opened.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads one associate from the element the reader is on. Members whose child element is
        /// absent keep the values the DictationAssociateInfo constructor gives them.
        /// </summary>
        async Task<DictationAssociateInfo> IXmlSerializer<DictationAssociateInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new DictationAssociateInfo();
            // ReadChildrenAsync returns this same data instance once the end tag is consumed; the
            // lambda fills it through the captured variable.
            return await ReadChildrenAsync(xmlReader, data, async localName =>
            {
                // The switch matches on local name only, because ReadChildrenAsync has already
                // limited children to the ShadowSync namespace.
                switch (localName)
                {
                    // Each case reads the whole child element and returns true. Returning true
                    // without consuming the child would bring the same element round again.
                    case "Id":
                        data.Id = xmlReader.ReadElementContentAsUri();
                        return true;
                    case "ClientId":
                        // The numeric IDs are read as nullable Int32 values.
                        data.ClientId = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    case "AssociateId":
                        data.AssociateId = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    case "DictationId":
                        data.DictationId = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    // AssociateClientCode and the name, address and contact fields below are plain
                    // strings, taken as written.
                    case "AssociateClientCode":
                        data.AssociateClientCode = xmlReader.ReadElementContentAsString();
                        return true;
                    case "NamePrefix":
                        data.NamePrefix = xmlReader.ReadElementContentAsString();
                        return true;
                    case "NameFirst":
                        data.NameFirst = xmlReader.ReadElementContentAsString();
                        return true;
                    case "NameMiddle":
                        data.NameMiddle = xmlReader.ReadElementContentAsString();
                        return true;
                    case "NameLast":
                        data.NameLast = xmlReader.ReadElementContentAsString();
                        return true;
                    case "NameSuffix":
                        data.NameSuffix = xmlReader.ReadElementContentAsString();
                        return true;
                    case "BusinessName":
                        data.BusinessName = xmlReader.ReadElementContentAsString();
                        return true;
                    case "Specialty":
                        data.Specialty = xmlReader.ReadElementContentAsString();
                        return true;
                    case "Greeting":
                        data.Greeting = xmlReader.ReadElementContentAsString();
                        return true;
                    case "Address1":
                        data.Address1 = xmlReader.ReadElementContentAsString();
                        return true;
                    case "Address2":
                        data.Address2 = xmlReader.ReadElementContentAsString();
                        return true;
                    case "Address3":
                        data.Address3 = xmlReader.ReadElementContentAsString();
                        return true;
                    case "City":
                        data.City = xmlReader.ReadElementContentAsString();
                        return true;
                    case "State":
                        data.State = xmlReader.ReadElementContentAsString();
                        return true;
                    case "ZipCode":
                        data.ZipCode = xmlReader.ReadElementContentAsString();
                        return true;
                    case "Phone":
                        data.Phone = xmlReader.ReadElementContentAsString();
                        return true;
                    case "Fax":
                        data.Fax = xmlReader.ReadElementContentAsString();
                        return true;
                    case "Email":
                        data.Email = xmlReader.ReadElementContentAsString();
                        return true;
                    case "AssociateCompany":
                        data.AssociateCompany = xmlReader.ReadElementContentAsString();
                        return true;
                    // IsPrimary is the only flag and is read as a nullable Boolean.
                    case "IsPrimary":
                        data.IsPrimary = xmlReader.ReadElementContentAsNullableBoolean();
                        return true;
                    // Any other name returns false, and ReadChildrenAsync skips that child
                    // together with its descendants, so unknown elements do not fail the read.
                    default:
                        return false;
                }
            });
        }

        // Writes a signer of a dictation; null members are left out.
        async Task IXmlSerializer<DictationSignatureInfo>.SerializeAsync(DictationSignatureInfo element, XmlWriter xmlWriter)
        {
            // Declares the prefix before the first child, as the work item writer does.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Id is the only member written through ToString; the reader below turns it back into
            // a Uri with ReadElementContentAsUri.
            if (element.Id != null)
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            // ClientId, DictationId, SignedByUserId and SignOrder are nullable values, written
            // only when they have a value.
            if (element.ClientId.HasValue)
                xmlWriter.WriteElementString("ClientId", NAMESPACE_ShadowSync, element.ClientId.Value.ToString());
            if (element.DictationId.HasValue)
                xmlWriter.WriteElementString("DictationId", NAMESPACE_ShadowSync, element.DictationId.Value.ToString());
            if (element.SignedByUserId.HasValue)
                xmlWriter.WriteElementString("SignedByUserId", NAMESPACE_ShadowSync, element.SignedByUserId.Value.ToString());
            if (element.SignOrder.HasValue)
                xmlWriter.WriteElementString("SignOrder", NAMESPACE_ShadowSync, element.SignOrder.Value.ToString());
            // Closes the signer element the caller opened.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Every element name the writer above emits has a case here, so the writer and reader
        /// cover the same five members.
        /// </summary>
        async Task<DictationSignatureInfo> IXmlSerializer<DictationSignatureInfo>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new DictationSignatureInfo();
            return await ReadChildrenAsync(xmlReader, data, async localName =>
            {
                switch (localName)
                {
                    case "Id":
                        data.Id = xmlReader.ReadElementContentAsUri();
                        return true;
                    case "ClientId":
                        data.ClientId = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    case "DictationId":
                        data.DictationId = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    case "SignedByUserId":
                        data.SignedByUserId = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    case "SignOrder":
                        // SignOrder is read as a nullable Int32 like the IDs; if its element is
                        // absent, it keeps the constructor's value.
                        data.SignOrder = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    // Other names are skipped by ReadChildrenAsync.
                    default:
                        return false;
                }
            });
        }

        // Writes a device and its folder tree, RootFolder through the DeviceFolder serializer.
        async Task IXmlSerializer<Device>.SerializeAsync(Device element, XmlWriter xmlWriter)
        {
            // The prefix has to be declared before Identifier, the first possible child.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Identifier is a plain string, and the device flags below are written with
            // bool.ToString.
            if (element.Identifier != null)
                xmlWriter.WriteElementString("Identifier", NAMESPACE_ShadowSync, element.Identifier.RemoveInvalidXmlCharacters());
            if (element.IsConfigured.HasValue)
                xmlWriter.WriteElementString("IsConfigured", NAMESPACE_ShadowSync, element.IsConfigured.Value.ToString());
            if (element.PrintsDictationLog.HasValue)
                xmlWriter.WriteElementString("PrintsDictationLog", NAMESPACE_ShadowSync, element.PrintsDictationLog.Value.ToString());
            // RootFolder's start tag is opened here and closed by the DeviceFolder writer below,
            // which writes the folder's Configurations, Description, Folders, Id and Name.
            if (element.RootFolder != null)
            {
                xmlWriter.WriteStartElement("RootFolder", NAMESPACE_ShadowSync);
                await ((IXmlSerializer<DeviceFolder>)this).SerializeAsync(element.RootFolder, xmlWriter);
            }
            // ShowsDictationLog and TypeId are written after RootFolder, so in the output a
            // device's folder tree sits between its flags.
            if (element.ShowsDictationLog.HasValue)
                xmlWriter.WriteElementString("ShowsDictationLog", NAMESPACE_ShadowSync, element.ShowsDictationLog.Value.ToString());
            if (element.TypeId.HasValue)
                xmlWriter.WriteElementString("TypeId", NAMESPACE_ShadowSync, element.TypeId.Value.ToString());
            // Closes the device element the caller opened.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Every name the device writer emits has a case here. Child order in the input does not
        /// matter, since each child is matched by name.
        /// </summary>
        async Task<Device> IXmlSerializer<Device>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new Device();
            return await ReadChildrenAsync(xmlReader, data, async localName =>
            {
                switch (localName)
                {
                    case "Identifier":
                        data.Identifier = xmlReader.ReadElementContentAsString();
                        return true;
                    case "IsConfigured":
                        data.IsConfigured = xmlReader.ReadElementContentAsNullableBoolean();
                        return true;
                    case "PrintsDictationLog":
                        data.PrintsDictationLog = xmlReader.ReadElementContentAsNullableBoolean();
                        return true;
                    // The nested DeviceFolder reader runs its own ReadChildrenAsync on the
                    // RootFolder element and leaves the reader after its end tag, so this loop
                    // resumes with the next device child.
                    case "RootFolder":
                        data.RootFolder = await ((IXmlSerializer<DeviceFolder>)this).DeserializeAsync(xmlReader);
                        return true;
                    case "ShowsDictationLog":
                        data.ShowsDictationLog = xmlReader.ReadElementContentAsNullableBoolean();
                        return true;
                    // TypeId is read as a nullable Int32.
                    case "TypeId":
                        data.TypeId = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    // Unmatched names fall through to a skip in ReadChildrenAsync.
                    default:
                        return false;
                }
            });
        }

        // Writes a folder; its options and sub-folders go through the Option and Folder lists.
        async Task IXmlSerializer<DeviceFolder>.SerializeAsync(DeviceFolder element, XmlWriter xmlWriter)
        {
            // The prefix goes on the folder element before its first child.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Members are written in alphabetical order; the reader below accepts them in any
            // order. Configurations is opened here and handed to internalSerializer13, the
            // List<DeviceFolderConfigurationOption> serializer.
            if (element.Configurations != null)
            {
                xmlWriter.WriteStartElement("Configurations", NAMESPACE_ShadowSync);
                await internalSerializer13.SerializeAsync(element.Configurations, xmlWriter);
            }
            if (element.Description != null)
                xmlWriter.WriteElementString("Description", NAMESPACE_ShadowSync, element.Description.RemoveInvalidXmlCharacters());
            // Sub-folders go through internalSerializer12, the List<DeviceFolder> serializer.
            if (element.Folders != null)
            {
                xmlWriter.WriteStartElement("Folders", NAMESPACE_ShadowSync);
                await internalSerializer12.SerializeAsync(element.Folders, xmlWriter);
            }
            // Id is the only value type in a folder and is written only when it has a value.
            if (element.Id.HasValue)
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.Value.ToString());
            if (element.Name != null)
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            // Closes the folder element opened by the caller, such as RootFolder in the device
            // writer.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads a folder whose Configurations and Folders lists are read by the same list
        /// serializers that write them.
        /// </summary>
        async Task<DeviceFolder> IXmlSerializer<DeviceFolder>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new DeviceFolder();
            return await ReadChildrenAsync(xmlReader, data, async localName =>
            {
                switch (localName)
                {
                    // A second Configurations element replaces the list read from the first,
                    // because the field is assigned, not appended to.
                    case "Configurations":
                        data.Configurations = await internalSerializer13.DeserializeAsync(xmlReader);
                        return true;
                    case "Description":
                        data.Description = xmlReader.ReadElementContentAsString();
                        return true;
                    // Folders is read by internalSerializer12, the same serializer that wrote it.
                    case "Folders":
                        data.Folders = await internalSerializer12.DeserializeAsync(xmlReader);
                        return true;
                    // Id is a nullable Int32, while Name and Description are plain strings.
                    case "Id":
                        data.Id = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    case "Name":
                        data.Name = xmlReader.ReadElementContentAsString();
                        return true;
                    // Other names are skipped by ReadChildrenAsync.
                    default:
                        return false;
                }
            });
        }

        // Writes a document job; Tags is a list of Uri items.
        async Task IXmlSerializer<DocumentServiceJob>.SerializeAsync(DocumentServiceJob element, XmlWriter xmlWriter)
        {
            // Declares the prefix on the job element before any member is written.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Id, Client, User, DocumentType, Location and Artifact are written through ToString,
            // and the reader below reads them back with ReadElementContentAsUri.
            if (element.Id != null)
                xmlWriter.WriteElementString("Id", NAMESPACE_ShadowSync, element.Id.ToString().RemoveInvalidXmlCharacters());
            if (element.Client != null)
                xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
            if (element.User != null)
                xmlWriter.WriteElementString("User", NAMESPACE_ShadowSync, element.User.ToString().RemoveInvalidXmlCharacters());
            if (element.DocumentType != null)
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_ShadowSync, element.DocumentType.ToString().RemoveInvalidXmlCharacters());
            if (element.Location != null)
                xmlWriter.WriteElementString("Location", NAMESPACE_ShadowSync, element.Location.ToString().RemoveInvalidXmlCharacters());
            if (element.Artifact != null)
                xmlWriter.WriteElementString("Artifact", NAMESPACE_ShadowSync, element.Artifact.ToString().RemoveInvalidXmlCharacters());
            // ReceiptCode and Comment are plain strings; IsMarkedForClientReview is a flag written
            // with bool.ToString.
            if (element.ReceiptCode != null)
                xmlWriter.WriteElementString("ReceiptCode", NAMESPACE_ShadowSync, element.ReceiptCode.RemoveInvalidXmlCharacters());
            if (element.IsMarkedForClientReview.HasValue)
                xmlWriter.WriteElementString("IsMarkedForClientReview", NAMESPACE_ShadowSync, element.IsMarkedForClientReview.Value.ToString());
            if (element.Comment != null)
                xmlWriter.WriteElementString("Comment", NAMESPACE_ShadowSync, element.Comment.RemoveInvalidXmlCharacters());
            // Tags here uses internalSerializer30, not the internalSerializer36 that the work item
            // writer uses for its Tags.
            if (element.Tags != null)
            {
                xmlWriter.WriteStartElement("Tags", NAMESPACE_ShadowSync);
                await internalSerializer30.SerializeAsync(element.Tags, xmlWriter);
            }
            // Closes the job element the caller opened.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Every element the job writer emits has a case here, and the six Uri members are read
        /// with ReadElementContentAsUri.
        /// </summary>
        async Task<DocumentServiceJob> IXmlSerializer<DocumentServiceJob>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new DocumentServiceJob();
            return await ReadChildrenAsync(xmlReader, data, async localName =>
            {
                switch (localName)
                {
                    case "Id":
                        data.Id = xmlReader.ReadElementContentAsUri();
                        return true;
                    case "Client":
                        data.Client = xmlReader.ReadElementContentAsUri();
                        return true;
                    case "User":
                        data.User = xmlReader.ReadElementContentAsUri();
                        return true;
                    case "DocumentType":
                        data.DocumentType = xmlReader.ReadElementContentAsUri();
                        return true;
                    case "Location":
                        data.Location = xmlReader.ReadElementContentAsUri();
                        return true;
                    case "Artifact":
                        data.Artifact = xmlReader.ReadElementContentAsUri();
                        return true;
                    case "ReceiptCode":
                        data.ReceiptCode = xmlReader.ReadElementContentAsString();
                        return true;
                    case "IsMarkedForClientReview":
                        data.IsMarkedForClientReview = xmlReader.ReadElementContentAsNullableBoolean();
                        return true;
                    case "Comment":
                        data.Comment = xmlReader.ReadElementContentAsString();
                        return true;
                    // Tags is read by internalSerializer30, the same list serializer that wrote
                    // it; a second Tags element replaces the first list.
                    case "Tags":
                        data.Tags = await internalSerializer30.DeserializeAsync(xmlReader);
                        return true;
                    // Unknown names return false and are skipped.
                    default:
                        return false;
                }
            });
        }

        // Writes a listen prompt. EmulationPromptType is a value type and is always written.
        async Task IXmlSerializer<EmulationListenPrompt>.SerializeAsync(EmulationListenPrompt element, XmlWriter xmlWriter)
        {
            // Declares the prefix before the first member of the prompt.
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // The two IDs and SortOrder are nullable values, while Name and TagName are plain
            // strings.
            if (element.EmulationId.HasValue)
                xmlWriter.WriteElementString("EmulationId", NAMESPACE_ShadowSync, element.EmulationId.Value.ToString());
            if (element.EmulationListenPromptId.HasValue)
                xmlWriter.WriteElementString("EmulationListenPromptId", NAMESPACE_ShadowSync, element.EmulationListenPromptId.Value.ToString());
            if (element.Name != null)
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            if (element.TagName != null)
                xmlWriter.WriteElementString("TagName", NAMESPACE_ShadowSync, element.TagName.RemoveInvalidXmlCharacters());
            if (element.SortOrder.HasValue)
                xmlWriter.WriteElementString("SortOrder", NAMESPACE_ShadowSync, element.SortOrder.Value.ToString());
            // There is no value check here: the non-nullable property converts to an
            // EmulationPromptType? that has a value, so this element is written on every call,
            // including for the enum's zero value.
            xmlWriter.WriteStartElement("EmulationPromptType", NAMESPACE_ShadowSync);
            // externalSerializer4 writes the value and, by the class rule, closes the
            // EmulationPromptType element.
            await externalSerializer4.SerializeAsync(element.EmulationPromptType, xmlWriter);
            // Closes the listen prompt element the caller opened.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads a listen prompt, with the prompt type going through the same externalSerializer4
        /// that writes it.
        /// </summary>
        async Task<EmulationListenPrompt> IXmlSerializer<EmulationListenPrompt>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new EmulationListenPrompt();
            return await ReadChildrenAsync(xmlReader, data, async localName =>
            {
                switch (localName)
                {
                    case "EmulationId":
                        data.EmulationId = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    case "EmulationListenPromptId":
                        data.EmulationListenPromptId = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    case "Name":
                        data.Name = xmlReader.ReadElementContentAsString();
                        return true;
                    case "TagName":
                        data.TagName = xmlReader.ReadElementContentAsString();
                        return true;
                    case "SortOrder":
                        data.SortOrder = xmlReader.ReadElementContentAsNullableInt32();
                        return true;
                    // GetValueOrDefault turns a null from externalSerializer4 into
                    // default(EmulationPromptType), the value zero, so the property gets a value
                    // whenever the element is present. When the element is absent, the
                    // constructor's value stays.
                    case "EmulationPromptType":
                        data.EmulationPromptType = (await externalSerializer4.DeserializeAsync(xmlReader)).GetValueOrDefault();
                        return true;
                    // Other names are skipped by ReadChildrenAsync.
                    default:
                        return false;
                }
            });
        }

        /// <summary>
        /// Reads the element the reader is on, handing each child in the ShadowSync namespace to
        /// readChild by local name; a child it does not take, or one in another namespace, is
        /// skipped. Leaves the reader after the element's end tag.
        /// </summary>
        private static async Task<T> ReadChildrenAsync<T>(XmlReader xmlReader, T data, Func<string, Task<bool>> readChild)
        {
            // IsStartElement first moves past whitespace, comments and processing instructions
            // with MoveToContent, then requires a start tag. An end tag or the end of input here
            // throws InvalidOperationException before anything is read.
            if (!xmlReader.IsStartElement())
                throw new InvalidOperationException();
            // IsEmptyElement has to be captured before Read, because after Read the reader is on
            // the next node and the flag then describes that node.
            var isEmpty = xmlReader.IsEmptyElement;
            // Read runs even for an empty element, so both early returns leave the reader past the
            // start tag. For example, an empty Device element yields a new Device with no member
            // set.
            if (!xmlReader.Read() || isEmpty)
                return data;
            // Loops over the children until the matching end tag. Each branch either moves the
            // reader on or returns, provided readChild consumes every child it reports as taken.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // The namespace test runs first, so readChild is never called for a child
                        // in another namespace, even when a case exists for its local name. A Name
                        // child in some other namespace, for example, is skipped whole.
                        if (xmlReader.NamespaceURI != NAMESPACE_ShadowSync || !await readChild(xmlReader.LocalName))
                            await xmlReader.SkipAsync();
                        break;
                    // Any end tag met at this level belongs to the element opened above, since
                    // each child has been consumed in full.
                    case XmlNodeType.EndElement:
                        // ReadEndElement consumes that end tag and leaves the reader on the node
                        // after it, where the caller's own loop expects to continue.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace, comments and other non-element nodes between children
                        // are stepped over one at a time.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        partial class __InternalSerializer33
        {
            /// <summary>
            /// As a nested class, it can call the private static ReadChildrenAsync, using the list
            /// itself as the data object that the lambda appends to.
            /// </summary>
            async Task<List<Uri>> IXmlSerializer<List<Uri>>.DeserializeAsync(XmlReader xmlReader)
            {
                var data = new List<Uri>();
                return await ReadChildrenAsync(xmlReader, data, localName =>
                {
                    // Only ShadowSync Item children become entries, in document order. A Tags
                    // element holding Item u1, an Other element and Item u2 gives the two Uris u1
                    // then u2, and an empty Tags element gives an empty list, not null.
                    if (localName != "Item")
                        return Task.FromResult(false);
                    // Each Item is read whole by ReadElementContentAsUri and appended, and
                    // duplicate Uris are kept.
                    data.Add(xmlReader.ReadElementContentAsUri());
                    // Task.FromResult wraps the synchronous result, because this lambda is not
                    // async.
                    return Task.FromResult(true);
                });
            }
        }
    }
}
