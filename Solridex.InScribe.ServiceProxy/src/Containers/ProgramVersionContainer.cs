using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a program version's Uri Id with its optional ProgramVersion content and optional
	/// program and download links.
	/// </summary>
	public class ProgramVersionContainer : IContainer<ProgramVersion>
	{
		public Uri Id { get; set; }
		public ProgramVersion? Content { get; set; }
		public Uri? ProgramURL { get; set; }
		public Uri? DownloadURL { get; set; }
	}
}
