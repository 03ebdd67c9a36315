/*
 * Maps each SessionTokenType to the authentication scheme name sent with the token.
 */
using System;

namespace Solridex.InScribe.ServiceProxy.Data
{
	public static class SessionTokenTypeExtensions
	{
		public static string ToAuthenticationScheme(this SessionTokenType tokenType)
		{
			switch (tokenType)
			{
				case SessionTokenType.Solridex:
					return "SolridexSession";
				case SessionTokenType.Bearer:
					return "Bearer";
				// Any other value, such as an integer cast to the enum, throws instead of
				// producing a scheme.
				default:
					throw new InvalidOperationException("Invalid token type");
			}
		}
	}
}
