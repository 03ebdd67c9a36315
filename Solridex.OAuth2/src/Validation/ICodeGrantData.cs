using Solridex.OAuth2.Flows.ClientCredential;
using System;
using System.Collections.Generic;

namespace Solridex.OAuth2.Validation
{
    /// <summary>
    /// The information needed to check a code grant token request.
    /// </summary>
    public interface ICodeGrantData
    {

        /// <summary>
        /// Redirect uri that will be compared against a potentially provided
        /// redirect URI <seealso cref="ICodeGrantTokenRequest"/>.
        /// </summary>
        Uri OriginalRedirectUri
        {
            // When the token request carries a redirect URI, it must equal this one.
            get;
        }

        /// <summary>
        /// Date of when the code will expire. Codes should
        /// not be used anymore after their expiration date.
        /// </summary>
        DateTimeOffset ExpirationDate
        {
            // After this moment the code must be refused, even if it was never used.
            get;
        }

        /// <summary>
        /// Scopes present in the original request. These should not change in the
        /// token request.
        /// </summary>
        List<string> Scopes
        {
            get;
        }

        /// <summary>
        /// The hash function that was used when generating the challenge. This
        /// can be null when a standard, or confidential flow is being used. Public
        /// clients should not be allowed to be null.
        /// </summary>
        string CodeChallengeMethod
        {
            // Null is allowed only for confidential clients; for a public client both this and
            // CodeChallenge must be set.
            get;
        }

        /// <summary>
        /// The code challenge that was generated. This can be null when a standard,
        /// or confidential flow is being used. Public clients should not be allowed
        /// to be null.
        /// </summary>
        string CodeChallenge
        {
            get;
        }
    }
}
