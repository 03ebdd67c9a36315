using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Holds a company user's settings: a Uri Id, optional CompanyUserSettings content, and
	/// optional links to the editor, feedback, knowledge base, software and benchmark KB resources.
	/// </summary>
	public class CompanyUserSettingsContainer : IContainer<CompanyUserSettings>
	{
		public Uri Id { get; set; }
		public CompanyUserSettings? Content { get; set; }
		public Uri? EditorURL { get; set; }
		public Uri? BenchmarkKBInformationURL { get; set; }
		public Uri? FeedbackURL { get; set; }
		public Uri? KnowledgeBaseURL { get; set; }
		public Uri? SoftwareURL { get; set; }
		public Uri? BenchmarkKBApiURL { get; set; }
	}
}
