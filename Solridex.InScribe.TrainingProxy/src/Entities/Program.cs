/*
 * Gathers a whole data set under one Id and name. It holds lists of entities such as lessons,
 * document types, templates, patient records, tags and pool work items. It also holds single
 * objects for the company, its user, the user's settings, support information and password rules.
 * Every member is a nullable auto-property with no logic, so a list may be absent as well as
 * empty. Nothing here checks that the entries refer to each other consistently.
 */
namespace Solridex.InScribe.TrainingProxy.Entities;

public class Program
{
    public Uri? Id { get; set; }
    public string? Name { get; set; }
    public List<Lesson>? Lessons { get; set; }
    public List<Client>? Clients { get; set; }
    public List<DocumentType>? DocumentTypes { get; set; }
    public List<Location>? Locations { get; set; }
    public List<Author>? Authors { get; set; }
    public List<HeaderConfigurationContainer>? HeaderConfigurations { get; set; }
    public List<ClientLabels>? ClientLabels { get; set; }
    public List<ClientSettings>? ClientSettings { get; set; }
    public List<CompanyClientRelationship>? CompanyClientRelationships { get; set; }
    public List<AuthorSettings>? AuthorSettings { get; set; }
    public List<DocumentTypeSettings>? DocumentTypeSettings { get; set; }
    public CompanyUser? CompanyUser { get; set; }
    public Company? Company { get; set; }
    public CompanyUserSettings? CompanyUserSettings { get; set; }
    public CompanySupportInformation? CompanySupportInformation { get; set; }
    public CompanyPasswordComplexitySettings? PasswordComplexitySettings { get; set; }
    public List<ClientDocumentTypeGroup>? DocumentTypeGroups { get; set; }
    public List<ClientUserDictationTemplate>? ClientUserDictationTemplates { get; set; }
    public List<ClientUserDocumentTemplate>? ClientUserDocumentTemplates { get; set; }
    public List<ClientTemplateContent>? TemplateContentItems { get; set; }
    public List<CDAOptions>? CDAOptions { get; set; }
    /// <summary>
    /// Patients, visits and orders are kept in three flat lists, while ArtifactSearchRow combines
    /// one of each into a single search result.
    /// </summary>
    public List<ClientPatient>? Patients { get; set; }
    public List<ClientPatientVisit>? PatientVisits { get; set; }
    public List<ClientPatientOrder>? PatientOrders { get; set; }
    public List<ClientAssociate>? Associates { get; set; }
    public List<ClientAssociateType>? AssociateTypes { get; set; }
    public List<TranscriptionTag>? TranscriptionTags { get; set; }
    public List<WorkItem>? PoolItems { get; set; }
    public List<AddressConfiguration>? ClientAddressConfigurations { get; set; }
}
