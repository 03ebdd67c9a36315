/*
 * Immutable holder for an accepted authorization request: the redirect target, the allowed scopes,
 * and the optional code challenge with its method, all set once in the constructor.
 */
namespace Solridex.OAuth2.Validation
{
    using System;
    using System.Collections.Generic;

    public class ValidatedOAuth2RequestData
    {
        public ValidatedOAuth2RequestData(Uri redirect, List<string> validScopes, string? codeChallengeMethod, string? codeChallenge)
        {
            Redirect = redirect;
            ValidScopes = validScopes;
            CodeChallengeMethod = codeChallengeMethod;
            CodeChallenge = codeChallenge;
        }

        public Uri Redirect { get; }

        public List<string> ValidScopes { get; }

        public string? CodeChallengeMethod { get; }

        public string? CodeChallenge { get; }
    }
}
