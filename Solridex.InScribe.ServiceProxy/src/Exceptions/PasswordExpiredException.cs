/*
 * Signals an expired password and carries the password complexity settings that a new password
 * must meet, when those settings are known.
 */
using System;
using Solridex.ShadowSync.Model;

namespace Solridex.InScribe.ServiceProxy.Exceptions
{
	public class PasswordExpiredException : Exception
	{
		/// <summary>
		/// May be null, so a handler must not assume any rules are available.
		/// </summary>
		public PasswordComplexitySettings? PasswordComplexitySettings { get; private set; }

		/// <summary>
		/// The three constructors mirror the standard Exception constructors, each with the
		/// settings added as the final argument.
		/// </summary>
		public PasswordExpiredException(PasswordComplexitySettings? passwordComplexitySettings) : base()
		{
			PasswordComplexitySettings = passwordComplexitySettings;
		}

		public PasswordExpiredException(string message, PasswordComplexitySettings? passwordComplexitySettings) : base(message)
		{
			PasswordComplexitySettings = passwordComplexitySettings;
		}

		public PasswordExpiredException(string message, Exception innerException, PasswordComplexitySettings? passwordComplexitySettings) : base(message, innerException)
		{
			PasswordComplexitySettings = passwordComplexitySettings;
		}
	}
}
