/*
 * Converts database entity objects to and from XML elements in the namespace held by
 * NAMESPACE_Database. Each entity type gets its own explicit IXmlSerializer<T> implementation, so
 * callers must go through an IXmlSerializer<T> reference, and T decides which element layout is
 * used. The caller opens the entity's element. SerializeAsync then declares the namespace if no
 * prefix for it is in scope, writes a child element for each property that is not null, and closes
 * the element. DeserializeAsync expects the reader on that element's start tag and consumes
 * everything through its end tag. Nullable timestamps and similar values are handed to helper
 * serializers that the constructor creates once and keeps in readonly fields.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Xml;
using Solridex.Core;
namespace Solridex.InScribe.Subsystems.Database
{
    /// <summary>
    /// Serializes and deserializes XML from external XML Schema source.
    /// </summary>
    public partial class DatabaseXmlObjectSerializer
        : Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.Client>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientPatientVisit>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientPatientOrder>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientAssociate>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientAssociateType>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentType>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeGroup>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeLocation>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeProgram>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientDocumentTypeSettings>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientLabels>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientLocation>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientPatient>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientPatientLetter>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientPoolSettings>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientSettings>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientUser>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientUserDictationTemplate>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientUserDocumentTemplate>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientUserSettings>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.Company>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.CompanyClientRelationship>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.CompanyPasswordComplexitySettings>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.CompanySupportInformation>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.CompanyUser>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.CompanyUserSettings>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientProblemListCategory>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.CompanyQACategory>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.CompanyQAProgram>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.CompanyQARating>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.TranscriptionTag>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.HeaderConfigurationContainer>
        , Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientAddressConfiguration>
    {
        // Writing and reading both depend on this exact string. The writers put every child
        // element in it, and the Client reader compares NamespaceURI with ordinal string equality.
        // A child element whose namespace URI differs in any way, even only in case or by a
        // trailing slash, is therefore skipped instead of read.
        public const string NAMESPACE_Database = "http://solridex.com/InScribe/6/Database";
        // Helper serializers for property types that need their own text form. The type argument
        // of each field, not the number in its name, tells which property type it handles. Each
        // helper is created once per instance and reused on every call.
        private readonly Solridex.Core.IXmlSerializer<Boolean> externalSerializer0;
        // The Nullable<DateTimeOffset> helper. AppointmentDate, AdmitDate and DischargeDate are
        // written through it. Every call site checks HasValue first, so it is only handed values
        // that are present.
        private readonly Solridex.Core.IXmlSerializer<Nullable<DateTimeOffset>> externalSerializer1;
        private readonly Solridex.Core.IXmlSerializer<Int32> externalSerializer2;
        private readonly Solridex.Core.IXmlSerializer<Nullable<TimeSpan>> externalSerializer3;
        private readonly Solridex.Core.IXmlSerializer<Nullable<Decimal>> externalSerializer4;
        private readonly Solridex.Core.IXmlSerializer<SecureString> externalSerializer5;
        private readonly Solridex.Core.IXmlSerializer<Solridex.Model.HeaderConfiguration.Configuration> externalSerializer6;
        // Serializer for List<Uri> values. Unlike the other fields, it is built with a reference
        // to the owning instance, so it is tied to this serializer rather than standing alone.
        private readonly Solridex.Core.IXmlSerializer<List<Uri>> internalSerializer7;
        // Takes no arguments and sets every helper up front, so one instance can serve all of its
        // entity types. Because the fields are readonly, the helpers are never replaced after
        // construction.
        public DatabaseXmlObjectSerializer()
        {
            this.externalSerializer0 = new Solridex.InScribe.XmlSerializers.CheaterBooleanXmlObjectSerializer();
            // The element text of a timestamp comes from this RFC3339Serializer instance, not from
            // XmlWriter's own DateTimeOffset conversion.
            this.externalSerializer1 = new Solridex.Core.XmlSerializers.RFC3339Serializer();
            this.externalSerializer2 = new Solridex.InScribe.XmlSerializers.CheaterInt32XmlObjectSerializer();
            this.externalSerializer3 = new Solridex.InScribe.XmlSerializers.TimeSpanInSecondsXmlSerializer();
            this.externalSerializer4 = new Solridex.InScribe.XmlSerializers.DecimalCurrentCultureXmlSerializer();
            this.externalSerializer5 = new Solridex.InScribe.XmlSerializers.SecureStringXmlSerializer();
            this.externalSerializer6 = new Solridex.Model.HeaderConfiguration.HeaderConfigurationSerializer();
            // Created last and passed this, so every external serializer field above has already
            // been assigned when its constructor runs.
            this.internalSerializer7 = new __InternalSerializer7( this );
        }
        // Writes a Client's properties as children of an element the caller has already started.
        // The method never calls WriteStartElement for the Client itself, but it ends with
        // WriteEndElement, so calling it without an open start tag closes some other element or
        // throws. Properties are written in a fixed order, and a null property produces no
        // element. For example, a Client with only Code = "C1" set yields a single Code child.
        // Nothing is awaited, so the work finishes synchronously inside the returned task.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.Client>.SerializeAsync(Solridex.InScribe.Subsystems.Database.Entities.Client element, XmlWriter xmlWriter)
        {
            // WriteAttributeString is only legal while the caller's start tag is still open, so
            // this step must come before any child element. LookupPrefix returns null when no
            // prefix is bound to the namespace in scope, and only then is an xmlns:Database
            // attribute added. If a parent element already declared the namespace, no second
            // declaration is written.
            if ( null == xmlWriter.LookupPrefix( DatabaseXmlObjectSerializer.NAMESPACE_Database ) )
            { xmlWriter.WriteAttributeString("xmlns", "Database", null, DatabaseXmlObjectSerializer.NAMESPACE_Database); }
            // Uri
            if ( null != element.ClientURL )
            {
                // Uri values are written as their ToString text. On reading, the same element name
                // maps back to the property through ReadElementContentAsUri.
                xmlWriter.WriteElementString( 
                    "ClientURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.ClientURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.Code != null )
            {
                // Strings are tested only for null. An empty Code is still written as an empty
                // Code element, and on reading ReadElementContentAsString returns "" rather than
                // null, so an empty value and a missing one stay distinguishable.
                xmlWriter.WriteElementString( 
                    "Code"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Code.RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.DocumentTypesURL )
            {
                xmlWriter.WriteElementString( 
                    "DocumentTypesURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.DocumentTypesURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.LocationsURL )
            {
                xmlWriter.WriteElementString( 
                    "LocationsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.LocationsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.CompanyClientRelationshipURL )
            {
                xmlWriter.WriteElementString( 
                    "CompanyClientRelationshipURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.CompanyClientRelationshipURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.DocumentTemplateInfoSearchURL )
            {
                xmlWriter.WriteElementString( 
                    "DocumentTemplateInfoSearchURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.DocumentTemplateInfoSearchURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.DictationTemplateInfoSearchURL )
            {
                xmlWriter.WriteElementString( 
                    "DictationTemplateInfoSearchURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.DictationTemplateInfoSearchURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.DocumentTypeLocationsURL )
            {
                xmlWriter.WriteElementString( 
                    "DocumentTypeLocationsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.DocumentTypeLocationsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.DocumentTypeProgramsURL )
            {
                xmlWriter.WriteElementString( 
                    "DocumentTypeProgramsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.DocumentTypeProgramsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.CompanyUserClientPoolDefaultsURL )
            {
                xmlWriter.WriteElementString( 
                    "CompanyUserClientPoolDefaultsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.CompanyUserClientPoolDefaultsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.Name != null )
            {
                // Name and the address strings follow the same rule. A null value omits the
                // element, and the reader then leaves that property at whatever new Client() sets.
                xmlWriter.WriteElementString( 
                    "Name"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Name.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.Address1 != null )
            {
                xmlWriter.WriteElementString( 
                    "Address1"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Address1.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.Address2 != null )
            {
                xmlWriter.WriteElementString( 
                    "Address2"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Address2.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.Address3 != null )
            {
                xmlWriter.WriteElementString( 
                    "Address3"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Address3.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.City != null )
            {
                xmlWriter.WriteElementString( 
                    "City"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.City.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.State != null )
            {
                xmlWriter.WriteElementString( 
                    "State"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.State.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.ZipCode != null )
            {
                xmlWriter.WriteElementString( 
                    "ZipCode"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.ZipCode.RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.UsersURL )
            {
                xmlWriter.WriteElementString( 
                    "UsersURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.UsersURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.LabelsURL )
            {
                xmlWriter.WriteElementString( 
                    "LabelsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.LabelsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.TranscriptionTagsURL )
            {
                xmlWriter.WriteElementString( 
                    "TranscriptionTagsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.TranscriptionTagsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.PatientsSearchURL )
            {
                xmlWriter.WriteElementString( 
                    "PatientsSearchURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.PatientsSearchURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.AppointmentsSearchURL )
            {
                xmlWriter.WriteElementString( 
                    "AppointmentsSearchURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AppointmentsSearchURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.AssociatesSearchURL )
            {
                xmlWriter.WriteElementString( 
                    "AssociatesSearchURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AssociatesSearchURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.AssociateTypesURL )
            {
                xmlWriter.WriteElementString( 
                    "AssociateTypesURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AssociateTypesURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.ClientSettingsURL )
            {
                xmlWriter.WriteElementString( 
                    "ClientSettingsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.ClientSettingsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.QAProgramURL )
            {
                xmlWriter.WriteElementString( 
                    "QAProgramURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.QAProgramURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.DocumentTypeGroupsURL )
            {
                xmlWriter.WriteElementString( 
                    "DocumentTypeGroupsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.DocumentTypeGroupsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.ProblemListCateogiresURL )
            {
                // This element name must match the "ProblemListCateogiresURL" case in
                // DeserializeAsync character for character. Changing the spelling on only one side
                // would make the value be skipped on read without any error.
                xmlWriter.WriteElementString( 
                    "ProblemListCateogiresURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.ProblemListCateogiresURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.PatientsURL )
            {
                xmlWriter.WriteElementString( 
                    "PatientsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.PatientsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.PatientLettersURL )
            {
                xmlWriter.WriteElementString( 
                    "PatientLettersURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.PatientLettersURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.DocumentTypesPatientLettersURL )
            {
                xmlWriter.WriteElementString( 
                    "DocumentTypesPatientLettersURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.DocumentTypesPatientLettersURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.HeaderConfigurationsURL )
            {
                xmlWriter.WriteElementString( 
                    "HeaderConfigurationsURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.HeaderConfigurationsURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.HeaderConfigurationSearchURL )
            {
                xmlWriter.WriteElementString( 
                    "HeaderConfigurationSearchURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.HeaderConfigurationSearchURL.ToString().RemoveInvalidXmlCharacters()
                );
            }
            // Id is also a Uri, since the reader fills it through ReadElementContentAsUri, so it
            // is written through ToString like the link properties. Id and AddressConfigurationURL
            // come last in the output, but the reader accepts children in any order.
            if ( null != element.Id )
            {
                xmlWriter.WriteElementString( 
                    "Id"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Id.ToString().RemoveInvalidXmlCharacters()
                );
            }
            if ( null != element.AddressConfigurationURL )
            {
                xmlWriter.WriteElementString( 
                    "AddressConfigurationURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AddressConfigurationURL.ToString().RemoveInvalidXmlCharacters()
                );
            }
            // Closes the Client element the caller opened, balancing a start tag this method did
            // not write. The namespace declaration added above belongs to that element and goes
            // out of scope here.
            xmlWriter.WriteEndElement();
        }

        // Builds a Client from the element the reader is on, matching child elements by local name
        // within NAMESPACE_Database. Any property without a matching child keeps its constructor
        // default. IsStartElement first moves past whitespace, comments and processing
        // instructions, so the reader may start just before the Client start tag. On return, the
        // reader is past the matching end tag or past the empty element. Skips use SkipAsync,
        // which works only if the reader was created with XmlReaderSettings.Async set to true.
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Database.Entities.Client> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.Client>.DeserializeAsync(XmlReader xmlReader)
        {
            // The result object is created before any check. An element with no recognised
            // children therefore still yields a non-null Client holding default values. A node
            // that is not a start tag raises InvalidOperationException instead.
            Solridex.InScribe.Subsystems.Database.Entities.Client data = new Solridex.InScribe.Subsystems.Database.Entities.Client();
            // Make sure we have an element
            if ( !xmlReader.IsStartElement() )
            { throw new InvalidOperationException(); }
            
            // Save our isEmpty state so we know whether we need to ReadEndElement at the end
            Boolean isEmpty = xmlReader.IsEmptyElement;
            
            // Now advance
            if ( !xmlReader.Read() || isEmpty )
            { 
                // Reached for an empty Client element (isEmpty is true). Read has already moved
                // past it and there is no end tag to consume, so calling ReadEndElement here would
                // fail. Also reached when Read reports the end of input; the new Client is
                // returned with its defaults.
                return data;
            }
            
            // Deserialize what's inside
            while ( true )
            {
                // Each pass examines the node the reader currently sits on. Every branch either
                // advances the reader and continues, or returns. A branch that left the reader in
                // place would make the loop handle the same node again and again.
                switch ( xmlReader.NodeType )
                {
                    // A child element in the expected namespace is dispatched by its local name.
                    // Prefixes play no part, so Database:Name and a Name element under a default
                    // xmlns with the same URI are treated alike.
                    case
                    XmlNodeType.Element:
                        if ( xmlReader.NamespaceURI == DatabaseXmlObjectSerializer.NAMESPACE_Database )
                        {
                            switch ( xmlReader.LocalName )
                            {
                                // Inside this switch, continue applies to the enclosing while
                                // loop. After a property is read, the loop examines whatever node
                                // the read left the reader on, usually whitespace or the next
                                // sibling.
                                case "ClientURL":
                                    // Assignment replaces any earlier value. If two ClientURL
                                    // elements appear, the last one read wins, and no duplicate
                                    // error is raised.
                                    data.ClientURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Code":
                                    // ReadElementContentAsString returns the element's text and
                                    // leaves the reader after its end tag. It throws XmlException
                                    // if the element has child elements, so a Code holding nested
                                    // markup aborts the whole Client read.
                                    data.Code = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "DocumentTypesURL":
                                    data.DocumentTypesURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "LocationsURL":
                                    data.LocationsURL = xmlReader.ReadElementContentAsUri();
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
                                case "DocumentTypeProgramsURL":
                                    data.DocumentTypeProgramsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "CompanyUserClientPoolDefaultsURL":
                                    data.CompanyUserClientPoolDefaultsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Name":
                                    data.Name = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Address1":
                                    data.Address1 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Address2":
                                    data.Address2 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "Address3":
                                    data.Address3 = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "City":
                                    data.City = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "State":
                                    data.State = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "ZipCode":
                                    data.ZipCode = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "UsersURL":
                                    data.UsersURL = xmlReader.ReadElementContentAsUri();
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
                                case "ProblemListCateogiresURL":
                                    data.ProblemListCateogiresURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "PatientsURL":
                                    data.PatientsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "PatientLettersURL":
                                    data.PatientLettersURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "DocumentTypesPatientLettersURL":
                                    data.DocumentTypesPatientLettersURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "HeaderConfigurationsURL":
                                    data.HeaderConfigurationsURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "HeaderConfigurationSearchURL":
                                    data.HeaderConfigurationSearchURL = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "Id":
                                    // Id goes through the same Uri conversion as the link
                                    // properties, matching the ToString form that SerializeAsync
                                    // writes.
                                    data.Id = xmlReader.ReadElementContentAsUri();
                                    continue;
                                case "AddressConfigurationURL":
                                    data.AddressConfigurationURL = xmlReader.ReadElementContentAsUri();
                                    continue;

                                // An element in the right namespace whose local name is not in
                                // this list is skipped together with its subtree rather than
                                // raising an error.
                                default:
                                    // SkipAsync throws InvalidOperationException unless the reader
                                    // was created with Async enabled. Every other read in this
                                    // method is synchronous, so a reader without that setting
                                    // works until the first node that needs skipping.
                                    await xmlReader.SkipAsync();
                                    continue;
                            }
                        }
                        else
                        {
                            // Children from any other namespace are skipped with their whole
                            // subtree. A foreign element that happens to share a local name, such
                            // as a Name in another namespace, never reaches the property switch.
                            await xmlReader.SkipAsync();
                            continue;
                        }
                        
                    // The first end tag met here belongs to the Client element itself, because
                    // every child element was consumed in full by one of the branches above.
                    case
                    XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // ReadEndElement consumes the Client end tag, so the caller continues on
                        // the node that follows it.
                        return data;
                        
                    // Text, whitespace, comments and other non-element nodes directly inside
                    // Client carry no property data, so they are skipped one at a time.
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes a ClientPatientVisit's properties under the same contract as the Client writer.
        // The caller opens the element, this method declares the namespace if needed, writes each
        // non-null property in a fixed order, and closes the element. Unlike Client, this type has
        // nullable timestamps, which are delegated to externalSerializer1; those are the only
        // awaited steps.
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Database.Entities.ClientPatientVisit>.SerializeAsync(Solridex.InScribe.Subsystems.Database.Entities.ClientPatientVisit element, XmlWriter xmlWriter)
        {
            // Same declaration rule as for Client: it must run while the caller's start tag is
            // still open and before any child is written.
            if ( null == xmlWriter.LookupPrefix( DatabaseXmlObjectSerializer.NAMESPACE_Database ) )
            { xmlWriter.WriteAttributeString("xmlns", "Database", null, DatabaseXmlObjectSerializer.NAMESPACE_Database); }
            // Uri
            if ( null != element.Id )
            {
                // Id comes first here, while the Client writer puts it near the end, so the
                // element order is set separately for each entity type.
                xmlWriter.WriteElementString( 
                    "Id"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Id.ToString().RemoveInvalidXmlCharacters()
                );
            }
            // A timestamp without a value produces no element at all, not an empty one. Absence is
            // therefore expressed without asking externalSerializer1 to handle null.
            if ( element.AppointmentDate.HasValue )
            {
                // Only the start tag is written here, and no matching WriteEndElement follows in
                // this method. The AppointmentDate element is left open for externalSerializer1 to
                // fill and close, the same split of work this method has with its own caller.
                xmlWriter.WriteStartElement("AppointmentDate", DatabaseXmlObjectSerializer.NAMESPACE_Database);
                // The nullable value itself is passed, matching the Nullable<DateTimeOffset> type
                // of the field. Awaiting before Description is written keeps the children in order
                // on the one shared writer.
                await externalSerializer1.SerializeAsync( element.AppointmentDate , xmlWriter);
            }

            // String
            if ( element.Description != null )
            {
                xmlWriter.WriteElementString( 
                    "Description"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Description.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.UserField1 != null )
            {
                xmlWriter.WriteElementString( 
                    "UserField1"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.UserField1.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.UserField2 != null )
            {
                xmlWriter.WriteElementString( 
                    "UserField2"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.UserField2.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.UserField3 != null )
            {
                xmlWriter.WriteElementString( 
                    "UserField3"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.UserField3.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.UserField4 != null )
            {
                xmlWriter.WriteElementString( 
                    "UserField4"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.UserField4.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.UserField5 != null )
            {
                xmlWriter.WriteElementString( 
                    "UserField5"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.UserField5.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.OrderNumber != null )
            {
                xmlWriter.WriteElementString( 
                    "OrderNumber"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.OrderNumber.RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.Patient )
            {
                // Patient, Location and the other Uri properties are written as text through
                // ToString, not as nested entity elements. The visit XML therefore holds
                // references to those records rather than copies of them.
                xmlWriter.WriteElementString( 
                    "Patient"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Patient.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.Location )
            {
                xmlWriter.WriteElementString( 
                    "Location"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Location.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.AssociatesURL )
            {
                xmlWriter.WriteElementString( 
                    "AssociatesURL"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AssociatesURL.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.AccountNumber != null )
            {
                xmlWriter.WriteElementString( 
                    "AccountNumber"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AccountNumber.RemoveInvalidXmlCharacters()
                );
            }
            // AdmitDate and DischargeDate repeat the AppointmentDate pattern through the same
            // externalSerializer1 instance. Each call is awaited before the next start tag is
            // written.
            if ( element.AdmitDate.HasValue )
            {
                xmlWriter.WriteStartElement("AdmitDate", DatabaseXmlObjectSerializer.NAMESPACE_Database);
                await externalSerializer1.SerializeAsync( element.AdmitDate , xmlWriter);
            }
            if ( element.DischargeDate.HasValue )
            {
                xmlWriter.WriteStartElement("DischargeDate", DatabaseXmlObjectSerializer.NAMESPACE_Database);
                await externalSerializer1.SerializeAsync( element.DischargeDate , xmlWriter);
            }

            // String
            if ( element.AdmittingPhysician != null )
            {
                xmlWriter.WriteElementString( 
                    "AdmittingPhysician"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AdmittingPhysician.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.AttendingPhysician != null )
            {
                xmlWriter.WriteElementString( 
                    "AttendingPhysician"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AttendingPhysician.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.ConsultingPhysician != null )
            {
                xmlWriter.WriteElementString( 
                    "ConsultingPhysician"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.ConsultingPhysician.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.ReferringPhysician != null )
            {
                xmlWriter.WriteElementString( 
                    "ReferringPhysician"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.ReferringPhysician.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.PrimaryCarePhysician != null )
            {
                xmlWriter.WriteElementString( 
                    "PrimaryCarePhysician"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.PrimaryCarePhysician.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.Bed != null )
            {
                xmlWriter.WriteElementString( 
                    "Bed"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Bed.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.Floor != null )
            {
                xmlWriter.WriteElementString( 
                    "Floor"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Floor.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.Facility != null )
            {
                xmlWriter.WriteElementString( 
                    "Facility"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Facility.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.Room != null )
            {
                xmlWriter.WriteElementString( 
                    "Room"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Room.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.PatientClass != null )
            {
                xmlWriter.WriteElementString( 
                    "PatientClass"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.PatientClass.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.PatientType != null )
            {
                xmlWriter.WriteElementString( 
                    "PatientType"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.PatientType.RemoveInvalidXmlCharacters()
                );
            }

            // Uri
            if ( null != element.Type )
            {
                // Type follows the Uri pattern: it is checked for null and written as ToString
                // text, so a visit without a Type has no Type element.
                xmlWriter.WriteElementString( 
                    "Type"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.Type.ToString().RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.PatientLocation != null )
            {
                xmlWriter.WriteElementString( 
                    "PatientLocation"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.PatientLocation.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.AppointmentStatusID != null )
            {
                xmlWriter.WriteElementString( 
                    "AppointmentStatusID"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AppointmentStatusID.RemoveInvalidXmlCharacters()
                );
            }

            // String
            if ( element.AppointmentClientCode != null )
            {
                xmlWriter.WriteElementString( 
                    "AppointmentClientCode"
                    , DatabaseXmlObjectSerializer.NAMESPACE_Database
                    , element.AppointmentClientCode.RemoveInvalidXmlCharacters()
                );
            }
            // Closes the ClientPatientVisit element the caller opened. If externalSerializer1 had
            // left one of its timestamp elements open, this call would close that timestamp
            // element instead of the visit.
            xmlWriter.WriteEndElement();
        }
    }
}
