/*
 * Per-user company settings: local work-item limits, permission switches, an optional QA level,
 * email verification settings and Uri links to editor, feedback, knowledge-base and software
 * resources. Unlike the client settings classes, most values here are non-nullable, so an unset
 * bool reads as false and an unset int reads as 0.
 */
using System;
using System.Security;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class CompanyUserSettings
		: IEntity
	{
		public Uri Id{ get; set; }
		
		/// <summary>
		/// These limits default to 0 when never assigned, and nothing here gives 0 a special
		/// meaning or rejects negative values.
		/// </summary>
		public int MaximumLocalWorkItemCount{ get; set; }
		
		public int MaximumIncompleteLocalWorkItemCount{ get; set; }
		
		public bool CanEditPatient{ get; set; }
		
		public bool CanUploadContent{ get; set; }
		
		public bool CanCreateNewTranscriptions{ get; set; }
		
		public bool CanAddAssociates{ get; set; }
		
		public bool CanViewPool{ get; set; }
		
		public bool CanViewPriorTranscriptions{ get; set; }
		
		public int? QALevel{ get; set; }
		
		public bool ShowFinalCounts{ get; set; }
		
		public bool CanCheckForNewDictations{ get; set; }
		
		public int EmailExpirationMinutes{ get; set; }
		
		public string EmailVerificationPolicy{ get; set; }
		
		public Uri EmailVerificationStatusURL{ get; set; }
		
		public Uri EditorURL{ get; set; }
		
		public Uri BenchmarkKBInformationURL{ get; set; }
		
		public Uri FeedbackURL{ get; set; }
		
		public Uri KnowledgeBaseURL{ get; set; }
		
		public Uri SoftwareURL{ get; set; }
		
		public string BenchmarkKBSiteID{ get; set; }
		
		/// <summary>
		/// A SecureString keeps the key out of an ordinary managed string. Reading it needs
		/// marshalling, and it implements IDisposable.
		/// </summary>
		public SecureString BenchmarkKBSiteKey{ get; set; }
		
		public Uri BenchmarkKBApiURL{ get; set; }
        
        public bool QualifiedTextPaymentEnabled{ get; set; }
        
        public bool CanViewSTTDraft{ get; set; }

        public bool DisableCopyPasteInInScribe { get; set; }

        public bool CanReProcessInstaNote { get; set; }

        public bool CanAccessHighlightMedicalTerms { get; set; }

        public bool CanAccessHighlightPHITerms { get; set; }
    }
}
