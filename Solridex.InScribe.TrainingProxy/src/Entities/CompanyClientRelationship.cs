/*
 * Holds the settings of one company-client relationship: status levels, an automatic dictation
 * check-in interval, nullable switches for QA, feedback, local work and associates, and a client
 * link. Each flag is nullable, so a missing value stays distinct from false. Only its own URL is
 * derived, converted from Id and cached on first read.
 */
using Solridex.InScribe.TrainingProxy.Extensions;
namespace Solridex.InScribe.TrainingProxy.Entities;

public class CompanyClientRelationship
{
    private Uri? _CompanyClientRelationshipURL;

    public Uri? Id { get; set; }
    public int? StatusLevels { get; set; }
    public TimeSpan? AutomaticDictationCheckIn { get; set; }
    public bool? MarkTextFromPriorTranscriptionAsQT { get; set; }
    public bool? EnableRetrieveAndCorrect { get; set; }
    public bool? EnableClientFeedback { get; set; }
    public bool? CanKeepWorkLocal { get; set; }
    public bool? QABeforeRelease { get; set; }
    public bool? CanAddAssociates { get; set; }
    public bool? QAIsOptional { get; set; }
    public bool? IsClientPrimaryCompany { get; set; }

    public Uri? Client { get; set; }

    public Uri? CompanyClientRelationshipURL
    {
        get
        {
            if (_CompanyClientRelationshipURL == null)
            {
                _CompanyClientRelationshipURL = Id!.ToLocationUri();
            }
            return _CompanyClientRelationshipURL;
        }
        set
        {
            _CompanyClientRelationshipURL = value!;
        }
    }
}
