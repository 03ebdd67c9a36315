/*
 * Serves the proxy interface's search, preview, upload and account calls from in-memory training
 * data instead of a remote service. Most search methods first find the client whose stored URL
 * equals the URL the caller posted to. They then filter local collections through the GetX helpers
 * and turn each match into a container with TrainingModelFactory.Create. Artifact search first
 * runs every query parameter through a visitor to build one set of search parameters, then
 * searches each requested source and merges the rows. The transcription preview reads a zip
 * package, turns CDA content into markup with an embedded XSLT stylesheet, wraps it in an HTML
 * note page and stores the result in previewContainer. Most other members return a completed task
 * holding an empty, default or fixed value, or throw InvalidOperationException for operations the
 * training data does not support.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Xsl;

using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.TrainingProxy.ArtifactSearch.Visitors;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.InScribe.TrainingProxy.Extensions;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync.Model;
using WorkItem = Solridex.ShadowSync.Model.WorkItem;

namespace Solridex.InScribe.TrainingProxy
{
    public partial class TrainingProxy : Solridex.InScribe.ServiceProxy.IProxy, IDisposable
    {
        #region IProxy 
        #region Search
        #region PostArtifactSearchAsync
        /// <summary>
        /// The method is not async, so each InvalidOperationException below reaches the caller
        /// directly when it calls the method, not through a faulted task. Row order follows the
        /// source checks: patient rows, then visit rows, then order rows.
        /// </summary>
        public Task<IEnumerable<HeaderConfigurationSearchRowContainer>> PostArtifactSearchAsync(Model.HeaderConfiguration.Searching.Query query, Uri artifactSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // The client is identified only by which search URL was posted to; a URL that matches
            // no stored client ends in the exception below.
            var client = this.GetClient(i => i.ArtifactSearchURL == artifactSearchURL);
            if (client == null || client.Id == null || query == null)
            {
                throw new InvalidOperationException("Invalid Search Criteria");
            }

            // Sources must not be null, because Contains is called on it directly further down.
            var sources = query.Sources;

            // The visitor is scoped to the client id and builds up criteria as each parameter's
            // field hands itself and its data to it.
            var artifactSearchParametersVisitor = new ArtifactSearchParametersVisitor(client.Id, traceSource);
            foreach (var parameter in query.Parameters)
            {
                parameter.Field.ApplyVisitor(artifactSearchParametersVisitor, parameter.Data);
            }

            // Rejects the query before any search runs, so a search never executes with an empty
            // filter.
            if (artifactSearchParametersVisitor.HasCriteria != true)
            {
                throw new InvalidOperationException("No Criteria Specified");
            }

            // Source names other than the three checked below are skipped silently. The query is
            // rejected only when none of the three is present, and in that case no search has run
            // yet.
            bool hasSource = false;
            // The client's locations go to the factory with each result set so that rows can be
            // filled in with location data.
            var locations = this.GetLocations(l => l.Client == client.Id);

            var rows = new List<HeaderConfigurationSearchRowContainer>();
            if (sources.Contains(SOURCE_PATIENT) == true)
            {
                hasSource = true;
                // All three source searches share the same SearchParameters; query.Columns decides
                // which columns the factory fills for each row.
                var patientRows = TrainingModelFactory.Create(this.SearchPatientArtifacts(artifactSearchParametersVisitor.SearchParameters), locations, SOURCE_PATIENT, query.Columns, this.traceSource);
                rows.AddRange(patientRows);
            }

            if (sources.Contains(SOURCE_PATIENTVISIT) == true)
            {
                hasSource = true;
                var patientVisitRows = TrainingModelFactory.Create(this.SearchPatientVisitArtifacts(artifactSearchParametersVisitor.SearchParameters), locations, SOURCE_PATIENTVISIT, query.Columns, this.traceSource);
                rows.AddRange(patientVisitRows);
            }

            if (sources.Contains("Order") == true)
            {
                hasSource = true;
                // This source is matched by the literal "Order", while the other two use
                // constants.
                var orderRows = TrainingModelFactory.Create(this.SearchPatientOrderArtifacts(artifactSearchParametersVisitor.SearchParameters), locations, "Order", query.Columns, this.traceSource);
                rows.AddRange(orderRows);
            }

            if (hasSource == false)
            {
                throw new InvalidOperationException("No Source Specified");
            }

            // Returns a completed task. The list may be empty when valid sources are named but no
            // artifacts match.
            return Task.FromResult(rows as IEnumerable<HeaderConfigurationSearchRowContainer>);
        }
        #endregion

        #region PostClientAppointmentSearchAsync
        public Task<IEnumerable<AppointmentContainer>> PostClientAppointmentSearchAsync(AppointmentSearch appointmentSearch, Uri appointmentsSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // No appointment data is kept, so every search gives an empty result whatever its
            // input.
            return Task.FromResult(Enumerable.Empty<AppointmentContainer>());
        }
        #endregion

        #region PostClientAssociatesSearchAsync
        public Task<IEnumerable<AssociateContainer>> PostClientAssociatesSearchAsync(Associate associate, Uri associatesSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // The client is found by the associates search URL, in the same way artifact search
            // uses its own URL.
            var client = this.GetClient(i => i.AssociatesSearchURL == associatesSearchURL);
            if (client == null || client.Id == null || associate == null)
            {
                throw new InvalidOperationException("Invalid Search Criteria");
            }
            // The outer Create applies the inner Create method group to each associate found for
            // the client.
            return Task.FromResult(TrainingModelFactory.Create(this.SearchAssociates(client.Id, associate), TrainingModelFactory.Create));
        }
        #endregion

        #region PostClientDictationTemplateSearchAsync
        public Task<IEnumerable<DictationTemplateInfoContainer>> PostClientDictationTemplateSearchAsync(DictationTemplateInfo dictationTemplateInfo, Uri dictationTemplateSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // All three fields are required. A missing field gives an empty result, not an
            // exception, unlike the client-based searches.
            if (dictationTemplateInfo != null &&
                dictationTemplateInfo.Client != null &&
                dictationTemplateInfo.User != null &&
                dictationTemplateInfo.ContentType != null)
            {
                // A template matches only when client, user and content type are all equal to
                // those in the request.
                var dictationTemplates = this.GetDictationTemplates(t => t.Client == dictationTemplateInfo.Client && t.User == dictationTemplateInfo.User && t.ContentType == dictationTemplateInfo.ContentType);
                if (dictationTemplates != null)
                {
                    return Task.FromResult(TrainingModelFactory.Create(dictationTemplates, TrainingModelFactory.Create));
                }
            }
            return Task.FromResult(Enumerable.Empty<DictationTemplateInfoContainer>());
        }
        #endregion
        #region PostClientDocumentTemplateSearchAsync
        /// <summary>
        /// Works the same way as the dictation template search, but matches on document type
        /// instead of user.
        /// </summary>
        public Task<IEnumerable<DocumentTemplateInfoContainer>> PostClientDocumentTemplateSearchAsync(DocumentTemplateInfo documentTemplateInfo, Uri documentTemplateSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            if (documentTemplateInfo != null &&
                documentTemplateInfo.Client != null &&
                documentTemplateInfo.DocumentType != null &&
                documentTemplateInfo.ContentType != null)
            {
                var documentTemplates = this.GetDocumentTemplates(t => t.Client == documentTemplateInfo.Client && t.DocumentType == documentTemplateInfo.DocumentType && t.ContentType == documentTemplateInfo.ContentType);
                if (documentTemplates != null)
                {
                    return Task.FromResult(TrainingModelFactory.Create(documentTemplates, TrainingModelFactory.Create));
                }
            }
            return Task.FromResult(Enumerable.Empty<DocumentTemplateInfoContainer>());
        }
        #endregion

        #region PostClientHeaderConfigurationSearchAsync
        public Task<IEnumerable<Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer>> PostClientHeaderConfigurationSearchAsync(SelectionCriteria criteria, Uri headerConfigurationSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            if (criteria != null &&
                criteria.Client != null &&
                criteria.DocumentType != null)
            {
                // Two steps: find the client's document type by id, then follow its
                // HeaderConfiguration id to the configuration itself.
                var documentType = this.GetDocumentType(d => d.Client == criteria.Client && d.Id == criteria.DocumentType);
                if ((documentType != null) && (documentType.HeaderConfiguration != null))
                {
                    var headerConfiguration = this.GetHeaderConfiguration(h => h.Id == documentType.HeaderConfiguration);
                    if (headerConfiguration != null)
                    {
                        // At most one configuration is returned, wrapped in a single-element list.
                        return Task.FromResult(new List<Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer>(){ TrainingModelFactory.Create(headerConfiguration) } as IEnumerable<Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer>);
                    }
                }
            }
            // Reached when the criteria are incomplete or when either lookup finds nothing.
            return Task.FromResult(Enumerable.Empty<Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer>());
        }
        #endregion

        #region PostClientPatientsSearchAsync
        public Task<IEnumerable<PatientContainer>> PostClientPatientsSearchAsync(Patient patient, Uri patientsSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // The client comes from the patients search URL. A missing client gives an empty
            // result here, not the exception the artifact search throws.
            var client = this.GetClient(i => i.PatientsSearchURL == patientsSearchURL);
            if (patient != null &&
                client != null &&
                patient.Code != null)
            {
                // Codes are trimmed and compared case-insensitively with the current culture, so a
                // request code " ab12 " matches a stored "AB12". Stored patients with a null code
                // are skipped. Only one match is returned.
                var matchedPatient = this.GetPatient(i => i.Client == client.Id && i.Code != null && string.Equals(i.Code.Trim(), patient.Code.Trim(), StringComparison.CurrentCultureIgnoreCase));
                if (matchedPatient != null)
                {
                    var patientContainer = TrainingModelFactory.Create(matchedPatient);
                    return Task.FromResult(new List<PatientContainer>() { patientContainer } as IEnumerable<PatientContainer>);
                }
            }
            return Task.FromResult(Enumerable.Empty<PatientContainer>());
        }
        #endregion

        #region PostCompanyUserQAFeedbackCountsAsync
        public Task<FeedbackCountsContainer> PostCompanyUserQAFeedbackCountsAsync(FeedbackCounts feedbackCounts, Uri feedbackCountsURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // Sends the same URL, session and token to the GET counterpart, so the result is the
            // same as a plain counts fetch.
            return this.GetCompanyUserQAFeedbackCountsAsync(feedbackCountsURL, sessionToken, cancellationToken);
        }
        #endregion

        #region PostCompanyUserTranscriptionLogSearchAsync
        public Task<IEnumerable<TranscriptionReportEntryContainer>> PostCompanyUserTranscriptionLogSearchAsync(TranscriptionReportSearch transcriptionLogSearch, Uri companyUserTranscriptionLogURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<TranscriptionReportEntryContainer>());
        }
        #endregion

        #region PostCompanyUserTranscriptionSearchAsync
        public Task<IEnumerable<TranscriptionContainer>> PostCompanyUserTranscriptionSearchAsync(TranscriptionSearch transcriptionSearch, Uri companyUserTranscriptionSearchURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(Enumerable.Empty<TranscriptionContainer>());
        }
        #endregion

        #region PostTranscriptionPreviewAsync
        /// <summary>
        /// Builds an HTML preview of an uploaded transcription package and registers it so it can
        /// be found later by its counts URL.
        /// </summary>
        public async Task<TranscriptionPreviewContainer> PostTranscriptionPreviewAsync(System.IO.Stream stream, MediaTypeHeaderValue mediaType, Uri transcriptionPreviewURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            var zipArch = new PreviewZipArchive(stream);
            // The work item metadata supplies the author, content type, patient details and
            // appointment date used below.
            var documentData = await zipArch.GetDocumentWorkItem();
            string body = "";
            // The author is matched by the URL built from the work item's author value. When none
            // matches, authorName stays empty and the signature line below is blank.
            var author = this.GetAuthor(a => a.AuthorURL == documentData.Author.ToLocationUri());
            string authorName = "";
            if (author != null)
            {
                authorName = author.FullName;
            }
            // Only CDA documents go through the stylesheet; any other content type is used as its
            // raw string.
            if (documentData.ContentType == ContentTypes.CDAUri)
            {
                var documentStream = new System.IO.MemoryStream();
                await zipArch.GetDocumentAsync(documentStream);
                // Copying the document into the stream leaves its position at the end; without the
                // rewind the XmlReader would start at the end of the data.
                documentStream.Position = 0;

                // The stylesheet is an embedded resource, read and compiled again on every preview
                // call.
                using (var xsltStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Solridex.InScribe.TrainingProxy.stylesheet.xslt"))
                using (var xsltReader = XmlReader.Create(xsltStream))
                {
                    var xslt = new XslCompiledTransform();
                    xslt.Load(xsltReader);
                    using (var xmlReader = XmlReader.Create(documentStream))
                    using (var writer = new System.IO.StringWriter())
                    using (var xmlWriter = XmlWriter.Create(writer, xslt.OutputSettings))
                    {
                        xslt.Transform(xmlReader, xmlWriter);
                        // Flushing pushes any buffered output into the StringWriter before its
                        // text is read.
                        xmlWriter.Flush();
                        body = writer.ToString();
                    }
                }
            }
            else
            {
                body = zipArch.GetDocumentContentString();
            }
            // Patient and work item values are inserted into the page as they are. The :d format
            // writes dates in the current culture's short date pattern.
            string bodyHTML =
                $@"<!DOCTYPE html><html lang='en' xmlns='http://www.w3.org/1999/xhtml'><head><meta charset='utf-8' /><title></title></head><body>
            <table width='100%' style='border-bottom: 1px solid #000000; border-top: 1px solid #000000;'>
            <tr><td colspan='4' style='text-align: center; border-bottom: 1px solid #000000;'><b>Training Note</b></td></tr>
            <tr><td>Patient Name:</td><td>{documentData.Patient.Name.FullName}</td><td>Date of Service:</td><td>{documentData.AppointmentDate:d}</td></tr>
            <tr><td>Date of Birth:</td><td>{documentData.Patient.Birthdate:d}</td><td>MRN:</td><td>{documentData.Patient.Code}</td></tr>
            <tr><td>Gender:</td><td colspan='3'>{documentData.Patient.Gender}</td></tr>
            </table>
            <p>&nbsp;</p>
            <div style='text-align: justify;'>{body}</div>
            <div style='width: 250px; border-bottom: 1px solid #000000'><p>&nbsp;</p></div>
            <div>{authorName}</div>
            </body></html>";
            // A new Guid on every call means previews of the same package get different ids.
            var previewId = TrainingModelUriFactory.GetTranscriptionPreviewId(Guid.NewGuid());
            var container = new TranscriptionPreviewContainer
            {
                Id = previewId,
                TranscriptionPreviewURL = previewId.ToLocationUri(),
                TranscriptionPreviewContentURL = new Uri("http://atom.example/TranscriptionPreview/Template"),
                TranscriptionPreviewContentString = bodyHTML,
                TranscriptionPreviewCountsURL = TrainingModelUriFactory.GetTranscriptionPreviewCountsId(previewId).ToLocationUri(),
            };
            // The preview is stored under its counts URL, not its own preview URL, so lookups must
            // use that key.
            previewContainer.Add(container.TranscriptionPreviewCountsURL, container);
            return container;
        }
        #endregion
        #endregion

        #region WorkItem
        #region PostWorkItemAsync
        public Task<WorkItemContainer> PostWorkItemAsync(WorkItem workItem, Uri workItemsURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // Returns a completed task holding a null container; no work item is created.
            return Task.FromResult(default(WorkItemContainer));
        }
        #endregion

        #region PutWorkItemAsync
        public Task PutWorkItemAsync(WorkItem workItem, Uri workItemURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // A completed task with nothing done, like the other upload and put methods below.
            return Task.FromResult(0);
        }
        #endregion
        #endregion

        #region CompanyUser
        #region ResetPasswordAsync
        public Task ResetPasswordAsync(string companyCode, string userCode, string workstation, string resetKey, string version, string ipAddress, CancellationToken cancellationToken)
        {
            // Thrown when the method is called, not stored in the returned task, because the
            // method is not async.
            throw new InvalidOperationException("Reset Password not supported.");
        }
        #endregion

        #region UploadPatientProblemListCategoryContentAsync
        public Task UploadPatientProblemListCategoryContentAsync(System.IO.Stream stream, MediaTypeHeaderValue mediaType, Uri patientProblemContentURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }
        #endregion

        #region UploadTicketAttachmentAsync
        public Task UploadTicketAttachmentAsync(System.IO.Stream stream, MediaTypeHeaderValue mediaType, Uri ticketAttachmentMediaURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }
        #endregion

        #region UploadTranscriptionAsync
        public Task UploadTranscriptionAsync(System.IO.Stream stream, MediaTypeHeaderValue mediaType, Uri transcriptionURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }
        #endregion

        #region UploadTranscriptionPackageAsync
        public Task UploadTranscriptionPackageAsync(WorkItem workItem, string content, MediaTypeHeaderValue contentMediaType, Uri packageURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }
        #endregion

        #region VerifyWorkItemExistsAsync
        public Task<bool> VerifyWorkItemExistsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // Every URL is reported as existing, so callers never see a missing work item.
            return Task.FromResult(true);
        }
        #endregion

        #region PutCompanyUserAsync
        public Task PutCompanyUserAsync(Solridex.ShadowSync.Model.CompanyUser companyUser, Uri companyUserURL, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }
        #endregion

        #region GetCompanyUserContactInfoAsync
        public Task<CompanyUserContactInfoContainer> GetCompanyUserContactInfoAsync(Uri contactInfoUrl, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // The shared field is read once into a local so that the null check and the conversion
            // use the same value.
            var contactInfo = companyUserContactInfo;
            if (contactInfo == null)
            {
                // When no contact info has been loaded, the task's result is null, not an
                // exception.
                return Task.FromResult(default(CompanyUserContactInfoContainer));
            }
            return Task.FromResult(TrainingModelFactory.Create(contactInfo));
        }
        #endregion

        #region PutCompanyUserContactInfoAsync
        public Task PutCompanyUserContactInfoAsync(Solridex.ShadowSync.Model.CompanyUserContactInfo contactInfo, Uri contactInfoUrl, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }
        #endregion

        #region GetCompanyUserEmailVerificationStatusAsync
        public Task<int> GetCompanyUserEmailVerificationStatusAsync(Uri emailVerificationStatusUrl, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            // Returns the same fixed status value on every call, whatever the URL or session.
            return Task.FromResult(3);
        }
        #endregion

        #region SendEmailVerificationAsync
        public Task SendEmailVerificationAsync(Uri emailVerificationStatusUrl, ISessionToken sessionToken, CancellationToken cancellationToken)
        {
            return Task.FromResult(0);
        }
        #endregion
        #endregion

        #region Authentication
        #region OAuthLoginAsync
        public Task<ISessionToken> OAuthLoginAsync(string clientId, Uri redirectURL, string version, string workstation, string loginHint, WorkstationParameters workstationParameters, Solridex.InScribe.ServiceProxy.Channels.IAuthorizeChannelWorker authorizeChannelWorker, CancellationToken cancellationToken)
        {
            // Login through OAuth is refused when called, before any task is created, like
            // refresh-token exchange below.
            throw new InvalidOperationException("OAuth Login Not Supported");
        }
        #endregion
        #region ExchangeRefreshTokenAsync
        public Task<ISessionToken> ExchangeRefreshTokenAsync(string clientId, string refreshToken, string version, string workstation, WorkstationParameters workstationParameters, CancellationToken cancellationToken)
        {
            throw new InvalidOperationException("Refresh Token not supported");
        }
        #endregion
        #endregion

        #region STT emulators and XSLT Model Transform

        #region GetLatentInformationAsync
        public Task<DictationLatentContainer> GetLatentInformationAsync(Uri latentInfoUrl, ISessionToken session, CancellationToken cancellationToken)
        {
            // The speech-to-text and reprocessing emulators in this region return completed tasks
            // with null results.
            return Task.FromResult(default(DictationLatentContainer));
        }
        #endregion

        #region GetSTTDraftAsync
        public Task<STTDraftContainer> GetSTTDraftAsync(Uri sttDraftUrl, ISessionToken session, CancellationToken cancellationToken)
        {
            return Task.FromResult(default(STTDraftContainer));
        }
        #endregion

        #region ReprocessInstaNoteJobAsync
        public Task<ReprocessContainer> PostReprocessInstaNoteJobAsync(Uri ReprocessInstaNoteJobURL, InstaNoteReprocessJobInfo reprocessJobInfo, ISessionToken session, CancellationToken cancellationToken)
        {
            return Task.FromResult(default(ReprocessContainer));
        }
        #endregion
        #endregion

        #region GetReprocessedInstaNoteDocumentAsync
        public Task<StringMediaContent> GetReprocessedInstaNoteDocumentAsync(Uri ReprocessedInstaNoteDocumentURL, ISessionToken session, CancellationToken cancellationToken)
        {
            // The reprocessed document is built from template content found by the requested URL.
            return Task.FromResult(GetTemplateContent(ReprocessedInstaNoteDocumentURL));
        }
        #endregion
        #region PostFilterMedicalTermsAsync
        public Task<FilterMedicalTermsContainer> PostFilterMedicalTermsAsync(Uri retrieveMedicalTermsURL, InstaNoteHighlightTermsInfo reprocessJobInfo, ISessionToken session, CancellationToken cancellationToken)
        {
            // Returns null for the filtered terms container.
            return Task.FromResult(default(FilterMedicalTermsContainer));
        }
        #endregion
    }
    #endregion
}
