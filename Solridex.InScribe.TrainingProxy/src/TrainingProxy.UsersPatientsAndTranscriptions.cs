namespace Solridex.InScribe.TrainingProxy;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using static Solridex.InScribe.ServiceProxy.ProxyDelegates;
using Solridex.ShadowSync.Model;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.InScribe.TrainingProxy.Extensions;
using Client = Solridex.InScribe.TrainingProxy.Entities.Client;

/// <summary>
/// Proxy meant to support embedded training articles.
/// </summary>
public partial class TrainingProxy : IProxy, IDisposable
{
    /// <summary>
    /// Get the training site QA program ratings of the user.
    /// </summary>
    /// <param name="uri">The url of the QA program ratings.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The a cancellation token used to cancel requests.</param>
    public Task<IEnumerable<QARatingContainer>> GetCompanyQAProgramRatingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // There are no QA ratings in training mode, so callers always get an empty sequence, never
        // null.
        return Task.FromResult(Enumerable.Empty<QARatingContainer>());
    }

    /// <summary>
    /// Get the training site QA programs that the user is assigned to.
    /// </summary>
    /// <param name="uri">The url of the assigned programs.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The a cancellation token used to cancel requests.</param>
    public Task<IEnumerable<QAProgramContainer>> GetCompanyQAProgramsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // There are no QA programs in training mode, so the result is always an empty sequence.
        return Task.FromResult(Enumerable.Empty<QAProgramContainer>());
    }

    /// <summary>
    /// Retrieves the company support information.
    /// </summary>
    /// <param name="uri">The url of the company support information.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<CompanySupportInformationContainer> GetCompanySupportInformationAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // A null stored support record leads to a null result rather than an exception, so callers
        // must handle null.
        var companyUserSupportInformationContainer = this.companySupportInformation;
        if (companyUserSupportInformationContainer == null)
        {
            return Task.FromResult<CompanySupportInformationContainer>(null);
        }
        // The factory is applied only to a non-null record.
        return Task.FromResult(TrainingModelFactory.Create(companyUserSupportInformationContainer));
    }

    /// <summary>
    /// Retrieves the company support notes related to InScribe.
    /// </summary>
    /// <param name="uri">The url of the company support notes.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<StringMediaContent> GetCompanySupportInformationInScribeSupportNotesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // No support notes are held, so callers always get null.
        return Task.FromResult<StringMediaContent>(null);
    }

    /// <summary>
    /// Retrieves the company user of the authenticated user.
    /// </summary>
    /// <param name="uri">The url of the company user.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<CompanyUserContainer> GetCompanyUserAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // A null stored company user leads to a null result, which callers must handle.
        var companyUserContainer = this.companyUser;
        if (companyUserContainer == null)
        {
            return Task.FromResult<CompanyUserContainer>(null);
        }
        return Task.FromResult(TrainingModelFactory.Create(companyUserContainer));
    }

    /// <summary>
    /// Retrieves the default pool settings for the company user.
    /// </summary>
    /// <param name="uri">The url of the default pool settings.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<PoolSettingsContainer> GetCompanyUserClientPoolDefaults(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        //Caution - this will cause the pool auto-refresh settings business exception -
        //but its okay - it allows for the pool auto-refresh setting to be turned off.
        return Task.FromResult<PoolSettingsContainer>(null);
    }

    /// <summary>
    /// Retrieves the user pool counts.
    /// </summary>
    /// <param name="uri">The url of the pool counts document.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<PoolCountsContainer> GetCompanyUserPoolCountsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        //Return cached pool.
        var poolItems = this.GetPoolItems();
        // The pool count is recomputed from the held pool items on every call, and LastChecked is
        // the current local time, so it changes with each request.
        return Task.FromResult(
            new PoolCountsContainer
            {
                Id = TrainingModelUriFactory.GetPoolCountsId(),
                Content = new PoolCounts
                {
                    LastChecked = DateTimeOffset.Now,
                    PoolCount = poolItems.Count()
                }
            });
    }

    /// <summary>
    /// Retrieves the feedback counts.
    /// </summary>
    /// <param name="feedbackCountsURL">The url of the feedback counts document.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<FeedbackCountsContainer> GetCompanyUserQAFeedbackCountsAsync(Uri feedbackCountsURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Feedback is always reported as zero items, with both LastChecked and NewestItemDate set
        // to the time of the call.
        return Task.FromResult(
            new FeedbackCountsContainer
            {
                Id = new Uri("http://atom.example/feedbackCounts"),
                Content = new FeedbackCounts
                {
                    LastChecked = DateTimeOffset.Now,
                    FeedbackCount = 0,
                    NewestItemDate = DateTimeOffset.Now
                }
            });
    }

    /// <summary>
    /// Retrieves the company user settings.
    /// </summary>
    /// <param name="uri">The url of the company user settings.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<CompanyUserSettingsContainer> GetCompanyUserSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // A null stored settings record returns null before any fallback URLs are applied.
        var companyUserSettingsContainer = this.companyUserSettings;
        if (companyUserSettingsContainer == null)
        {
            return Task.FromResult<CompanyUserSettingsContainer>(null);
        }
        // Each URL kept in the stored settings wins; the proxy's own URL fills in only where the
        // stored value is null.
        companyUserSettingsContainer.BenchmarkKBInformationURL = companyUserSettingsContainer.BenchmarkKBInformationURL ?? benchmarkKBInformationURL;
        // The stored settings object is modified in place, so the fallback URLs stay on it for
        // every later call.
        companyUserSettingsContainer.EditorURL = companyUserSettingsContainer.EditorURL ?? editorURL;
        companyUserSettingsContainer.SoftwareURL = companyUserSettingsContainer.SoftwareURL ?? softwareURL;
        companyUserSettingsContainer.KnowledgeBaseURL = companyUserSettingsContainer.KnowledgeBaseURL ?? knowledgeBaseURL;
        // The model factory converts the stored entity into the container type the client expects.
        return Task.FromResult(TrainingModelFactory.Create(companyUserSettingsContainer));
    }

    /// <summary>
    /// Retrieves the work pool for the authenticated user.
    /// </summary>
    /// <param name="uri">The url of the work pool.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<IEnumerable<WorkItemContainer>> GetCompanyUserTranscriptionPoolAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // The pool is built from the same pool items that GetCompanyUserPoolCountsAsync counts, so
        // the listed items and the reported count agree.
        return Task.FromResult(TrainingModelFactory.Create(GetPoolItems(), TrainingModelFactory.Create));
    }

    /// <summary>
    /// Work items are never listed in training mode; only the transcription pool has entries.
    /// </summary>
    public Task<IEnumerable<WorkItemContainer>> GetCompanyUserWorkItems(Uri workItemsURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Always returns an empty sequence, never null.
        return Task.FromResult(Enumerable.Empty<WorkItemContainer>());
    }

    /// <summary>
    /// Retrieves the dictation file from the service for playback in editors.
    /// </summary>
    /// <param name="dictationURL">The url of the dictation.</param>
    /// <param name="progressReportDelegate">The progress report delegate.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public Task<DictationContent> GetDictationFileAsync(Uri dictationURL, ProgressReportDelegate progressReportDelegate, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // No audio is held, so dictation requests always complete with null, and the progress
        // delegate is never called.
        return Task.FromResult<DictationContent>(null);
    }

    /// <summary>
    /// Retrieves the dictation file from the service for playback in editors.
    /// </summary>
    /// <param name="dictationURL">The url of the dictation.</param>
    /// <param name="useWavFile">Whether to retrieve the wav file.</param>
    /// <param name="progressReportDelegate">The progress report delegate.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public Task<DictationContent> GetDictationFileAsync(Uri dictationURL, bool useWavFile, ProgressReportDelegate progressReportDelegate, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // The result is null whether or not the wav file is requested.
        return Task.FromResult<DictationContent>(null);
    }

    private StringMediaContent GetTemplateContent(Uri templateURL)
    {
        // Dictation and document templates share one lookup keyed by TemplateContentURL, so the
        // same uri returns the same content through either public method.
        var clientTemplateContent = GetTemplateContentItem(t => t.TemplateContentURL == templateURL);
        if (clientTemplateContent != null)
        {
            // Returns null when no held template has this URL.
            return TrainingModelFactory.Create(clientTemplateContent);
        }
        return null;
    }

    /// <summary>
    /// Retrieves a dictation template content.
    /// </summary>
    /// <param name="dictationTemplateURL">The url of the template.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<StringMediaContent> GetDictationTemplateContentAsync(Uri dictationTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // A template URL that is not held comes back as a completed task with a null result, not
        // an exception.
        return Task.FromResult(GetTemplateContent(dictationTemplateURL));
    }

    /// <summary>
    /// Retrieves document template content
    /// </summary>
    /// <param name="documentTemplateURL">The url of the template.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<StringMediaContent> GetDocumentTemplateContentAsync(Uri documentTemplateURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // This uses the same lookup as GetDictationTemplateContentAsync.
        return Task.FromResult(GetTemplateContent(documentTemplateURL));
    }

    /// <summary>
    /// Retrievs the document types of the specified user type.
    /// </summary>
    /// <param name="uri">The url of the document types.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<IEnumerable<DocumentTypeContainer>> GetDocumentTypesAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Document types are found through the client whose DocumentTypesURL equals the requested
        // uri. An unknown uri yields an empty sequence, not null.
        var clientWithURI = GetClient(c => c.DocumentTypesURL == uri);
        if (clientWithURI == null)
        {
            return Task.FromResult(Enumerable.Empty<DocumentTypeContainer>());
        }
        // Only document types whose Client matches that client's Id are returned.
        return Task.FromResult(TrainingModelFactory.Create(GetDocumentTypes(d => d.Client == clientWithURI.Id), TrainingModelFactory.Create));
    }

    /// <summary>
    /// Retrieves the document type settings.
    /// </summary>
    /// <param name="uri">The url of the document type settings.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<DocumentTypeSettingsContainer> GetDocumentTypeSettingsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Settings are matched on DocumentTypeSettingsURL. A uri that matches nothing gives a null
        // result.
        var documentTypeSettingsContainer = GetDocumentTypeSettings(s => s.DocumentTypeSettingsURL == uri);
        if (documentTypeSettingsContainer != null)
        {
            return Task.FromResult(TrainingModelFactory.Create(documentTypeSettingsContainer));
        }
        return Task.FromResult<DocumentTypeSettingsContainer>(null);
    }

    /// <summary>
    /// Retrieves the locations of the specified user type.
    /// </summary>
    /// <param name="uri">The url of the locations</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<IEnumerable<LocationContainer>> GetLocationsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Locations follow the same pattern as document types: find the client by LocationsURL, or
        // return an empty sequence when none matches.
        var clientWithURI = GetClient(c => c.LocationsURL == uri);
        if (clientWithURI == null)
        {
            return Task.FromResult(Enumerable.Empty<LocationContainer>());
        }
        // Only locations whose Client matches the found client's Id are returned.
        return Task.FromResult(TrainingModelFactory.Create(GetLocations(l => l.Client == clientWithURI.Id), TrainingModelFactory.Create));
    }

    /// <summary>
    /// Retrieves the patient of the associated patient.
    /// </summary>
    /// <param name="url">The url of the patient.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public Task<PatientContainer> GetPatientAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // The patient is matched on PatientURL. A uri that matches nothing gives a null result.
        var patient = GetPatient(i => i.PatientURL == url);
        if (patient != null)
        {
            return Task.FromResult(TrainingModelFactory.Create(patient));
        }
        return Task.FromResult<PatientContainer>(null);
    }

    /// <summary>
    /// Retrieves the patient letters.
    /// </summary>
    /// <param name="uri">The url of the patient letters.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<IEnumerable<PatientLetterContainer>> GetPatientLettersAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Patient letters are not held, so the result is always an empty sequence.
        return Task.FromResult(Enumerable.Empty<PatientLetterContainer>());
    }

    /// <summary>
    /// Retrieves the document type patient letters.
    /// </summary>
    /// <param name="uri">The url of the document type patient letters.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<IEnumerable<DocumentTypePatientLetterContainer>> GetDocumentTypePatientLettersAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Document type patient letters are not held, so the result is always an empty sequence.
        return Task.FromResult(Enumerable.Empty<DocumentTypePatientLetterContainer>());
    }

    /// <summary>
    /// Retrieves the patient order of the associated patient.
    /// </summary>
    /// <param name="url">The url of the patient.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public Task<PatientOrderContainer> GetPatientOrderAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // The order is matched on ClientPatientOrderURL, not on a patient URL, despite the
        // parameter's description.
        var patientOrder = GetPatientOrder(i => i.ClientPatientOrderURL == url);
        if (patientOrder != null)
        {
            return Task.FromResult(TrainingModelFactory.Create(patientOrder));
        }
        return Task.FromResult<PatientOrderContainer>(null);
    }

    /// <summary>
    /// Retrieves the content of a pateint problem list.
    /// </summary>
    /// <param name="problemListURL">The url of the problem list.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token</param>
    /// <returns></returns>
    public Task<StringMediaContent> GetPatientProblemListCategoryContentAsync(Uri problemListURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Problem lists are not held, so the result is always null.
        return Task.FromResult<StringMediaContent>(null);
    }

    /// <summary>
    /// Retrieves the patient visit of the associated patient order.
    /// </summary>
    /// <param name="url">The url of the patient order.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<PatientVisitContainer> GetPatientVisitAsync(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // The visit is matched on PatientVisitURL. A uri that matches nothing gives a null result.
        var patientVisit = GetPatientVisit(i => i.PatientVisitURL == url);
        if (patientVisit != null)
        {
            return Task.FromResult(TrainingModelFactory.Create(patientVisit));
        }
        return Task.FromResult<PatientVisitContainer>(null);
    }

    /// <summary>
    /// Retrieve a program from
    /// the service.
    /// </summary>
    /// <param name="program">The program enumeration of the program to retrieve.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The library program container.</returns>
    public Task<ProgramContainer> GetProgramAsync(int program, CancellationToken cancellationToken)
    {
        // Program downloads are refused: this throws at once instead of returning a faulted task,
        // so the exception reaches the caller synchronously.
        throw new InvalidOperationException("Get Program not supported.");
    }

    /// <summary>
    /// Retrieve a program from the service.
    /// </summary>
    /// <param name="programURL">The url of the program to retrieve.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The library program container.</returns>
    public Task<ProgramContainer> GetProgramAsync(Uri programURL, CancellationToken cancellationToken)
    {
        // This throws synchronously, the same as the overload that takes a program number.
        throw new InvalidOperationException("Get Program not supported.");
    }

    /// <summary>
    /// Retrieve a program version from the service.
    /// </summary>
    /// <param name="programVersionURL">The url of the program version to retrieve.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The container of the program version.</returns>
    public Task<ProgramVersionContainer> GetProgramVersionAsync(Uri programVersionURL, CancellationToken cancellationToken)
    {
        // Program version lookups are refused, and the exception is thrown synchronously.
        throw new InvalidOperationException("Get Program Version not supported.");
    }

    /// <summary>
    /// Retrieve a program version from the service.
    /// </summary>
    /// <param name="program">The libraryProgram enumeration of the program.</param>
    /// <param name="versionNumber">The version number string.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The container of the program version.</returns>
    public Task<ProgramVersionContainer> GetProgramVersionAsync(int program, string versionNumber, CancellationToken cancellationToken)
    {
        // This throws synchronously, like the URL overload.
        throw new InvalidOperationException("Get Program Version not supported.");
    }

    /// <summary>
    /// Retrieves the contents of a transcription.
    /// </summary>
    /// <param name="transcriptionURL">The url of the transcription.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<StringMediaContent> GetTranscriptionContentAsync(Uri transcriptionURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Transcription content is not held, so the result is always null.
        return Task.FromResult<StringMediaContent>(null);
    }

    /// <summary>
    /// Retrieves the content of a transcription content version format.
    /// </summary>
    /// <param name="transcriptionContentVersionFormatURL">The url of the transcription content version format.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<TranscriptionContentVersionFormatContainer> GetTranscriptionContentVersionFormatAsync(Uri transcriptionContentVersionFormatURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Always null in training mode.
        return Task.FromResult<TranscriptionContentVersionFormatContainer>(null);
    }

    /// <summary>
    /// Retrieves the content of a transcription content version format file.
    /// </summary>
    /// <param name="transcriptionContentVersionFormatFileURL">The url of the transcription content version format file.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<StringMediaContent> GetTranscriptionContentVersionFormatFileAsync(Uri transcriptionContentVersionFormatFileURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Always null in training mode.
        return Task.FromResult<StringMediaContent>(null);
    }

    /// <summary>
    /// Retrieves the content of a transcription document version format.
    /// </summary>
    /// <param name="transcriptionDocumentVersionFormatURL">The url of the transcription document version format.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<TranscriptionDocumentVersionFormatContainer> GetTranscriptionDocumentVersionFormatAsync(Uri transcriptionDocumentVersionFormatURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Always null in training mode.
        return Task.FromResult<TranscriptionDocumentVersionFormatContainer>(null);
    }

    /// <summary>
    /// Retrieves the content of a transcription document version format file.
    /// </summary>
    /// <param name="transcriptionDocumentVersionFormatFileURL">The url of the transcription document version format file.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<StringMediaContent> GetTranscriptionDocumentVersionFormatFileAsync(Uri transcriptionDocumentVersionFormatFileURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Always null in training mode.
        return Task.FromResult<StringMediaContent>(null);
    }

    /// <summary>
    /// Retrieves the content of a transcriptions preview.
    /// </summary>
    /// <param name="transcriptionPreviewURL">The url of the transcription preview.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    public Task<TranscriptionPreviewContainer> GetTranscriptionPreviewAsync(Uri transcriptionPreviewURL, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Previews are only used for counts, so this always returns null.
        return Task.FromResult<TranscriptionPreviewContainer>(null);
    }

    /// <summary>
    /// Retrieves the transcription content counts.
    /// </summary>
    /// <param name="uri">The url of the transcription content counts.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<TranscriptionCountsContainer> GetTranscriptionPreviewCountsAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Returns null when no preview map exists or the uri is not a key in it; only previews
        // held in the map produce counts.
        if (previewContainer != null &&
                               previewContainer.TryGetValue(uri, out TranscriptionPreviewContainer transcription))
        {
            // Counts are taken from the text with HTML removed, so markup does not inflate the
            // character and line totals.
            string strippedText = transcription.TranscriptionPreviewContentString.StripHTML();

            //Guessing charactersPerUnit since this is the preview and we don't know.
            int charactersPerUnit = 65;
            // The character count is the length of the stripped string, including whitespace and
            // line breaks that survive the stripping.
            int standardCharacterCount = strippedText.Length;
            // Integer division truncates, so a partial line is not counted. For example, 200
            // stripped characters give 200 / 65 = 3 lines, and anything under 65 characters gives
            // 0 lines.
            int standardLineCount = standardCharacterCount / charactersPerUnit;

            // Every count is the standard figure: QT counts are zero, the totals repeat the
            // standard counts, and the type and AAMT/QT flags are left null.
            return Task.FromResult(new TranscriptionCountsContainer
            {
                Id = new Uri("http://atom.example/TranscriptionCounts"),
                Content = new TranscriptionCounts
                {
                    CharacterCountType = null,
                    CharactersPerUnit = charactersPerUnit,
                    QTCharacterCount = 0,
                    QTLineCount = 0,
                    StandardCharacterCount = standardCharacterCount,
                    StandardLineCount = standardLineCount,
                    TotalCharacterCount = standardCharacterCount,
                    TotalLineCount = standardLineCount,
                    UseAAMT = null,
                    UseQT = null,
                }
            });
        }

        return Task.FromResult<TranscriptionCountsContainer>(null);
    }

    /// <summary>
    /// Retrieves the work item of the user.
    /// </summary>
    /// <param name="uri">The url of the work item.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<WorkItemContainer> GetWorkItemAsync(Uri uri, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Single work items are never served, so the result is always null.
        return Task.FromResult<WorkItemContainer>(null);
    }

    /// <summary>
    /// Retrieves the work item log entries.
    /// </summary>
    /// <param name="url">The url of the work item log entries.</param>
    /// <param name="sessionToken">
    /// The sessionToken supplied as part of the request, which is used for any necessary
    /// authentication.
    /// </param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<IEnumerable<WorkItemLogEntryContainer>> GetWorkItemLogEntries(Uri url, ISessionToken sessionToken, CancellationToken cancellationToken)
    {
        // Log entries are not held, so the result is always an empty sequence.
        return Task.FromResult(Enumerable.Empty<WorkItemLogEntryContainer>());
    }

    /// <summary>
    /// Logs in the user into their InScribe account.
    /// </summary>
    /// <param name="companyCode">The company code.</param>
    /// <param name="userCode">The user's code.</param>
    /// <param name="password">The user's password.</param>
    /// <param name="workstation">The current machine's name.</param>
    /// <param name="version">The version of InScribe running.</param>
    /// <param name="ipAddress">The IP Address of the current machine.</param>
    /// <param name="workstationParameters">Workstation config settings</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<ISessionToken> LoginAsync(
        string companyCode,
        string userCode,
        SecureString password,
        string workstation,
        string version,
        string ipAddress,
        WorkstationParameters workstationParameters,
        CancellationToken cancellationToken)
    {
        // Login is refused whatever credentials are given. The exception is thrown synchronously,
        // before any task exists, and no session token is ever produced.
        throw new InvalidOperationException("Login not supported.");
    }

    /// <summary>
    /// Logs in the user into their InScribe account.
    /// </summary>
    /// <param name="companyCode">The company code.</param>
    /// <param name="userCode">The user's code.</param>
    /// <param name="password">The user's password.</param>
    /// <param name="newPassword">The user's new password.</param>
    /// <param name="workstation">The current machine's name.</param>
    /// <param name="version">The version of InScribe running.</param>
    /// <param name="ipAddress">The IP Address of the current machine.</param>
    /// <param name="workstationParameters">Workstation config settings</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    public Task<ISessionToken> LoginWithNewPasswordAsync(
        string companyCode,
        string userCode,
        SecureString password,
        SecureString newPassword,
        string workstation,
        string version,
        string ipAddress,
        WorkstationParameters workstationParameters,
        CancellationToken cancellationToken)
    {
        // This is refused in the same way as LoginAsync, and the new password is ignored.
        throw new InvalidOperationException("Login not supported.");
    }
}
