/*
 * Checks an access token received from a token endpoint against expectations supplied by a
 * callback. It requires a non-empty access token, a token type equal to bearer ignoring case, and
 * a non-null expected scope list. When the callback asks for all scopes and the token lists
 * scopes, each expected scope must appear among the token's, again ignoring case. Any exception is
 * caught and returned as a Failure carrying the exception text.
 */
namespace Solridex.OAuth2.Validation
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using static TokenResponseValidationResult;

    public static class TokenResponseValidator
    {
        public static async Task<TokenResponseValidationResult> ValidateAsync(IAccessToken token, ITokenResponseValidatorCallback callback)
        {
            try
            {
                if (String.IsNullOrEmpty(token.AccessToken))
                {
                    return new Failure("Callback did not return an access token");
                }

                if (!string.Equals(token.TokenType, "bearer", StringComparison.OrdinalIgnoreCase))
                {
                    return new Failure("Callback did not return a token type");
                }

                var callbackScopes = await callback.GetScopesAsync();
                if (callbackScopes is null)
                {
                    return new Failure("Callback did not return any expected scopes");
                }

                var tokenScopes = token.Scopes;
                if (tokenScopes is not null)
                {
                    if (callback.ShouldRequireAllScopes)
                    {
                        // For example, expected [Read] against token scopes [read, write] passes,
                        // while expected [read, admin] fails.
                        bool containsAllScopes = callbackScopes.All(r => tokenScopes.Any(t => string.Equals(t, r, StringComparison.OrdinalIgnoreCase)));
                        if (!containsAllScopes)
                        {
                            // Aggregate joins the scopes with commas for the message.
                            var receivedScopes = tokenScopes.Aggregate((i, j) => i + ", " + j);
                            var grantedScopes = callbackScopes.Aggregate((i, j) => i + ", " + j);
                            return new Failure("Token did not return all required scopes. Received: " + receivedScopes + ", Requested: " + grantedScopes);
                        }
                    }
                }

                // When the token lists no scopes, the expected scopes are reported as the
                // validated ones instead.
                return new Success(tokenScopes ?? callbackScopes);
            }
            catch (Exception ex)
            {
                return new Failure($"Exception during validation: {ex}");
            }
        }
    }
}
