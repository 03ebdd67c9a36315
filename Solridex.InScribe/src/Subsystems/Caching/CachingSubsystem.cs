using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Session;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Caching
{
    /// <summary>
    /// Answers each Get from the database when it already holds the item (or the items related to
    /// the parent), and otherwise asks the proxy once, stores the answer in the database with its
    /// relation to the parent, and returns it. Hits, misses and times go to analytics. Starting a
    /// session loads the company user, its company and settings, so the other subsystems find them
    /// in the database once the session has started.
    /// </summary>
    public class CachingSubsystem : ISessionSubsystemSink, IConnectionSettingsSubsystemSink
    {
        private TraceSource traceSource;
        private DatabaseSubsystem databaseSubsystem;
        private AnalyticsSubsystem analyticsSubsystem;
        private IProxy proxy;
        private Session.Session session;

        public void Initialize(ConnectionSettingsSubsystem connectionSettingsSubsystem,
                               SessionSubsystem sessionSubsystem,
                               DatabaseSubsystem databaseSubsystem,
                               AnalyticsSubsystem analyticsSubsystem)
        {
            this.traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
            this.databaseSubsystem = databaseSubsystem;
            this.analyticsSubsystem = analyticsSubsystem;

            connectionSettingsSubsystem.AddListener(this);
            this.proxy = connectionSettingsSubsystem.GetProxy();

            sessionSubsystem.AddListener(this);
        }

        #region Company and company user
        public Task<CompanyUser> GetCompanyUserAsync(CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetItem, TimingVariable.CachingSubsystemGetItem,
                () => databaseSubsystem.TryGetCompanyUser(session.Identity, out var item) ? item : null,
                async () => Update(await proxy.GetCompanyUserAsync(session.Identity, session.Token, cancellationToken), databaseSubsystem.Update),
                cancellationToken);

        public Task<Company> GetCompanyAsync(CompanyUser companyUser, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => databaseSubsystem.TryGetCompanyForCompanyUser(companyUser.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetCompanyAsync(companyUser.CompanyURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetCompanyForCompanyUser(companyUser, i)),
                cancellationToken);

        public Task<CompanyUserSettings> GetCompanyUserSettingsAsync(CompanyUser companyUser, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => databaseSubsystem.TryGetCompanyUserSettingsForCompanyUser(companyUser.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetCompanyUserSettingsAsync(companyUser.SettingsURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetCompanyUserSettingsForCompanyUser(companyUser, i)),
                cancellationToken);

        public Task<CompanyPasswordComplexitySettings> GetCompanyPasswordComplexitySettingsAsync(Company company, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => databaseSubsystem.TryGetCompanyPasswordComplexitySettingsForCompany(company.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetCompanyPasswordComplexitySettingsAsync(company.PasswordComplexitySettingsURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetCompanyPasswordComplexitySettingsForCompany(company, i)),
                cancellationToken);

        public Task<CompanySupportInformation> GetCompanySupportInformationAsync(Company company, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => databaseSubsystem.TryGetCompanySupportInformationForCompany(company.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetCompanySupportInformationAsync(company.SupportInformationURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetCompanySupportInformationForCompany(company, i)),
                cancellationToken);

        public Task<ClientPoolSettings> GetCompanyUserClientPoolSettingsAsync(CompanyUser companyUser, Client client, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem2, TimingVariable.CachingSubsystemGetChildItem2,
                () => databaseSubsystem.TryGetClientPoolSettingsForCompanyUserAndClient(companyUser.Id, client.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetCompanyUserClientPoolDefaults(client.CompanyUserClientPoolDefaultsURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetClientPoolSettingsForCompanyUserAndClient(companyUser, client, i)),
                cancellationToken);

        /// <summary>
        /// The user's email and phones are its contact information's (the user's own contact fields
        /// are obsolete), which links the state of the email's verification.
        /// </summary>
        private async Task LoadCompanyUserContactInfoAsync(CompanyUser companyUser, CompanyUserSettings companyUserSettings, CancellationToken cancellationToken)
        {
            if (companyUser.ContactInfoURL == null || await proxy.GetCompanyUserContactInfoAsync(companyUser.ContactInfoURL, session.Token, cancellationToken) is not { } contactInfo)
                return;
            (companyUser.Email, companyUser.Phone1, companyUser.Phone2) = (contactInfo.Content?.Email, contactInfo.Content?.Phone1, contactInfo.Content?.Phone2);
            if (companyUserSettings != null)
                companyUserSettings.EmailVerificationStatusURL = contactInfo.EmailVerificationURL;
        }
        #endregion Company and company user

        #region QA programs
        /// <summary>
        /// The program is looked for among the company's programs by its id, or by its address
        /// when no id is given; a program fetched by address joins the company's programs.
        /// </summary>
        public Task<CompanyQAProgram> GetQAProgramAsync(Company company, Uri qaProgramId, Uri qaProgramURL, CancellationToken cancellationToken)
        {
            databaseSubsystem.TryGetCompanyQAProgramsForCompany(company.Id, out var programs);
            programs = programs?.ToList() ?? new List<CompanyQAProgram>();
            return GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => programs.FirstOrDefault(i => qaProgramId != null ? i.Id == qaProgramId : i.QAProgramURL == qaProgramURL || i.Id == qaProgramURL),
                async () => Set(Update(await proxy.GetCompanyQAProgramAsync(qaProgramURL ?? qaProgramId, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetCompanyQAProgramsForCompany(company, programs.Append(i))),
                cancellationToken);
        }

        public Task<IEnumerable<CompanyQARating>> GetQAProgramRatingsAsync(CompanyQAProgram qaProgram, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItems1, TimingVariable.CachingSubsystemGetChildItems1,
                () => databaseSubsystem.TryGetCompanyQARatingsForCompanyQAProgram(qaProgram.Id, out var items) ? items : null,
                async () => Set(databaseSubsystem.Update(await proxy.GetCompanyQAProgramRatingsAsync(qaProgram.QARatingsURL, session.Token, cancellationToken)).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetCompanyQARatingsForCompanyQAProgram(qaProgram, i)),
                cancellationToken);

        public Task<IEnumerable<CompanyQACategory>> GetQAProgramCategoriesAsync(CompanyQAProgram qaProgram, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItems1, TimingVariable.CachingSubsystemGetChildItems1,
                () => databaseSubsystem.TryGetCompanyQACategorysForCompanyQAProgram(qaProgram.Id, out var items) ? items : null,
                async () => Set(databaseSubsystem.Update(await proxy.GetCompanyQACategoriesAsync(qaProgram.QACategoriesURL, session.Token, cancellationToken)).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetCompanyQACategorysForCompanyQAProgram(qaProgram, i)),
                cancellationToken);
        #endregion QA programs

        #region Clients
        /// <summary>
        /// The client is fetched from its address, or from its id when no address is given; the
        /// company's relationship with it and its address labels, where the client links them, come with it.
        /// </summary>
        public async Task<Client> GetClientAsync(Uri clientId, Uri clientURL, CancellationToken cancellationToken)
        {
            var client = await GetAsync(RatioAction.CacheHitsGetItem, TimingVariable.CachingSubsystemGetItem,
                () => databaseSubsystem.TryGetClient(clientId, out var item) ? item : null,
                async () => Update(await proxy.GetClientAsync(clientURL ?? clientId, session.Token, cancellationToken), databaseSubsystem.Update),
                cancellationToken);
            if (client?.CompanyClientRelationshipURL != null)
                await GetCompanyClientRelationshipAsync(client, cancellationToken);
            if (client?.AddressConfigurationURL != null)
                await GetClientAddressConfigurationAsync(client, cancellationToken);
            return client;
        }

        private Task<ClientAddressConfiguration> GetClientAddressConfigurationAsync(Client client, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => databaseSubsystem.TryGetClientAddressConfigurationForClient(client.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetClientAddressConfigurationAsync(client.AddressConfigurationURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetClientAddressConfigurationForClient(client, i)),
                cancellationToken);

        private Task<CompanyClientRelationship> GetCompanyClientRelationshipAsync(Client client, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => databaseSubsystem.TryGetCompanyClientRelationshipForClient(client.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetCompanyClientRelationshipAsync(client.CompanyClientRelationshipURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetCompanyClientRelationshipForClient(client, i)),
                cancellationToken);

        public Task<ClientSettings> GetClientSettingsAsync(Client client, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => databaseSubsystem.TryGetClientSettingsForClient(client.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetClientSettingsAsync(client.ClientSettingsURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetClientSettingsForClient(client, i)),
                cancellationToken);

        public Task<IEnumerable<ClientUser>> GetClientUsersAsync(Client client, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItems1, TimingVariable.CachingSubsystemGetChildItems1,
                () => databaseSubsystem.TryGetClientUsersForClient(client.Id, out var items) ? items : null,
                async () => Set(databaseSubsystem.Update(await proxy.GetClientUsersAsync(client.UsersURL, session.Token, cancellationToken)).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetClientUsersForClient(client, i)),
                cancellationToken);

        public Task<IEnumerable<ClientLocation>> GetClientLocationsAsync(Client client, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItems1, TimingVariable.CachingSubsystemGetChildItems1,
                () => databaseSubsystem.TryGetClientLocationsForClient(client.Id, out var items) ? items : null,
                async () => Set(databaseSubsystem.Update(await proxy.GetLocationsAsync(client.LocationsURL, session.Token, cancellationToken)).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetClientLocationsForClient(client, i)),
                cancellationToken);

        public Task<IEnumerable<ClientDocumentType>> GetClientDocumentTypesAsync(Client client, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItems1, TimingVariable.CachingSubsystemGetChildItems1,
                () => databaseSubsystem.TryGetClientDocumentTypesForClient(client.Id, out var items) ? items : null,
                async () => Set(databaseSubsystem.Update(await proxy.GetDocumentTypesAsync(client.DocumentTypesURL, session.Token, cancellationToken)).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetClientDocumentTypesForClient(client, i)),
                cancellationToken);

        public Task<IEnumerable<ClientDocumentTypeLocation>> GetClientDocumentTypeLocations(Client client, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItems1, TimingVariable.CachingSubsystemGetChildItems1,
                () => databaseSubsystem.TryGetClientDocumentTypeLocationsForClient(client.Id, out var items) ? items : null,
                async () => Set(databaseSubsystem.Update(await proxy.GetClientDocumentTypeLocationsAsync(client.DocumentTypeLocationsURL, session.Token, cancellationToken)).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetClientDocumentTypeLocationsForClient(client, i)),
                cancellationToken);

        /// <summary>The document type programs of the client for the session's company user.</summary>
        public async Task<IEnumerable<ClientDocumentTypeProgram>> GetClientDocumentTypePrograms(Client client, CancellationToken cancellationToken)
        {
            var companyUser = await GetCompanyUserAsync(cancellationToken);
            return await GetAsync(RatioAction.CacheHitsGetChildItems2, TimingVariable.CachingSubsystemGetChildItems2,
                () => databaseSubsystem.TryGetClientDocumentTypeProgramsForCompanyUserAndClient(companyUser.Id, client.Id, out var items) ? items : null,
                async () => Set(databaseSubsystem.Update(await proxy.GetClientDocumentTypeProgramsAsync(client.DocumentTypeProgramsURL, session.Token, cancellationToken)).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetClientDocumentTypeProgramsForCompanyUserAndClient(companyUser, client, i)),
                cancellationToken);
        }

        /// <summary>
        /// The client's document types that the document type groups holding this client user
        /// name; all of the client's document types when no group holds the user.
        /// </summary>
        public async Task<IEnumerable<ClientDocumentType>> GetDocumentTypesForClientUserAsync(Client client, ClientUser clientUser, CancellationToken cancellationToken)
        {
            var documentTypes = await GetClientDocumentTypesAsync(client, cancellationToken);
            var groups = await GetAsync(RatioAction.CacheHitsGetChildItems1, TimingVariable.CachingSubsystemGetChildItems1,
                () => databaseSubsystem.TryGetClientDocumentTypeGroupsForClient(client.Id, out var items) ? items : null,
                async () => Set((await proxy.GetClientDocumentTypeGroupsAsync(client.DocumentTypeGroupsURL, session.Token, cancellationToken)).Select(databaseSubsystem.Update).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetClientDocumentTypeGroupsForClient(client, i)),
                cancellationToken);

            var userGroups = groups.Where(g => databaseSubsystem.TryGetClientUsersForClientDocumentTypeGroup(g.Id, out var users) && users.Any(u => u.Id == clientUser.Id)).ToList();
            if (userGroups.Count == 0)
                return documentTypes;

            var allowed = new HashSet<Uri>(userGroups.SelectMany(g => databaseSubsystem.TryGetClientDocumentTypesForClientDocumentTypeGroup(g.Id, out var items) ? items.Select(i => i.Id) : Enumerable.Empty<Uri>()));
            return documentTypes.Where(i => allowed.Contains(i.Id)).ToList();
        }

        public Task<ClientDocumentTypeSettings> GetClientDocumentTypeSettingsAsync(ClientDocumentType clientDocumentType, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => databaseSubsystem.TryGetClientDocumentTypeSettingsForClientDocumentType(clientDocumentType.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetDocumentTypeSettingsAsync(clientDocumentType.DocumentTypeSettingsURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetClientDocumentTypeSettingsForClientDocumentType(clientDocumentType, i)),
                cancellationToken);

        /// <summary>The header configuration is fetched from its address, or from its id when no address is given.</summary>
        public Task<HeaderConfigurationContainer> GetHeaderConfigurationContainerAsync(Uri headerConfigurationId, Uri headerConfigurationURL, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetItem, TimingVariable.CachingSubsystemGetItem,
                () => databaseSubsystem.TryGetHeaderConfigurationContainer(headerConfigurationId, out var item) ? item : null,
                async () => Update(await proxy.GetClientHeaderConfigurationAsync(headerConfigurationURL ?? headerConfigurationId, session.Token, cancellationToken), databaseSubsystem.Update),
                cancellationToken);
        #endregion Clients

        #region Client users (authors)
        public Task<ClientUserSettings> GetClientUserSettingsAsync(ClientUser clientUser, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetChildItem1, TimingVariable.CachingSubsystemGetChildItem1,
                () => databaseSubsystem.TryGetClientUserSettingsForClientUser(clientUser.Id, out var item) ? item : null,
                async () => Set(Update(await proxy.GetClientUserSettingsAsync(clientUser.ClientUserSettingsURL, session.Token, cancellationToken), databaseSubsystem.Update),
                    i => databaseSubsystem.SetClientUserSettingsForClientUser(clientUser, i)),
                cancellationToken);

        public async Task<IEnumerable<ClientUser>> GetClientUserAuthenticatorsAsync(Uri clientUserId, CancellationToken cancellationToken)
        {
            var clientUser = await GetClientUserAsync(clientUserId, cancellationToken);
            return await GetAsync(RatioAction.CacheHitsGetChildItems1, TimingVariable.CachingSubsystemGetChildItems1,
                () => databaseSubsystem.TryGetAuthenticatorsForClientUser(clientUser.Id, out var items) ? items : null,
                async () => Set(databaseSubsystem.Update(await proxy.GetClientUserAuthenticatorsAsync(clientUser.AuthenticatorsURL, session.Token, cancellationToken)).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetAuthenticatorsForClientUser(clientUser, i)),
                cancellationToken);
        }

        public async Task<IEnumerable<ClientAssociate>> GetClientUserAssociatesAsync(Uri clientUserId, CancellationToken cancellationToken)
        {
            var clientUser = await GetClientUserAsync(clientUserId, cancellationToken);
            return await GetAsync(RatioAction.CacheHitsGetChildItems1, TimingVariable.CachingSubsystemGetChildItems1,
                () => databaseSubsystem.TryGetClientAssociatesForClientUser(clientUser.Id, out var items) ? items : null,
                async () => Set(databaseSubsystem.Update(await proxy.GetClientUserAssociatesAsync(clientUser.AssociatesURL, session.Token, cancellationToken)).ToList().AsEnumerable(),
                    i => databaseSubsystem.SetClientAssociatesForClientUser(clientUser, i)),
                cancellationToken);
        }

        private Task<ClientUser> GetClientUserAsync(Uri clientUserId, CancellationToken cancellationToken) =>
            GetAsync(RatioAction.CacheHitsGetItem, TimingVariable.CachingSubsystemGetItem,
                () => databaseSubsystem.TryGetClientUser(clientUserId, out var item) ? item : null,
                async () => Update(await proxy.GetClientUserAsync(clientUserId, session.Token, cancellationToken), databaseSubsystem.Update),
                cancellationToken);
        #endregion Client users (authors)

        #region ISessionSubsystemSink
        async Task ISessionSubsystemSink.StartingSessionAsync(SessionSubsystem subsystem, Session.Session session)
        {
            var timer = new Analytics.Timer();
            this.session = session;

            var companyUser = await GetCompanyUserAsync(CancellationToken.None);
            await GetCompanyAsync(companyUser, CancellationToken.None);
            session.UserSettings = await GetCompanyUserSettingsAsync(companyUser, CancellationToken.None);
            await LoadCompanyUserContactInfoAsync(companyUser, session.UserSettings, CancellationToken.None);

            analyticsSubsystem.TrackTiming(timer, Category.CachingSubsystem, TimingVariable.CachingSubsystemStartingSession);
        }

        Task ISessionSubsystemSink.StartedSessionAsync(SessionSubsystem subsystem, Session.Session session) => Task.CompletedTask;

        Task ISessionSubsystemSink.CloseSessionAsync(SessionSubsystem subsystem, Session.Session session)
        {
            this.session = null;
            return Task.CompletedTask;
        }
        #endregion ISessionSubsystemSink

        void IConnectionSettingsSubsystemSink.ProxyChanged(IProxy proxy)
        {
            this.proxy = proxy;
        }

        /// <summary>
        /// The database answer when there is one (a hit), else the proxy's (a miss); both are
        /// counted for the given ratio and timed for the given variable.
        /// </summary>
        private async Task<T> GetAsync<T>(string ratioAction, string timingVariable, Func<T> lookup, Func<Task<T>> fetch, CancellationToken cancellationToken) where T : class
        {
            var timer = new Analytics.Timer();
            var label = typeof(T).IsGenericType ? typeof(T).GetGenericArguments()[0].Name : typeof(T).Name;

            var item = lookup();
            analyticsSubsystem.TrackAggregateRatio(item != null, Category.CachingSubsystem, ratioAction, label);
            if (item == null)
            {
                cancellationToken.ThrowIfCancellationRequested();
                traceSource.TraceEvent(TraceEventType.Verbose, 0, "Fetching {0}", label);
                item = await fetch();
            }

            analyticsSubsystem.TrackAggregateTiming(timer, Category.CachingSubsystem, timingVariable, label);
            return item;
        }

        // A container the proxy did not find (null) gives no entity.
        private static TEntity Update<TContainer, TEntity>(TContainer container, Func<TContainer, TEntity> update) where TEntity : class =>
            container == null ? null : update(container);

        private static T Set<T>(T item, Action<T> set) where T : class
        {
            if (item != null)
                set(item);
            return item;
        }
    }
}
