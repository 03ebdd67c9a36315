/*
 * Builds Uri identifiers for training-model entities and their collections by resolving a relative
 * path against a base address. Five root-level identifiers start from one fixed namespace: the
 * default company, the default company user, clients, transcription previews and pool counts.
 * Every other method derives its result from a parent identifier passed in, so callers first build
 * a client, company or company user id and then hand it to the child methods. The class holds no
 * state beyond that one readonly namespace. Many path segments come from nameof, which ties the
 * identifier text to type names.
 */
using Solridex.InScribe.TrainingProxy.Entities;
using PatientLetter = Solridex.ShadowSync.Model.PatientLetter;
using PoolCounts = Solridex.ShadowSync.Model.PoolCounts;
using Solridex.InScribe.TrainingProxy.Extensions;
using Solridex.Model.HeaderConfiguration;

using System;

namespace Solridex.InScribe.TrainingProxy;

public static class TrainingModelUriFactory
{
    #region Constants

    /// <summary>
    /// Root for the five identifiers that have no parent. It is created once, when the class is
    /// first used, and shared by every root-level method below.
    /// </summary>
    private static readonly Uri DEFAULT_NAMESPACE = new Uri("http://atom.vendor.example/Training");

    #endregion

    #region Public Methods

    /// <summary>
    /// Both overloads append Company/Default. This one roots it at the default namespace, so the
    /// default company has one fixed identifier.
    /// </summary>
    public static Uri GetCompanyId() => new(DEFAULT_NAMESPACE.ToBaseUri(), $"{nameof(Company)}/Default");

    /// <summary>
    /// Derives the company from a company user's identifier, so the result follows the base that
    /// ToBaseUri returns for that user id rather than the default namespace.
    /// </summary>
    public static Uri GetCompanyId(Uri companyUserId) => new(companyUserId.ToBaseUri(), $"{nameof(Company)}/Default");

    public static Uri GetCompanyUserId() => new(DEFAULT_NAMESPACE.ToBaseUri(), $"{nameof(CompanyUser)}/Default");

    /// <summary>
    /// The segment is the type name alone, with no key, so each client base maps to exactly one
    /// relationship identifier.
    /// </summary>
    public static Uri GetCompanyClientRelationshipId(Uri clientId) => new(clientId.ToBaseUri(), $"{nameof(CompanyClientRelationship)}");

    public static Uri GetCompanySupportInformationId(Uri companyId) => new(companyId.ToBaseUri(), $"{nameof(CompanySupportInformation)}");

    public static Uri GetCompanyUserSettingsId(Uri companyUserId) => new(companyUserId.ToBaseUri(), $"{nameof(CompanyUserSettings)}");

    public static Uri GetClientSettingsId(Uri clientId) => new(clientId.ToBaseUri(), $"{nameof(ClientSettings)}");

    public static Uri GetClientLabelsId(Uri clientId) => new(clientId.ToBaseUri(), $"{nameof(ClientLabels)}");

    public static Uri GetDefaultClientDocumentTypeGroupId(Uri clientId) => new(clientId.ToBaseUri(), $"{nameof(ClientDocumentTypeGroup)}/Default");

    /// <summary>
    /// Shares the ClientDocumentTypeGroup segment with the default-group method, with the numeric
    /// id in place of Default; for example, groupId 7 gives ClientDocumentTypeGroup/7.
    /// </summary>
    public static Uri GetClientDocumentTypeGroupId(Uri clientId, int groupId) => new(clientId.ToBaseUri(), $"{nameof(ClientDocumentTypeGroup)}/{groupId}");

    public static Uri GetAuthorSettingsId(Uri authorId) => new(authorId.ToBaseUri(), $"{nameof(AuthorSettings)}");

    public static Uri GetDocumentTypeSettingsId(Uri documentTypeId) => new(documentTypeId.ToBaseUri(), $"{nameof(DocumentTypeSettings)}");

    public static Uri GetLocationId(Uri clientId, int locationId) => new(clientId.ToBaseUri(), $"{nameof(Location)}/{locationId}");

    public static Uri GetAuthorId(Uri clientId, int authorId) => new(clientId.ToBaseUri(), $"{nameof(Author)}/{authorId}");

    public static Uri GetDocumentTypeId(Uri clientId, int documentTypeId) => new(clientId.ToBaseUri(), $"{nameof(DocumentType)}/{documentTypeId}");

    public static Uri GetPatientLetterId(Uri clientId, int patientLetterId) => new(clientId.ToBaseUri(), $"{nameof(PatientLetter)}/{patientLetterId}");

    public static Uri GetClientCDAOptionsId(Uri clientId) => new(clientId.ToBaseUri(), $"{nameof(CDAOptions)}");

    /// <summary>
    /// Entry point for the client-scoped methods: build the client id here from its integer, then
    /// pass the result as clientId. For clientId 42 the relative text is Client/42.
    /// </summary>
    public static Uri GetClientId(int clientId) => new(DEFAULT_NAMESPACE.ToBaseUri(), $"{nameof(Client)}/{clientId}");

