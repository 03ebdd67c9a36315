/*
 * Holds per-user options within a client: an integer session timeout, nullable permission and
 * feature flags, Uri references for transcription format, default location and default document
 * type, and an email verification policy.
 */
namespace Solridex.ShadowSync.Model
{
    public class ClientUserSettings
    {
        public int? SessionTimeout { get; set; }
        public bool? CanSaveMobilePassword { get; set; }
        public bool? CanResumeMobileSession { get; set; }
        public bool? CanSaveInSyncPassword { get; set; }
        public bool? CanDictate { get; set; }
        public bool? CanAccessSearchAll { get; set; }
        public Uri? PreferredTranscriptionFormat { get; set; }
        public bool? RequiresAdditionalSignature { get; set; }
        public bool? CanViewComments { get; set; }
        public bool? CanOverrideCompletionPreventions { get; set; }
        /// <summary>
        /// The policy is a string here, while ClientSettings holds only the expiry, as a TimeSpan.
        /// </summary>
        public string? EmailVerificationPolicy { get; set; }
        public Uri? DefaultLocation { get; set; }
        public Uri? DefaultDocumentType { get; set; }
        public bool? IsMultispeakerDraftScribingEnabled { get; set; }
    }
}
