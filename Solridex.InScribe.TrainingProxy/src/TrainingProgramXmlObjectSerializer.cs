/*
 * Turns a training Program object into XML and back in the Training namespace, and also serves as
 * the serializer for many related entity types through explicit interface implementations. Writing
 * assumes the caller has already opened the Program element. The method adds a namespace
 * declaration and an Id attribute, writes each non-null member as a child element, and closes the
 * element itself. Reading starts on the Program start tag and takes Id from the attributes. It
 * then walks the children, handing each known one to a list serializer or to another interface
 * implementation on this same object and skipping the rest. The helper serializers are created
 * once in the constructor and shared by every call.
 */
using Solridex.Core;
using Solridex.Core.XmlSerializers;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.InScribe.XmlSerializers;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml;
using AddressConfiguration = Solridex.InScribe.TrainingProxy.Entities.AddressConfiguration;
using CDAOptions = Solridex.InScribe.TrainingProxy.Entities.CDAOptions;
using CDASection = Solridex.InScribe.TrainingProxy.Entities.CDASection;
using Client = Solridex.InScribe.TrainingProxy.Entities.Client;
using ClientLabels = Solridex.InScribe.TrainingProxy.Entities.ClientLabels;
using ClientSettings = Solridex.InScribe.TrainingProxy.Entities.ClientSettings;
using Company = Solridex.InScribe.TrainingProxy.Entities.Company;
using CompanyClientRelationship = Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship;
using CompanySupportInformation = Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation;
using CompanyUser = Solridex.InScribe.TrainingProxy.Entities.CompanyUser;
using CompanyUserContactInfo = Solridex.InScribe.TrainingProxy.Entities.CompanyUserContactInfo;
using CompanyUserSettings = Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings;
using DocumentType = Solridex.InScribe.TrainingProxy.Entities.DocumentType;
using DocumentTypeSettings = Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings;
using Location = Solridex.InScribe.TrainingProxy.Entities.Location;
using Program = Solridex.InScribe.TrainingProxy.Entities.Program;
using TranscriptionTag = Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag;
using WorkItem = Solridex.InScribe.TrainingProxy.Entities.WorkItem;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<Program>, IXmlSerializer<Lesson>, IXmlSerializer<Client>, IXmlSerializer<DocumentType>, IXmlSerializer<Location>, IXmlSerializer<Author>, IXmlSerializer<HeaderConfigurationContainer>, IXmlSerializer<ClientLabels>, IXmlSerializer<ClientSettings>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<AuthorSettings>, IXmlSerializer<DocumentTypeSettings>, IXmlSerializer<Company>, IXmlSerializer<CompanySupportInformation>, IXmlSerializer<CompanyUser>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<ClientDocumentTypeGroup>, IXmlSerializer<ClientUserDictationTemplate>, IXmlSerializer<ClientUserDocumentTemplate>, IXmlSerializer<ClientTemplateContent>, IXmlSerializer<CompanyPasswordComplexitySettings>, IXmlSerializer<CDAOptions>, IXmlSerializer<CDASection>, IXmlSerializer<ClientPatient>, IXmlSerializer<ClientPatientVisit>, IXmlSerializer<ClientPatientOrder>, IXmlSerializer<ClientAssociate>, IXmlSerializer<ClientAssociateType>, IXmlSerializer<TranscriptionTag>, IXmlSerializer<WorkItem>, IXmlSerializer<AddressConfiguration>, IXmlSerializer<CompanyUserContactInfo>
    {
        /// <summary>
        /// Every child element written, and every child matched on reading, uses this namespace
        /// URI; on reading, a child with a known local name but another namespace is skipped. The
        /// Id attribute, by contrast, carries no namespace.
        /// </summary>
        public const string NAMESPACE_Training = "http://solridex.com/InScribe/6/Training";
        /// <summary>
        /// Serializers 0 to 4 handle single values and are built directly, with no reference back
        /// to this object; they are assigned once in the constructor.
        /// </summary>
        private IXmlSerializer<TimeSpan?> externalSerializer0;
        private IXmlSerializer<bool> externalSerializer1;
        private IXmlSerializer<int> externalSerializer2;
        private IXmlSerializer<DateTimeOffset?> externalSerializer3;
        private IXmlSerializer<Configuration> externalSerializer4;
        /// <summary>
        /// Serializers 5 to 34 each handle a List of one entity type, and the Program methods below
        /// pick them by number, so the pairing of number and type here must match those calls. For
        /// example, Lessons goes through internalSerializer26 and Clients through
        /// internalSerializer10.
        /// </summary>
        private IXmlSerializer<List<AddressConfiguration>> internalSerializer5;
        private IXmlSerializer<List<Author>> internalSerializer6;
        private IXmlSerializer<List<AuthorSettings>> internalSerializer7;
        private IXmlSerializer<List<CDAOptions>> internalSerializer8;
        private IXmlSerializer<List<CDASection>> internalSerializer9;
        private IXmlSerializer<List<Client>> internalSerializer10;
        private IXmlSerializer<List<ClientAssociate>> internalSerializer11;
        private IXmlSerializer<List<ClientAssociateType>> internalSerializer12;
        private IXmlSerializer<List<ClientDocumentTypeGroup>> internalSerializer13;
        private IXmlSerializer<List<ClientLabels>> internalSerializer14;
        private IXmlSerializer<List<ClientPatient>> internalSerializer15;
        private IXmlSerializer<List<ClientPatientOrder>> internalSerializer16;
        private IXmlSerializer<List<ClientPatientVisit>> internalSerializer17;
        private IXmlSerializer<List<ClientSettings>> internalSerializer18;
        private IXmlSerializer<List<ClientTemplateContent>> internalSerializer19;
        private IXmlSerializer<List<ClientUserDictationTemplate>> internalSerializer20;
        private IXmlSerializer<List<ClientUserDocumentTemplate>> internalSerializer21;
        private IXmlSerializer<List<CompanyClientRelationship>> internalSerializer22;
        private IXmlSerializer<List<DocumentType>> internalSerializer23;
        private IXmlSerializer<List<DocumentTypeSettings>> internalSerializer24;
        private IXmlSerializer<List<HeaderConfigurationContainer>> internalSerializer25;
        private IXmlSerializer<List<Lesson>> internalSerializer26;
        private IXmlSerializer<List<Location>> internalSerializer27;
        private IXmlSerializer<List<TranscriptionTag>> internalSerializer28;
        private IXmlSerializer<List<WorkItem>> internalSerializer29;
        private IXmlSerializer<List<Uri>> internalSerializer30;
        private IXmlSerializer<List<Uri>> internalSerializer31;
        private IXmlSerializer<List<Uri>> internalSerializer32;
        private IXmlSerializer<List<Uri>> internalSerializer33;
        private IXmlSerializer<List<Uri>> internalSerializer34;

        /// <summary>
        /// Builds every helper serializer up front, so each serialize or deserialize call reuses
        /// the same instances instead of creating new ones per element.
        /// </summary>
        public TrainingProgramXmlObjectSerializer()
        {
            // The value serializers are created first; they take no constructor arguments and so
            // hold no reference to this object.
            this.externalSerializer0 = new TimeSpanInSecondsXmlSerializer();
            this.externalSerializer1 = new CheaterBooleanXmlObjectSerializer();
            this.externalSerializer2 = new CheaterInt32XmlObjectSerializer();
            this.externalSerializer3 = new RFC3339Serializer();
            this.externalSerializer4 = new HeaderConfigurationSerializer();
            // Each list serializer receives this instance, the object that implements
            // IXmlSerializer for each entity type named on the class. None of these constructors
            // reads the other fields, so the order of the assignments does not matter here.
            this.internalSerializer5 = new __InternalSerializer5(this);
            this.internalSerializer6 = new __InternalSerializer6(this);
            this.internalSerializer7 = new __InternalSerializer7(this);
            this.internalSerializer8 = new __InternalSerializer8(this);
            this.internalSerializer9 = new __InternalSerializer9(this);
            this.internalSerializer10 = new __InternalSerializer10(this);
            this.internalSerializer11 = new __InternalSerializer11(this);
            this.internalSerializer12 = new __InternalSerializer12(this);
            this.internalSerializer13 = new __InternalSerializer13(this);
            this.internalSerializer14 = new __InternalSerializer14(this);
            this.internalSerializer15 = new __InternalSerializer15(this);
            this.internalSerializer16 = new __InternalSerializer16(this);
            this.internalSerializer17 = new __InternalSerializer17(this);
            this.internalSerializer18 = new __InternalSerializer18(this);
            this.internalSerializer19 = new __InternalSerializer19(this);
            this.internalSerializer20 = new __InternalSerializer20(this);
            this.internalSerializer21 = new __InternalSerializer21(this);
            this.internalSerializer22 = new __InternalSerializer22(this);
            this.internalSerializer23 = new __InternalSerializer23(this);
            this.internalSerializer24 = new __InternalSerializer24(this);
            this.internalSerializer25 = new __InternalSerializer25(this);
            this.internalSerializer26 = new __InternalSerializer26(this);
            this.internalSerializer27 = new __InternalSerializer27(this);
            this.internalSerializer28 = new __InternalSerializer28(this);
            this.internalSerializer29 = new __InternalSerializer29(this);
            this.internalSerializer30 = new __InternalSerializer30(this);
            this.internalSerializer31 = new __InternalSerializer31(this);
            this.internalSerializer32 = new __InternalSerializer32(this);
            this.internalSerializer33 = new __InternalSerializer33(this);
            this.internalSerializer34 = new __InternalSerializer34(this);
        }

        /// <summary>
        /// Expects the writer to be inside the Program start tag with no content written yet,
        /// because the method begins by writing attributes and ends by writing the end tag for that
        /// element. Members are emitted in a fixed order and null members produce nothing, so a
        /// Program whose members are all null yields an element holding at most the namespace
        /// declaration and Id.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<Program>.SerializeAsync(Program element, System.Xml.XmlWriter xmlWriter)
        {
            // The xmlns declaration is written only when the Training namespace has no prefix in
            // scope. If an enclosing element already bound it, the children reuse that prefix and
            // no second declaration appears on this element.
            if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
            {
                // This is written as an attribute on the current element, so it must come before
                // every WriteElementString and WriteStartElement call below; once content is
                // written, the writer can no longer add attributes to the Program tag.
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Id goes out as an attribute with no namespace, using its ToString text; a null Id
            // leaves the attribute out entirely, and the reader then leaves Id as the new Program
            // has it.
            if (null != element.Id)
            {
                xmlWriter.WriteAttributeString("Id", null, element.Id.ToString());
            }
            if (element.Name != null)
            {
                // Characters that XML cannot carry are removed on the way out, so a name holding
                // such characters does not round-trip exactly. An empty but non-null Name still
                // yields an empty Name element.
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, element.Name.RemoveInvalidXmlCharacters());
            }
            if (element.Lessons != null)
            {
                // Only the start tag is written here. The list serializer is handed the open
                // element and is left to write the items and the closing tag, the same split
                // between caller and callee that this method keeps for the Program element. Every
                // collection section below follows this shape, and a non-null empty list still
                // produces its wrapper element.
                xmlWriter.WriteStartElement("Lessons", NAMESPACE_Training);
                await this.internalSerializer26.SerializeAsync(element.Lessons, xmlWriter);
            }
            if (element.Clients != null)
            {
                xmlWriter.WriteStartElement("Clients", NAMESPACE_Training);
                await this.internalSerializer10.SerializeAsync(element.Clients, xmlWriter);
            }
            if (element.DocumentTypes != null)
            {
                xmlWriter.WriteStartElement("DocumentTypes", NAMESPACE_Training);
                await this.internalSerializer23.SerializeAsync(element.DocumentTypes, xmlWriter);
            }
            if (element.Locations != null)
            {
                xmlWriter.WriteStartElement("Locations", NAMESPACE_Training);
                await this.internalSerializer27.SerializeAsync(element.Locations, xmlWriter);
            }
            if (element.Authors != null)
            {
                xmlWriter.WriteStartElement("Authors", NAMESPACE_Training);
                await this.internalSerializer6.SerializeAsync(element.Authors, xmlWriter);
            }
            if (element.HeaderConfigurations != null)
            {
                xmlWriter.WriteStartElement("HeaderConfigurations", NAMESPACE_Training);
                await this.internalSerializer25.SerializeAsync(element.HeaderConfigurations, xmlWriter);
            }
            if (element.ClientLabels != null)
            {
                xmlWriter.WriteStartElement("ClientLabels", NAMESPACE_Training);
                await this.internalSerializer14.SerializeAsync(element.ClientLabels, xmlWriter);
            }
            if (element.ClientSettings != null)
            {
                xmlWriter.WriteStartElement("ClientSettings", NAMESPACE_Training);
                await this.internalSerializer18.SerializeAsync(element.ClientSettings, xmlWriter);
            }
            if (element.CompanyClientRelationships != null)
            {
                xmlWriter.WriteStartElement("CompanyClientRelationships", NAMESPACE_Training);
                await this.internalSerializer22.SerializeAsync(element.CompanyClientRelationships, xmlWriter);
            }
            if (element.AuthorSettings != null)
            {
                xmlWriter.WriteStartElement("AuthorSettings", NAMESPACE_Training);
                await this.internalSerializer7.SerializeAsync(element.AuthorSettings, xmlWriter);
            }
            if (element.DocumentTypeSettings != null)
            {
                xmlWriter.WriteStartElement("DocumentTypeSettings", NAMESPACE_Training);
                await this.internalSerializer24.SerializeAsync(element.DocumentTypeSettings, xmlWriter);
            }
            if (element.CompanyUser != null)
            {
                xmlWriter.WriteStartElement("CompanyUser", NAMESPACE_Training);
                // Single objects, as opposed to lists, go through this object's own interface
                // implementations. The cast is needed because those implementations are explicit
                // and cannot be called through the class type.
                await ((IXmlSerializer<CompanyUser>)this).SerializeAsync(element.CompanyUser, xmlWriter);
            }
            if (element.Company != null)
            {
                xmlWriter.WriteStartElement("Company", NAMESPACE_Training);
                await ((IXmlSerializer<Company>)this).SerializeAsync(element.Company, xmlWriter);
            }
            if (element.CompanyUserSettings != null)
            {
                xmlWriter.WriteStartElement("CompanyUserSettings", NAMESPACE_Training);
                await ((IXmlSerializer<CompanyUserSettings>)this).SerializeAsync(element.CompanyUserSettings, xmlWriter);
            }
            if (element.CompanySupportInformation != null)
            {
                xmlWriter.WriteStartElement("CompanySupportInformation", NAMESPACE_Training);
                await ((IXmlSerializer<CompanySupportInformation>)this).SerializeAsync(element.CompanySupportInformation, xmlWriter);
            }
            if (element.PasswordComplexitySettings != null)
            {
                xmlWriter.WriteStartElement("PasswordComplexitySettings", NAMESPACE_Training);
                // The element name PasswordComplexitySettings differs from the
                // CompanyPasswordComplexitySettings type that handles it, and the reader matches
                // on the element name, so both sides must change together if either is renamed.
                await ((IXmlSerializer<CompanyPasswordComplexitySettings>)this).SerializeAsync(element.PasswordComplexitySettings, xmlWriter);
            }
            if (element.DocumentTypeGroups != null)
            {
                xmlWriter.WriteStartElement("DocumentTypeGroups", NAMESPACE_Training);
                await this.internalSerializer13.SerializeAsync(element.DocumentTypeGroups, xmlWriter);
            }
            if (element.ClientUserDocumentTemplates != null)
            {
                xmlWriter.WriteStartElement("ClientUserDocumentTemplates", NAMESPACE_Training);
                await this.internalSerializer21.SerializeAsync(element.ClientUserDocumentTemplates, xmlWriter);
            }
            if (element.ClientUserDictationTemplates != null)
            {
                xmlWriter.WriteStartElement("ClientUserDictationTemplates", NAMESPACE_Training);
                await this.internalSerializer20.SerializeAsync(element.ClientUserDictationTemplates, xmlWriter);
            }
            if (element.TemplateContentItems != null)
            {
                xmlWriter.WriteStartElement("TemplateContentItems", NAMESPACE_Training);
                await this.internalSerializer19.SerializeAsync(element.TemplateContentItems, xmlWriter);
            }
            if (element.CDAOptions != null)
            {
                xmlWriter.WriteStartElement("CDAOptions", NAMESPACE_Training);
                // CDAOptions is written as a list through internalSerializer8, even though this
                // class also implements a single-object serializer for the CDAOptions type.
                await this.internalSerializer8.SerializeAsync(element.CDAOptions, xmlWriter);
            }
            if (element.Patients != null)
            {
                xmlWriter.WriteStartElement("Patients", NAMESPACE_Training);
                await this.internalSerializer15.SerializeAsync(element.Patients, xmlWriter);
            }
            if (element.PatientVisits != null)
            {
                xmlWriter.WriteStartElement("PatientVisits", NAMESPACE_Training);
                await this.internalSerializer17.SerializeAsync(element.PatientVisits, xmlWriter);
            }
            if (element.PatientOrders != null)
            {
                xmlWriter.WriteStartElement("PatientOrders", NAMESPACE_Training);
                await this.internalSerializer16.SerializeAsync(element.PatientOrders, xmlWriter);
            }
            if (element.Associates != null)
            {
                xmlWriter.WriteStartElement("Associates", NAMESPACE_Training);
                await this.internalSerializer11.SerializeAsync(element.Associates, xmlWriter);
            }
            if (element.AssociateTypes != null)
            {
                xmlWriter.WriteStartElement("AssociateTypes", NAMESPACE_Training);
                await this.internalSerializer12.SerializeAsync(element.AssociateTypes, xmlWriter);
            }
            if (element.TranscriptionTags != null)
            {
                xmlWriter.WriteStartElement("TranscriptionTags", NAMESPACE_Training);
                await this.internalSerializer28.SerializeAsync(element.TranscriptionTags, xmlWriter);
            }
            if (element.PoolItems != null)
            {
                xmlWriter.WriteStartElement("PoolItems", NAMESPACE_Training);
                // PoolItems holds WorkItem entities and is written with the WorkItem list
                // serializer.
                await this.internalSerializer29.SerializeAsync(element.PoolItems, xmlWriter);
            }
            if (element.ClientAddressConfigurations != null)
            {
                xmlWriter.WriteStartElement("ClientAddressConfigurations", NAMESPACE_Training);
                await this.internalSerializer5.SerializeAsync(element.ClientAddressConfigurations, xmlWriter);
            }
            // Closes the Program element that the caller opened. Each child start tag opened above
            // is closed by the serializer it was handed to, so this call balances only the Program
            // tag.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads one Program element and leaves the reader just past its end tag, or just past the
        /// tag itself when it is self-closing. Members whose elements are absent stay as the new
        /// Program has them, and when a child appears twice, the later value replaces the earlier
        /// one.
        /// </summary>
        async System.Threading.Tasks.Task<Program> IXmlSerializer<Program>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            Program data = new Program();
            // The reader must sit on a start element. IsStartElement first moves past whitespace,
            // comments and processing instructions; if the node it then lands on is not an
            // element, including end of input, InvalidOperationException is thrown.
            if (!xmlReader.IsStartElement())
            {
                throw new System.InvalidOperationException();
            }

            #region Attributes
            // Attributes are scanned one by one and only Id in no namespace is used, so a
            // namespace declaration such as xmlns:Training, or any other attribute, is passed over
            // with no effect.
            if (xmlReader.AttributeCount > 0)
            {
                if (xmlReader.MoveToFirstAttribute())
                {
                    do
                    {
                        if (xmlReader.NamespaceURI == "" && xmlReader.LocalName == "Id")
                        {
                            Uri tempId;
                            // Only an absolute URI is accepted. A value with a scheme sets Id,
                            // while a relative value such as lessons/7 fails TryCreate and sets Id
                            // to null instead of throwing.
                            if (Uri.TryCreate(
                                xmlReader.ReadContentAsString(),
                                UriKind.Absolute,
                                out tempId))
                                data.Id = tempId;
                            else
                                data.Id = null;
                        }
                    }
                    while (xmlReader.MoveToNextAttribute());
                    // Moves the reader from the last attribute back to the element node; without
                    // this, IsEmptyElement and Read below would act on an attribute instead of on
                    // the Program element.
                    xmlReader.MoveToElement();
                }
            }
            #endregion

            #region Child Elements
            // This is captured before Read, because Read moves the reader off the Program element,
            // after which IsEmptyElement would describe the next node instead.
            var isEmptyElement = xmlReader.IsEmptyElement;
            // For a self-closing Program tag, Read has already stepped past the whole element, so
            // the method returns here with no ReadEndElement. It also returns if Read finds no
            // further input.
            if (!xmlReader.Read() || isEmptyElement)
            {
                return data;
            }

            // Each branch either consumes the current node or hands it to a serializer that must
            // leave the reader on the next node; a branch that left the reader in place would make
            // this loop visit the same node again. The only return inside the loop is at an
            // EndElement.
            do
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        // At this depth, the first end tag met is the Program's own, because every
                        // child is consumed whole. ReadEndElement moves past it, so the caller
                        // continues with the following node.
                        xmlReader.ReadEndElement();
                        return data;
                    case XmlNodeType.Element:
                        // Children are matched on namespace and local name together, so an element
                        // with a known name in another namespace falls through to the skip below.
                        if (xmlReader.NamespaceURI == NAMESPACE_Training)
                        {
                            var childLocalName = xmlReader.LocalName;
                            switch (childLocalName)
                            {
                                case "Name":
                                    // ReadElementContentAsString reads the text and moves past the
                                    // Name end tag; the text is kept exactly as read.
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Lessons":
                                    // The list serializer receives the reader on the Lessons start
                                    // tag and must leave it after the matching end tag, because
                                    // continue goes straight back to the node-type test without
                                    // another Read.
                                    data.Lessons = await this.internalSerializer26.DeserializeAsync(xmlReader);
                                    continue;
                                case "Clients":
                                    data.Clients = await this.internalSerializer10.DeserializeAsync(xmlReader);
                                    continue;
                                case "DocumentTypes":
                                    data.DocumentTypes = await this.internalSerializer23.DeserializeAsync(xmlReader);
                                    continue;
                                case "Locations":
                                    data.Locations = await this.internalSerializer27.DeserializeAsync(xmlReader);
                                    continue;
                                case "Authors":
                                    data.Authors = await this.internalSerializer6.DeserializeAsync(xmlReader);
                                    continue;
                                case "HeaderConfigurations":
                                    data.HeaderConfigurations = await this.internalSerializer25.DeserializeAsync(xmlReader);
                                    continue;
                                case "ClientLabels":
                                    data.ClientLabels = await this.internalSerializer14.DeserializeAsync(xmlReader);
                                    continue;
                                case "ClientSettings":
                                    data.ClientSettings = await this.internalSerializer18.DeserializeAsync(xmlReader);
                                    continue;
                                case "CompanyClientRelationships":
                                    data.CompanyClientRelationships = await this.internalSerializer22.DeserializeAsync(xmlReader);
                                    continue;
                                case "AuthorSettings":
                                    data.AuthorSettings = await this.internalSerializer7.DeserializeAsync(xmlReader);
                                    continue;
                                case "DocumentTypeSettings":
                                    data.DocumentTypeSettings = await this.internalSerializer24.DeserializeAsync(xmlReader);
                                    continue;
                                case "CompanyUser":
                                    // Single-object members are read through the explicit
                                    // interface implementations on this object, mirroring the
                                    // casts on the writing side.
                                    data.CompanyUser = await ((IXmlSerializer<CompanyUser>)this).DeserializeAsync(xmlReader);
                                    continue;
                                case "Company":
                                    data.Company = await ((IXmlSerializer<Company>)this).DeserializeAsync(xmlReader);
                                    continue;
                                case "CompanyUserSettings":
                                    data.CompanyUserSettings = await ((IXmlSerializer<CompanyUserSettings>)this).DeserializeAsync(xmlReader);
                                    continue;
                                case "CompanySupportInformation":
                                    data.CompanySupportInformation = await ((IXmlSerializer<CompanySupportInformation>)this).DeserializeAsync(xmlReader);
                                    continue;
                                case "PasswordComplexitySettings":
                                    data.PasswordComplexitySettings = await ((IXmlSerializer<CompanyPasswordComplexitySettings>)this).DeserializeAsync(xmlReader);
                                    continue;
                                case "DocumentTypeGroups":
                                    data.DocumentTypeGroups = await this.internalSerializer13.DeserializeAsync(xmlReader);
                                    continue;
                                case "ClientUserDocumentTemplates":
                                    data.ClientUserDocumentTemplates = await this.internalSerializer21.DeserializeAsync(xmlReader);
                                    continue;
                                case "ClientUserDictationTemplates":
                                    data.ClientUserDictationTemplates = await this.internalSerializer20.DeserializeAsync(xmlReader);
                                    continue;
                                case "TemplateContentItems":
                                    data.TemplateContentItems = await this.internalSerializer19.DeserializeAsync(xmlReader);
                                    continue;
                                case "CDAOptions":
                                    data.CDAOptions = await this.internalSerializer8.DeserializeAsync(xmlReader);
                                    continue;
                                case "Patients":
                                    data.Patients = await this.internalSerializer15.DeserializeAsync(xmlReader);
                                    continue;
                                case "PatientVisits":
                                    data.PatientVisits = await this.internalSerializer17.DeserializeAsync(xmlReader);
                                    continue;
                                case "PatientOrders":
                                    data.PatientOrders = await this.internalSerializer16.DeserializeAsync(xmlReader);
                                    continue;
                                case "Associates":
                                    data.Associates = await this.internalSerializer11.DeserializeAsync(xmlReader);
                                    continue;
                                case "AssociateTypes":
                                    data.AssociateTypes = await this.internalSerializer12.DeserializeAsync(xmlReader);
                                    continue;
                                case "TranscriptionTags":
                                    data.TranscriptionTags = await this.internalSerializer28.DeserializeAsync(xmlReader);
                                    continue;
                                case "PoolItems":
                                    data.PoolItems = await this.internalSerializer29.DeserializeAsync(xmlReader);
                                    continue;
                                case "ClientAddressConfigurations":
                                    data.ClientAddressConfigurations = await this.internalSerializer5.DeserializeAsync(xmlReader);
                                    continue;
                            }
                        }
                        // Elements in the Training namespace with an unknown local name, and
                        // elements in any other namespace, are skipped whole, children included,
                        // so unrecognised content does not stop the read.
                        await xmlReader.SkipAsync();
                        continue;
                    default:
                        // Text, whitespace, comments and other non-element nodes directly inside
                        // Program are ignored; SkipAsync moves past each one so the loop can reach
                        // the next node.
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
            while (true);
            #endregion
        }
    }
}
