using System;

namespace Solridex.InScribe.ServiceProxy.Data
{
	/// <summary>
	/// Holds a Bearer session token along with the user Uri it belongs to.
	/// </summary>
	public class OAuthSessionToken : ISessionToken
	{
		public SessionTokenType TokenType => SessionTokenType.Bearer;

		public string Token { get; private set; }

		public string? RefreshToken { get; private set; }

		public DateTimeOffset ExpirationDate { get; private set; }

		public Uri UserURL { get; private set; }

		/// <summary>
		/// With no refresh token, ExpirationDate is set to DateTimeOffset.MaxValue, so the token
		/// never reaches its expiry date, and RefreshToken stays null.
		/// </summary>
		public OAuthSessionToken(Uri userURL, string token)
		{
			UserURL = userURL;
			Token = token;
			ExpirationDate = DateTimeOffset.MaxValue;
		}

		/// <summary>
		/// Used when the token comes with a refresh token and a real expiry time.
		/// </summary>
		public OAuthSessionToken(Uri userURL, string token, string refreshToken, DateTimeOffset expirationDate)
		{
			UserURL = userURL;
			Token = token;
			RefreshToken = refreshToken;
			ExpirationDate = expirationDate;
		}
	}
}
