/*
 * Declares the disposable, asynchronous contract callers use to reach a remote server whose
 * signatures rely on HTTP media-type headers. A session starts with one of the login methods
 * (password, password change, OAuth or refresh-token exchange), each returning an ISessionToken.
 * Nearly every other call then takes that token with a Uri that addresses the resource to read,
 * create, update, search or delete. Reads return container types or StringMediaContent, writes
 * take model objects, strings or Streams, and every method takes a CancellationToken as its last
 * parameter. Nullable return types mark calls whose task may complete with null.
 */
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.ShadowSync.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using HeaderConfiguration = Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.ServiceProxy
{
    /// <summary>
    ///     Proxy to the <acronym title="Transcription Solutions">Trans</acronym> Server
    /// </summary>
    public interface IProxy : IDisposable
    {
        /// <summary>
        /// Password login takes the secret as a SecureString, not a plain string. Workstation,
        /// version, IP address and WorkstationParameters are supplied alongside the codes, and the
        /// returned token is what the Uri-based calls expect.
        /// </summary>
        Task<ISessionToken> LoginAsync(string companyCode, string userCode, SecureString password, string workstation, string version, string ipAddress, WorkstationParameters workstationParameters, CancellationToken cancellationToken);
        /// <summary>
        /// Takes the same inputs as LoginAsync plus a second SecureString, for a login that also
        /// replaces the current password.
        /// </summary>
        Task<ISessionToken> LoginWithNewPasswordAsync(string companyCode, string userCode, SecureString password, SecureString newPassword, string workstation, string version, string ipAddress, WorkstationParameters workstationParameters, CancellationToken cancellationToken);
        /// <summary>
        /// Takes no session token and no Uri, so it can be called before any login; the user is
        /// identified by company, user and workstation codes plus resetKey.
        /// </summary>
        Task ResetPasswordAsync(string companyCode, string userCode, string workstation, string resetKey, string version, string ipAddress, CancellationToken cancellationToken);
        /// <summary>
        /// Unlike the two login variants, this runs inside an existing session at the given uri and
        /// takes an explicit Encoding alongside the new password.
        /// </summary>
        Task ChangePasswordAsync(Uri uri, ISessionToken sessionToken, SecureString newPassword, Encoding mediaEncoding, CancellationToken cancellationToken);

        /// <summary>
        /// The result is nullable, so callers must handle a completed task that carries no
        /// complexity settings.
        /// </summary>
        Task<PasswordComplexitySettingsContainer?> GetCompanyPasswordComplexitySettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);

        /// <summary>
        /// Company-level reads: each takes the resource Uri and the current session token and
        /// returns a container for that resource.
        /// </summary>
        Task<CompanyContainer> GetCompanyAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<CompanyUserContainer> GetCompanyUserAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<CompanyUserSettingsContainer> GetCompanyUserSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Returns a sequence of WorkItemContainer, the same element type as
        /// GetCompanyUserWorkItems, but read from whatever Uri the caller passes.
        /// </summary>
        Task<IEnumerable<WorkItemContainer>> GetCompanyUserTranscriptionPoolAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<PoolCountsContainer> GetCompanyUserPoolCountsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<CompanyClientRelationshipContainer> GetCompanyClientRelationshipAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<CompanySupportInformationContainer> GetCompanySupportInformationAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Returns StringMediaContent rather than a typed container, the same return type used by
        /// the template, transcription and problem-list content downloads further down.
        /// </summary>
        Task<StringMediaContent> GetCompanySupportInformationInScribeSupportNotesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Reads the client list; GetClientAsync reads a single client from its own Uri.
        /// </summary>
        Task<IEnumerable<ClientContainer>> GetClientsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<ClientContainer> GetClientAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
		/// <summary>
		/// The result is nullable, so a client without labels can surface as null.
		/// </summary>
		Task<ClientLabelsContainer?> GetClientLabels(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
		Task<IEnumerable<DocumentTypeContainer>> GetDocumentTypesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<LocationContainer>> GetLocationsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<PatientLetterContainer>> GetPatientLettersAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<DocumentTypePatientLetterContainer>> GetDocumentTypePatientLettersAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Client-user reads follow the same pattern as client reads: a sequence from a collection
        /// Uri, a single container from an item Uri.
        /// </summary>
        Task<IEnumerable<ClientUserContainer>> GetClientUsersAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<ClientUserContainer> GetClientUserAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<DocumentTypeContainer>> GetClientUserDocumentTypesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<LocationContainer>> GetClientUserLocationsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<TranscriptionTagContainer>> GetClientTranscriptionTagsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<AssociateTypeContainer>> GetClientAssociateTypesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<DocumentTypeLocationContainer>> GetClientDocumentTypeLocationsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<DocumentTypeProgramContainer>> GetClientDocumentTypeProgramsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<DocumentTypeGroupContainer>> GetClientDocumentTypeGroupsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<ClientProblemListCategoryContainer>> GetClientProblemListCategoriesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<PatientProblemListCategoryContainer>> GetClientPatientProblemListCategoriesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// The pool defaults result is nullable and must be checked before use.
        /// </summary>
        Task<PoolSettingsContainer?> GetCompanyUserClientPoolDefaults(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<ClientSettingsContainer> GetClientSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<ClientUserSettingsContainer> GetClientUserSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Returns ClientUserContainer items, the same element type as GetClientUsersAsync, for the
        /// authenticators reached through this Uri.
        /// </summary>
        Task<IEnumerable<ClientUserContainer>> GetClientUserAuthenticatorsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<AssociateContainer>> GetClientUserAssociatesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<DocumentTypeSettingsContainer> GetDocumentTypeSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Returns template information containers; the separate Get...TemplateContentAsync methods
        /// return template bodies as StringMediaContent.
        /// </summary>
        Task<DictationTemplateInfoContainer> GetClientDictationTemplateAsync(Uri dictationTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<DocumentTemplateInfoContainer> GetClientDocumentTemplateAsync(Uri dictationTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<WorkItemContainer> GetWorkItemAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Returns a bool instead of a container, so callers can test for a work item without
        /// handling its payload.
        /// </summary>
        Task<bool> VerifyWorkItemExistsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Posts the WorkItem model to the collection Uri and returns the container the server
        /// sends back.
        /// </summary>
        Task<WorkItemContainer> PostWorkItemAsync(WorkItem workItem, Uri workItemsURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// The content comes from a Stream tagged with its MediaTypeHeaderValue, the same pattern
        /// used for problem-list content, previews and ticket attachments.
        /// </summary>
        Task UploadTranscriptionAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri transcriptionURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// The package content is passed as a string with its own media type, together with the
        /// WorkItem it belongs to, rather than as a Stream.
        /// </summary>
        Task UploadTranscriptionPackageAsync(WorkItem workItem, string content, MediaTypeHeaderValue contentMediaType, Uri packageURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Replaces the work item at workItemURL with the given model; no container is returned, so
        /// callers that need fresh server state must read it again.
        /// </summary>
        Task PutWorkItemAsync(WorkItem workItem, Uri workItemURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Checkout posts a Checkout model and returns the checked-out work item;
        /// CheckInWorkItemAsync and CheckInAllWorkItemsAsync are the matching release calls.
        /// </summary>
        Task<WorkItemContainer> CheckoutWorkItemAsync(Checkout checkout, Uri checkoutURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<WorkItemContainer>> GetCompanyUserWorkItems(Uri workItemsURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// QA reads for programs, categories and ratings; each addresses its resource only through
        /// the Uri it is given.
        /// </summary>
        Task<IEnumerable<QAProgramContainer>> GetCompanyQAProgramsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<QAProgramContainer> GetCompanyQAProgramAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<QACategoryContainer>> GetCompanyQACategoriesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<QARatingContainer>> GetCompanyQAProgramRatingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Content downloads return StringMediaContent; the caller picks the template or
        /// transcription by the Uri it passes.
        /// </summary>
        Task<StringMediaContent> GetDictationTemplateContentAsync(Uri dictationTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<StringMediaContent> GetDocumentTemplateContentAsync(Uri documentTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<StringMediaContent> GetTranscriptionContentAsync(Uri transcriptionURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// The two overloads differ only by useWavFile; progressReportDelegate lets the caller
        /// receive progress reports while the dictation is fetched.
        /// </summary>
        Task<DictationContent> GetDictationFileAsync(Uri dictationURL, ProxyDelegates.ProgressReportDelegate progressReportDelegate, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<DictationContent> GetDictationFileAsync(Uri dictationURL, bool useWavFile, ProxyDelegates.ProgressReportDelegate progressReportDelegate, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Searches are posts: the criteria object is sent to the search Uri and matching
        /// containers come back as a sequence.
        /// </summary>
        Task<IEnumerable<PatientContainer>> PostClientPatientsSearchAsync(Patient patient, Uri patientsSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<AppointmentContainer>> PostClientAppointmentSearchAsync(AppointmentSearch appointmentSearch, Uri appointmentsSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<AssociateContainer>> PostClientAssociatesSearchAsync(Associate associate, Uri associatesSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<DocumentTemplateInfoContainer>> PostClientDocumentTemplateSearchAsync(DocumentTemplateInfo documentTemplateInfo, Uri documentTemplateSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<DictationTemplateInfoContainer>> PostClientDictationTemplateSearchAsync(DictationTemplateInfo dictationTemplateInfo, Uri dictationTemplateSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// CheckInWorkItemAsync releases one work item by its Uri, while CheckInAllWorkItemsAsync
        /// works on the whole collection Uri; neither returns data.
        /// </summary>
        Task CheckInWorkItemAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task CheckInAllWorkItemsAsync(Uri workItemsURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Transcription and transcription-log searches take distinct search models,
        /// TranscriptionSearch and TranscriptionReportSearch, and return different container types.
        /// </summary>
        Task<IEnumerable<TranscriptionContainer>> PostCompanyUserTranscriptionSearchAsync(TranscriptionSearch transcriptionSearch, Uri companyUserTranscriptionSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<TranscriptionReportEntryContainer>> PostCompanyUserTranscriptionLogSearchAsync(TranscriptionReportSearch transcriptionLogSearch, Uri companyUserTranscriptionLogURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Creation calls post a model to a collection Uri and return the created container.
        /// </summary>
        Task<PatientProblemListCategoryContainer> CreateClientPatientProblemListCategoryAsync(ProblemListCategory patientProblem, Uri patientProblemURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<PatientContainer> CreateClientPatientAsync(Patient patient, Uri patientsURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Problem-list content is read as StringMediaContent and written back from a Stream with
        /// an explicit media type.
        /// </summary>
        Task<StringMediaContent> GetPatientProblemListCategoryContentAsync(Uri problemListURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task UploadPatientProblemListCategoryContentAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri patientProblemContentURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Posting a preview may complete with null; an existing preview is then read, counted or
        /// deleted through its own Uri.
        /// </summary>
        Task<TranscriptionPreviewContainer?> PostTranscriptionPreviewAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri transcriptionPreviewURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<TranscriptionCountsContainer> GetTranscriptionPreviewCountsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task DeleteTranscriptionPreviewAsync(Uri transcriptionPreviewURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// The CDA options result is nullable, like the other optional configuration reads.
        /// </summary>
        Task<CDAOptionsContainer?> GetCDAOptions(Uri cdaOptionsURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<TranscriptionPreviewContainer> GetTranscriptionPreviewAsync(Uri transcriptionPreviewURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Version-format metadata comes back as containers, while the matching ...FileAsync calls
        /// return the format files as StringMediaContent.
        /// </summary>
        Task<TranscriptionDocumentVersionFormatContainer> GetTranscriptionDocumentVersionFormatAsync(Uri transcriptionDocumentVersionFormatURL, ISessionToken sessionToken, CancellationToken cancellationToken); 
        Task<TranscriptionContentVersionFormatContainer> GetTranscriptionContentVersionFormatAsync(Uri transcriptionContentVersionFormatURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<StringMediaContent> GetTranscriptionDocumentVersionFormatFileAsync(Uri transcriptionDocumentVersionFormatFileURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<StringMediaContent> GetTranscriptionContentVersionFormatFileAsync(Uri transcriptionContentVersionFormatFileURL, ISessionToken sessionToken, CancellationToken cancellationToken); 
        /// <summary>
        /// Feedback counts can be read with a GET-style call or posted as a FeedbackCounts model;
        /// both return the counts container.
        /// </summary>
        Task<FeedbackCountsContainer> GetCompanyUserQAFeedbackCountsAsync(Uri feedbackCountsURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<FeedbackCountsContainer> PostCompanyUserQAFeedbackCountsAsync(FeedbackCounts feedbackCounts, Uri feedbackCountsURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Program lookups take no session token, so they can run before login. Each has a Uri
        /// overload and an id-based overload, and the version lookup adds a versionNumber string.
        /// </summary>
        Task<ProgramContainer?> GetProgramAsync(Uri programURL, CancellationToken cancellationToken);
        Task<ProgramContainer?> GetProgramAsync(int program, CancellationToken cancellationToken);
        Task<ProgramVersionContainer?> GetProgramVersionAsync(Uri programVersionURL, CancellationToken cancellationToken);
        Task<ProgramVersionContainer?> GetProgramVersionAsync(int program, string versionNumber, CancellationToken cancellationToken);

        /// <summary>
        /// Ticket flow: create the ticket, create an attachment record for it, then upload the
        /// attachment bytes from a Stream to the attachment media Uri.
        /// </summary>
        Task<TicketsContainer>  CreateCompanyUserTicketAsync(Ticket ticket, Uri companyUserTicketURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<TicketAttachmentContainer>  CreateTicketAttachmentAsync(TicketAttachment ticketAttachment, Uri ticketAttachmentURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task UploadTicketAttachmentAsync(Stream stream, MediaTypeHeaderValue mediaType, Uri ticketAttachmentMediaURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Log entries for a work item come back as a sequence; this name lacks the Async suffix,
        /// but the call still returns a Task.
        /// </summary>
        Task<IEnumerable<WorkItemLogEntryContainer>> GetWorkItemLogEntries(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Unlike GetClientUserAssociatesAsync, this sequence result is nullable, so null must be
        /// handled apart from an empty list.
        /// </summary>
        Task<IEnumerable<AssociateContainer>?> GetClientAssociatesAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<AssociateContainer> GetClientAssociateAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Header configuration reads return nullable results, both for a single configuration and
        /// for a sequence.
        /// </summary>
        Task<HeaderConfigurationContainer?> GetClientHeaderConfigurationAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<IEnumerable<HeaderConfigurationContainer>?> GetClientHeaderConfigurationsAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// The search criteria type comes from the aliased Solridex.Model.HeaderConfiguration and
        /// not from the proxy's Data namespace.
        /// </summary>
        Task<IEnumerable<HeaderConfigurationContainer>?> PostClientHeaderConfigurationSearchAsync(HeaderConfiguration.SelectionCriteria criteria, Uri headerConfigurationSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Artifact search uses the aliased HeaderConfiguration.Searching.Query and returns
        /// search-row containers rather than full header configurations.
        /// </summary>
        Task<IEnumerable<HeaderConfigurationSearchRowContainer>?> PostArtifactSearchAsync(HeaderConfiguration.Searching.Query query, Uri artifactSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Patient, visit and order reads each take the item Uri and return a non-nullable
        /// container type.
        /// </summary>
        Task<PatientContainer> GetPatientAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<PatientVisitContainer> GetPatientVisitAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<PatientOrderContainer> GetPatientOrderAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// The client address configuration is nullable; callers must allow for a client without
        /// one.
        /// </summary>
        Task<ClientAddressConfigurationContainer?> GetClientAddressConfigurationAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Company-user profile writes return no data; contact info has its own read and write pair
        /// on a separate Uri.
        /// </summary>
        Task PutCompanyUserAsync(CompanyUser companyUser, Uri companyUserURL, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task<CompanyUserContactInfoContainer> GetCompanyUserContactInfoAsync(Uri contactInfoUrl, ISessionToken sessionToken, CancellationToken cancellationToken);
        Task PutCompanyUserContactInfoAsync(CompanyUserContactInfo contactInfo, Uri contactInfoUrl, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Returns a plain int; this interface gives no meaning to its values.
        /// </summary>
        Task<int> GetCompanyUserEmailVerificationStatusAsync(Uri emailVerificationStatusUrl, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// Takes the same kind of Uri parameter as the status read and returns nothing on success.
        /// </summary>
        Task SendEmailVerificationAsync(Uri emailVerificationStatusUrl, ISessionToken sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// OAuth login hands the authorization step to the supplied IAuthorizeChannelWorker with
        /// redirectURL. loginHint may be null, and no password is involved.
        /// </summary>
        Task<ISessionToken> OAuthLoginAsync(string clientId, Uri redirectURL, string version, string workstation, string? loginHint, WorkstationParameters workstationParameters, Channels.IAuthorizeChannelWorker authorizeChannelWorker, CancellationToken cancellationToken);
        /// <summary>
        /// Exchanges a refresh token for a new session without user credentials; workstation data
        /// is supplied as in the other login paths.
        /// </summary>
        Task<ISessionToken> ExchangeRefreshTokenAsync(string clientId, string refreshToken, string version, string workstation, WorkstationParameters workstationParameters, CancellationToken cancellationToken);
        
        /// <summary>
        /// These reads name the token parameter session rather than sessionToken, but it is the
        /// same ISessionToken type.
        /// </summary>
        Task<DictationLatentContainer> GetLatentInformationAsync(Uri latentInfoUrl, ISessionToken session, CancellationToken cancellationToken);
        Task<STTDraftContainer> GetSTTDraftAsync(Uri sttDraftUrl, ISessionToken session, CancellationToken cancellationToken);

        /// <summary>
        /// In this group the Uri comes before the payload, the reverse of the earlier Post methods,
        /// so positional call sites must follow that order.
        /// </summary>
        Task<ReprocessContainer> PostReprocessInstaNoteJobAsync(Uri ReprocessInstaNoteJobURL, InstaNoteReprocessJobInfo reprocessJobInfo, ISessionToken session, CancellationToken cancellationToken);
        Task<StringMediaContent> GetReprocessedInstaNoteDocumentAsync(Uri ReprocessedInstaNoteDocumentURL, ISessionToken session, CancellationToken cancellationToken);
        /// <summary>
        /// Medical-term and PHI-term filters both take InstaNoteHighlightTermsInfo. Their matching
        /// document reads both return HighlightWordsContainer, so callers tell the two results
        /// apart only by which Uri they used.
        /// </summary>
        Task<FilterMedicalTermsContainer> PostFilterMedicalTermsAsync(Uri retrieveMedicalTermsURL, InstaNoteHighlightTermsInfo reprocessJobInfo, ISessionToken session, CancellationToken cancellationToken);
        Task<HighlightWordsContainer> GetFilterMedicalTermsDocumentAsync(Uri retrieveMedicalTermsDocumentURL, ISessionToken session, CancellationToken cancellationToken);
        Task<FilterPHITermsContainer> PostFilterPHITermsAsync(Uri retrievePhiTermsURL, InstaNoteHighlightTermsInfo reprocessJobInfo, ISessionToken session, CancellationToken cancellationToken);
        Task<HighlightWordsContainer> GetFilterPHITermsDocumentAsync(Uri retrievePhiTermsDocumentURL, ISessionToken session, CancellationToken cancellationToken);
    }
}
