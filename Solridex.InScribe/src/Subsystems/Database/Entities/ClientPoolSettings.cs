/*
 * Per-client pool options, mostly tri-state flags where each bool? can be true, false or null for
 * not set; the class applies no defaults of its own.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class ClientPoolSettings
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public bool? QAIsOptional{ get; set; }
		
		/// <summary>
		/// QAPercent is an unrestricted int?, and nothing here limits it to a 0 to 100 range.
		/// </summary>
		public int? QAPercent{ get; set; }
		
		public bool? CanCorrect{ get; set; }
		
		public bool? CanChooseQALevel{ get; set; }
		
		public bool? CanDeliverToClient{ get; set; }

		public bool? CanViewPrior { get; set; }

		public bool? CanPrint { get; set; }

		public bool? MarkPriorAsQT{ get; set; }
		
		public bool? CanInvalidate{ get; set; }
		
		public Uri DefaultWorkflowOverride{ get; set; }
		
		public bool? AlwaysSearchForPatientRelatedArtifactsOnLoad{ get; set; }
		
		public bool? AlwaysShowSinglePatientArtifact{ get; set; }
		
		public bool? AlwaysShowSinglePatientRelatedArtifact{ get; set; }
		
		public bool? AlwaysLoadFirstPatientVisitArtifact{ get; set; }
		
		public bool? AlwaysShowSinglePatientArtifactFromAuthorListing{ get; set; }
	}
}
