/*
 * Pairs a company-client relationship's Uri Id with its optional CompanyClientRelationship
 * content.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class CompanyClientRelationshipContainer : IContainer<CompanyClientRelationship>
	{
		public Uri Id { get; set; }
		public CompanyClientRelationship? Content { get; set; }
	}
}
