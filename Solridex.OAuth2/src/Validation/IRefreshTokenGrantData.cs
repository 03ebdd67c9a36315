using System;
using System.Collections.Generic;

namespace Solridex.OAuth2.Validation
{
    public interface IRefreshTokenGrantData
    {
        /// <summary>
        /// The refresh token that was issued to the client.
        /// </summary>
        string RefreshToken
        {
            get;
            // Settable so that a refresh can swap in a newly issued token on the same grant
            // record.
            set;
        }

        /// <summary>
        /// Date of when the refresh token will expire.
        /// </summary>
        DateTimeOffset ExpirationDate
        {
            // After this moment the refresh token must be refused.
            get;
        }

        /// <summary>
        /// Scopes that are stored as part of the refresh token.
        /// </summary>
        List<string> Scopes
        {
            get;
        }
    }
}
