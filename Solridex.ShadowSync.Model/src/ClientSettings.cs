/*
 * Holds client-wide options: nullable feature flags, Uri references for transcription format,
 * workflow type, default document type and default location, and an email verification expiry as a
 * TimeSpan.
 */
namespace Solridex.ShadowSync.Model
{
    public class ClientSettings
    {
        /// <summary>
        /// CanSaveMobilePassword, CanSaveInSyncPassword and the Uri defaults recur on
        /// ClientUserSettings under the same names and types.
        /// </summary>
        public bool? CanSaveMobilePassword { get; set; }
        public bool? CanSaveInSyncPassword { get; set; }
        public Uri? PreferredTranscriptionFormat { get; set; }
        public bool? UseProblemList { get; set; }
        public Uri? WorkflowType { get; set; }
        public bool? IsBenchmarkKBEnabled { get; set; }
        public bool? ShowCommentOnCopy { get; set; }
        public bool? CanSaveInSyncDictations { get; set; }
        public Uri? DefaultDocumentType { get; set; }
        public Uri? DefaultLocation { get; set; }
        public TimeSpan? EmailVerificationExpiration { get; set; }
        public bool? MatchDocumentTypeOnAppend { get; set; }
        public bool? CanAccessCodingMessages { get; set; }
        public bool? IsGenAIEnabled { get; set; }
    }
}
