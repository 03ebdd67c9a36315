namespace Solridex.OAuth2.CodeChallenges
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using Microsoft.AspNetCore.WebUtilities;

    /// <summary>
    /// Derives the PKCE code_challenge from a code_verifier for one code_challenge_method.
    /// </summary>
    public interface ICodeChallengeGenerator
    {
        string CodeChallengeMethod { get; }

        string GenerateCodeChallenge(string codeVerifier);
    }

    /// <summary>
    /// The PKCE methods of RFC 7636: "plain" and "S256". Method names are case-sensitive.
    /// </summary>
    public static class CodeChallengeFactory
    {
        /// <summary>
        /// Returns null for a null or unsupported method.
        /// </summary>
        public static ICodeChallengeGenerator CreateCodeChallengeGenerator(string codeChallengeMethod)
        {
            switch (codeChallengeMethod)
            {
                case PlainCodeChallengeGenerator.Method:
                    return new PlainCodeChallengeGenerator();
                case S256CodeChallengeGenerator.Method:
                    return new S256CodeChallengeGenerator();
                default:
                    return null;
            }
        }

        private sealed class PlainCodeChallengeGenerator : ICodeChallengeGenerator
        {
            public const string Method = "plain";

            public string CodeChallengeMethod => Method;

            public string GenerateCodeChallenge(string codeVerifier) => codeVerifier;
        }

        /// <summary>
        /// BASE64URL(SHA256(ASCII(code_verifier))), without padding.
        /// </summary>
        private sealed class S256CodeChallengeGenerator : ICodeChallengeGenerator
        {
            public const string Method = "S256";

            public string CodeChallengeMethod => Method;

            public string GenerateCodeChallenge(string codeVerifier)
            {
                var hash = SHA256.HashData(Encoding.ASCII.GetBytes(codeVerifier));
                return WebEncoders.Base64UrlEncode(hash);
            }
        }
    }
}
