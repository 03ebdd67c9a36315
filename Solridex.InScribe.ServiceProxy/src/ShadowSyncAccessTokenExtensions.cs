/*
 * Converts a ShadowSync access token into an OAuth session token, and throws
 * InvalidOperationException if the token, its access token or its user endpoint is null.
 */
using System;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.ShadowSync.OAuth2;

namespace Solridex.InScribe.ServiceProxy
{
    public static class ShadowSyncAccessTokenExtensions
    {
        public static OAuthSessionToken ToSessionToken(this ShadowSyncAccessToken token)
        {
            if (token is null) {
                throw new InvalidOperationException("token was null");
            }

            var accessToken = token.AccessToken;

            if (accessToken is null) {
                throw new InvalidOperationException("Access Token was null");
            }

            var userEndpoint = token.UserEndpoint;

            if (userEndpoint is null) {
                throw new InvalidOperationException("User Endpoint was null");
            }

            var refreshToken = token.RefreshToken;

            // Only a token with a refresh token gets an expiry. It is now plus ExpiresIn seconds,
            // so 3600 means one hour from now, and it is one hour from now when ExpiresIn is
            // absent.
            if (refreshToken is not null) {
                DateTimeOffset expires;
                if (token.ExpiresIn is var expiresIn and not null) {
                    expires = DateTimeOffset.Now.AddSeconds(expiresIn.GetValueOrDefault());
                } else {
                    expires = DateTimeOffset.Now.AddHours(1);
                }

                return new OAuthSessionToken(
                    userEndpoint,
                    accessToken,
                    refreshToken,
                    expires);
            } else {
                // Without a refresh token, the session token is built with no expiry time.
                return new OAuthSessionToken(
                    userEndpoint,
                    accessToken);
            }
        }
    }
}