    /// <summary>
    /// Collection identifiers from here on use fixed literal segments rather than nameof, so
    /// renaming entity types leaves them unchanged.
    /// </summary>
    public static Uri GetClientUsersId(Uri clientId) => new(clientId.ToBaseUri(), "Users");

    public static Uri GetClientDocumentTypesId(Uri clientId) => new(clientId.ToBaseUri(), "DocumentTypes");

    public static Uri GetClientLocationsId(Uri clientId) => new(clientId.ToBaseUri(), "Locations");

    public static Uri GetClientHeaderConfigurationsId(Uri clientId) => new(clientId.ToBaseUri(), "HeaderConfigurations");

    public static Uri GetClientHeaderConfigurationSearchId(Uri clientId) => new(clientId.ToBaseUri(), "HeaderConfigurationsSearch");

    public static Uri GetDocumentTemplateInfoSearchId(Uri clientId) => new(clientId.ToBaseUri(), "DocumentTemplateInfoSearch");

    public static Uri GetDictationTemplateInfoSearchId(Uri clientId) => new(clientId.ToBaseUri(), "DictationTemplateInfoSearch");

    public static Uri GetDocumentTypeLocationsId(Uri clientId) => new(clientId.ToBaseUri(), "DocumentTypeLocations");

    public static Uri GetDocumentTypeQAProgramsId(Uri clientId) => new(clientId.ToBaseUri(), "DocumentTypeQAPrograms");

    public static Uri GetCompanyUserClientPoolDefaultId(Uri clientId) => new(clientId.ToBaseUri(), "ClientPoolDefaults");

    public static Uri GetTranscriptionTagsId(Uri clientId) => new(clientId.ToBaseUri(), "TranscriptionTags");

    public static Uri GetPatientsSearchId(Uri clientId) => new(clientId.ToBaseUri(), "PatientsSearch");

    public static Uri GetAppointmentsSearchId(Uri clientId) => new(clientId.ToBaseUri(), "AppointmentsSearch");

    public static Uri GetAssociatesSearchId(Uri clientId) => new(clientId.ToBaseUri(), "AssociatesSearch");

    public static Uri GetAssociatesTypesId(Uri clientId) => new(clientId.ToBaseUri(), "AssociatesTypes");

    public static Uri GetDocumentTypeGroupsId(Uri clientId) => new(clientId.ToBaseUri(), "DocumentTypeGroups");

    public static Uri GetProblemListCategoriesId(Uri clientId) => new(clientId.ToBaseUri(), "ProblemListCategories");

    public static Uri GetClientPatientsId(Uri clientId) => new(clientId.ToBaseUri(), "Patients");

    public static Uri GetPatientLettersId(Uri clientId) => new(clientId.ToBaseUri(), "PatientLetters");

    public static Uri GetArtifactsSearchId(Uri clientId) => new(clientId.ToBaseUri(), "ArtifactsSearch");

    public static Uri GetCompanyPasswordComplexitySettingsId(Uri companyId) => new(companyId.ToBaseUri(), "PasswordComplexitySettings");

    public static Uri GetCompanyQAProgramsId(Uri companyId) => new(companyId.ToBaseUri(), "QAPrograms");

    public static Uri GetCompanyClientsId(Uri companyId) => new(companyId.ToBaseUri(), "Clients");

