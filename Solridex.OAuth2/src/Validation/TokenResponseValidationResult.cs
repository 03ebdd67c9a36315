/*
 * Closed result of validating a token response: the protected constructor and two sealed nested
 * cases mean a result is either Success with the accepted scopes or Failure with a reason.
 */
namespace Solridex.OAuth2.Validation
{
    using System.Collections.Generic;

    public abstract class TokenResponseValidationResult
    {
        protected TokenResponseValidationResult()
        {
        }

        public sealed class Success : TokenResponseValidationResult
        {
            public Success(List<string> validatedScopes)
            {
                ValidatedScopes = validatedScopes;
            }

            public List<string> ValidatedScopes { get; }
        }

        public sealed class Failure : TokenResponseValidationResult
        {
            public Failure(string reason)
            {
                Reason = reason;
            }

            public string Reason { get; }
        }
    }
}
