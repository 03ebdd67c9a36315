/*
 * Pairs a dictation latents resource's Uri Id with its optional DictationLatents content.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	public class DictationLatentContainer : IContainer<DictationLatents>
	{
		public DictationLatents? Content { get; set; }
		public Uri Id { get; set; }
	}
}
