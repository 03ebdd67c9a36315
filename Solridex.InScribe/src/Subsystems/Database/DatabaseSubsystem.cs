/*
 * Holds an in-memory store of entity records and relationship maps, all keyed by Uri, and persists
 * it as a namespaced XML document in a per-user folder. InitializeAsync builds the file path from
 * the session's folder suffix and, if the file exists, reads it (decrypting into memory first when
 * EncryptionFactory reports it encrypted) and hands the stream to LoadAsync. LoadAsync walks the
 * Database root and its Entities, Relationships and CompositeRelationships sections with
 * hand-written XmlReader loops. SaveAsync writes the same three sections into a memory stream and
 * passes it, with a salt and the password and iv fields, to
 * FileExtensions.SaveToDiskWithVerificationAsync. InitializeAsync must run before the public
 * SaveAsync because it is what sets databaseFilePath.
 */
using Solridex.BenchmarkKb;
using Solridex.Encryption;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Session;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace Solridex.InScribe.Subsystems.Database
{
    public partial class DatabaseSubsystem
    {
        /// <summary>
        /// Key bytes handed, with iv and the per-file salt, to EncryptionFactory.DecryptAsync on
        /// load and to SaveToDiskWithVerificationAsync on save; both directions must receive the
        /// same values or a saved file cannot be read back.
        /// </summary>
        private readonly byte[] password = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private readonly byte[] iv = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// Stays unset until InitializeAsync assigns it, so the public SaveAsync relies on
        /// InitializeAsync having run first; default! only silences the nullable warning.
        /// </summary>
        private string databaseFilePath = default!;

        /// <summary>
        /// One dictionary per entity type, each keyed by the entity's Uri; they live as long as
        /// this instance and InitializeAsync does not clear them before loading.
        /// </summary>
        private Dictionary<Uri, Client> entitiesClient = [];
        private Dictionary<Uri, ClientUser> entitiesClientUser = [];
        private Dictionary<Uri, ClientLocation> entitiesClientLocation = [];
        private Dictionary<Uri, ClientDocumentType> entitiesClientDocumentType = [];
        private Dictionary<Uri, ClientAssociate> entitiesClientAssociate = [];
        private Dictionary<Uri, Company> entitiesCompany = [];
        private Dictionary<Uri, CompanyUser> entitiesCompanyUser = [];
        private Dictionary<Uri, CompanyUserSettings> entitiesCompanyUserSettings = [];
        private Dictionary<Uri, ClientLabels> entitiesClientLabels = [];
        private Dictionary<Uri, TranscriptionTag> entitiesTranscriptionTag = [];
        private Dictionary<Uri, CompanyPasswordComplexitySettings> entitiesCompanyPasswordComplexitySettings = [];
        private Dictionary<Uri, ClientAssociateType> entitiesClientAssociateType = [];
        private Dictionary<Uri, CompanyClientRelationship> entitiesCompanyClientRelationship = [];
        private Dictionary<Uri, ClientPoolSettings> entitiesClientPoolSettings = [];
        private Dictionary<Uri, ClientUserDictationTemplate> entitiesClientUserDictationTemplate = [];
        private Dictionary<Uri, ClientUserDocumentTemplate> entitiesClientUserDocumentTemplate = [];
        private Dictionary<Uri, CompanyQAProgram> entitiesCompanyQAProgram = [];
        private Dictionary<Uri, CompanyQACategory> entitiesCompanyQACategory = [];
        private Dictionary<Uri, CompanyQARating> entitiesCompanyQARating = [];
        private Dictionary<Uri, ClientSettings> entitiesClientSettings = [];
        private Dictionary<Uri, ClientUserSettings> entitiesClientUserSettings = [];
        private Dictionary<Uri, ClientDocumentTypeSettings> entitiesClientDocumentTypeSettings = [];
        private Dictionary<Uri, ClientDocumentTypeLocation> entitiesClientDocumentTypeLocation = [];
        private Dictionary<Uri, ClientDocumentTypeProgram> entitiesClientDocumentTypeProgram = [];
        private Dictionary<Uri, ClientProblemListCategory> entitiesClientProblemListCategory = [];
        private Dictionary<Uri, ClientPatientLetter> entitiesClientPatientLetter = [];
        private Dictionary<Uri, ClientDocumentTypeGroup> entitiesClientDocumentTypeGroup = [];
        private Dictionary<Uri, CompanySupportInformation> entitiesCompanySupportInformation = [];
        private Dictionary<Uri, HeaderConfigurationContainer> entitiesHeaderConfigurationContainer = [];
        private Dictionary<Uri, ClientAddressConfiguration> entitiesClientAddressConfiguration = [];
        /// <summary>
        /// Namespace put on every element written by SaveAsync(Stream); LoadAsync compares the
        /// root's namespace ignoring case, but the nested reader loops use ordinal ==, so a child
        /// element whose namespace differs only in case is skipped.
        /// </summary>
        public const string NS_DATABASE = "http://solridex.com/InScribe/6/Database";

        /// <summary>
        /// Each map links one Uri to a sequence of other Uris; the Relationships section of the XML
        /// is dispatched by its Name attribute to DeserializeRelationshipItemsAsync.
        /// </summary>
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyUser_Client = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientUser = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientDocumentType = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientLocation = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_TranscriptionTag = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientLabels = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientAssociateType = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_HeaderConfigurationContainer = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientDocumentTypeLocation = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientProblemListCategory = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientPatientLetter = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientSettings = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientDocumentTypeGroup = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_CompanyClientRelationship = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Client_ClientAddressConfiguration = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientUser_ClientUser = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientUser_ClientAssociate = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientUser_ClientUserSettings = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Company_Client = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Company_CompanyPasswordComplexitySettings = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Company_CompanyQAProgram = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_Company_CompanySupportInformation = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyUser_CompanyUserSettings = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyUser_Company = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyQAProgram_CompanyQACategory = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_CompanyQAProgram_CompanyQARating = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientDocumentType_ClientDocumentTypeSettings = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientDocumentType_ClientPatientLetter = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientDocumentTypeGroup_ClientDocumentType = [];
        private Dictionary<Uri, IEnumerable<Uri>> relationship_ClientDocumentTypeGroup_ClientUser = [];

        // compositeRelationships
        private Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>> compositeRelationship_CompanyUser_Client_ClientDocumentTypeProgram = [];
        /// <summary>
        /// Keyed by a pair of Uris; Tuple compares its components with Equals, so two separately
        /// built tuples holding equal Uris find the same entry.
        /// </summary>
        private Dictionary<Tuple<Uri, Uri>, IEnumerable<Uri>> compositeRelationship_CompanyUser_Client_ClientPoolSettings = [];

        /// <summary>
        /// Logger used by the Start/Stop pairs below; each pair sits in try/finally so the Stop
        /// event is traced even when the body throws or returns early.
        /// </summary>
        private TraceSource traceSource;

        public DatabaseSubsystem()
        {
            // The logger is named after this type's full name; the ! only suppresses the nullable
            // warning on FullName.
            this.traceSource = InScribeLoggerFactory.GetLogger(this.GetType().FullName!);
        }

        /// <summary>
        /// Maps one PhysicianEntry onto a new ClientAssociate without adding it to any store. Code
        /// is "KB" followed by the Id, so Id 42 gives "KB42". Credentials go into Suffix, Company
        /// into BusinessName, and every field with no source in the entry is set explicitly to null
        /// or false.
        /// </summary>
        public ClientAssociate Create(PhysicianEntry item)
        {
            string code = $"KB{item.Id}";
            return new ClientAssociate
            {
                Code = code,
                BusinessName = item.Company,
                DeliveryType = null,
                AutoFax = false,
                Email = null,
                Fax = item.FaxNumber,
                Phone = item.PhoneNumber,
                Specialty = item.Specialty,
                AddAssociate = false,
                IsPCPForPatient = false,
                IsInformal = false,
                FirstName = item.FirstName,
                LastName = item.LastName,
                MiddleName = null,
                Prefix = null,
                Suffix = item.Credentials,
                Address1 = item.Address,
                Address2 = null,
                Address3 = null,
                City = item.City,
                State = item.State,
                ZipCode = item.ZipCode,
            };
        }

        /// <summary>
        /// Converts eagerly into a List, so the input is enumerated exactly once inside the trace
        /// bracket and an empty input yields an empty list; a null input makes foreach throw, and
        /// the Stop event is still traced.
        /// </summary>
        public IEnumerable<ClientAssociate> Create(IEnumerable<PhysicianEntry> items)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Crate IFX Client Associate List");
            try
            {
                List<ClientAssociate> associates = [];
                foreach (PhysicianEntry item in items)
                {
                    associates.Add(Create(item));
                }

                return associates;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Resolves the per-user database path and loads it if the file exists. A missing file
        /// leaves the store untouched, and load failures are logged and swallowed, so the task
        /// completes normally in both cases and the caller cannot tell them apart from a successful
        /// load.
        /// </summary>
        public async Task InitializeAsync(string databaseFolderPath, string databaseFileName, Session.Session session)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(InitializeAsync)}: {databaseFolderPath}, {databaseFileName}");
            try
            {
                string folder = Path.Combine(databaseFolderPath, session.GetUserFolderSuffix());
                // Creates every missing level of the folder and does nothing if it already exists,
                // so repeated calls are harmless.
                Directory.CreateDirectory(folder);
                databaseFilePath = Path.Combine(folder, databaseFileName);

                // The encryption flag and salt are queried from the path before the existence
                // check, so these calls run even when there is no file yet.
                bool isEncrypted = EncryptionFactory.IsEncrypted(databaseFilePath);
                byte[] salt = EncryptionFactory.GetSalt(databaseFilePath);

                if (File.Exists(databaseFilePath))
                {
                    // The file is opened with FileShare.None, so any other attempt to open it
                    // fails while it is being read.
                    try
                    {
                        using FileStream fileStream = new FileStream(databaseFilePath, FileMode.Open, FileAccess.Read, FileShare.None);
                        if (isEncrypted)
                        {
                            using MemoryStream memoryStream = new MemoryStream();
                            // The whole file is decrypted into memory before parsing, so the
                            // XmlReader never sees the encrypted bytes.
                            await EncryptionFactory.DecryptAsync(fileStream, memoryStream, salt, password, iv);
                            // Writing the decrypted data leaves the position at the end; without
                            // rewinding, LoadAsync would read nothing and its root check would
                            // fail.
                            memoryStream.Seek(0, SeekOrigin.Begin);
                            await this.LoadAsync(memoryStream);
                        }
                        else
                        {
                            // Files reported as unencrypted are parsed straight from disk.
                            await this.LoadAsync(fileStream);
                        }

                    }
                    catch (Exception exception)
                    {
                        // Catches both I/O and decryption errors and exceptions thrown by
                        // LoadAsync, such as a missing Database root.
                        traceSource.TraceEvent(TraceEventType.Error, 0, $"Unable to load database: {exception}");
                        // Returning from inside the try still runs the outer finally, so the Stop
                        // event is logged.
                        return;
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Serializes the whole store into memory before touching the file, so an exception during
        /// serialization leaves the file on disk as it was. The salt is re-read from the existing
        /// path on each save.
        /// </summary>
        public async Task SaveAsync()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(SaveAsync)}");
            try
            {
                byte[] salt = EncryptionFactory.GetSalt(databaseFilePath);

                using MemoryStream dataStream = new MemoryStream();
                // XmlWriterSettings.CloseOutput defaults to false, so disposing the inner
                // XmlWriter flushes it but leaves dataStream open for the next call.
                await this.SaveAsync(dataStream);

                // The save path always supplies the password and iv, while the load path also
                // accepts files reported as unencrypted.
                await FileExtensions.SaveToDiskWithVerificationAsync(this.databaseFilePath, salt, this.password, this.iv, dataStream);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
        /// <summary>
        /// Writes the root Database element and then the three sections in a fixed order; the
        /// root's end tag is produced when the using-declared writer is disposed as the method
        /// exits.
        /// </summary>
        private async Task SaveAsync(Stream stream)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(SaveAsync)}");
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Indent = true,
                    Async = true,
                };
                using XmlWriter xmlWriter = XmlWriter.Create(stream, settings);
                // The root is written without a prefix, so NS_DATABASE becomes the default
                // namespace; children written with the same namespace inherit it.
                xmlWriter.WriteStartElement("Database", NS_DATABASE);
                // Additionally declares the prefix "Database" bound to the same namespace URI; the
                // elements stay unprefixed.
                xmlWriter.WriteAttributeString("xmlns", "Database", null, NS_DATABASE);
                // Entities
                xmlWriter.WriteStartElement("Entities", NS_DATABASE);
                // DeserializeDatabaseAsync dispatches sections by element name, so the loader does
                // not depend on this writing order.
                await WriteEntitiesAsync(xmlWriter);
                xmlWriter.WriteEndElement();
                // Relationships
                xmlWriter.WriteStartElement("Relationships", NS_DATABASE);
                await WriteRelationshipsAsync(xmlWriter);
                xmlWriter.WriteEndElement();
                // CompositeRelationships
                xmlWriter.WriteStartElement("CompositeRelationships", NS_DATABASE);
                await WriteCompositeRelationshipsAsync(xmlWriter);
                xmlWriter.WriteEndElement();
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>Deserializes the given stream (Xml) into the databse.</summary>
        private async Task LoadAsync(Stream stream)
        {
            // A namespace mismatch is logged and returns without loading, while a wrong root name
            // throws; only the throw is reported by InitializeAsync as "Unable to load database".
            traceSource.TraceEvent(TraceEventType.Start, 0, $"{nameof(LoadAsync)}");
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings
                {
                    Async = true,
                };

                using XmlReader xmlReader = XmlReader.Create(stream, settings);
                // IsStartElement first moves past the declaration, whitespace and comments to the
                // first content node and then tests its local name.
                if (!xmlReader.IsStartElement("Database"))
                {
                    throw new InvalidOperationException("Unable to read settings.");
                }

                // This is the only namespace check that ignores case.
                if (!string.Equals(xmlReader.NamespaceURI, NS_DATABASE, StringComparison.InvariantCultureIgnoreCase))
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Invalid database namespace: " + xmlReader.NamespaceURI);
                    return;
                }

                await DeserializeDatabaseAsync(xmlReader);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Reads the root element's children. Every Deserialize method below shares this shape: it
        /// must start on a start element, and each handler it calls must consume its entire element
        /// so the loop continues after it. Unknown elements, elements in other namespaces and
        /// non-element nodes such as whitespace or comments are skipped.
        /// </summary>
        private async Task DeserializeDatabaseAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            // IsEmptyElement must be captured before Read moves off the element; an empty element
            // like <Database/> has no EndElement node, so looping after it would consume the
            // parent's closing tag.
            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty)
            {
                return;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        // Consumes the closing tag, leaving the reader on the node after this
                        // element for the caller.
                        xmlReader.ReadEndElement();
                        return;
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NS_DATABASE)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Entities":
                                    await DeserializeEntitiesAsync(xmlReader);
                                    break;
                                case "Relationships":
                                    await DeserializeRelationshipsAsync(xmlReader);
                                    break;
                                case "CompositeRelationships":
                                    await DeserializeCompositeRelationshipsAsync(xmlReader);
                                    break;
                                default:
                                    // Skip moves past the whole unknown element, including its
                                    // children, which keeps the loop from revisiting it.
                                    await xmlReader.SkipAsync();
                                    break;
                            }
                        }
                        else
                        {
                            await xmlReader.SkipAsync();
                        }
                        break;
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Walks the Entities section, handing each Entity child to DeserializeEntityAsync and
        /// skipping everything else.
        /// </summary>
        private async Task DeserializeEntitiesAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty)
            {
                return;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return;
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NS_DATABASE)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Entity":
                                    await DeserializeEntityAsync(xmlReader);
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
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Within one Entity, Name must come before Items, as in
        /// &lt;Entity&gt;&lt;Name&gt;…&lt;/Name&gt;&lt;Items&gt;…&lt;/Items&gt;&lt;/Entity&gt;; an
        /// Items element seen first throws. A later Name replaces the earlier one, and each Items
        /// element gets a fresh DatabaseXmlObjectSerializer along with the latest name.
        /// </summary>
        private async Task DeserializeEntityAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            string? entityName = null;

            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty)
            {
                return;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return;
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NS_DATABASE)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Name":
                                    // ReadElementContentAsString reads the text and moves past the
                                    // end tag, so no extra Read is needed before the loop
                                    // continues.
                                    entityName = xmlReader.ReadElementContentAsString();
                                    break;
                                case "Items":
                                    if (entityName is null)
                                    {
                                        throw new InvalidOperationException("Expected Entity name before reading items");
                                    }

                                    await DeserializeEntityItemsAsync(entityName, new DatabaseXmlObjectSerializer(), xmlReader);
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
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Each Relationship child is dispatched by its Name attribute; GetAttribute leaves the
        /// reader on the element, so DeserializeRelationshipItemsAsync still starts on it.
        /// </summary>
        private async Task DeserializeRelationshipsAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty)
            {
                return;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return;
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NS_DATABASE)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Relationship":
                                    // GetAttribute returns null when the attribute is absent; the
                                    // ! only silences the warning, so null reaches the callee.
                                    string name = xmlReader.GetAttribute("Name")!;
                                    await DeserializeRelationshipItemsAsync(name, xmlReader);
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
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Same pattern as DeserializeRelationshipsAsync, applied to CompositeRelationship children
        /// and their Name attribute.
        /// </summary>
        private async Task DeserializeCompositeRelationshipsAsync(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }

            bool wasEmpty = xmlReader.IsEmptyElement;
            if (!xmlReader.Read() || wasEmpty)
            {
                return;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return;
                    case XmlNodeType.Element:
                        if (xmlReader.NamespaceURI == NS_DATABASE)
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "CompositeRelationship":
                                    string name = xmlReader.GetAttribute("Name")!;
                                    await DeserializeCompositeRelationshipItemsAsync(name, xmlReader);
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
                    default:
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Reports the three counts through out parameters, each taken from its own helper; unlike
        /// the other public methods here, it traces nothing.
        /// </summary>
        public void GetStatistics(out int entityCount, out int relationshipCount, out int compositeRelationshipCount)
        {
            entityCount = GetEntityCount();
            relationshipCount = GetRelationshipCount();
            compositeRelationshipCount = GetCompositeRelationshipCount();
        }
    }
}
