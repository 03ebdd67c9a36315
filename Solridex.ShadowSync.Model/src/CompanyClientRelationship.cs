/*
 * Holds settings for one company-client pairing: an integer count of status levels, an automatic
 * dictation check-in interval as a TimeSpan, and nullable flags covering correction, feedback,
 * local work, QA ordering, associates and primary-company status.
 */
namespace Solridex.ShadowSync.Model
{
    public class CompanyClientRelationship
    {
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
    }
}
