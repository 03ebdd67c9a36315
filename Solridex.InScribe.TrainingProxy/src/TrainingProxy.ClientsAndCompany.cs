/*
 * Answers the client, client-user and company lookups of IProxy from training data held by the
 * proxy rather than from a remote service. Each method matches a stored entity by comparing one of
 * its URL properties with the given Uri, converts it with TrainingModelFactory.Create, and returns
 * it in an already completed Task. A miss yields a null container for single items or an empty
 * sequence for collections, and several methods return those defaults without consulting any data.
 * Collection lookups first resolve the owning Client from a URL, then filter child records by that
 * client's Id. The session and cancellation tokens are accepted but never read here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.TrainingProxy.Entities;
using HeaderConfigurationContainer = Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProxy : IProxy, IDisposable
    {
        public Task<ClientAddressConfigurationContainer> GetClientAddressConfigurationAsync(Uri url,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // Uri's == operator compares addresses by value, so a different Uri instance with the
            // same address still matches the stored AddressConfigurationURL.
            AddressConfiguration data = GetClientAddressConfiguration(a => a.AddressConfigurationURL == url);
            if (data != null)
                return Task.FromResult(TrainingModelFactory.Create(data));
            return Task.FromResult<ClientAddressConfigurationContainer>(null);
        }

        public Task<AssociateContainer> GetClientAssociateAsync(Uri url, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // Always completes with null, whatever the url, so callers cannot tell this apart from
            // a lookup that found no associate.
            return Task.FromResult<AssociateContainer>(null);
        }

        public Task<IEnumerable<AssociateContainer>> GetClientAssociatesAsync(Uri url, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // Completes with an empty sequence for every url rather than null, so callers can
            // enumerate the result without a null check.
            return Task.FromResult(Enumerable.Empty<AssociateContainer>());
        }

        public Task<IEnumerable<AssociateTypeContainer>> GetClientAssociateTypesAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // The Uri only identifies the client; associate types are then selected by that
            // client's Id, not by any URL of their own.
            Client client = GetClient(i => i.AssociateTypesURL == uri);
            if (client != null)
                return Task.FromResult(TrainingModelFactory.Create(GetAssociateTypes(i => i.Client == client.Id),
                    TrainingModelFactory.Create));
            return Task.FromResult(Enumerable.Empty<AssociateTypeContainer>());
        }

        public Task<ClientContainer> GetClientAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            Client client = GetClient(c => c.ClientURL == uri);
            if (client == null)
                return Task.FromResult<ClientContainer>(null);

            return Task.FromResult(TrainingModelFactory.Create(client));
        }

        public Task<DictationTemplateInfoContainer> GetClientDictationTemplateAsync(Uri dictationTemplateURL,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            ClientUserDictationTemplate data = GetDictationTemplate(t => t.DictationTemplateURL == dictationTemplateURL);
            if (data != null)
                return Task.FromResult(TrainingModelFactory.Create(data));
            return Task.FromResult<DictationTemplateInfoContainer>(null);
        }

        public Task<DocumentTemplateInfoContainer> GetClientDocumentTemplateAsync(Uri documentTemplateURL,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            ClientUserDocumentTemplate data = GetDocumentTemplate(t => t.DocumentTemplateURL == documentTemplateURL);
            if (data != null)
                return Task.FromResult(TrainingModelFactory.Create(data));
            return Task.FromResult<DocumentTemplateInfoContainer>(null);
        }

        public Task<IEnumerable<DocumentTypeGroupContainer>> GetClientDocumentTypeGroupsAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            Client client = GetClient(c => c.DocumentTypeGroupsURL == uri);
            if (client != null)
            {
                // The client's groups are selected by Id after the client has been found through
                // its DocumentTypeGroupsURL.
                List<ClientDocumentTypeGroup> items = GetDocumentTypeGroups(g => g.Client == client.Id);
                // A null or empty list falls through to the empty sequence below, so a client with
                // no groups gets the same result as an unknown URL.
                if (items != null && items.Count() != 0)
                    return Task.FromResult(TrainingModelFactory.Create(items, TrainingModelFactory.Create));
            }
            return Task.FromResult(Enumerable.Empty<DocumentTypeGroupContainer>());
        }

        public Task<IEnumerable<DocumentTypeLocationContainer>> GetClientDocumentTypeLocationsAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // No document type locations are kept in the training data, so every call completes
            // with an empty sequence.
            return Task.FromResult(Enumerable.Empty<DocumentTypeLocationContainer>());
        }

        public Task<IEnumerable<DocumentTypeProgramContainer>> GetClientDocumentTypeProgramsAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<DocumentTypeProgramContainer>());
        }

        public Task<HeaderConfigurationContainer> GetClientHeaderConfigurationAsync(Uri url, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // Qualified as Entities because the alias at the top of the file binds the bare name
            // HeaderConfigurationContainer to the ServiceProxy container type that this method
            // returns.
            Entities.HeaderConfigurationContainer data = GetHeaderConfiguration(h => h.HeaderConfigurationURL == url);
            if (data != null)
                return Task.FromResult(TrainingModelFactory.Create(data));
            return Task.FromResult<HeaderConfigurationContainer>(null);
        }

        public Task<IEnumerable<HeaderConfigurationContainer>> GetClientHeaderConfigurationsAsync(Uri url,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            Client client = GetClient(c => c.HeaderConfigurationsURL == url);
            Func<Entities.HeaderConfigurationContainer, bool> predicate;
            // Header configurations with a null Client are shared by all clients. For example, if
            // the URL resolves to the client with Id 7, headers whose Client is null or 7 are
            // returned.
            if (client != null)
                predicate = h => h.Client == null || h.Client == client.Id;
            else
                predicate = h => h.Client == null;
            return Task.FromResult(TrainingModelFactory.Create(GetHeaderConfigurations(predicate),
                TrainingModelFactory.Create));
        }

        /// <summary>
        /// This has no Async suffix, and the call inside it with a single predicate binds to the
        /// stored-labels lookup rather than to this three-argument method.
        /// </summary>
        public Task<ClientLabelsContainer> GetClientLabels(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // Labels are matched by their own ClientLabelsURL, not through a Client record.
            ClientLabels data = GetClientLabels(l => l.ClientLabelsURL == uri);
            if (data != null)
                return Task.FromResult(TrainingModelFactory.Create(data));
            return Task.FromResult<ClientLabelsContainer>(null);
        }

        public Task<IEnumerable<PatientProblemListCategoryContainer>> GetClientPatientProblemListCategoriesAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<PatientProblemListCategoryContainer>());
        }

        public Task<IEnumerable<ClientProblemListCategoryContainer>> GetClientProblemListCategoriesAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<ClientProblemListCategoryContainer>());
        }

        public Task<IEnumerable<ClientContainer>> GetClientsAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // The uri is ignored, so every stored client is returned.
            return Task.FromResult(TrainingModelFactory.Create(GetClients(), TrainingModelFactory.Create));
        }

        public Task<ClientSettingsContainer> GetClientSettingsAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            ClientSettings data = GetClientSettings(s => s.ClientSettingsURL == uri);
            if (data != null)
                return Task.FromResult(TrainingModelFactory.Create(data));
            return Task.FromResult<ClientSettingsContainer>(null);
        }

        public Task<IEnumerable<TranscriptionTagContainer>> GetClientTranscriptionTagsAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            Client client;
            // The client is assigned inside the condition so that the lambda below can read
            // client.Id once the null case has returned early.
            if ((client = GetClient(c => c.TranscriptionTagsURL == uri)) == null)
                return Task.FromResult(Enumerable.Empty<TranscriptionTagContainer>());
            return Task.FromResult(TrainingModelFactory.Create(
                GetTranscriptionTags(t => t.Clients.Any(i => i == client.Id)),
                TrainingModelFactory.Create));
        }

        public Task<IEnumerable<AssociateContainer>> GetClientUserAssociatesAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<AssociateContainer>());
        }

        public Task<ClientUserContainer> GetClientUserAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // Client users are served from Author records, matched by AuthorURL.
            Author data = GetAuthor(a => a.AuthorURL == uri);
            if (data == null)
                return Task.FromResult<ClientUserContainer>(null);
            return Task.FromResult(TrainingModelFactory.Create(data));
        }

        public Task<IEnumerable<ClientUserContainer>> GetClientUserAuthenticatorsAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<ClientUserContainer>());
        }

        public Task<IEnumerable<DocumentTypeContainer>> GetClientUserDocumentTypesAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<DocumentTypeContainer>());
        }

        public Task<IEnumerable<LocationContainer>> GetClientUserLocationsAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<LocationContainer>());
        }

        public Task<IEnumerable<ClientUserContainer>> GetClientUsersAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            Client client;
            if ((client = GetClient(c => c.UsersURL == uri)) == null)
                return Task.FromResult(Enumerable.Empty<ClientUserContainer>());
            // The client's users are the authors whose Client equals the Id of the client found
            // through its UsersURL.
            return Task.FromResult(TrainingModelFactory.Create(GetAuthors(a => a.Client == client.Id),
                TrainingModelFactory.Create));
        }

        public Task<ClientUserSettingsContainer> GetClientUserSettingsAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // User settings come from AuthorSettings records, matched by AuthorSettingsURL.
            AuthorSettings data = GetAuthorSettings(s => s.AuthorSettingsURL == uri);
            if (data != null)
                return Task.FromResult(TrainingModelFactory.Create(data));
            return Task.FromResult<ClientUserSettingsContainer>(null);
        }

        public Task<CompanyContainer> GetCompanyAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // The proxy holds a single company in a field, so the uri is not compared, and any uri
            // returns that same company, or null when none is set.
            Company data = company;
            if (data == null)
                return Task.FromResult<CompanyContainer>(null);
            return Task.FromResult(TrainingModelFactory.Create(data));
        }

        public Task<CompanyClientRelationshipContainer> GetCompanyClientRelationshipAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // Relationships are matched directly by their own URL, with no client or company
            // lookup first.
            CompanyClientRelationship data =
                GetCompanyClientRelationship(r => r.CompanyClientRelationshipURL == uri);
            if (data != null)
                return Task.FromResult(TrainingModelFactory.Create(data));
            return Task.FromResult<CompanyClientRelationshipContainer>(null);
        }

        public Task<PasswordComplexitySettingsContainer> GetCompanyPasswordComplexitySettingsAsync(Uri uri,
            ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // As with the company, one settings object is held in a field and returned for any
            // uri.
            CompanyPasswordComplexitySettings data = companyPasswordComplexitySettings;
            if (data == null)
                return Task.FromResult<PasswordComplexitySettingsContainer>(null);
            return Task.FromResult(TrainingModelFactory.Create(data));
        }

        public Task<IEnumerable<QACategoryContainer>> GetCompanyQACategoriesAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // No QA categories are kept in the training data, so the result is always an empty
            // sequence.
            return Task.FromResult(Enumerable.Empty<QACategoryContainer>());
        }

        public Task<QAProgramContainer> GetCompanyQAProgramAsync(Uri uri, ISessionToken sessionToken,
            CancellationToken cancellationToken)
        {
            // Always completes with null, so every caller sees no QA program.
            return Task.FromResult<QAProgramContainer>(null);
        }
    }
}
