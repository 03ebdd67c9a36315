/*
 * Represents the outcome of an access token request as one of three nested cases. A success
 * carries the token and its extension parameters, an error carries a token holding the error
 * fields, and a failure carries only a reason string. Callers tell the cases apart by type test,
 * and a bare token converts implicitly to the success case.
 */
namespace Solridex.OAuth2
{
    using System.Collections.Generic;

    public abstract class AccessTokenResult<TAccessToken>
        where TAccessToken : IAccessToken
    {
        public class Success : AccessTokenResult<TAccessToken>
        {
            public Success(TAccessToken accessToken, Dictionary<string, string>? extensionParameters)
            {
                AccessToken = accessToken;
                // A null map becomes an empty dictionary, so ExtensionParameters is never null.
                ExtensionParameters = extensionParameters ?? new Dictionary<string, string>();
            }

            public TAccessToken AccessToken { get; }

            public IReadOnlyDictionary<string, string> ExtensionParameters { get; }
        }

        public class Error : AccessTokenResult<TAccessToken>
        {
            public Error(TAccessToken errorAccessToken)
            {
                ErrorAccessToken = errorAccessToken;
            }

            public TAccessToken ErrorAccessToken { get; }
        }

        public class Failure : AccessTokenResult<TAccessToken>
        {
            public Failure(string reason)
            {
                Reason = reason;
            }

            public string Reason { get; }
        }

        /// <summary>
        /// Lets a method that returns this result type return a plain token, which is wrapped as a
        /// success with no extension parameters.
        /// </summary>
        public static implicit operator AccessTokenResult<TAccessToken>(TAccessToken successValue)
        {
            return new Success(successValue, null);
        }
    }
}
