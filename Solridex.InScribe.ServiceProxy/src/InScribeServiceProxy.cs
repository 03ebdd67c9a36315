/*
 * Wraps the InScribe service's HTTP interface. Each public member builds at most one request body
 * (a form, an Atom entry holding a model, or a raw stream) and hands it, with a reader for the
 * answer, to SendAsync. SendAsync is the one place where the session's Authorization header is set
 * and status codes are judged. The readers turn a response into a model container (ReadEntryAsync,
 * ReadFeedAsync, ReadLinksAsync), a media string, dictation bytes, or just true (NoBody). The
 * sign-in form and both OAuth flows end in an ISessionToken that later calls pass back in, and one
 * HttpClient and one ContainerFactory serve every call until Dispose.
 */
using Microsoft.AspNetCore.WebUtilities;
using Solridex.Atom;
using Solridex.Core;
using Solridex.InScribe.ServiceProxy.Channels;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.ServiceProxy.Exceptions;
using Solridex.OAuth2;
using Solridex.OAuth2.CodeChallenges;
using Solridex.OAuth2.Flows;
using Solridex.OAuth2.Validation;
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Solridex.ShadowSync.OAuth2;
using Solridex.ShadowSync.OAuth2.Flows.CodeFlow;
using Solridex.ShadowSync.OAuth2.Flows.RefreshToken;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using HeaderConfiguration = Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.ServiceProxy
{
    /// <summary>
    /// The proxy to the InScribe service over HTTP. It is made with the server's address, from which
    /// only the sign-in, OAuth and program endpoints are derived; every other member sends one request
    /// to the URL it is handed (a link of an earlier answer) and reads the Atom entry, feed or media
    /// that comes back. An answer of No Content, or Not Found to a GET, means "none": null, or false
    /// for a check. Any other failure throws HttpRequestException with its status code, so a refused
    /// sign-in throws it with 401 Unauthorized.
    /// </summary>
    public class InScribeServiceProxy : IProxy
    {
        /// <summary>
        /// The only scope asked for in the OAuth authorize request; the token request sends no
        /// scope of its own.
        /// </summary>
        private const string Scope = "shadowsync";

        /// <summary>
        /// Base for the few endpoints built here. Relative resolution follows Uri rules: a base
        /// path ending in a slash keeps its last segment (base /api/ plus "sessions" gives
        /// /api/sessions), while one without a trailing slash loses it (base /api plus "sessions"
        /// gives /sessions).
        /// </summary>
        private readonly Uri serverAddress;
        /// <summary>
        /// The single client for the proxy's whole life. The OAuth back channel uses it too, so
        /// token requests go through the same handler as every other call.
        /// </summary>
        private readonly HttpClient httpClient;
        /// <summary>
        /// Cast in ReadLinksAsync and ToContainerAsync to the factory interface each call needs. If
        /// it lacks the interface for a given model and container pair, that cast throws
        /// InvalidCastException at the first read of that type.
        /// </summary>
        private readonly ContainerFactory containerFactory = new ContainerFactory();

        /// <summary>
        /// Builds no request and checks nothing, so a bad server address only shows up on the first
        /// call that resolves an endpoint against it.
        /// </summary>
        public InScribeServiceProxy(Uri serverAddress)
        {
            this.serverAddress = serverAddress;
            // The handler is owned by the client and is disposed with it in Dispose.
            this.httpClient = new HttpClient(new RedirectingMessageHandler());
        }

        /// <summary>
        /// Disposes the shared client, so every later call on this proxy, the OAuth flows included,
        /// fails because the client is already disposed.
        /// </summary>
        public void Dispose()
        {
            // Disposing the client also disposes the handler given to it in the constructor.
            httpClient.Dispose();
        }

        #region Sign-in

        /// <summary>
        /// The password goes as plain text only into the form sent over the wire.
        /// </summary>
        public Task<ISessionToken> LoginAsync(string companyCode, string userCode, SecureString password, string workstation, string version, string ipAddress, WorkstationParameters workstationParameters, CancellationToken cancellationToken) =>
            SignInAsync(companyCode, userCode, password, null, workstation, version, ipAddress, workstationParameters, cancellationToken);

        /// <summary>
        /// Same form as LoginAsync with a new_password field added, so an expired password can be
        /// replaced in the same sign-in request.
        /// </summary>
        public Task<ISessionToken> LoginWithNewPasswordAsync(string companyCode, string userCode, SecureString password, SecureString newPassword, string workstation, string version, string ipAddress, WorkstationParameters workstationParameters, CancellationToken cancellationToken) =>
            SignInAsync(companyCode, userCode, password, newPassword, workstation, version, ipAddress, workstationParameters, cancellationToken);

        /// <summary>
        /// Sent with no session token. Form drops any null field, so a null reset key or address is
        /// simply left out of the request rather than sent empty. The true from NoBody is
        /// discarded.
        /// </summary>
        public Task ResetPasswordAsync(string companyCode, string userCode, string workstation, string resetKey, string version, string ipAddress, CancellationToken cancellationToken) =>
            SendAsync(HttpMethod.Post, new Uri(serverAddress, "passwordresets"), null, Form(("company", companyCode), ("user", userCode), ("workstation", workstation), ("reset_key", resetKey), ("version", version), ("ip_address", ipAddress)), NoBody, cancellationToken);

        /// <summary>
        /// The new password goes as the whole text/plain body, encoded with the caller's encoding.
        /// Unlike sign-in, this call runs under the session token.
        /// </summary>
        public Task ChangePasswordAsync(Uri uri, ISessionToken sessionToken, SecureString newPassword, Encoding mediaEncoding, CancellationToken cancellationToken) =>
            SendAsync(HttpMethod.Put, uri, sessionToken, new StringContent(Plain(newPassword), mediaEncoding, "text/plain"), NoBody, cancellationToken);

        /// <summary>
        /// The service answers a sign-in with an entry whose content is the session token and whose
        /// "User" link is the company user. 403 Forbidden, carrying the company's password
        /// complexity settings, means the password has expired; 423 Locked, with Retry-After, means
        /// the account is locked.
        /// </summary>
        private async Task<ISessionToken> SignInAsync(string companyCode, string userCode, SecureString password, SecureString newPassword, string workstation, string version, string ipAddress, WorkstationParameters workstationParameters, CancellationToken cancellationToken)
        {
            // The workstation parameters are awaited into a base64 string before the request is
            // built. Form drops a null new_password, so a plain login sends no such field at all.
            var form = Form(("company", companyCode), ("user", userCode), ("password", Plain(password)), ("new_password", newPassword is null ? null : Plain(newPassword)),
                ("workstation", workstation), ("version", version), ("ip_address", ipAddress), ("workstation_parameters", await workstationParameters.ToBase64StringAsync()));
            // PostAsync buffers the whole answer, which the 403 branch relies on: the complexity
            // settings can be read from the body after the status check. The using disposes the
            // response once the token or exception is produced.
            using var response = await httpClient.PostAsync(new Uri(serverAddress, "sessions"), form, cancellationToken);

            // Checked before EnsureSuccessStatusCode, which would otherwise turn the 403 into a
            // bare HttpRequestException and lose the settings carried in the body.
            if (response.StatusCode == HttpStatusCode.Forbidden) {
                // The body is read as an entry into a PasswordComplexitySettingsContainer, and
                // only its Content is handed to the exception.
                throw new PasswordExpiredException("The password has expired", (await ReadEntryAsync<PasswordComplexitySettings, PasswordComplexitySettingsContainer>(response)).Content);
            }
            // 423 is compared as a number. Like the 403 check, it must come before
            // EnsureSuccessStatusCode.
            if ((int)response.StatusCode == 423) {
                // Only a Retry-After given as a delay counts, rounded up to whole minutes. For
                // example, 90 seconds is 1.5 minutes, which becomes 2. A Retry-After header that
                // is missing or given as a date yields 0.
                throw new AccountLockedException("The account is locked", (int)Math.Ceiling(response.Headers.RetryAfter?.Delta?.TotalMinutes ?? 0));
            }
            // Any other failure status throws HttpRequestException here, including 401 for wrong
            // credentials.
            response.EnsureSuccessStatusCode();

            var entry = await response.ReadAsEntryAsync();
            // Both parts are required. An entry lacking the "User" related link, or whose content
            // is not text, is rejected even though the status was a success.
            if (!entry.TryGetRelatedLink("User", out var user) || entry.Content is not TextContent token) {
                throw new InvalidOperationException("Login did not return a session token and User link");
            }
            // The token is built from the user link's Uri and the raw text content.
            return new SolridexSessionToken(user.Uri, token.Text);
        }

        /// <summary>
        /// Runs the code flow with an S256 code challenge: the authorize request goes through the
        /// channel worker (the browser), with the authorization id as its state, and the code it
        /// brings back is exchanged for a token over the token back channel.
        /// </summary>
        public async Task<ISessionToken> OAuthLoginAsync(string clientId, Uri redirectURL, string version, string workstation, string? loginHint, WorkstationParameters workstationParameters, IAuthorizeChannelWorker authorizeChannelWorker, CancellationToken cancellationToken)
        {
            // A fresh flow object per sign-in; nothing about the flow is kept on the proxy between
            // calls.
            var flow = ShadowSyncClientCodeFlow.Create();
            // The "N" format gives 32 hex digits with no hyphens. The same value names the channel
            // and is sent as the OAuth state, so the answer can be matched at the validation step
            // below.
            var authorizationId = Guid.NewGuid().ToString("N");
            // Thirty-two random bytes, base64url-encoded without padding, give a 43-character code
            // verifier. Only its S256 challenge goes to the browser; the verifier itself is sent
            // later in the token request.
            var codeVerifier = WebEncoders.Base64UrlEncode(RandomNumberGenerator.GetBytes(32));
            // The cancellation token is given only to the channel, so it governs the browser round
            // trip; it is not passed to the token exchange below.
            var channel = new AuthorizeChannel(authorizeChannelWorker, authorizationId, cancellationToken);

            // The authorize request is built by the flow and pushed through the channel worker.
            // The redirect URI given here must be given again unchanged in the token request.
            await channel.SendAsync(await flow.GetAuthorizationRequestAsync(new ShadowSyncCodeFlowAuthorizationRequest {
                Endpoint = new Uri(serverAddress, "oauth/authorize"),
                ClientId = clientId,
                RedirectUri = redirectURL,
                Scopes = new List<string> { Scope },
                State = authorizationId,
                CodeChallengeMethod = "S256",
                CodeChallenge = CodeChallengeFactory.CreateCodeChallengeGenerator("S256").GenerateCodeChallenge(codeVerifier),
                LoginHint = loginHint,
                Platform = ShadowSyncPlatforms.Windows,
                Application = ShadowSyncApplications.Windows.InScribe,
                ApplicationVersion = version,
                Workstation = workstation,
            }));

            // Waits for the worker to bring back the redirect, then lets the flow parse it into an
            // authorization response.
            var response = await flow.GetAuthorizationResponseAsync(await channel.ReceiveAsync());
            // Only a parsed Success is validated; any other channel result leaves grant null,
            // which the check below treats as a plain failure.
            var grant = response is ChannelRequestResult<ICodeFlowAuthorizationResponse>.Success success ? CodeGrantValidator.Validate(success.Request, true) : null;
            // A valid code is still refused when its state differs from the id generated above. In
            // that case, or when grant is null, the message carries no error code; only a
            // validation Failure contributes its error code and description.
            if (grant is not CodeGrantValidationResult.Success code || code.State != authorizationId) {
                throw new InvalidOperationException(grant is CodeGrantValidationResult.Failure failure ? $"Authorization failed: {failure.ErrorCode} {failure.ErrorDescription}" : "Authorization failed");
            }

            // Exchanges the code, together with the verifier and the same redirect URI, over the
            // back channel built on the shared client. ToSessionToken then turns every non-success
            // result into an exception.
            return ToSessionToken(await flow.GetAccessTokenAsync(new ShadowSyncCodeFlowTokenRequest {
                Endpoint = new Uri(serverAddress, "oauth/token"),
                ClientId = clientId,
                Code = code.Code,
                CodeVerifier = codeVerifier,
                RedirectUri = redirectURL,
                Platform = ShadowSyncPlatforms.Windows,
                Application = ShadowSyncApplications.Windows.InScribe,
                ApplicationVersion = version,
                Workstation = workstation,
                WorkstationParameters = await workstationParameters.ToBase64StringAsync(),
            }, new HttpClientBackChannelClient(httpClient)));
        }

        /// <summary>
        /// The refresh token replaces code and verifier; no browser step is involved, and no
        /// cancellation token reaches the flow.
        /// </summary>
        public async Task<ISessionToken> ExchangeRefreshTokenAsync(string clientId, string refreshToken, string version, string workstation, WorkstationParameters workstationParameters, CancellationToken cancellationToken) =>
            ToSessionToken(await ShadowSyncClientRefreshTokenFlow.Create().GetAccessTokenAsync(new ShadowSyncRefreshTokenFlowTokenRequest {
                Endpoint = new Uri(serverAddress, "oauth/token"),
                ClientId = clientId,
                RefreshToken = refreshToken,
                Platform = ShadowSyncPlatforms.Windows,
                Application = ShadowSyncApplications.Windows.InScribe,
                ApplicationVersion = version,
                Workstation = workstation,
                WorkstationParameters = await workstationParameters.ToBase64StringAsync(),
            }, new HttpClientBackChannelClient(httpClient)));

        /// <summary>
        /// Only Success yields a token. A refusal by the server (Error) and a failed exchange
        /// (Failure) each throw with their own message, and any other result type throws a generic
        /// one.
        /// </summary>
        private static ISessionToken ToSessionToken(AccessTokenResult<ShadowSyncAccessToken> result) => result switch {
            AccessTokenResult<ShadowSyncAccessToken>.Success success => success.AccessToken.ToSessionToken(),
            AccessTokenResult<ShadowSyncAccessToken>.Error error => throw new InvalidOperationException($"Token request refused: {error.ErrorAccessToken.Error} {error.ErrorAccessToken.ErrorDescription}"),
            AccessTokenResult<ShadowSyncAccessToken>.Failure failure => throw new InvalidOperationException($"Token request failed: {failure.Reason}"),
            _ => throw new InvalidOperationException("Token request failed"),
        };

        #endregion

        #region Company and company user

        /// <summary>
        /// Nullable because SendAsync answers 204, or 404 to this GET, with null. The same holds
        /// for every Get member below, whatever its declared return type.
        /// </summary>
        public Task<PasswordComplexitySettingsContainer?> GetCompanyPasswordComplexitySettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<PasswordComplexitySettings, PasswordComplexitySettingsContainer>, cancellationToken);
        public Task<CompanyContainer> GetCompanyAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<Company, CompanyContainer>, cancellationToken);
        public Task<CompanyUserContainer> GetCompanyUserAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<CompanyUser, CompanyUserContainer>, cancellationToken);
        public Task<CompanyUserSettingsContainer> GetCompanyUserSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<CompanyUserSettings, CompanyUserSettingsContainer>, cancellationToken);
        public Task<IEnumerable<WorkItemContainer>> GetCompanyUserTranscriptionPoolAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<WorkItem, WorkItemContainer>, cancellationToken);
        public Task<PoolCountsContainer> GetCompanyUserPoolCountsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<PoolCounts, PoolCountsContainer>, cancellationToken);
        public Task<CompanyClientRelationshipContainer> GetCompanyClientRelationshipAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<CompanyClientRelationship, CompanyClientRelationshipContainer>, cancellationToken);
        public Task<CompanySupportInformationContainer> GetCompanySupportInformationAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<CompanySupportInformation, CompanySupportInformationContainer>, cancellationToken);
        /// <summary>
        /// Reads the raw media body instead of an Atom entry.
        /// </summary>
        public Task<StringMediaContent> GetCompanySupportInformationInScribeSupportNotesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, HttpResponseMessageExtensions.ReadAsStringMediaContentAsync, cancellationToken);
        /// <summary>
        /// The user is sent as an Atom entry body; the true from NoBody is discarded, so callers
        /// learn only success or an exception.
        /// </summary>
        public Task PutCompanyUserAsync(CompanyUser companyUser, Uri companyUserURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Put, companyUserURL, sessionToken, Body(companyUser), NoBody, cancellationToken);
        public Task<CompanyUserContactInfoContainer> GetCompanyUserContactInfoAsync(Uri contactInfoUrl, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(contactInfoUrl, sessionToken, ReadEntryAsync<CompanyUserContactInfo, CompanyUserContactInfoContainer>, cancellationToken);
        public Task PutCompanyUserContactInfoAsync(CompanyUserContactInfo contactInfo, Uri contactInfoUrl, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Put, contactInfoUrl, sessionToken, Body(contactInfo), NoBody, cancellationToken);
        /// <summary>
        /// The whole body must be a bare integer, or int.Parse throws FormatException. A 204 or 404
        /// gives 0, the default of int, without reading.
        /// </summary>
        public Task<int> GetCompanyUserEmailVerificationStatusAsync(Uri emailVerificationStatusUrl, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(emailVerificationStatusUrl, sessionToken, async response => int.Parse(await response.Content.ReadAsStringAsync()), cancellationToken);
        /// <summary>
        /// A POST with no content; the response body, if any, is ignored.
        /// </summary>
        public Task SendEmailVerificationAsync(Uri emailVerificationStatusUrl, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, emailVerificationStatusUrl, sessionToken, null, NoBody, cancellationToken);
        /// <summary>
        /// The service's answer entry is read back, so the returned container describes the ticket
        /// as created rather than the one sent.
        /// </summary>
        public Task<TicketsContainer> CreateCompanyUserTicketAsync(ShadowSync.Model.Ticket ticket, Uri companyUserTicketURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, companyUserTicketURL, sessionToken, Body(ticket), ReadEntryAsync<ShadowSync.Model.Ticket, TicketsContainer>, cancellationToken);
        public Task<TicketAttachmentContainer> CreateTicketAttachmentAsync(TicketAttachment ticketAttachment, Uri ticketAttachmentURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, ticketAttachmentURL, sessionToken, Body(ticketAttachment), ReadEntryAsync<TicketAttachment, TicketAttachmentContainer>, cancellationToken);
        /// <summary>
        /// The stream becomes the request content; disposing the request at the end of SendAsync
        /// disposes the StreamContent and, with it, the caller's stream.
        /// </summary>
        public Task UploadTicketAttachmentAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri ticketAttachmentMediaURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Put, ticketAttachmentMediaURL, sessionToken, Media(stream, mediaType), NoBody, cancellationToken);

        #endregion

        #region QA

        /// <summary>
        /// A feed answer becomes a list in entry order. A 404 gives null, not an empty list.
        /// </summary>
        public Task<IEnumerable<QAProgramContainer>> GetCompanyQAProgramsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<QAProgram, QAProgramContainer>, cancellationToken);
        public Task<QAProgramContainer> GetCompanyQAProgramAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<QAProgram, QAProgramContainer>, cancellationToken);
        public Task<IEnumerable<QACategoryContainer>> GetCompanyQACategoriesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<QACategory, QACategoryContainer>, cancellationToken);
        public Task<IEnumerable<QARatingContainer>> GetCompanyQAProgramRatingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<QARating, QARatingContainer>, cancellationToken);
        public Task<FeedbackCountsContainer> GetCompanyUserQAFeedbackCountsAsync(Uri feedbackCountsURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(feedbackCountsURL, sessionToken, ReadEntryAsync<FeedbackCounts, FeedbackCountsContainer>, cancellationToken);
        /// <summary>
        /// Posts the counts and returns the counts entry the service answers with.
        /// </summary>
        public Task<FeedbackCountsContainer> PostCompanyUserQAFeedbackCountsAsync(FeedbackCounts feedbackCounts, Uri feedbackCountsURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, feedbackCountsURL, sessionToken, Body(feedbackCounts), ReadEntryAsync<FeedbackCounts, FeedbackCountsContainer>, cancellationToken);

        #endregion

        #region Clients and their configuration

        /// <summary>
        /// Each feed entry goes through ToContainerAsync one after another, so a bad entry fails
        /// the whole list.
        /// </summary>
        public Task<IEnumerable<ClientContainer>> GetClientsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<Client, ClientContainer>, cancellationToken);
        public Task<ClientContainer> GetClientAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<Client, ClientContainer>, cancellationToken);
        /// <summary>
        /// Marked nullable to match SendAsync's null on 204 or 404.
        /// </summary>
        public Task<ClientLabelsContainer?> GetClientLabels(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<ClientLabels, ClientLabelsContainer>, cancellationToken);
        public Task<IEnumerable<DocumentTypeContainer>> GetDocumentTypesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<DocumentType, DocumentTypeContainer>, cancellationToken);
        public Task<IEnumerable<LocationContainer>> GetLocationsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<Location, LocationContainer>, cancellationToken);
        public Task<IEnumerable<PatientLetterContainer>> GetPatientLettersAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<PatientLetter, PatientLetterContainer>, cancellationToken);
        /// <summary>
        /// Pairings are read with UriKeyValueConstruct as the model; the container type alone tells
        /// them apart from other pairings.
        /// </summary>
        public Task<IEnumerable<DocumentTypePatientLetterContainer>> GetDocumentTypePatientLettersAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<UriKeyValueConstruct, DocumentTypePatientLetterContainer>, cancellationToken);
        public Task<IEnumerable<ClientUserContainer>> GetClientUsersAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<ClientUser, ClientUserContainer>, cancellationToken);
        public Task<ClientUserContainer> GetClientUserAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<ClientUser, ClientUserContainer>, cancellationToken);
        public Task<IEnumerable<DocumentTypeContainer>> GetClientUserDocumentTypesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<DocumentType, DocumentTypeContainer>, cancellationToken);
        public Task<IEnumerable<LocationContainer>> GetClientUserLocationsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<Location, LocationContainer>, cancellationToken);
        public Task<IEnumerable<TranscriptionTagContainer>> GetClientTranscriptionTagsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<TranscriptionTag, TranscriptionTagContainer>, cancellationToken);
        public Task<IEnumerable<AssociateTypeContainer>> GetClientAssociateTypesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<AssociateType, AssociateTypeContainer>, cancellationToken);
        /// <summary>
        /// Same model type as the patient-letter pairings, read into a different container type.
        /// </summary>
        public Task<IEnumerable<DocumentTypeLocationContainer>> GetClientDocumentTypeLocationsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<UriKeyValueConstruct, DocumentTypeLocationContainer>, cancellationToken);
        public Task<IEnumerable<DocumentTypeProgramContainer>> GetClientDocumentTypeProgramsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<UriKeyValueConstruct, DocumentTypeProgramContainer>, cancellationToken);
        public Task<IEnumerable<DocumentTypeGroupContainer>> GetClientDocumentTypeGroupsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<DocumentTypeGroup, DocumentTypeGroupContainer>, cancellationToken);
        public Task<IEnumerable<ClientProblemListCategoryContainer>> GetClientProblemListCategoriesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<ProblemListCategory, ClientProblemListCategoryContainer>, cancellationToken);
        public Task<IEnumerable<PatientProblemListCategoryContainer>> GetClientPatientProblemListCategoriesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<ProblemListCategory, PatientProblemListCategoryContainer>, cancellationToken);
        public Task<PoolSettingsContainer?> GetCompanyUserClientPoolDefaults(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<PoolSettings, PoolSettingsContainer>, cancellationToken);
        public Task<ClientSettingsContainer> GetClientSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<ClientSettings, ClientSettingsContainer>, cancellationToken);
        public Task<ClientUserSettingsContainer> GetClientUserSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<ClientUserSettings, ClientUserSettingsContainer>, cancellationToken);
        /// <summary>
        /// Authenticators come back as client users and are read with the same model and container
        /// as GetClientUsersAsync.
        /// </summary>
        public Task<IEnumerable<ClientUserContainer>> GetClientUserAuthenticatorsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<ClientUser, ClientUserContainer>, cancellationToken);
        public Task<IEnumerable<AssociateContainer>> GetClientUserAssociatesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadFeedAsync<Associate, AssociateContainer>, cancellationToken);
        public Task<DocumentTypeSettingsContainer> GetDocumentTypeSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<DocumentTypeSettings, DocumentTypeSettingsContainer>, cancellationToken);
        /// <summary>
        /// Nullable for the same 204 or 404 reason as the other GETs.
        /// </summary>
        public Task<IEnumerable<AssociateContainer>?> GetClientAssociatesAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(url, sessionToken, ReadFeedAsync<Associate, AssociateContainer>, cancellationToken);
        public Task<AssociateContainer> GetClientAssociateAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(url, sessionToken, ReadEntryAsync<Associate, AssociateContainer>, cancellationToken);
        public Task<ClientAddressConfigurationContainer?> GetClientAddressConfigurationAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<AddressConfiguration, ClientAddressConfigurationContainer>, cancellationToken);
        public Task<CDAOptionsContainer?> GetCDAOptions(Uri cdaOptionsURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(cdaOptionsURL, sessionToken, ReadEntryAsync<CDAOptions, CDAOptionsContainer>, cancellationToken);
        /// <summary>
        /// A search is a POST whose body is the example associate; the matches come back as a feed.
        /// </summary>
        public Task<IEnumerable<AssociateContainer>> PostClientAssociatesSearchAsync(Associate associate, Uri associatesSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, associatesSearchURL, sessionToken, Body(associate), ReadFeedAsync<Associate, AssociateContainer>, cancellationToken);
        /// <summary>
        /// Same search pattern: the query model goes as an Atom entry and a feed of appointments is
        /// read back.
        /// </summary>
        public Task<IEnumerable<AppointmentContainer>> PostClientAppointmentSearchAsync(AppointmentSearch appointmentSearch, Uri appointmentsSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, appointmentsSearchURL, sessionToken, Body(appointmentSearch), ReadFeedAsync<Appointment, AppointmentContainer>, cancellationToken);

        #endregion

        #region Templates

        /// <summary>
        /// Template metadata comes as an entry; the template body is fetched separately as media.
        /// </summary>
        public Task<DictationTemplateInfoContainer> GetClientDictationTemplateAsync(Uri dictationTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(dictationTemplateURL, sessionToken, ReadEntryAsync<DictationTemplateInfo, DictationTemplateInfoContainer>, cancellationToken);
        public Task<DocumentTemplateInfoContainer> GetClientDocumentTemplateAsync(Uri dictationTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(dictationTemplateURL, sessionToken, ReadEntryAsync<DocumentTemplateInfo, DocumentTemplateInfoContainer>, cancellationToken);
        /// <summary>
        /// The same URL parameter name as the metadata call, but here the body is read as media.
        /// </summary>
        public Task<StringMediaContent> GetDictationTemplateContentAsync(Uri dictationTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(dictationTemplateURL, sessionToken, HttpResponseMessageExtensions.ReadAsStringMediaContentAsync, cancellationToken);
        public Task<StringMediaContent> GetDocumentTemplateContentAsync(Uri documentTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(documentTemplateURL, sessionToken, HttpResponseMessageExtensions.ReadAsStringMediaContentAsync, cancellationToken);
        /// <summary>
        /// The template info acts as the search criteria, and matches come back as a feed.
        /// </summary>
        public Task<IEnumerable<DocumentTemplateInfoContainer>> PostClientDocumentTemplateSearchAsync(DocumentTemplateInfo documentTemplateInfo, Uri documentTemplateSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, documentTemplateSearchURL, sessionToken, Body(documentTemplateInfo), ReadFeedAsync<DocumentTemplateInfo, DocumentTemplateInfoContainer>, cancellationToken);
        public Task<IEnumerable<DictationTemplateInfoContainer>> PostClientDictationTemplateSearchAsync(DictationTemplateInfo dictationTemplateInfo, Uri dictationTemplateSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, dictationTemplateSearchURL, sessionToken, Body(dictationTemplateInfo), ReadFeedAsync<DictationTemplateInfo, DictationTemplateInfoContainer>, cancellationToken);

        #endregion

        #region Work items and transfer

        /// <summary>
        /// Reads the work item entry at the given URL.
        /// </summary>
        public Task<WorkItemContainer> GetWorkItemAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<WorkItem, WorkItemContainer>, cancellationToken);
        /// <summary>
        /// True on any success status. A 204 or 404 gives false through SendAsync's default. Any
        /// other failure throws instead of answering false.
        /// </summary>
        public Task<bool> VerifyWorkItemExistsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, NoBody, cancellationToken);
        /// <summary>
        /// Creates the item and returns the entry the service sends back.
        /// </summary>
        public Task<WorkItemContainer> PostWorkItemAsync(WorkItem workItem, Uri workItemsURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, workItemsURL, sessionToken, Body(workItem), ReadEntryAsync<WorkItem, WorkItemContainer>, cancellationToken);
        /// <summary>
        /// Replaces the item at its URL; only success or an exception is reported.
        /// </summary>
        public Task PutWorkItemAsync(WorkItem workItem, Uri workItemURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Put, workItemURL, sessionToken, Body(workItem), NoBody, cancellationToken);
        /// <summary>
        /// Posting the checkout returns the checked-out work item.
        /// </summary>
        public Task<WorkItemContainer> CheckoutWorkItemAsync(Checkout checkout, Uri checkoutURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, checkoutURL, sessionToken, Body(checkout), ReadEntryAsync<WorkItem, WorkItemContainer>, cancellationToken);
        /// <summary>
        /// Check-in is a DELETE on the item's URL. A 404 here is not a GET, so it throws.
        /// </summary>
        public Task CheckInWorkItemAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Delete, uri, sessionToken, null, NoBody, cancellationToken);
        /// <summary>
        /// A DELETE on the collection URL checks in all the user's items at once.
        /// </summary>
        public Task CheckInAllWorkItemsAsync(Uri workItemsURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Delete, workItemsURL, sessionToken, null, NoBody, cancellationToken);
        public Task<IEnumerable<WorkItemContainer>> GetCompanyUserWorkItems(Uri workItemsURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(workItemsURL, sessionToken, ReadFeedAsync<WorkItem, WorkItemContainer>, cancellationToken);
        public Task<IEnumerable<WorkItemLogEntryContainer>> GetWorkItemLogEntries(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(url, sessionToken, ReadFeedAsync<WorkItemLogEntry, WorkItemLogEntryContainer>, cancellationToken);
        /// <summary>
        /// The transcription body is read as media rather than as an Atom entry.
        /// </summary>
        public Task<StringMediaContent> GetTranscriptionContentAsync(Uri transcriptionURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(transcriptionURL, sessionToken, HttpResponseMessageExtensions.ReadAsStringMediaContentAsync, cancellationToken);
        /// <summary>
        /// The stream is owned and disposed by the request, as with every Media body.
        /// </summary>
        public Task UploadTranscriptionAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri transcriptionURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Put, transcriptionURL, sessionToken, Media(stream, mediaType), NoBody, cancellationToken);

        /// <summary>
        /// Work item, content and its media type travel together as one package body.
        /// </summary>
        public Task UploadTranscriptionPackageAsync(WorkItem workItem, string content, MediaTypeHeaderValue contentMediaType, Uri packageURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // The package content type overrides whatever the package content would otherwise
            // declare.
            var package = new TranscriptionPackageHttpContent(new TranscriptionPackage(workItem, content, contentMediaType));
            package.Headers.ContentType = new MediaTypeHeaderValue(TranscriptionPackage.MediaType);
            // Posted with NoBody, so only success or an exception is reported.
            return SendAsync(HttpMethod.Post, packageURL, sessionToken, package, NoBody, cancellationToken);
        }

        /// <summary>
        /// No Accept header is sent, so the service picks the audio form. The cancellation token
        /// reaches both the send and the block reads.
        /// </summary>
        public Task<DictationContent> GetDictationFileAsync(Uri dictationURL, ProxyDelegates.ProgressReportDelegate progressReportDelegate, ISessionToken sessionToken, CancellationToken cancellationToken) =>
            GetAsync(dictationURL, sessionToken, response => ReadDictationAsync(response, progressReportDelegate, cancellationToken), cancellationToken);

        /// <summary>
        /// Asks for the WAV form by its media type when useWavFile is set; otherwise the service
        /// sends the form it holds.
        /// </summary>
        public Task<DictationContent> GetDictationFileAsync(Uri dictationURL, bool useWavFile, ProxyDelegates.ProgressReportDelegate progressReportDelegate, ISessionToken sessionToken, CancellationToken cancellationToken) =>
            useWavFile
                ? SendAsync(HttpMethod.Get, dictationURL, sessionToken, null, response => ReadDictationAsync(response, progressReportDelegate, cancellationToken), cancellationToken, DictationFileTypes.WAVMediaType.ToLowerInvariant())
                : GetDictationFileAsync(dictationURL, progressReportDelegate, sessionToken, cancellationToken);

        /// <summary>
        /// Reads the audio in blocks, reporting the bytes read so far against the Content-Length
        /// (-1 when the service sends none).
        /// </summary>
        private static async Task<DictationContent> ReadDictationAsync(HttpResponseMessage response, ProxyDelegates.ProgressReportDelegate progressReportDelegate, CancellationToken cancellationToken)
        {
            // Content-Length is cast from long to int, and -1 stands for "unknown". Progress
            // receivers must allow for a total of -1.
            var total = (int)(response.Content.Headers.ContentLength ?? -1);
            // The body is still streaming here, because SendAsync asked for headers only, so each
            // read below waits on the network.
            using var source = await response.Content.ReadAsStreamAsync(cancellationToken);
            // All the audio is collected in memory before it is returned; nothing is written to
            // disk.
            using var bytes = new MemoryStream();
            // Each read returns up to 81,920 bytes. For example, a 200,000-byte file read in full
            // blocks reports 81,920, 163,840, then 200,000 against a total of 200000.
            var buffer = new byte[81920];
            int read;
            // A read of 0 marks the end of the body; reads may return fewer bytes than the buffer
            // holds.
            while ((read = await source.ReadAsync(buffer, cancellationToken)) > 0) {
                bytes.Write(buffer, 0, read);
                // Progress is the running total, not the size of this block, and is skipped when
                // no delegate is given.
                progressReportDelegate?.Invoke((int)bytes.Length, total);
            }
            // The media type is taken from the response, so a caller that asked for WAV can check
            // what actually came back.
            return new DictationContent {
                ContentBytes = bytes.ToArray(),
                MediaType = response.Content.Headers.ContentType?.MediaType,
            };
        }

        #endregion

        #region Patients, artifacts and problem lists

        /// <summary>
        /// The patient model is the search example; the matches come back as a feed.
        /// </summary>
        public Task<IEnumerable<PatientContainer>> PostClientPatientsSearchAsync(Patient patient, Uri patientsSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, patientsSearchURL, sessionToken, Body(patient), ReadFeedAsync<Patient, PatientContainer>, cancellationToken);
        /// <summary>
        /// Creates the patient and returns the stored entry.
        /// </summary>
        public Task<PatientContainer> CreateClientPatientAsync(Patient patient, Uri patientsURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, patientsURL, sessionToken, Body(patient), ReadEntryAsync<Patient, PatientContainer>, cancellationToken);
        public Task<PatientContainer> GetPatientAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(url, sessionToken, ReadEntryAsync<Patient, PatientContainer>, cancellationToken);
        public Task<PatientVisitContainer> GetPatientVisitAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(url, sessionToken, ReadEntryAsync<PatientVisit, PatientVisitContainer>, cancellationToken);
        public Task<PatientOrderContainer> GetPatientOrderAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(url, sessionToken, ReadEntryAsync<PatientOrder, PatientOrderContainer>, cancellationToken);
        /// <summary>
        /// Header configurations are read through ToContainerAsync's non-XmlModelObjectSerializer
        /// branch, from the entry's XML string.
        /// </summary>
        public Task<HeaderConfigurationContainer?> GetClientHeaderConfigurationAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(url, sessionToken, ReadEntryAsync<HeaderConfiguration.Configuration, HeaderConfigurationContainer>, cancellationToken);
        public Task<IEnumerable<HeaderConfigurationContainer>?> GetClientHeaderConfigurationsAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(url, sessionToken, ReadFeedAsync<HeaderConfiguration.Configuration, HeaderConfigurationContainer>, cancellationToken);
        /// <summary>
        /// Body picks the header-configuration serializer for this criteria type, since the model
        /// serializer does not serve it.
        /// </summary>
        public Task<IEnumerable<HeaderConfigurationContainer>?> PostClientHeaderConfigurationSearchAsync(HeaderConfiguration.SelectionCriteria criteria, Uri headerConfigurationSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, headerConfigurationSearchURL, sessionToken, Body(criteria), ReadFeedAsync<HeaderConfiguration.Configuration, HeaderConfigurationContainer>, cancellationToken);
        /// <summary>
        /// The query goes out the same way as the criteria above; each result row is read into its
        /// own container.
        /// </summary>
        public Task<IEnumerable<HeaderConfigurationSearchRowContainer>?> PostArtifactSearchAsync(HeaderConfiguration.Searching.Query query, Uri artifactSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, artifactSearchURL, sessionToken, Body(query), ReadFeedAsync<HeaderConfiguration.Searching.Row, HeaderConfigurationSearchRowContainer>, cancellationToken);
        /// <summary>
        /// Creates a patient problem list category and returns the stored entry.
        /// </summary>
        public Task<PatientProblemListCategoryContainer> CreateClientPatientProblemListCategoryAsync(ProblemListCategory patientProblem, Uri patientProblemURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, patientProblemURL, sessionToken, Body(patientProblem), ReadEntryAsync<ProblemListCategory, PatientProblemListCategoryContainer>, cancellationToken);
        public Task<StringMediaContent> GetPatientProblemListCategoryContentAsync(Uri problemListURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(problemListURL, sessionToken, HttpResponseMessageExtensions.ReadAsStringMediaContentAsync, cancellationToken);
        /// <summary>
        /// The stream is disposed with the request, as with every Media upload.
        /// </summary>
        public Task UploadPatientProblemListCategoryContentAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri patientProblemContentURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Put, patientProblemContentURL, sessionToken, Media(stream, mediaType), NoBody, cancellationToken);

        #endregion

        #region Preview and format

        /// <summary>
        /// The answer is read only for the entry's id and links, not for a model. A 204 gives null.
        /// </summary>
        public Task<TranscriptionPreviewContainer?> PostTranscriptionPreviewAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri transcriptionPreviewURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, transcriptionPreviewURL, sessionToken, Media(stream, mediaType), ReadLinksAsync<TranscriptionPreviewContainer>, cancellationToken);
        public Task<TranscriptionCountsContainer> GetTranscriptionPreviewCountsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(uri, sessionToken, ReadEntryAsync<TranscriptionCounts, TranscriptionCountsContainer>, cancellationToken);
        /// <summary>
        /// A DELETE answering 404 throws, unlike a GET.
        /// </summary>
        public Task DeleteTranscriptionPreviewAsync(Uri transcriptionPreviewURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Delete, transcriptionPreviewURL, sessionToken, null, NoBody, cancellationToken);
        /// <summary>
        /// A GET of the same preview URL reads the same links-only container.
        /// </summary>
        public Task<TranscriptionPreviewContainer> GetTranscriptionPreviewAsync(Uri transcriptionPreviewURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(transcriptionPreviewURL, sessionToken, ReadLinksAsync<TranscriptionPreviewContainer>, cancellationToken);
        /// <summary>
        /// The format containers are links-only; the files are fetched separately as media.
        /// </summary>
        public Task<TranscriptionDocumentVersionFormatContainer> GetTranscriptionDocumentVersionFormatAsync(Uri transcriptionDocumentVersionFormatURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(transcriptionDocumentVersionFormatURL, sessionToken, ReadLinksAsync<TranscriptionDocumentVersionFormatContainer>, cancellationToken);
        public Task<TranscriptionContentVersionFormatContainer> GetTranscriptionContentVersionFormatAsync(Uri transcriptionContentVersionFormatURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(transcriptionContentVersionFormatURL, sessionToken, ReadLinksAsync<TranscriptionContentVersionFormatContainer>, cancellationToken);
        /// <summary>
        /// The file itself is fetched as a media string.
        /// </summary>
        public Task<StringMediaContent> GetTranscriptionDocumentVersionFormatFileAsync(Uri transcriptionDocumentVersionFormatFileURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(transcriptionDocumentVersionFormatFileURL, sessionToken, HttpResponseMessageExtensions.ReadAsStringMediaContentAsync, cancellationToken);
        public Task<StringMediaContent> GetTranscriptionContentVersionFormatFileAsync(Uri transcriptionContentVersionFormatFileURL, ISessionToken sessionToken, CancellationToken cancellationToken) => GetAsync(transcriptionContentVersionFormatFileURL, sessionToken, HttpResponseMessageExtensions.ReadAsStringMediaContentAsync, cancellationToken);

        #endregion

        #region Transcription and log search

        /// <summary>
        /// The search model goes as an Atom entry; results come back as a feed of transcriptions.
        /// </summary>
        public Task<IEnumerable<TranscriptionContainer>> PostCompanyUserTranscriptionSearchAsync(TranscriptionSearch transcriptionSearch, Uri companyUserTranscriptionSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, companyUserTranscriptionSearchURL, sessionToken, Body(transcriptionSearch), ReadFeedAsync<Transcription, TranscriptionContainer>, cancellationToken);
        /// <summary>
        /// Same pattern, with the log search model and report entries.
        /// </summary>
        public Task<IEnumerable<TranscriptionReportEntryContainer>> PostCompanyUserTranscriptionLogSearchAsync(TranscriptionReportSearch transcriptionLogSearch, Uri companyUserTranscriptionLogURL, ISessionToken sessionToken, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, companyUserTranscriptionLogURL, sessionToken, Body(transcriptionLogSearch), ReadFeedAsync<TranscriptionReportEntry, TranscriptionReportEntryContainer>, cancellationToken);

        #endregion

        #region Programs (no session)

        /// <summary>
        /// Sent with no session token, so the request carries no Authorization header.
        /// </summary>
        public Task<ProgramContainer?> GetProgramAsync(Uri programURL, CancellationToken cancellationToken) => GetAsync(programURL, null, ReadEntryAsync<Program, ProgramContainer>, cancellationToken);
        /// <summary>
        /// The number is formatted straight into the path: program 7 becomes programs/7 under the
        /// server address.
        /// </summary>
        public Task<ProgramContainer?> GetProgramAsync(int program, CancellationToken cancellationToken) => GetProgramAsync(new Uri(serverAddress, $"programs/{program}"), cancellationToken);
        public Task<ProgramVersionContainer?> GetProgramVersionAsync(Uri programVersionURL, CancellationToken cancellationToken) => GetAsync(programVersionURL, null, ReadEntryAsync<ProgramVersion, ProgramVersionContainer>, cancellationToken);
        /// <summary>
        /// The version is escaped as one path segment. For example, "1.2 beta" becomes
        /// "1.2%20beta", and a "/" in it becomes "%2F" rather than a new path level.
        /// </summary>
        public Task<ProgramVersionContainer?> GetProgramVersionAsync(int program, string versionNumber, CancellationToken cancellationToken) => GetProgramVersionAsync(new Uri(serverAddress, $"programs/{program}/versions/{Uri.EscapeDataString(versionNumber)}"), cancellationToken);

        #endregion

        #region InScribe: speech drafts, reprocessing and highlighting

        /// <summary>
        /// Reads the dictation's latent information entry under the given session.
        /// </summary>
        public Task<DictationLatentContainer> GetLatentInformationAsync(Uri latentInfoUrl, ISessionToken session, CancellationToken cancellationToken) => GetAsync(latentInfoUrl, session, ReadEntryAsync<DictationLatents, DictationLatentContainer>, cancellationToken);
        public Task<STTDraftContainer> GetSTTDraftAsync(Uri sttDraftUrl, ISessionToken session, CancellationToken cancellationToken) => GetAsync(sttDraftUrl, session, ReadEntryAsync<STTDraft, STTDraftContainer>, cancellationToken);
        /// <summary>
        /// Posting a reprocess job returns a links-only container rather than the document; the
        /// document is fetched with the next call.
        /// </summary>
        public Task<ReprocessContainer> PostReprocessInstaNoteJobAsync(Uri ReprocessInstaNoteJobURL, InstaNoteReprocessJobInfo reprocessJobInfo, ISessionToken session, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, ReprocessInstaNoteJobURL, session, Body(reprocessJobInfo), ReadLinksAsync<ReprocessContainer>, cancellationToken);
        /// <summary>
        /// The reprocessed document is read as media.
        /// </summary>
        public Task<StringMediaContent> GetReprocessedInstaNoteDocumentAsync(Uri ReprocessedInstaNoteDocumentURL, ISessionToken session, CancellationToken cancellationToken) => GetAsync(ReprocessedInstaNoteDocumentURL, session, HttpResponseMessageExtensions.ReadAsStringMediaContentAsync, cancellationToken);
        /// <summary>
        /// The same post-then-fetch pattern: the job answer is links-only, and the terms come from
        /// the document call.
        /// </summary>
        public Task<FilterMedicalTermsContainer> PostFilterMedicalTermsAsync(Uri retrieveMedicalTermsURL, InstaNoteHighlightTermsInfo reprocessJobInfo, ISessionToken session, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, retrieveMedicalTermsURL, session, Body(reprocessJobInfo), ReadLinksAsync<FilterMedicalTermsContainer>, cancellationToken);
        /// <summary>
        /// The medical and PHI term documents share one model and container type.
        /// </summary>
        public Task<HighlightWordsContainer> GetFilterMedicalTermsDocumentAsync(Uri retrieveMedicalTermsDocumentURL, ISessionToken session, CancellationToken cancellationToken) => GetAsync(retrieveMedicalTermsDocumentURL, session, ReadEntryAsync<HighlightWords, HighlightWordsContainer>, cancellationToken);
        /// <summary>
        /// Posts the same job info type as the medical-term request, to a different URL.
        /// </summary>
        public Task<FilterPHITermsContainer> PostFilterPHITermsAsync(Uri retrievePhiTermsURL, InstaNoteHighlightTermsInfo reprocessJobInfo, ISessionToken session, CancellationToken cancellationToken) => SendAsync(HttpMethod.Post, retrievePhiTermsURL, session, Body(reprocessJobInfo), ReadLinksAsync<FilterPHITermsContainer>, cancellationToken);
        /// <summary>
        /// Reads the PHI term document into the shared highlight-words container.
        /// </summary>
        public Task<HighlightWordsContainer> GetFilterPHITermsDocumentAsync(Uri retrievePhiTermsDocumentURL, ISessionToken session, CancellationToken cancellationToken) => GetAsync(retrievePhiTermsDocumentURL, session, ReadEntryAsync<HighlightWords, HighlightWordsContainer>, cancellationToken);

        #endregion

        #region Shared helpers

        /// <summary>
        /// A GET carries no content, so only the 204 and 404 rules and the reader decide the
        /// result.
        /// </summary>
        private Task<T> GetAsync<T>(Uri uri, ISessionToken? sessionToken, Func<HttpResponseMessage, Task<T>> read, CancellationToken cancellationToken) =>
            SendAsync(HttpMethod.Get, uri, sessionToken, null, read, cancellationToken);

        /// <summary>
        /// Sends one request under the session's authentication scheme and reads the answer.
        /// No Content, or Not Found to a GET, gives default(T) without reading; any other failure
        /// throws.
        /// </summary>
        private async Task<T> SendAsync<T>(HttpMethod method, Uri uri, ISessionToken? sessionToken, HttpContent? content, Func<HttpResponseMessage, Task<T>> read, CancellationToken cancellationToken, string? accept = null)
        {
            // Disposing the request at the end also disposes its content, so any stream given
            // through Media is closed when the call ends.
            using var request = new HttpRequestMessage(method, uri) { Content = content };
            // A null token, as in the program calls, leaves the Authorization header off.
            if (sessionToken is not null) {
                // The scheme comes from the token's type, and the token value is sent as it is.
                request.Headers.Authorization = new AuthenticationHeaderValue(sessionToken.TokenType.ToAuthenticationScheme(), sessionToken.Token);
            }
            // Only the WAV dictation call sets an Accept header.
            if (accept is not null) {
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(accept));
            }

            // ResponseHeadersRead lets readers stream the body, as ReadDictationAsync does for
            // progress. The response is only disposed after read has finished, because read is
            // awaited inside this scope.
            using var response = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            // A 404 counts as "none" only for GET. For a PUT, POST or DELETE, a 404 throws below
            // like any other failure.
            if (response.StatusCode == HttpStatusCode.NoContent || (method == HttpMethod.Get && response.StatusCode == HttpStatusCode.NotFound)) {
                // Returns null for containers and lists, false for bool, and 0 for int, and the
                // body is never read.
                return default;
            }
            // Throws HttpRequestException carrying the status code, before the reader can see the
            // body.
            response.EnsureSuccessStatusCode();
            return await read(response);
        }

        /// <summary>
        /// Ignores the body; true stands for "succeeded", and false comes only from SendAsync's 204
        /// or 404 default.
        /// </summary>
        private static Task<bool> NoBody(HttpResponseMessage response) => Task.FromResult(true);

        /// <summary>
        /// Parses the body as a single Atom entry and converts its content to the container type.
        /// </summary>
        private async Task<TContainer> ReadEntryAsync<TModel, TContainer>(HttpResponseMessage response) where TModel : class where TContainer : IContainer<TModel> =>
            await ToContainerAsync<TModel, TContainer>(await response.ReadAsEntryAsync());

        /// <summary>
        /// Entries are converted one at a time in feed order, and the first one that fails stops
        /// the whole read.
        /// </summary>
        private async Task<IEnumerable<TContainer>> ReadFeedAsync<TModel, TContainer>(HttpResponseMessage response) where TModel : class where TContainer : IContainer<TModel>
        {
            // An empty feed gives an empty list, unlike 204 or 404, which give null.
            var containers = new List<TContainer>();
            foreach (var entry in (await response.ReadAsFeedAsync()).Entries) {
                containers.Add(await ToContainerAsync<TModel, TContainer>(entry));
            }
            return containers;
        }

        /// <summary>
        /// For the containers that hold only the entry's id and links.
        /// </summary>
        private async Task<TContainer> ReadLinksAsync<TContainer>(HttpResponseMessage response) =>
            ((IContainerFactory<TContainer>)containerFactory).GetContainer(await response.ReadAsEntryAsync());

        /// <summary>
        /// The model visitor reads the ShadowSync models; header configurations are read by the
        /// factory's own serializer for them.
        /// </summary>
        private async Task<TContainer> ToContainerAsync<TModel, TContainer>(Entry entry) where TModel : class where TContainer : IContainer<TModel>
        {
            // The container pair decides which serializer the factory hands back, and so which
            // branch below reads the model.
            var factory = (IContainerFactory<TModel, TContainer>)containerFactory;
            var serializer = factory.GetModelSerializer();
            // When the serializer is an XmlModelObjectSerializer, the entry content is walked by
            // the visitor. Otherwise the content must be XmlStringContent, or the cast throws, and
            // its raw XML string is deserialized.
            var model = serializer is XmlModelObjectSerializer
                ? await entry.Content.ApplyVisitor(new ModelAtomContentVisitor<TModel>())
                : await serializer.DeserializeDocumentAsync(((XmlStringContent)entry.Content).XmlString);
            // The container gets both the model and the entry, so it keeps the entry's id and
            // links along with the data.
            return factory.GetContainer(model, entry);
        }

        /// <summary>
        /// A model sent as the content of an Atom entry, under a root element named for its type.
        /// </summary>
        private static HttpContent Body<T>(T model)
        {
            // When XmlModelObjectSerializer does not implement IXmlSerializer<T> for this type,
            // the header-configuration serializer is used instead. The cast throws for a type
            // neither serializer serves.
            var serializer = new XmlModelObjectSerializer() as IXmlSerializer<T> ?? (IXmlSerializer<T>)new HeaderConfiguration.HeaderConfigurationSerializer();
            // Every body is a new entry with a fresh urn:uuid id, titled with the model's type
            // name; for example, a WorkItem is sent with the title "WorkItem".
            var content = new AtomHttpContent(new Entry {
                Id = new Uri($"urn:uuid:{Guid.NewGuid()}"),
                Title = typeof(T).Name,
                Content = Atom.Content.Create(model, serializer, typeof(T).Name, XmlModelObjectSerializer.NAMESPACE_ShadowSync),
            });
            // Set explicitly so the service reads the body as Atom XML.
            content.Headers.ContentType = new MediaTypeHeaderValue("application/atom+xml");
            return content;
        }

        /// <summary>
        /// The stream is read from its current position when the request is sent. Because
        /// StreamContent owns it, it is disposed with the request.
        /// </summary>
        private static HttpContent Media(Stream stream, MediaTypeHeaderValue mediaType)
        {
            // Disposed together with the request when SendAsync finishes.
            var content = new StreamContent(stream);
            content.Headers.ContentType = mediaType;
            return content;
        }

        /// <summary>
        /// Fields with a null value are left out entirely. For example, (company "A", new_password
        /// null) encodes as company=A with no new_password key.
        /// </summary>
        private static HttpContent Form(params (string Key, string? Value)[] fields)
        {
            // Order follows the arguments, less the dropped fields.
            var values = new List<KeyValuePair<string, string>>();
            foreach (var (key, value) in fields) {
                if (value is not null) {
                    values.Add(new KeyValuePair<string, string>(key, value));
                }
            }
            // Produces an application/x-www-form-urlencoded body with its values percent-encoded.
            return new FormUrlEncodedContent(values);
        }

        /// <summary>
        /// NetworkCredential turns the SecureString into an ordinary string. That string lives on
        /// in managed memory until it is collected, so callers should keep its use short.
        /// </summary>
        private static string Plain(SecureString password) => new NetworkCredential(string.Empty, password).Password;

        #endregion
    }
}
