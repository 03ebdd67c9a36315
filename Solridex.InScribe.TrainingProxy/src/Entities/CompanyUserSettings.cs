/*
 * Holds a company user's settings: local work item limits, permission switches, a QA level, email
 * expiration and verification values, and links to the editor, knowledge base, feedback and
 * software resources. Except for QALevel and the links, the values are non-nullable, so unset ones
 * read as 0 or false.
 */
namespace Solridex.InScribe.TrainingProxy.Entities;

public class CompanyUserSettings
{
    public Uri? Id { get; set; }
    public int MaximumLocalWorkItemCount { get; set; }
    public int MaximumIncompleteLocalWorkItemCount { get; set; }
    public bool CanEditPatient { get; set; }
    public bool CanCreateNewTranscriptions { get; set; }
    public bool CanAddAssociates { get; set; }
    public bool CanViewPool { get; set; }
    public bool CanViewPriorTranscriptions { get; set; }
    public int? QALevel { get; set; }
    public bool ShowFinalCounts { get; set; }
    public bool CanCheckForNewDictations { get; set; }
    public int EmailExpirationMinutes { get; set; }
    public int EmailVerificationPolicy { get; set; }

    public Uri? EditorURL { get; set; }
    public Uri? BenchmarkKBInformationURL { get; set; }
    public Uri? FeedbackURL { get; set; }
    public Uri? KnowledgeBaseURL { get; set; }
    public Uri? SoftwareURL { get; set; }
}
