/*
 * Holds a company's Uri Id and optional Company content. It also carries optional links to
 * password rules, QA programs, clients and support information.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class CompanyContainer : IContainer<Company>
	{
		public Uri Id { get; set; }
		public Company? Content { get; set; }
		public Uri? PasswordComplexitySettingsURL { get; set; }
		public Uri? QAProgramsURL { get; set; }
		public Uri? ClientsURL { get; set; }
		public Uri? SupportInformationURL { get; set; }
	}
}
