/*
 * Holds a company user's Uri Id and optional CompanyUser content, plus many optional Uri links.
 * The links lead to the user's clients, work items, transcription pool and its counts, password,
 * settings, transcription searches, previews, QA feedback counts, tickets and contact info. Every
 * link is nullable and separate from the others.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class CompanyUserContainer : IContainer<CompanyUser>
	{
		public Uri Id { get; set; }
		public CompanyUser? Content { get; set; }
		public Uri? ClientsURL { get; set; }
		public Uri? WorkItemsURL { get; set; }
		public Uri? IncomingPackagesURL { get; set; }
		public Uri? CompanyURL { get; set; }
		public Uri? TranscriptionPoolURL { get; set; }
		public Uri? TranscriptionPoolCountsURL { get; set; }
		public Uri? PasswordURL { get; set; }
		public Uri? CheckoutWorkItemURL { get; set; }
		public Uri? SettingsURL { get; set; }
		public Uri? TranscriptionsSearchURL { get; set; }
		public Uri? TranscriptionLogSearchURL { get; set; }
		public Uri? TranscriptionPreviewsURL { get; set; }
		public Uri? QAFeedbackCountsURL { get; set; }
		public Uri? TicketsURL { get; set; }
		public Uri? ContactInfoURL { get; set; }
	}
}
