/*
 * Holds company-level user permissions and limits: nullable feature flags, caps on local work
 * items, a QA level, an email verification expiry and policy, and a site id with its key.
 */
using System.Security;

namespace Solridex.ShadowSync.Model
{
    public class CompanyUserSettings
    {
        public bool? CanEditPatient { get; set; }
        public bool? CanUploadContent { get; set; }
        public bool? CanCreateNewTranscriptions { get; set; }
        public bool? CanAddAssociates { get; set; }
        public bool? CanViewPool { get; set; }
        public bool? CanViewPriorTranscriptions { get; set; }
        public bool? CanPrint { get; set; }
        public bool? ShowFinalCounts { get; set; }
        public bool? CanCheckForNewDictations { get; set; }
        /// <summary>
        /// There are two separate caps, one for all local work items and one for incomplete ones,
        /// and nothing here checks that the second stays within the first.
        /// </summary>
        public int? MaximumLocalWorkItemCount { get; set; }
        public int? MaximumIncompleteLocalWorkItemCount { get; set; }
        public int? QALevel { get; set; }
        public TimeSpan? EmailVerificationExpiration { get; set; }
        public string? EmailVerificationPolicy { get; set; }
        public string? BenchmarkKBSiteID { get; set; }
        /// <summary>
        /// The key is a System.Security.SecureString, which is disposable and exposes no readable
        /// string, so reading its value takes explicit marshaling.
        /// </summary>
        public SecureString? BenchmarkKBSiteKey { get; set; }
        public bool? QualifiedTextPaymentEnabled { get; set; }
        public bool? CanViewSTTDraft { get; set; }
        public bool? DisableCopyPasteInInScribe { get; set; }
        public bool? CanReProcessInstaNote { get; set; }
        public bool? CanAccessHighlightMedicalTerms { get; set; }
        public bool? CanAccessHighlightPHITerms { get; set; }
    }
}
