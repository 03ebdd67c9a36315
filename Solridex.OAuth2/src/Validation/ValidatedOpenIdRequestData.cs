/*
 * Immutable holder with the same four values, redirect target, allowed scopes and optional code
 * challenge with its method, each assigned once in the constructor and read-only afterwards.
 */
namespace Solridex.OAuth2.Validation
{
    using System;
    using System.Collections.Generic;

    public class ValidatedOpenIdRequestData
    {
        public ValidatedOpenIdRequestData(Uri redirect, List<string> validScopes, string? codeChallengeMethod, string? codeChallenge)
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
