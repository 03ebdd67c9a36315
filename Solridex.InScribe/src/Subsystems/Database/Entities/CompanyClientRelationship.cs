/*
 * Settings for how a company works with one client, kept as nullable counts, a check-in interval
 * and permission flags.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class CompanyClientRelationship
		: IEntity
	{
		public Uri Id{ get; set; }
		
		public int? StatusLevels{ get; set; }
		
		/// <summary>
		/// Stored as a TimeSpan?, so the interval carries its own unit, and null means none was
		/// given.
		/// </summary>
		public TimeSpan? AutomaticDictationCheckIn{ get; set; }
		
		public bool? MarkTextFromPriorTranscriptionAsQT{ get; set; }
		
		public bool? EnableRetrieveAndCorrect{ get; set; }
		
		public bool? EnableClientFeedback{ get; set; }
		
		public bool? CanKeepWorkLocal{ get; set; }
		
		public bool? QABeforeRelease{ get; set; }
		
		public bool? CanAddAssociates{ get; set; }
		
		public bool? QAIsOptional{ get; set; }

		public bool? IsClientPrimaryCompany{ get; set; }
	}
}
