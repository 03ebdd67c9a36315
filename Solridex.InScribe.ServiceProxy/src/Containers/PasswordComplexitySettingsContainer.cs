using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Containers
{
	/// <summary>
	/// Pairs a password complexity settings resource's Uri Id with its optional
	/// PasswordComplexitySettings content.
	/// </summary>
	public class PasswordComplexitySettingsContainer : IContainer<PasswordComplexitySettings>
	{
		public Uri Id { get; set; }
		public PasswordComplexitySettings? Content { get; set; }
	}
}
