/*
 * Holds pool-level settings. These are QA flags and a percentage, correction, delivery, viewing,
 * invalidation and print permissions, an optional Uri that overrides the default workflow, and
 * several flags about loading and showing artifacts. Every flag is nullable, so an unset setting
 * stays null.
 */
using System;

namespace Solridex.ShadowSync.Model
{
	public class PoolSettings
	{
		public bool? QAIsOptional { get; set; }
		/// <summary>
		/// A plain integer, and no range such as 0 to 100 is enforced here.
		/// </summary>
		public int? QAPercent { get; set; }
		public bool? CanCorrect { get; set; }
		public bool? CanChooseQALevel { get; set; }
		public bool? CanDeliverToClient { get; set; }
		public bool? CanViewPrior { get; set; }
		public bool? MarkPriorAsQT { get; set; }
		public bool? CanInvalidate { get; set; }
		/// <summary>
		/// A null value means no override was given.
		/// </summary>
		public Uri DefaultWorkflowOverride { get; set; }
		public bool? AlwaysSearchForPatientRelatedArtifactsOnLoad { get; set; }
		public bool? AlwaysShowSinglePatientArtifact { get; set; }
		public bool? AlwaysShowSinglePatientRelatedArtifact { get; set; }
		public bool? AlwaysLoadFirstPatientVisitArtifact { get; set; }
		public bool? AlwaysShowSinglePatientArtifactFromAuthorListing { get; set; }
		public bool? CanPrint { get; set; }
	}
}