    /// <summary>
    /// Uses the same Clients segment as GetCompanyClientsId, and the two differ only by their base.
    /// Passing a company id here therefore yields the same Uri as that method.
    /// </summary>
    public static Uri GetCompanyUserClientsId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "Clients");

    public static Uri GetCompanyUserPoolId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "TranscriptionPool");

    public static Uri GetCompanyUserPoolCountsId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "TranscriptionPoolCounts");

    public static Uri GetCompanyUserWorkItemsId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "WorkItems");

    public static Uri GetCompanyUserIncomingPackagesId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "IncomingPackages");

    public static Uri GetCompanyUserCheckoutWorkItemsId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "CheckoutWorkItems");

    public static Uri GetCompanyUserTranscriptionsSearchId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "TranscriptionsSearch");

    public static Uri GetCompanyUserTranscriptionLogSearchId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "TranscriptionLogSearch");

    public static Uri GetCompanyUserTranscriptionPreviewsId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "TranscriptionPreviews");

    public static Uri GetCompanyUserQAFeedbackCountsId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "QAFeedbackCounts");

    public static Uri GetCompanyUserTicketsId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "Tickets");

    public static Uri GetCompanyUserPasswordId(Uri companyUserId) => new(companyUserId.ToBaseUri(), "Password");

    /// <summary>
    /// Shares the EditMedia segment with GetClientPoolTranscriptionJobEditMediaId; only the base
    /// passed in tells the two apart.
    /// </summary>
    public static Uri GetTemplateEditMediaId(Uri templateId) => new(templateId.ToBaseUri(), "EditMedia");

    /// <summary>
    /// Uses the same CDAOptions segment as GetClientCDAOptionsId, so a template base and a client
    /// base are the only difference between the two results.
    /// </summary>
    public static Uri GetTemplateCDAOptionsId(Uri templateId) => new(templateId.ToBaseUri(), nameof(CDAOptions));

    public static Uri GetInScribeNotesId(Uri companySupportInformationId) => new(companySupportInformationId.ToBaseUri(), "InScribeNotes");

    /// <summary>
    /// Dictation and document templates use different type names as segments, so equal template ids
    /// under one client still give distinct Uris.
    /// </summary>
    public static Uri GetDictationTemplateId(Uri clientId, int templateId) => new(clientId.ToBaseUri(), $"{nameof(ClientUserDictationTemplate)}/{templateId}");

    public static Uri GetDocumentTemplateId(Uri clientId, int templateId) => new(clientId.ToBaseUri(), $"{nameof(ClientUserDocumentTemplate)}/{templateId}");

    public static Uri GetAuthorAssociatesId(Uri authorId) => new(authorId.ToBaseUri(), "Associates");

    public static Uri GetAuthorAuthenticatorsId(Uri authorId) => new(authorId.ToBaseUri(), "Authenticators");

    public static Uri GetAuthorDictationTemplatesId(Uri authorId) => new(authorId.ToBaseUri(), "DictationTemplates");

    /// <summary>
    /// The Guid is written in its default ToString form, the 36-character hyphenated text, after
    /// ClientPatient/. The visit and order methods below follow the same pattern.
    /// </summary>
    public static Uri GetClientPatientId(Uri clientId, Guid guid) => new(clientId.ToBaseUri(), $"{nameof(ClientPatient)}/{guid}");

    public static Uri GetClientPatientVisitId(Uri clientId, Guid guid) => new(clientId.ToBaseUri(), $"{nameof(ClientPatientVisit)}/{guid}");

    public static Uri GetClientPatientOrderId(Uri clientId, Guid guid) => new(clientId.ToBaseUri(), $"{nameof(ClientPatientOrder)}/{guid}");

    public static Uri GetClientAssociateId(Uri clientId, int associateID) => new(clientId.ToBaseUri(), $"{nameof(ClientAssociate)}/{associateID}");

    public static Uri GetClientAssociateTypeId(Uri clientId, int associateTypeID) => new(clientId.ToBaseUri(), $"{nameof(ClientAssociateType)}/{associateTypeID}");

    public static Uri GetTranscriptionTagId(Uri companyId, int tagID) => new(companyId.ToBaseUri(), $"{nameof(TranscriptionTag)}/{tagID}");

    /// <summary>
    /// The segment is the container type's name, HeaderConfigurationContainer, while the collection
    /// and search methods above use the literals HeaderConfigurations and
    /// HeaderConfigurationsSearch.
    /// </summary>
    public static Uri GetClientHeaderConfigurationId(Uri clientId, int headerConfigurationId) => new(clientId.ToBaseUri(), $"{nameof(HeaderConfigurationContainer)}/{headerConfigurationId}");

    /// <summary>
    /// Transcription previews are root-level: they hang off the default namespace and are keyed
    /// only by Guid, with no client or user in the path.
    /// </summary>
    public static Uri GetTranscriptionPreviewId(Guid guid) => new(DEFAULT_NAMESPACE.ToBaseUri(), $"TranscriptionPreview/{guid}");

    public static Uri GetTranscriptionPreviewCountsId(Uri previewId) => new(previewId.ToBaseUri(), "Counts");

    /// <summary>
    /// Scoped to the company user rather than the client, and written as a literal segment rather
    /// than through nameof.
    /// </summary>
    public static Uri GetClientPoolTranscriptionJobId(Uri companyUserId, int transcriptionID) => new(companyUserId.ToBaseUri(), $"ClientPoolTranscriptionJob/{transcriptionID}");

    public static Uri GetClientPoolTranscriptionJobEditMediaId(Uri clientPoolTranscriptionJobId) => new(clientPoolTranscriptionJobId.ToBaseUri(), "EditMedia");

    /// <summary>
    /// nameof on a using alias yields the alias name, so the segment is PoolCounts even though the
    /// type comes from the ShadowSync model. The same holds for PatientLetter above.
    /// </summary>
    public static Uri GetPoolCountsId() => new(DEFAULT_NAMESPACE.ToBaseUri(), nameof(PoolCounts));

    /// <summary>
    /// The relative text holds two segments, so the result sits one level below the path that the
    /// DocumentTypes collection method produces for the same base.
    /// </summary>
    public static Uri GetDocumentTypesPatientLettersId(Uri clientId) => new(clientId.ToBaseUri(), "DocumentTypes/PatientLetters");

    public static Uri GetClientAddressConfigurationId(Uri clientId) => new(clientId.ToBaseUri(), nameof(AddressConfiguration));

    /// <summary>
    /// Like the other nameof segments, this text changes if CompanyUserContactInfo is renamed, and
    /// so does every identifier built from it.
    /// </summary>
    public static Uri GetCompanyUserContactInfoId(Uri companyUserId) => new(companyUserId.ToBaseUri(), nameof(CompanyUserContactInfo));

    #endregion
}
