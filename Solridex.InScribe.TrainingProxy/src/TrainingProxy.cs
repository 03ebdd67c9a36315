/*
 * Serves training data from Program.xml files instead of a live service. LoadProgramsAsync empties
 * the Uri-keyed caches, installs default company, user and header configuration records, then
 * walks each given directory tree and loads every Program.xml it finds. Each file is deserialized
 * from its TrainingProgram root. A program with at least one lesson is registered, has its lesson
 * paths resolved beside the file, and has its records passed to UpdateProgramData, which then adds
 * default labels, settings, address configurations, relationships and groups wherever a lookup
 * finds none. The caches, company records and session values are instance state shared by these
 * methods, and files are loaded one at a time, each awaited before the next.
 */
using Solridex.Core;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Searching;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProxy : Solridex.InScribe.ServiceProxy.IProxy, System.IDisposable
    {
        /// <summary>
        /// Named after the runtime type's full name, so listeners configured for that source name
        /// receive the Start and Stop events that both load methods write.
        /// </summary>
        private TraceSource traceSource;

        /// <summary>
        /// The recursive search in LoadProgramsAsync picks up only files with exactly this name, so
        /// other XML files in the training folders are not read as programs.
        /// </summary>
        private const string ProgramFile = "Program.xml";

        #region Private Variables

        /// <summary>
        /// Each cache maps a record's Uri Id to the record. All are created empty in the
        /// constructor, emptied together at the start of LoadProgramsAsync, and then fed as
        /// UpdateProgramData passes each program's collections to Update.
        /// </summary>
        private Dictionary<Uri, Program> programs;
        private Dictionary<Uri, Client> clients;
        private Dictionary<Uri, Author> authors;
        private Dictionary<Uri, DocumentType> documentTypes;
        private Dictionary<Uri, Location> locations;
        private Dictionary<Uri, HeaderConfigurationContainer> headerConfigurations;
        private Dictionary<Uri, ClientLabels> clientLabels;
        private Dictionary<Uri, ClientSettings> clientSettings;
        private Dictionary<Uri, AddressConfiguration> clientAddressConfigurations;
        private Dictionary<Uri, CompanyClientRelationship> companyClientRelationships;
        private Dictionary<Uri, AuthorSettings> authorSettings;
        private Dictionary<Uri, DocumentTypeSettings> documentTypeSettings;
        private Dictionary<Uri, ClientDocumentTypeGroup> documentTypeGroups;
        private Dictionary<Uri, ClientUserDictationTemplate> dictationTemplates;
        private Dictionary<Uri, ClientUserDocumentTemplate> documentTemplates;
        private Dictionary<Uri, ClientTemplateContent> templateContentItems;
        private Dictionary<Uri, CDAOptions> cdaOptions;
        private Dictionary<Uri, ClientPatient> patients;
        private Dictionary<Uri, ClientPatientVisit> patientVisits;
        private Dictionary<Uri, ClientPatientOrder> patientOrders;
        private Dictionary<Uri, ClientAssociate> associates;
        private Dictionary<Uri, ClientAssociateType> associateTypes;
        private Dictionary<Uri, TranscriptionTag> transcriptionTags;
        private Dictionary<Uri, WorkItem> poolItems;

        /// <summary>
        /// These company-wide records stay null until LoadProgramsAsync assigns defaults. A program
        /// that supplies one of them hands it to the matching single-record Update overload.
        /// </summary>
        private Company company;
        private CompanyUser companyUser;
        private CompanyUserSettings companyUserSettings;
        private CompanySupportInformation companySupportInformation;
        private CompanyPasswordComplexitySettings companyPasswordComplexitySettings;
        private CompanyUserContactInfo companyUserContactInfo;
        /// <summary>
        /// SetSessionSettings and SetUserSettings store these values as passed, with no checks.
        /// </summary>
        private Uri sessionIdentity;
        private string sessionUserName;
        private string sessionCompanyCode;
        private int sessionUserId;
        private Uri sessionURL;
        private Uri benchmarkKBInformationURL;
        private Uri editorURL;
        private Uri softwareURL;
        private Uri knowledgeBaseURL;

        /// <summary>
        /// Fixed Id of the built-in header configuration. LoadProgramsAsync adds it right after
        /// clearing the caches, so this configuration is present even when no program file is
        /// found.
        /// </summary>
        private readonly Uri DefaultHeaderConfigurationId = new Uri("http://atom.training.example/Training/DefaultHeaderConfiguration");

        #endregion

        /// <summary>
        /// Source names that let Field entries in the default header configuration tell patient
        /// attributes from visit attributes; header-level fields use the literal "Header" instead.
        /// </summary>
        private const string SOURCE_PATIENT = "Patient";
        private const string SOURCE_PATIENTVISIT = "PatientVisit";

        /// <summary>
        /// Attribute names used by the search criteria and columns of the default header
        /// configuration. Its demographic controls instead take their attribute names from the
        /// field-property enums' ToString values.
        /// </summary>
        private const string ATTRIBUTE_Id = "Id";
        private const string ATTRIBUTE_FirstName = "FirstName";
        private const string ATTRIBUTE_LastName = "LastName";
        private const string ATTRIBUTE_Birthdate = "Birthdate";
        private const string ATTRIBUTE_Gender = "Gender";
        private const string ATTRIBUTE_FullName = "FullName";
        private const string ATTRIBUTE_OrderNumber = "OrderNumber";
        private const string ATTRIBUTE_UserField1 = "UserField1";
        private const string ATTRIBUTE_UserField2 = "UserField2";
        private const string ATTRIBUTE_UserField3 = "UserField3";
        private const string ATTRIBUTE_UserField4 = "UserField4";
        private const string ATTRIBUTE_UserField5 = "UserField5";
        private const string ATTRIBUTE_ClientLocationId = "ClientLocationId";
        private const string ATTRIBUTE_ClientLocationName = "ClientLocationName";
        private const string ATTRIBUTE_Description = "Description";
        private const string ATTRIBUTE_AppointmentDate = "AppointmentDate";
        private const string ATTRIBUTE_AppointmentTime = "AppointmentTime";
        private const string ATTRIBUTE_SchedulingResource = "SchedulingResource";

        /// <summary>
        /// Creates every cache empty so lookups work before any load. The company records stay null
        /// until LoadProgramsAsync runs.
        /// </summary>
        public TrainingProxy()
        {
            traceSource = new TraceSource(this.GetType().FullName);

            programs = new Dictionary<Uri, Program>();
            clients = new Dictionary<Uri, Client>();
            authors = new Dictionary<Uri, Author>();
            documentTypes = new Dictionary<Uri, DocumentType>();
            locations = new Dictionary<Uri, Location>();
            headerConfigurations = new Dictionary<Uri, HeaderConfigurationContainer>();
            clientLabels = new Dictionary<Uri, ClientLabels>();
            clientSettings = new Dictionary<Uri, ClientSettings>();
            clientAddressConfigurations = new Dictionary<Uri, AddressConfiguration>();
            companyClientRelationships = new Dictionary<Uri, CompanyClientRelationship>();
            authorSettings = new Dictionary<Uri, AuthorSettings>();
            documentTypeSettings = new Dictionary<Uri, DocumentTypeSettings>();
            documentTypeGroups = new Dictionary<Uri, ClientDocumentTypeGroup>();
            documentTemplates = new Dictionary<Uri, ClientUserDocumentTemplate>();
            dictationTemplates = new Dictionary<Uri, ClientUserDictationTemplate>();
            templateContentItems = new Dictionary<Uri, ClientTemplateContent>();
            cdaOptions = new Dictionary<Uri, CDAOptions>();
            patients = new Dictionary<Uri, ClientPatient>();
            patientVisits = new Dictionary<Uri, ClientPatientVisit>();
            patientOrders = new Dictionary<Uri, ClientPatientOrder>();
            associates = new Dictionary<Uri, ClientAssociate>();
            associateTypes = new Dictionary<Uri, ClientAssociateType>();
            transcriptionTags = new Dictionary<Uri, TranscriptionTag>();
            poolItems = new Dictionary<Uri, WorkItem>();
            // This container is created here but is not one of the caches that LoadProgramsAsync
            // clears, so its entries are kept across a reload.
            previewContainer = new Dictionary<Uri, Solridex.InScribe.ServiceProxy.Containers.TranscriptionPreviewContainer>();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Stores the session values exactly as passed. No argument is validated, so a null Uri, an
        /// empty name or a zero user id is kept as it is.
        /// </summary>
        public void SetSessionSettings(Uri sessionIdentity, string userName, int userId, Uri sessionURL, string companyCode)
        {
            this.sessionIdentity = sessionIdentity;
            this.sessionUserName = userName;
            this.sessionCompanyCode = companyCode;
            this.sessionURL = sessionURL;
            this.sessionUserId = userId;
        }
        /// <summary>
        /// Overwrites any earlier values with the four URLs as given, nulls included.
        /// </summary>
        public void SetUserSettings(Uri benchmarkKBInformationURL, Uri editorURL, Uri softwareURL, Uri knowledgeBaseURL)
        {
            this.benchmarkKBInformationURL = benchmarkKBInformationURL;
            this.editorURL = editorURL;
            this.softwareURL = softwareURL;
            this.knowledgeBaseURL = knowledgeBaseURL;
        }

        /// <summary>
        /// Loads one Program.xml and registers it. Any exception from opening the file, reading the
        /// XML, deserializing or adding the program goes to the caller, after the finally block
        /// writes the Stop event.
        /// </summary>
        private async System.Threading.Tasks.Task LoadProgramAsync(string file)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoadProgramAsync");

            try
            {
                // The file is opened read-only. The stream and the reader are both disposed when
                // their blocks end, even if deserialization throws.
                using (System.IO.FileStream dataPartStream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // Async = true is needed because XmlReader refuses asynchronous read calls
                    // unless it was created with this setting, and DeserializeAsync reads through
                    // this reader.
                    using (XmlReader xmlReader = XmlReader.Create(dataPartStream, new XmlReaderSettings() { Async = true }))
                    {
                        // IsStartElement first moves past the XML declaration, whitespace and
                        // comments, then checks that the root element is named TrainingProgram.
                        if (!xmlReader.IsStartElement("TrainingProgram"))
                        {
                            // Any other root ends the load of this file and, because the exception
                            // propagates, the rest of LoadProgramsAsync as well.
                            throw new InvalidOperationException("Unable to read Program");
                        }

                        IXmlSerializer<Program> serializer = new TrainingProgramXmlObjectSerializer();
                        // The serializer starts from the reader positioned on the TrainingProgram
                        // element.
                        Program program = await serializer.DeserializeAsync(xmlReader);

                        // A null program, or one with a null or empty lesson list, is dropped
                        // without an error and adds nothing to any cache.
                        if (program != null && program.Lessons != null && program.Lessons.Count > 0)
                        {
                            // Dictionary.Add throws ArgumentException when a second Program.xml
                            // carries an Id already loaded. The lesson paths and records of that
                            // file are then never applied, and the load stops there.
                            this.programs.Add(program.Id, program);

                            foreach (Lesson lesson in program.Lessons)
                            {
                                // Lesson file names are resolved against the folder that holds
                                // Program.xml. For example, Training\Intro\Program.xml with
                                // FileName Lesson1.xml gives Training\Intro\Lesson1.xml.
                                // Path.Combine returns a rooted FileName unchanged.
                                string path = Path.GetDirectoryName(file);
                                lesson.FilePath = Path.Combine(path, lesson.FileName);
                            }

                            // Runs only after Add accepted the program's Id and its lesson paths
                            // were set.
                            UpdateProgramData(program);
                        }
                    }
                }
            }
            finally
            {
                // Written on success and failure alike, closing the Start event written on entry.
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Rebuilds all training data from scratch. Every Program.xml under each directory is read,
        /// in the order the directories are given.
        /// </summary>
        public async System.Threading.Tasks.Task LoadProgramsAsync(IEnumerable<string> trainingDirectories)
        {
            this.traceSource.TraceEvent(TraceEventType.Start, 0, "LoadProgramsAsync");

            try
            {
                // Emptying every cache first means records from an earlier call cannot survive
                // into this load, and re-adding the default header configuration below cannot hit
                // a duplicate key.
                programs.Clear();
                clients.Clear();
                authors.Clear();
                documentTypes.Clear();
                locations.Clear();
                headerConfigurations.Clear();
                clientLabels.Clear();
                clientSettings.Clear();
                clientAddressConfigurations.Clear();
                companyClientRelationships.Clear();
                authorSettings.Clear();
                documentTypeSettings.Clear();
                documentTypeGroups.Clear();
                dictationTemplates.Clear();
                documentTemplates.Clear();
                templateContentItems.Clear();
                cdaOptions.Clear();
                patients.Clear();
                patientVisits.Clear();
                patientOrders.Clear();
                associates.Clear();
                associateTypes.Clear();
                transcriptionTags.Clear();
                poolItems.Clear();

                // The order matters. The user settings and contact info are built from
                // companyUser, and the support information and password rules from company, so
                // those two must be assigned first.
                this.companyUser = GetDefaultCompanyUser();
                this.company = GetDefaultCompany(companyUser);
                this.companyUserSettings = GetDefaultCompanyUserSettings(companyUser);
                this.companySupportInformation = GetDefaultCompanySupportInformation(company);
                this.companyPasswordComplexitySettings = GetDefaultCompanyPasswordComplexitySettings(company);
                this.companyUserContactInfo = GetDefaultCompanyUserContactInfo(companyUser);

                // Added after the clear so the caches always start with this configuration;
                // programs add their own header configurations alongside it through
                // UpdateProgramData.
                HeaderConfigurationContainer container = GetDefaultHeaderConfiguration(DefaultHeaderConfigurationId);
                headerConfigurations.Add(container.Id, container);

                // Each LoadProgramAsync call is awaited before the next starts, so this loop never
                // has two loads writing to the dictionaries at once.
                foreach (string path in trainingDirectories)
                {
                    // GetFiles searches the whole subtree. A missing directory makes it throw,
                    // which ends the load with the defaults and any earlier programs already in
                    // the caches.
                    foreach (var file in System.IO.Directory.GetFiles(path, ProgramFile, SearchOption.AllDirectories))
                    {
                        // An exception from one file is not caught here, so it also stops every
                        // file after it.
                        await this.LoadProgramAsync(file);
                    }
                }
            }
            finally
            {
                // Runs whether the load finished or threw.
                this.traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Merges one program's records into the caches, then gives each client, author and
        /// document type the default records it still lacks.
        /// </summary>
        private void UpdateProgramData(Program program)
        {
            // Each call passes one collection of the program, together with the single-record
            // Update overload for that type as the per-item callback. All of these run before the
            // company records and before the defaults pass below.
            Update(program.Clients, Update);
            Update(program.HeaderConfigurations, Update);
            Update(program.Authors, Update);
            Update(program.DocumentTypes, Update);
            Update(program.Locations, Update);
            Update(program.ClientLabels, Update);
            Update(program.ClientSettings, Update);
            Update(program.ClientAddressConfigurations, Update);
            Update(program.CompanyClientRelationships, Update);
            Update(program.AuthorSettings, Update);
            Update(program.DocumentTypeSettings, Update);
            Update(program.DocumentTypeGroups, Update);
            Update(program.ClientUserDictationTemplates, Update);
            Update(program.ClientUserDocumentTemplates, Update);
            Update(program.TemplateContentItems, Update);
            Update(program.CDAOptions, Update);
            Update(program.Patients, Update);
            Update(program.PatientVisits, Update);
            Update(program.PatientOrders, Update);
            Update(program.Associates, Update);
            Update(program.AssociateTypes, Update);
            Update(program.TranscriptionTags, Update);
            Update(program.PoolItems, Update);

            // Each company-wide record is passed to Update only when the program supplies it. A
            // program that lacks one leaves the current record untouched here.
            if (program.CompanyUser != null) Update(program.CompanyUser);
            if (program.Company != null) Update(program.Company);
            if (program.CompanyUserSettings != null) Update(program.CompanyUserSettings);
            if (program.CompanySupportInformation != null) Update(program.CompanySupportInformation);
            if (program.PasswordComplexitySettings != null) Update(program.PasswordComplexitySettings);

            // The defaults pass comes after every merge above, so a record the program supplies is
            // found by the lookup and no default is made for it. A client gets a default only when
            // the lookup returns null or, for document type groups, an empty list.
            foreach (Client client in GetClients())
            {
                // Each default record carries the client's Id in its Client field, the same field
                // these predicates match on, and gets its own Id from TrainingModelUriFactory
                // based on the client's Id.
                if (GetClientLabels(i => i.Client == client.Id) == null) Update(GetDefaultClientLabels(client));
                if (GetClientSettings(i => i.Client == client.Id) == null) Update(GetDefaultClientSettings(client));
                if (GetClientAddressConfiguration(i => i.Client == client.Id) == null) Update(GetDefaultClientAddressConfiguration(client));
                if (GetCompanyClientRelationship(i => i.Client == client.Id) == null) Update(GetDefaultCompanyClientRelationship(client));
                // For groups the check is a count rather than null, because GetDocumentTypeGroups
                // returns a collection.
                if (GetDocumentTypeGroups(i => i.Client == client.Id).Count == 0) Update(GetDefaultClientDocumentTypeGroup(client));
            }
            // The predicate i => true accepts every author the lookup returns. Each author whose
            // settings lookup comes back null gets default settings built from that author.
            foreach (Author author in GetAuthors(i => true))
            {
                if (GetAuthorSettings(i => i.Author == author.Id) == null) Update(GetDefaultAuthorSettings(author));
            }
            // Works the same way for document types: a document type gets default settings only
            // when no settings refer to its Id.
            foreach (DocumentType documentType in GetDocumentTypes(i => true))
            {
                if (GetDocumentTypeSettings(i => i.DocumentType == documentType.Id) == null) Update(GetDefaultDocumentTypeSettings(documentType));
            }
        }

        /// <summary>
        /// Builds the fallback header model. It has seventeen demographic controls, none of them
        /// required; a patient search with three criteria (last name, first name, birthdate) and
        /// six columns; and a visit search with no criteria and fifteen columns.
        /// </summary>
        private HeaderConfigurationContainer GetDefaultHeaderConfiguration(Uri id)
        {
            // DataType follows the kind of value: Date for birthdate and appointment date, Time
            // for appointment time, Uri for the Header fields such as Author, DocumentType,
            // Location and AssociateId, and Text otherwise.
            Configuration configuration = new Configuration()
            {
                Name = "Default",
                Description = "Default Header Configuration",
                Demographics = new DemographicConfiguration()
                {
                    Controls = new List<DemographicControl>() {
                        new DemographicControl() { DataType = FieldDataType.Text, Field = new Field() { Source = SOURCE_PATIENT, Attribute = PatientFieldProperty.FirstName.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Text, Field = new Field() { Source = SOURCE_PATIENT, Attribute = PatientFieldProperty.Gender.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Text, Field = new Field() { Source = SOURCE_PATIENT, Attribute = PatientFieldProperty.LastName.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Date, Field = new Field() { Source = SOURCE_PATIENT, Attribute = PatientFieldProperty.Birthdate.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Date, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = PatientVisitFieldProperty.AppointmentDate.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Time, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = PatientVisitFieldProperty.AppointmentTime.ToString() }, IsRequired = false },

                        // this control is being used to simulate a combobox that uses the SchedulingResource enum
                        new DemographicControl() { DataType = FieldDataType.Uri, Field = new Field() { Source = "Header", Attribute = "SchedulingResource" }, IsRequired = false },

                        new DemographicControl() { DataType = FieldDataType.Text, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = PatientVisitFieldProperty.SchedulingResource.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Uri, Field = new Field() { Source = "Header", Attribute = "AssociateId" }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Uri, Field = new Field() { Source = "Header", Attribute = HeaderFieldProperty.Author.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Uri, Field = new Field() { Source = "Header", Attribute = HeaderFieldProperty.DocumentType.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Uri, Field = new Field() { Source = "Header", Attribute = HeaderFieldProperty.Location.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Text, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = PatientVisitFieldProperty.OrderNumber.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Text, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = PatientVisitFieldProperty.UserField1.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Text, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = PatientVisitFieldProperty.UserField2.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Text, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = PatientVisitFieldProperty.UserField3.ToString() }, IsRequired = false },
                        new DemographicControl() { DataType = FieldDataType.Text, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = PatientVisitFieldProperty.UserField4.ToString() }, IsRequired = false }
                    }
                },
                PatientSearching = new SearchingConfiguration()
                {
                    Sources = new List<string>() { SOURCE_PATIENT },
                    Target = SOURCE_PATIENT,
                    Criteria = new List<Criterion>() {
                            new Criterion() { Label = "Last Name", Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_LastName }, Type = FieldDataType.Text },
                            new Criterion() { Label = "First Name", Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_FirstName }, Type = FieldDataType.Text },
                            new Criterion() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_Birthdate }, Type = FieldDataType.Date },
                    },
                    Columns = new List<Column>() {
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_FirstName }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_LastName }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_Gender }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_Birthdate }, Type = FieldDataType.Date },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_AppointmentDate }, Type = FieldDataType.Date },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_Id }, Type = FieldDataType.Text },
                    }
                },
                ArtifactSearching = new SearchingConfiguration()
                {
                    Sources = new List<string>() { SOURCE_PATIENTVISIT },
                    Target = SOURCE_PATIENTVISIT,
                    Criteria = new List<Criterion>() {
                    },
                    Columns = new List<Column>() {

                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_AppointmentDate }, Type = FieldDataType.Date },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_AppointmentTime }, Type = FieldDataType.Time },
                            new Column() { Label = ATTRIBUTE_Description, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_Description }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_Id }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_FullName }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_Gender }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENT, Attribute = ATTRIBUTE_Birthdate }, Type = FieldDataType.Date },
                            new Column() { Label = "Location ID", Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_ClientLocationId }, Type = FieldDataType.Text },
                            new Column() { Label = "Location Name", Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_ClientLocationName }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_OrderNumber }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_UserField1 }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_UserField2 }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_UserField3 }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_UserField4 }, Type = FieldDataType.Text },
                            new Column() { Label = null, Field = new Field() { Source = SOURCE_PATIENTVISIT, Attribute = ATTRIBUTE_UserField5 }, Type = FieldDataType.Text },
                    }
                }
            };

            // Pairs the caller's Id with the model. LoadProgramsAsync passes
            // DefaultHeaderConfigurationId and stores the result under that Id.
            return new HeaderConfigurationContainer() { Id = id, Model = configuration };
        }

        /// <summary>
        /// Builds labels for a client that has none. The labels URL is taken from the client as it
        /// stands, so it is null when the client has no LabelsURL.
        /// </summary>
        private ClientLabels GetDefaultClientLabels(Client client)
        {
            ClientLabels clientLabels = new ClientLabels
            {
                Id = TrainingModelUriFactory.GetClientLabelsId(client.Id),
                Client = client.Id,

                // new style labels that binds directly to the client
                ClientLabelsURL = client.LabelsURL
            };

            return clientLabels;
        }

        /// <summary>
        /// Default settings keep the client's own settings URL and set fixed values: both
        /// password-saving flags are false, the benchmark knowledge base and problem list are off,
        /// comments show on copy, and PreferredTranscriptionFormat stays null.
        /// </summary>
        private ClientSettings GetDefaultClientSettings(Client client)
        {
            ClientSettings clientSettings = new ClientSettings
            {
                Id = TrainingModelUriFactory.GetClientSettingsId(client.Id),
                Client = client.Id,

                // new style settings that binds directly to the client
                ClientSettingsURL = client.ClientSettingsURL,

                CanSaveInSyncPassword = false,
                CanSaveMobilePassword = false,
                IsBenchmarkKBEnabled = false,
                PreferredTranscriptionFormat = null,
                ShowCommentOnCopy = true,
                UseProblemList = false
            };

            return clientSettings;
        }
    }

}
