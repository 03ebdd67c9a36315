/*
 * Supplies the in-memory data side of the training proxy. Default builders create settings
 * entities when none are stored; each takes its Id from the owning entity's Id through
 * TrainingModelUriFactory and copies that owner's URL onto the new object. Typed getters pass the
 * class's Uri-keyed dictionaries to four generic helpers that return a new list, the first match,
 * or a lookup by key. The service calls at the end either complete at once with no result, or
 * answer from those dictionaries, so nothing here reaches a server.
 */
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.ShadowSync.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AddressConfiguration = Solridex.InScribe.TrainingProxy.Entities.AddressConfiguration;
using Author = Solridex.InScribe.TrainingProxy.Entities.Author;
using AuthorSettings = Solridex.InScribe.TrainingProxy.Entities.AuthorSettings;
using CDAOptions = Solridex.InScribe.TrainingProxy.Entities.CDAOptions;
using Client = Solridex.InScribe.TrainingProxy.Entities.Client;
using ClientAssociate = Solridex.InScribe.TrainingProxy.Entities.ClientAssociate;
using ClientAssociateType = Solridex.InScribe.TrainingProxy.Entities.ClientAssociateType;
using ClientDocumentTypeGroup = Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup;
using ClientLabels = Solridex.InScribe.TrainingProxy.Entities.ClientLabels;
using ClientPatient = Solridex.InScribe.TrainingProxy.Entities.ClientPatient;
using ClientPatientOrder = Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder;
using ClientPatientVisit = Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit;
using ClientSettings = Solridex.InScribe.TrainingProxy.Entities.ClientSettings;
using ClientTemplateContent = Solridex.InScribe.TrainingProxy.Entities.ClientTemplateContent;
using ClientUserDictationTemplate = Solridex.InScribe.TrainingProxy.Entities.ClientUserDictationTemplate;
using ClientUserDocumentTemplate = Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate;
using Company = Solridex.InScribe.TrainingProxy.Entities.Company;
using CompanyClientRelationship = Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship;
using CompanyPasswordComplexitySettings = Solridex.InScribe.TrainingProxy.Entities.CompanyPasswordComplexitySettings;
using CompanySupportInformation = Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation;
using CompanyUser = Solridex.InScribe.TrainingProxy.Entities.CompanyUser;
using CompanyUserContactInfo = Solridex.InScribe.TrainingProxy.Entities.CompanyUserContactInfo;
using CompanyUserSettings = Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings;
using DocumentType = Solridex.InScribe.TrainingProxy.Entities.DocumentType;
using DocumentTypeSettings = Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings;
using HeaderConfigurationContainer = Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer;
using Location = Solridex.InScribe.TrainingProxy.Entities.Location;
using Program = Solridex.InScribe.TrainingProxy.Entities.Program;
using TranscriptionTag = Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag;
using WorkItem = Solridex.InScribe.TrainingProxy.Entities.WorkItem;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProxy : IProxy, IDisposable
    {
        #region GetDefaults

        /// <summary>
        /// Builds a relationship for a client that has none stored, keyed from the client's Id and
        /// reusing the client's relationship URL so a later lookup by that URL finds it. Every
        /// optional feature is switched off except keeping work local, and dictations are checked
        /// in automatically after one day.
        /// </summary>
        private CompanyClientRelationship GetDefaultCompanyClientRelationship(Client client)
        {
            return new CompanyClientRelationship
            {
                Id = TrainingModelUriFactory.GetCompanyClientRelationshipId(client.Id),
                Client = client.Id,
                CompanyClientRelationshipURL = client.CompanyClientRelationshipURL,
                StatusLevels = (int)Solridex.InScribe.ServiceProxy.ClientStatusLevel.Client, // should default to the level of the client and can be from client through facility
                QABeforeRelease = false,
                AutomaticDictationCheckIn = TimeSpan.FromDays(1),
                CanAddAssociates = false,
                CanKeepWorkLocal = true,
                EnableClientFeedback = false,
                EnableRetrieveAndCorrect = false,
                IsClientPrimaryCompany = false,
                MarkTextFromPriorTranscriptionAsQT = false,
                QAIsOptional = false
            };
        }

        /// <summary>
        /// Builds author settings from the author's Id and settings URL with every permission
        /// turned off. SessionTimeout is in whole minutes: one day gives 24 × 60 = 1440 after the
        /// cast to int.
        /// </summary>
        private AuthorSettings GetDefaultAuthorSettings(Author author)
        {
            return new AuthorSettings
            {
                Id = TrainingModelUriFactory.GetAuthorSettingsId(author.Id),
                CanAccessSearchAll = false,
                CanDictate = false,
                CanResumeMobileSession = false,
                CanSaveInSyncPassword = false,
                CanSaveMobilePassword = false,
                PreferredTranscriptionFormat = ContentTypes.HTMLUri,
                RequiresAdditionalSignature = false,
                SessionTimeout = (int)TimeSpan.FromDays(1).TotalMinutes,
                Author = author.Id,
                AuthorSettingsURL = author.AuthorSettingsURL
            };
        }

        /// <summary>
        /// Builds document type settings linked to the document type by its Id and settings URL,
        /// preferring HTML transcriptions and requiring no extra signature.
        /// </summary>
        private DocumentTypeSettings GetDefaultDocumentTypeSettings(DocumentType documentType)
        {
            return new DocumentTypeSettings
            {
                Id = TrainingModelUriFactory.GetDocumentTypeSettingsId(documentType.Id),
                RequiresAdditionalSignature = false,
                UpdateAllArtifactFieldsOnApply = false,
                PreferredTranscriptionFormat = ContentTypes.HTMLUri,
                DocumentType = documentType.Id,
                DocumentTypeSettingsURL = documentType.DocumentTypeSettingsURL
            };
        }

        /// <summary>
        /// Fills the company user from the session fields as they are when this runs, so those
        /// fields need to be set first or the user gets their unset values.
        /// </summary>
        private CompanyUser GetDefaultCompanyUser()
        {
            return new CompanyUser
            {
                Id = sessionIdentity,
                UserName = sessionUserName,
                UserId = sessionUserId,
                CompanyUserURL = sessionURL,
                Email = "sometraininguser@example.com"
            };
        }

        /// <summary>
        /// Uses the session company code as both Code and Name, and derives the company Id from the
        /// company user's Id rather than from the code.
        /// </summary>
        private Company GetDefaultCompany(CompanyUser companyUser)
        {
            return new Company
            {
                Id = TrainingModelUriFactory.GetCompanyId(companyUser.Id),
                Code = sessionCompanyCode,
                Name = sessionCompanyCode,
                CompanyURL = companyUser.CompanyURL,
            };
        }

        /// <summary>
        /// Gives fixed product names for both the license and system fields, keyed from the
        /// company's Id and carrying the company's support information URL.
        /// </summary>
        private CompanySupportInformation GetDefaultCompanySupportInformation(Company company)
        {
            return new CompanySupportInformation
            {
                Id = TrainingModelUriFactory.GetCompanySupportInformationId(company.Id),
                LicenseDescription = "Solridex",
                SystemName = "Solridex",
                CompanySupportInformationURL = company.SupportInformationURL,
            };
        }

        /// <summary>
        /// Builds restrictive user settings: every permission flag is off and QA is at the client
        /// level. It allows at most 10 local work items, of which at most 3 may be incomplete. No
        /// URL is set here, unlike the other builders.
        /// </summary>
        private CompanyUserSettings GetDefaultCompanyUserSettings(CompanyUser companyUser)
        {
            return new CompanyUserSettings
            {
                Id = TrainingModelUriFactory.GetCompanyUserSettingsId(companyUser.Id),
                CanAddAssociates = false,
                CanCheckForNewDictations = false,
                CanCreateNewTranscriptions = false,
                CanEditPatient = false,
                CanViewPool = false,
                CanViewPriorTranscriptions = false,
                QALevel = (int)QualityAssuranceLevel.Client,
                ShowFinalCounts = false,
                MaximumLocalWorkItemCount = 10,
                MaximumIncompleteLocalWorkItemCount = 3,
                EmailVerificationPolicy = ServiceProxy.EmailVerificationPolicyType.None
            };
        }

        /// <summary>
        /// Each of the next two queries reads the current stores at call time. A client with no
        /// stored authors or document types gets empty lists, not null.
        /// </summary>
        private ClientDocumentTypeGroup GetDefaultClientDocumentTypeGroup(Client client)
        {
            var authors = GetAuthors(a => a.Client == client.Id);
            var documentTypes = GetDocumentTypes(d => d.Client == client.Id);
                
            // The Id lists are new lists of Ids. Authors or document types added to the stores
            // afterwards are not reflected in this group.
            return new ClientDocumentTypeGroup
            {
                Id = TrainingModelUriFactory.GetDefaultClientDocumentTypeGroupId(client.Id),
                Name = "ClientDocumentTypeGroup",
                Authors = authors.Select(i => i.Id).ToList(),
                DocumentTypes = documentTypes.Select(i=> i.Id).ToList(),
                Client = client.Id
            };
        }

        /// <summary>
        /// A minimum length of 7, a history of 3, and no character-class or case rules. A null
        /// pattern length leaves those limits unset rather than zero.
        /// </summary>
        private CompanyPasswordComplexitySettings GetDefaultCompanyPasswordComplexitySettings(Company company)
        {
            return new CompanyPasswordComplexitySettings
            {
                Id = TrainingModelUriFactory.GetCompanyPasswordComplexitySettingsId(company.Id),
                HistoryCount = 3,
                IsCaseSensitive = false,
                MinimumLength = 7,
                PatternLength = null,
                RequireLowerCase = false,
                RequireNumerical = false,
                RequireSpecial = false,
                RequireUpperCase = false,
                UsernamePatternLength = null,
                CompanyPasswordComplexitySettingsURL = company.PasswordComplexitySettingsURL
            };
        }

        /// <summary>
        /// Supplies fixed English captions for each address field, keyed from the client's Id.
        /// </summary>
        private AddressConfiguration GetDefaultClientAddressConfiguration(Client client)
        {
            return new AddressConfiguration
            {
                Id = TrainingModelUriFactory.GetClientAddressConfigurationId(client.Id),
                Client = client.Id,
                Address1Label = "Address 1",
                Address2Label = "Address 2",
                Address3Label = "Address 3",
                CityLabel = "City",
                StateLabel = "State",
                CompanyLabel = "Company",
                CountryLabel = "Country",
                ZipLabel = "Zip Code",
            };
        }

        /// <summary>
        /// Both phone numbers are left null. Only the Id, taken from the company user's Id, and the
        /// e-mail are filled in.
        /// </summary>
        private CompanyUserContactInfo GetDefaultCompanyUserContactInfo(CompanyUser companyUser)
        {
            return new CompanyUserContactInfo
            {
                Id = TrainingModelUriFactory.GetCompanyUserContactInfoId(companyUser.Id),
                Email = "sometraininguser@example.com",
                Phone1 = null,
                Phone2 = null,
            };
        }
        #endregion
        #region GetEntities

        /// <summary>
        /// Returns every stored client with no filter. It gives an empty list when the store is
        /// null.
        /// </summary>
        private List<Client> GetClients()
        {
            return GetEntities(clients);
        }

        /// <summary>
        /// Returns the first client that matches the filter, or null when none does. With several
        /// matches, the one returned depends on dictionary enumeration order.
        /// </summary>
        private Client GetClient(Func<Client, bool> filter)
        {
            return GetEntity(clients, filter);
        }

        /// <summary>
        /// The plural getters from here on return a new list, so callers can change it without
        /// touching the store. The single getters return the first match or null.
        /// </summary>
        private List<Author> GetAuthors(Func<Author, bool> filter)
        {
            return GetEntities(authors, filter);
        }

        private Author GetAuthor(Func<Author, bool> filter)
        {
            return GetEntity(authors, filter);
        }

        private List<Location> GetLocations(Func<Location, bool> filter)
        {
            return GetEntities(locations, filter);
        }

        private Location GetLocation(Func<Location, bool> filter)
        {
            return GetEntity(locations, filter);
        }

        private List<DocumentType> GetDocumentTypes(Func<DocumentType, bool> filter)
        {
            return GetEntities(documentTypes, filter);
        }

        private DocumentType GetDocumentType(Func<DocumentType, bool> filter)
        {
            return GetEntity(documentTypes, filter);
        }

        private List<HeaderConfigurationContainer> GetHeaderConfigurations(Func<HeaderConfigurationContainer, bool> filter)
        {
            return GetEntities(headerConfigurations, filter);
        }

        private HeaderConfigurationContainer GetHeaderConfiguration(Func<HeaderConfigurationContainer, bool> filter)
        {
            return GetEntity(headerConfigurations, filter);
        }

        private ClientLabels GetClientLabels(Func<ClientLabels, bool> filter)
        {
            return GetEntity(clientLabels, filter);
        }

        private ClientSettings GetClientSettings(Func<ClientSettings, bool> filter)
        {
            return GetEntity(clientSettings, filter);
        }

        private AddressConfiguration GetClientAddressConfiguration(Func<AddressConfiguration, bool> filter)
        {
            return GetEntity(clientAddressConfigurations, filter);
        }

        private CompanyClientRelationship GetCompanyClientRelationship(Func<CompanyClientRelationship, bool> filter)
        {
            return GetEntity(companyClientRelationships, filter);
        }

        private AuthorSettings GetAuthorSettings(Func<AuthorSettings, bool> filter)
        {
            return GetEntity(authorSettings, filter);
        }

        private DocumentTypeSettings GetDocumentTypeSettings(Func<DocumentTypeSettings, bool> filter)
        {
            return GetEntity(documentTypeSettings, filter);
        }

        private List<ClientDocumentTypeGroup> GetDocumentTypeGroups(Func<ClientDocumentTypeGroup, bool> filter)
        {
            return GetEntities(documentTypeGroups, filter);
        }

        private ClientDocumentTypeGroup GetDocumentTypeGroup(Func<ClientDocumentTypeGroup, bool> filter)
        {
            return GetEntity(documentTypeGroups, filter);
        }

        private List<ClientUserDictationTemplate> GetDictationTemplates(Func<ClientUserDictationTemplate, bool> filter)
        {
            return GetEntities(dictationTemplates, filter);
        }

        private ClientUserDictationTemplate GetDictationTemplate(Func<ClientUserDictationTemplate, bool> filter)
        {
            return GetEntity(dictationTemplates, filter);
        }

        private List<ClientUserDocumentTemplate> GetDocumentTemplates(Func<ClientUserDocumentTemplate, bool> filter)
        {
            return GetEntities(documentTemplates, filter);
        }

        private List<ClientTemplateContent> GetTemplateContentItems(Func<ClientTemplateContent, bool> filter)
        {
            return GetEntities(templateContentItems, filter);
        }

        private ClientTemplateContent GetTemplateContentItem(Func<ClientTemplateContent, bool> filter)
        {
            return GetEntity(templateContentItems, filter);
        }

        private ClientUserDocumentTemplate GetDocumentTemplate(Func<ClientUserDocumentTemplate, bool> filter)
        {
            return GetEntity(documentTemplates, filter);
        }

        private List<CDAOptions> GetCDAOptions(Func<CDAOptions, bool> filter)
        {
            return GetEntities(cdaOptions, filter);
        }

        private CDAOptions GetCDAOption(Func<CDAOptions, bool> filter)
        {
            return GetEntity(cdaOptions, filter);
        }

        private List<ClientPatient> GetPatients(Func<ClientPatient, bool> filter)
        {
            return GetEntities(patients, filter);
        }

        private ClientPatient GetPatient(Func<ClientPatient, bool> filter)
        {
            return GetEntity(patients, filter);
        }

        private List<ClientPatientVisit> GetPatientVisits(Func<ClientPatientVisit, bool> filter)
        {
            return GetEntities(patientVisits, filter);
        }

        private ClientPatientVisit GetPatientVisit(Func<ClientPatientVisit, bool> filter)
        {
            return GetEntity(patientVisits, filter);
        }

        private List<ClientPatientOrder> GetPatientOrders(Func<ClientPatientOrder, bool> filter)
        {
            return GetEntities(patientOrders, filter);
        }

        private ClientPatientOrder GetPatientOrder(Func<ClientPatientOrder, bool> filter)
        {
            return GetEntity(patientOrders, filter);
        }

        private List<ClientAssociate> GetAssociates(Func<ClientAssociate, bool> filter)
        {
            return GetEntities(associates, filter);
        }

        private ClientAssociate GetAssociate(Func<ClientAssociate, bool> filter)
        {
            return GetEntity(associates, filter);
        }

        private List<ClientAssociateType> GetAssociateTypes(Func<ClientAssociateType, bool> filter)
        {
            return GetEntities(associateTypes, filter);
        }

        private ClientAssociateType GetAssociateType(Func<ClientAssociateType, bool> filter)
        {
            return GetEntity(associateTypes, filter);
        }

        private List<TranscriptionTag> GetTranscriptionTags(Func<TranscriptionTag, bool> filter)
        {
            return GetEntities(transcriptionTags, filter);
        }

        private TranscriptionTag GetTranscriptionTag(Func<TranscriptionTag, bool> filter)
        {
            return GetEntity(transcriptionTags, filter);
        }

        /// <summary>
        /// Public counterpart to the private getters. It returns a new list of every pool work
        /// item, or an empty list when the pool store is null.
        /// </summary>
        public List<WorkItem> GetPoolItems()
        {
            return GetEntities(poolItems);
        }

        /// <summary>
        /// Returns the first pool work item that matches the filter, or null.
        /// </summary>
        public WorkItem GetPoolItem(Func<WorkItem, bool> filter)
        {
            return GetEntity(poolItems, filter);
        }

        /// <summary>
        /// Looks a program up directly by its Uri key instead of scanning with a filter. When it is
        /// not found, program is null and the result is false.
        /// </summary>
        public bool TryGetProgram(Uri id, out Program program)
        {
            // The Start event is paired with the Stop in the finally block, so Stop is traced even
            // if the lookup throws, for example on a null id.
            traceSource.TraceEvent(TraceEventType.Start, 0, "TryGetProgram: {0}", id);

            try
            {
                if (TryGetEntity(programs, id, out program))
                {
                    return true;
                }

                return false;
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Returns every stored program, or an empty list when the store is null.
        /// </summary>
        public List<Program> GetPrograms()
        {
            return GetEntities(programs);
        }

        /// <summary>
        /// Shared by the unfiltered getters. It copies the dictionary's values into a new list, and
        /// a null dictionary gives an empty list instead of an exception.
        /// </summary>
        private List<T> GetEntities<T>(Dictionary<Uri, T> entities)
        {
            if (entities == null)
            {
                return Enumerable.Empty<T>().ToList();
            }

            // Order follows the dictionary's enumeration, which Dictionary does not guarantee to
            // match insertion order.
            List<T> collection = entities.Select(i => i.Value).ToList();

            return collection;
        }

        /// <summary>
        /// Filtered form. The null check runs before the filter is touched, so a null store with a
        /// null filter still returns an empty list. A non-null store with a null filter makes Where
        /// throw ArgumentNullException.
        /// </summary>
        private List<T> GetEntities<T>(Dictionary<Uri, T> entities, Func<T, bool> filter)
        {
            if (entities == null)
            {
                return Enumerable.Empty<T>().ToList();
            }

            // Every value is tested in turn, so the cost grows with the size of the store even
            // when only one match is wanted.
            List<T> collection = entities.Select(i => i.Value).Where(filter).ToList();

            return collection;
        }

        /// <summary>
        /// Builds the full filtered list and takes its first element. That gives default(T), which
        /// is null for these entity classes, when nothing matches or the store is null.
        /// </summary>
        private T GetEntity<T>(Dictionary<Uri, T> entities, Func<T, bool> filter)
        {
            return GetEntities(entities, filter).FirstOrDefault();
        }

        /// <summary>
        /// Unlike GetEntities, this has no null check. A null dictionary throws
        /// NullReferenceException, and a null id makes TryGetValue throw ArgumentNullException.
        /// </summary>
        private bool TryGetEntity<T>(Dictionary<Uri, T> entities, Uri id, out T entity)
        {
            // TryGetValue sets entity to default(T) on a miss, so callers always get an assigned
            // out value.
            if (entities.TryGetValue(id, out entity))
            {
                return true;
            }

            return false;
        }

        #endregion
        #region Entities

        /// <summary>
        /// Holds transcription previews keyed by their preview URL. The delete call below removes
        /// from it by that key.
        /// </summary>
        private Dictionary<Uri, TranscriptionPreviewContainer> previewContainer { get; set; }
        #endregion

        #region Implementation

        /// <summary>
        /// Completes at once with no effect, and none of its arguments are read.
        /// </summary>
        public Task ChangePasswordAsync(Uri uri, ISessionToken sessionToken, SecureString newPassword, Encoding mediaEncoding, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Completes at once. No work items are checked in and the store is unchanged.
        /// </summary>
        public Task CheckInAllWorkItemsAsync(Uri workItemsURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Completes at once without reading the work item URI.
        /// </summary>
        public Task CheckInWorkItemAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Returns a completed task whose result is null, so callers must handle a null container.
        /// </summary>
        public Task<WorkItemContainer> CheckoutWorkItemAsync(ShadowSync.Model.Checkout checkout, Uri checkoutURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult<WorkItemContainer>(null);
        }

        /// <summary>
        /// Returns a null container at once. The patient is not added to the patients store.
        /// </summary>
        public Task<PatientContainer> CreateClientPatientAsync(Patient patient, Uri patientsURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult<PatientContainer>(null);
        }

        /// <summary>
        /// Returns a null container at once without storing the category.
        /// </summary>
        public Task<PatientProblemListCategoryContainer> CreateClientPatientProblemListCategoryAsync(ProblemListCategory patientProblem, Uri patientProblemURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult<PatientProblemListCategoryContainer>(null);
        }

        /// <summary>
        /// Returns a null container at once. No ticket is created.
        /// </summary>
        public Task<TicketsContainer> CreateCompanyUserTicketAsync(Ticket ticket, Uri companyUserTicketURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult<TicketsContainer>(null);
        }

        /// <summary>
        /// Returns a null container at once. The attachment is not stored.
        /// </summary>
        public Task<TicketAttachmentContainer> CreateTicketAttachmentAsync(TicketAttachment ticketAttachment, Uri ticketAttachmentURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult<TicketAttachmentContainer>(null);
        }

        /// <summary>
        /// Removes the preview stored under this URL. Dictionary.Remove returns false and changes
        /// nothing when the key is absent, but throws on a null URL and fails if previewContainer
        /// was never assigned.
        /// </summary>
        public Task DeleteTranscriptionPreviewAsync(Uri transcriptionPreviewURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            this.previewContainer.Remove(transcriptionPreviewURL);
            // The removal happens before the task is returned, so the delete is already done by
            // the time the caller awaits.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Overloads the private filter-based GetCDAOptions by parameter type. It matches on
        /// CDAOptionsURL, where Uri's == operator compares by value rather than by reference.
        /// </summary>
        public Task<CDAOptionsContainer> GetCDAOptions(Uri cdaOptionsURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            CDAOptions cdaOption = GetCDAOption(c => c.CDAOptionsURL == cdaOptionsURL);

            // A match is wrapped into a service container by TrainingModelFactory. A miss gives a
            // completed task with a null result rather than a fault.
            if (cdaOption != null)
            {
                return Task.FromResult(TrainingModelFactory.Create(cdaOption));
            }
            return Task.FromResult<CDAOptionsContainer>(null);
        }
        #endregion
    }
}
