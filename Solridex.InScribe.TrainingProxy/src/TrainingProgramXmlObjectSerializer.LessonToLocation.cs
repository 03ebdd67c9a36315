/*
 * Converts Lesson, Client, DocumentType and Location objects to and from XML elements in the
 * Training namespace, as one part of a partial class that implements IXmlSerializer for many
 * entity types. Each type has a pair of methods. SerializeAsync writes the children of an element
 * the caller has already opened and then closes it. DeserializeAsync starts on the wrapper's start
 * tag, fills a new object from the children it recognises, in any order, and leaves the reader
 * just past the wrapper's end tag. Both sides use NAMESPACE_Training and the same element names,
 * so a property written by one is read back by the other. Null values are left out when writing
 * and stay at the object's defaults when reading.
 */
#pragma warning disable 1591

namespace Solridex.InScribe.TrainingProxy {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Threading.Tasks;
    using Solridex.Core;
    using Solridex.InScribe.TrainingProxy.Entities;
    
    
    /// <summary>
    /// This class writes and reads Training Program objects as XML.
    /// </summary>
    public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<Program>, IXmlSerializer<Lesson>, IXmlSerializer<Client>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Author>, IXmlSerializer<HeaderConfigurationContainer>, IXmlSerializer<ClientLabels>, IXmlSerializer<ClientSettings>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<AuthorSettings>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<Company>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<ClientDocumentTypeGroup>, IXmlSerializer<ClientUserDictationTemplate>, IXmlSerializer<ClientUserDocumentTemplate>, IXmlSerializer<ClientTemplateContent>, IXmlSerializer<CompanyPasswordComplexitySettings>, IXmlSerializer<CDAOptions>, IXmlSerializer<CDASection>, IXmlSerializer<ClientPatient>, IXmlSerializer<ClientPatientVisit>, IXmlSerializer<ClientPatientOrder>, IXmlSerializer<ClientAssociate>, IXmlSerializer<ClientAssociateType>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<WorkItem>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<CompanyUserContactInfo> {
        
        /// <summary>
        /// Writes a Lesson's fields as children of the element the caller has already started, then
        /// closes that element, so the caller must not close it again. Nothing inside is awaited,
        /// so the returned task has already completed when the method returns. Example: a Lesson
        /// with Name "Intro", Number 3 and every other field null produces only a Name child and a
        /// Number child, followed by the wrapper's closing tag.
        /// </summary>
        async Task IXmlSerializer<Lesson>.SerializeAsync(Lesson element, XmlWriter xmlWriter) {
            // Declares the namespace only when no prefix is already bound to NAMESPACE_Training in
            // scope, so a wrapper nested inside a parent that declared it gets no duplicate
            // declaration. This check and the attribute must come before any child element,
            // because XmlWriter accepts attributes only while the start tag is still open.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null))
            {
                // Binds the prefix "Training" on the caller's open start tag. The
                // WriteElementString calls below then resolve the namespace to this prefix, or to
                // an inherited one.
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Each field is written only when it has a value, so a null property produces no
            // element rather than an empty one, and the reader then leaves that property unset.
            if ((null != element.Id))
            {
                // Id is written as its ToString text and read back with ReadElementContentAsUri,
                // so the round trip depends on that text being accepted by the reader method.
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.Name != null))
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, element.Name.RemoveInvalidXmlCharacters());
            }
            if ((element.Topic != null))
            {
                xmlWriter.WriteElementString("Topic", NAMESPACE_Training, element.Topic.RemoveInvalidXmlCharacters());
            }
            // Number is nullable, and when HasValue is false no element is written. Unlike the
            // string fields, the integer text is not passed through RemoveInvalidXmlCharacters.
            if (element.Number.HasValue)
            {
                xmlWriter.WriteElementString("Number", NAMESPACE_Training, element.Number.Value.ToString());
            }
            if ((element.FileName != null))
            {
                xmlWriter.WriteElementString("FileName", NAMESPACE_Training, element.FileName.RemoveInvalidXmlCharacters());
            }
            if ((element.FilePath != null))
            {
                xmlWriter.WriteElementString("FilePath", NAMESPACE_Training, element.FilePath.RemoveInvalidXmlCharacters());
            }
            // Closes the wrapper that the caller opened, not an element opened here. Only after
            // this call do the caller's start tag and these children form one complete element.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a Lesson from the element the reader is on. Only the fact that it is a start
        /// element is checked, not its name. Children may come in any order, and a repeated child
        /// overwrites the earlier value. Missing children leave properties at the defaults from new
        /// Lesson(). On return, the reader sits on the node after the wrapper's end tag.
        /// </summary>
        async Task<Lesson> IXmlSerializer<Lesson>.DeserializeAsync(XmlReader xmlReader) {
            Lesson data = new Lesson();
            // IsStartElement first moves past whitespace, comments and processing instructions to
            // a content node, then tests for a start tag. Anything else, such as text or an end
            // tag, leads to InvalidOperationException.
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            // Must be captured before Read, because afterwards IsEmptyElement describes the next
            // node rather than the wrapper.
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // A self-closing wrapper has no end tag to consume: Read steps past it and the
            // all-default object is returned. The non-short-circuit | evaluates both sides, and
            // Read runs first either way. A false result from Read, meaning the end of input, also
            // returns the empty object.
            if ((!xmlReader.Read() | isEmptyElement)) {
                return data;
            }
            // Each case consumes at least the current node before continuing. The only way out is
            // the EndElement case, which is reached at the wrapper's closing tag because known and
            // unknown children are both consumed whole.
            while (true) {
                // Example: for a Lesson wrapper holding Training:Name with text "A" and then a
                // foreign x:Note element, Read lands on Name, which sets Name to "A". x:Note is
                // skipped as foreign, and the EndElement case returns a Lesson with only Name set.
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        // Children in any other namespace, or in no namespace, are skipped with
                        // their subtrees, even when their local name matches a known field.
                        if ((xmlReader.NamespaceURI == NAMESPACE_Training)) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    // Each ReadElementContentAs call reads the child's text,
                                    // consumes its end tag and leaves the reader on the following
                                    // node. Because of that, continue goes straight to the next
                                    // sibling without an extra Read.
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Topic":
                                    data.Topic = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Number":
                                    // An empty or missing Number element leaves the decision to
                                    // ReadElementContentAsNullableInt32. The property is nullable,
                                    // matching the writer's HasValue check.
                                    data.Number = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "FileName":
                                    data.FileName = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "FilePath":
                                    data.FilePath = xmlReader.ReadElementContentAsString();
                                    continue;
                                default:
                                    // Unrecognised names inside the Training namespace are skipped
                                    // together with their whole subtree, so extra elements do not
                                    // stop the read.
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        else {
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    // Every child element is consumed whole, so the first end tag reached here
                    // belongs to the wrapper itself.
                    case XmlNodeType.EndElement:
                        {
                            // Consumes the wrapper's closing tag, so the caller can go on to read
                            // the next sibling.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default:
                        {
                            // Text, whitespace, comments and similar nodes directly inside the
                            // wrapper are stepped over. For a node that is not an element,
                            // SkipAsync just advances one node.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                }
            }
        }
        
        /// <summary>
        /// Writes a Client using the same pattern as the Lesson writer: a Code, a Name and a long
        /// set of link fields. Every link is written as its ToString text and read back as a Uri by
        /// the matching DeserializeAsync. Children come out in this fixed order, but the reader
        /// accepts any order.
        /// </summary>
        async Task IXmlSerializer<Client>.SerializeAsync(Client element, XmlWriter xmlWriter) {
            // Like the Lesson writer, this must run before the first child element while the
            // caller's start tag is still open.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Link fields are guarded with null != and string fields with != null. Both checks
            // only exclude null, so an empty Code or Name still produces an empty element, which
            // reads back as an empty string.
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.Code != null))
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_Training, element.Code.RemoveInvalidXmlCharacters());
            }
            if ((element.Name != null))
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, element.Name.RemoveInvalidXmlCharacters());
            }
            // From here to ArtifactSearchURL, each link field repeats the same guard-and-write
            // step. A new link needs both an entry here and a matching case label in
            // DeserializeAsync, or it is written but silently skipped on read.
            if ((null != element.ClientURL))
            {
                xmlWriter.WriteElementString("ClientURL", NAMESPACE_Training, element.ClientURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.UsersURL))
            {
                xmlWriter.WriteElementString("UsersURL", NAMESPACE_Training, element.UsersURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.DocumentTypesURL))
            {
                xmlWriter.WriteElementString("DocumentTypesURL", NAMESPACE_Training, element.DocumentTypesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.LocationsURL))
            {
                xmlWriter.WriteElementString("LocationsURL", NAMESPACE_Training, element.LocationsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.HeaderConfigurationsURL))
            {
                xmlWriter.WriteElementString("HeaderConfigurationsURL", NAMESPACE_Training, element.HeaderConfigurationsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.HeaderConfigurationSearchURL))
            {
                xmlWriter.WriteElementString("HeaderConfigurationSearchURL", NAMESPACE_Training, element.HeaderConfigurationSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.CompanyClientRelationshipURL))
            {
                xmlWriter.WriteElementString("CompanyClientRelationshipURL", NAMESPACE_Training, element.CompanyClientRelationshipURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.DocumentTemplateInfoSearchURL))
            {
                xmlWriter.WriteElementString("DocumentTemplateInfoSearchURL", NAMESPACE_Training, element.DocumentTemplateInfoSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.DictationTemplateInfoSearchURL))
            {
                xmlWriter.WriteElementString("DictationTemplateInfoSearchURL", NAMESPACE_Training, element.DictationTemplateInfoSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.DocumentTypeLocationsURL))
            {
                xmlWriter.WriteElementString("DocumentTypeLocationsURL", NAMESPACE_Training, element.DocumentTypeLocationsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.DocumentTypeQAProgramsURL))
            {
                xmlWriter.WriteElementString("DocumentTypeQAProgramsURL", NAMESPACE_Training, element.DocumentTypeQAProgramsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.CompanyUserClientPoolDefaultsURL))
            {
                xmlWriter.WriteElementString("CompanyUserClientPoolDefaultsURL", NAMESPACE_Training, element.CompanyUserClientPoolDefaultsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.LabelsURL))
            {
                xmlWriter.WriteElementString("LabelsURL", NAMESPACE_Training, element.LabelsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.TranscriptionTagsURL))
            {
                xmlWriter.WriteElementString("TranscriptionTagsURL", NAMESPACE_Training, element.TranscriptionTagsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.PatientsSearchURL))
            {
                xmlWriter.WriteElementString("PatientsSearchURL", NAMESPACE_Training, element.PatientsSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.AppointmentsSearchURL))
            {
                xmlWriter.WriteElementString("AppointmentsSearchURL", NAMESPACE_Training, element.AppointmentsSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.AssociatesSearchURL))
            {
                xmlWriter.WriteElementString("AssociatesSearchURL", NAMESPACE_Training, element.AssociatesSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.AssociateTypesURL))
            {
                xmlWriter.WriteElementString("AssociateTypesURL", NAMESPACE_Training, element.AssociateTypesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.ClientSettingsURL))
            {
                xmlWriter.WriteElementString("ClientSettingsURL", NAMESPACE_Training, element.ClientSettingsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.QAProgramURL))
            {
                xmlWriter.WriteElementString("QAProgramURL", NAMESPACE_Training, element.QAProgramURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.DocumentTypeGroupsURL))
            {
                xmlWriter.WriteElementString("DocumentTypeGroupsURL", NAMESPACE_Training, element.DocumentTypeGroupsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.ProblemListCategoriesURL))
            {
                xmlWriter.WriteElementString("ProblemListCategoriesURL", NAMESPACE_Training, element.ProblemListCategoriesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.PatientsURL))
            {
                xmlWriter.WriteElementString("PatientsURL", NAMESPACE_Training, element.PatientsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.PatientLettersURL))
            {
                xmlWriter.WriteElementString("PatientLettersURL", NAMESPACE_Training, element.PatientLettersURL.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.ArtifactSearchURL))
            {
                xmlWriter.WriteElementString("ArtifactSearchURL", NAMESPACE_Training, element.ArtifactSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the caller's Client element after the last link.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a Client with the same loop as the Lesson reader; only the case labels differ.
        /// Each label must match the name written by SerializeAsync exactly, including case,
        /// because LocalName is compared as an ordinal string.
        /// </summary>
        async Task<Client> IXmlSerializer<Client>.DeserializeAsync(XmlReader xmlReader) {
            Client data = new Client();
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // A self-closing Client element returns a Client with every property unset, without
            // reaching the loop.
            if ((!xmlReader.Read() | isEmptyElement)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if ((xmlReader.NamespaceURI == NAMESPACE_Training)) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    // Id and every child ending in URL go through
                                    // ReadElementContentAsUri, while Code and Name are kept as
                                    // plain strings.
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Code":
                                    data.Code = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ClientURL":
                                    data.ClientURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "UsersURL":
                                    data.UsersURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "DocumentTypesURL":
                                    data.DocumentTypesURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "LocationsURL":
                                    data.LocationsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "HeaderConfigurationsURL":
                                    data.HeaderConfigurationsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "HeaderConfigurationSearchURL":
                                    data.HeaderConfigurationSearchURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "CompanyClientRelationshipURL":
                                    data.CompanyClientRelationshipURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "DocumentTemplateInfoSearchURL":
                                    data.DocumentTemplateInfoSearchURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "DictationTemplateInfoSearchURL":
                                    data.DictationTemplateInfoSearchURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "DocumentTypeLocationsURL":
                                    data.DocumentTypeLocationsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "DocumentTypeQAProgramsURL":
                                    data.DocumentTypeQAProgramsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "CompanyUserClientPoolDefaultsURL":
                                    data.CompanyUserClientPoolDefaultsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "LabelsURL":
                                    data.LabelsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "TranscriptionTagsURL":
                                    data.TranscriptionTagsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "PatientsSearchURL":
                                    data.PatientsSearchURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AppointmentsSearchURL":
                                    data.AppointmentsSearchURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AssociatesSearchURL":
                                    data.AssociatesSearchURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AssociateTypesURL":
                                    data.AssociateTypesURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "ClientSettingsURL":
                                    data.ClientSettingsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "QAProgramURL":
                                    data.QAProgramURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "DocumentTypeGroupsURL":
                                    data.DocumentTypeGroupsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "ProblemListCategoriesURL":
                                    data.ProblemListCategoriesURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "PatientsURL":
                                    data.PatientsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "PatientLettersURL":
                                    data.PatientLettersURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "ArtifactSearchURL":
                                    data.ArtifactSearchURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                // Names not listed here are skipped with their subtrees and leave
                                // no trace on the returned Client.
                                default:
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        else {
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    case XmlNodeType.EndElement:
                        {
                            // Consumes the Client wrapper's end tag. The reader is then positioned
                            // for whatever the caller reads next.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                            continue;
                        }
                }
            }
        }
        
        /// <summary>
        /// Writes a DocumentType. Its Client and HeaderConfiguration are written as ToString text,
        /// just like the link fields, and read back as Uri values, so this element holds references
        /// to them rather than nested copies.
        /// </summary>
        async Task IXmlSerializer<DocumentType>.SerializeAsync(DocumentType element, XmlWriter xmlWriter) {
            // Must come before the first child element, as in the other writers.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.Code != null))
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_Training, element.Code.RemoveInvalidXmlCharacters());
            }
            if ((element.Name != null))
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, element.Name.RemoveInvalidXmlCharacters());
            }
            // RequiresAdditionalSignature is a nullable bool. When HasValue is false nothing is
            // written. Otherwise the text comes from bool.ToString and is read back with
            // ReadElementContentAsNullableBoolean.
            if (element.RequiresAdditionalSignature.HasValue)
            {
                xmlWriter.WriteElementString("RequiresAdditionalSignature", NAMESPACE_Training, element.RequiresAdditionalSignature.Value.ToString());
            }
            if ((null != element.DocumentTypeURL))
            {
                xmlWriter.WriteElementString("DocumentTypeURL", NAMESPACE_Training, element.DocumentTypeURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Client here is a single link value written as one text element, not a call into the
            // Client serializer above.
            if ((null != element.Client))
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.HeaderConfiguration))
            {
                xmlWriter.WriteElementString("HeaderConfiguration", NAMESPACE_Training, element.HeaderConfiguration.ToString().RemoveInvalidXmlCharacters());
            }
            if ((null != element.DocumentTypeSettingsURL))
            {
                xmlWriter.WriteElementString("DocumentTypeSettingsURL", NAMESPACE_Training, element.DocumentTypeSettingsURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the DocumentType element that the caller opened.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a DocumentType with the same loop and exit rules as the Lesson reader. Children
        /// may come in any order, and a repeated child overwrites the earlier value.
        /// </summary>
        async Task<DocumentType> IXmlSerializer<DocumentType>.DeserializeAsync(XmlReader xmlReader) {
            DocumentType data = new DocumentType();
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // A self-closing DocumentType returns an object with RequiresAdditionalSignature still
            // null and every link unset.
            if ((!xmlReader.Read() | isEmptyElement)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if ((xmlReader.NamespaceURI == NAMESPACE_Training)) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Code":
                                    data.Code = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "RequiresAdditionalSignature":
                                    // Stores the parsed flag. An absent element leaves the
                                    // property null, so a missing value can be told apart from
                                    // false.
                                    data.RequiresAdditionalSignature = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "DocumentTypeURL":
                                    data.DocumentTypeURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Client":
                                    // Reads the Client reference back as a Uri, mirroring the
                                    // ToString write in SerializeAsync.
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "HeaderConfiguration":
                                    data.HeaderConfiguration = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "DocumentTypeSettingsURL":
                                    data.DocumentTypeSettingsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                default:
                                    // Unknown Training-namespace children are skipped whole, so
                                    // the loop stays aligned on siblings.
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        else {
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    case XmlNodeType.EndElement:
                        {
                            // Consumes the DocumentType end tag and returns the filled object.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default:
                        {
                            await xmlReader.SkipAsync();
                            continue;
                        }
                }
            }
        }
        
        /// <summary>
        /// Writes a Location using the same pattern. LocationId is a nullable integer written as
        /// Value.ToString. LocationURL and Client are links written as ToString text.
        /// </summary>
        async Task IXmlSerializer<Location>.SerializeAsync(Location element, XmlWriter xmlWriter) {
            // Declares the namespace, if needed, before any child element is written.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Training) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            if ((null != element.Id))
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            if ((element.Code != null))
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_Training, element.Code.RemoveInvalidXmlCharacters());
            }
            if ((element.Name != null))
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, element.Name.RemoveInvalidXmlCharacters());
            }
            // No LocationId element is written when HasValue is false, so on read the property
            // stays null. Example: LocationId 12 becomes a LocationId element with text "12".
            if (element.LocationId.HasValue)
            {
                xmlWriter.WriteElementString("LocationId", NAMESPACE_Training, element.LocationId.Value.ToString());
            }
            if ((null != element.LocationURL))
            {
                xmlWriter.WriteElementString("LocationURL", NAMESPACE_Training, element.LocationURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Client is written as a single reference value, the same way as in DocumentType.
            if ((null != element.Client))
            {
                xmlWriter.WriteElementString("Client", NAMESPACE_Training, element.Client.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the Location element that the caller opened.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a Location with the same loop as the other readers. The wrapper's name is not
        /// checked, only that it is a start element.
        /// </summary>
        async Task<Location> IXmlSerializer<Location>.DeserializeAsync(XmlReader xmlReader) {
            Location data = new Location();
            if (!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            bool isEmptyElement = xmlReader.IsEmptyElement;
            // A self-closing Location returns an object with every property unset.
            if ((!xmlReader.Read() | isEmptyElement)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        if ((xmlReader.NamespaceURI == NAMESPACE_Training)) {
                            switch (xmlReader.LocalName) {
                                case "Id":
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Code":
                                    data.Code = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "LocationId":
                                    // Parses the LocationId text back into a nullable integer, the
                                    // reverse of the Value.ToString write.
                                    data.LocationId = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "LocationURL":
                                    data.LocationURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Client":
                                    // Client comes back as a Uri reference, not as a Client
                                    // object.
                                    data.Client = xmlReader.ReadElementContentAsUri();
                                    continue;
                                default:
                                    // Skips unknown Training-namespace children together with
                                    // their subtrees.
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        else {
                            // Foreign-namespace children are skipped even when their local name
                            // matches a case above.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                    case XmlNodeType.EndElement:
                        {
                            // Consumes the Location end tag, leaving the reader after the wrapper
                            // for the caller.
                            xmlReader.ReadEndElement();
                            return data;
                        }
                    default:
                        {
                            // Non-element nodes such as whitespace or comments are stepped over
                            // one at a time until the next element or the end tag.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                }
            }
        }
    }
}
#pragma warning restore 1591
