using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a program's Uri Id with its optional Program content and an optional LastestVersionURL
	/// link.
	/// </summary>
	public class ProgramContainer : IContainer<Program>
	{
		public Uri Id { get; set; }
		public Program? Content { get; set; }
		public Uri? LastestVersionURL { get; set; }
	}
}
