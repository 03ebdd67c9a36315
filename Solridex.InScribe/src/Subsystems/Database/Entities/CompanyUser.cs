/*
 * A company user's identity and contact fields, plus Uri links to the collections and views open
 * to that user, such as clients, pool, work items, searches, tickets and settings.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
	public class CompanyUser
		: IEntity
	{
		
		public Uri ClientsURL{ get; set; }
		
		public Uri CompanyURL{ get; set; }
		
		public Uri TranscriptionPoolURL{ get; set; }
		
		public Uri TranscriptionPoolCountsURL{ get; set; }
		
		public Uri WorkItemsURL{ get; set; }
		
		public Uri IncomingPackagesURL{ get; set; }
		
		public Uri CheckoutWorkItemsURL{ get; set; }
		
		public Uri TranscriptionsSearchURL{ get; set; }
		
		public Uri TranscriptionLogSearchURL{ get; set; }
		
		public Uri TranscriptionPreviewsURL{ get; set; }
		
		public Uri QAFeedbackCountsURL{ get; set; }
		
		public Uri TicketsURL{ get; set; }

		public Uri Id { get; set; }

		public string UserName { get; set; }

		/// <summary>
		/// UserId is a non-nullable int, so an unassigned instance reports 0 rather than null,
		/// unlike the Uri Id.
		/// </summary>
		public int UserId { get; set; }

		public string FirstName { get; set; }

		public string MiddleName { get; set; }

		public string LastName { get; set; }

		public string Email { get; set; }

		public string Phone1 { get; set; }

		public string Phone2 { get; set; }

		public Uri SettingsURL { get; set; }

		public Uri ContactInfoURL { get; set; }
	}
}
