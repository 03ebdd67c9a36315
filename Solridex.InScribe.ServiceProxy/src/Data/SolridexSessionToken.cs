using System;

namespace Solridex.InScribe.ServiceProxy.Data
{
	/// <summary>
	/// Session token sent under the "SolridexSession" authentication scheme.
	/// </summary>
	public class SolridexSessionToken : ISessionToken
	{
		/// <summary>
		/// Fixed type, so ToAuthenticationScheme maps this token to "SolridexSession".
		/// </summary>
		public SessionTokenType TokenType => SessionTokenType.Solridex;
		public string Token { get; private set; }

		public Uri UserURL { get; private set; }

		public SolridexSessionToken(Uri userURL, string token)
		{
			UserURL = userURL;
			Token = token;
		}
	}
}
