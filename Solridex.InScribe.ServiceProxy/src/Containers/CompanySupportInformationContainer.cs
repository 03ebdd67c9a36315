/*
 * Pairs company support information's Uri Id with its optional content and an optional support
 * notes link.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class CompanySupportInformationContainer : IContainer<CompanySupportInformation>
	{
		public Uri Id { get; set; }
		public CompanySupportInformation? Content { get; set; }
		public Uri? InScribeSupportNotesURL { get; set; }
	}
}
