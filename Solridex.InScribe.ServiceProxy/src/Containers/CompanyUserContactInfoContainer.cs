/*
 * Pairs a company user's contact info Uri Id with its content and an optional email verification
 * link.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class CompanyUserContactInfoContainer : IContainer<CompanyUserContactInfo>
	{
		public Uri Id { get; set; }
		public CompanyUserContactInfo? Content { get; set; }
		public Uri? EmailVerificationURL { get; set; }
	}
}
