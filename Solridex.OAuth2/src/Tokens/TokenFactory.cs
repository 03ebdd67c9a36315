/*
 * Builds and signs a JWT from TokenParameters with the System.IdentityModel JWT library, after
 * checking that the issuer, subject, audience, authentication time and expiration time are all
 * set. The token always carries sub and auth_time, and optionally jti, nonce and non-blank custom
 * claims. The iss, aud, nbf, exp and iat values are set through the payload.
 */
using Solridex.Core;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.IdentityModel.Tokens.Jwt;

namespace Solridex.OAuth2.Tokens
{
    /// <summary>
    /// A static factory class that can generate and sign JWTs
    /// </summary>
    public static class TokenFactory
    {
        /// <summary>
        /// Generates a signed JWT
        /// </summary>
        /// <param name="parameters">The token parameters</param>
        /// <param name="signingCredentials">The signing credentials to use</param>
        /// <returns>A <see cref="string"/> containing the signed token</returns>
        public static string GenerateToken(TokenParameters parameters,
                                           SigningCredentials signingCredentials)
        {
            // Checks run in order, and the first missing value throws InvalidOperationException.
            // The pattern matches also bind the times used below.
            if (parameters is null)
                throw new InvalidOperationException("Parameters are invalid");
            if (parameters.Issuer is null)
                throw new InvalidOperationException("Invalid Issuer");
            if (parameters.Subject is null)
                throw new InvalidOperationException("Invalid subject");
            if (parameters.Audience is null)
                throw new InvalidOperationException("Invalid audience");
            if (parameters.AuthenticationTime is not DateTimeOffset authTime)
                throw new InvalidOperationException("Missing authentication time");
            if (parameters.ExpirationTime is not DateTimeOffset expTime)
                throw new InvalidOperationException("Missing expiration time");
            // NotBeforeTime is optional, but when it is set the expiration may not be earlier;
            // equal times pass.
            if (parameters.NotBeforeTime is DateTimeOffset nbfTime && expTime  < nbfTime)
                throw new InvalidOperationException("Expiration precedes not before time");

            // auth_time is written as Unix seconds with an Integer64 value type, so
            // 1970-01-01T00:01:00Z becomes "60".
            var claims = new List<Claim>
            {
                new Claim(JwtRegisteredClaimNames.Sub, parameters.Subject),
                new Claim(JwtRegisteredClaimNames.AuthTime, authTime.ToUnixTimeSeconds().ToString(), ClaimValueTypes.Integer64),
            };

            if (parameters.JwtId is not null)
                claims.Add(new Claim(JwtRegisteredClaimNames.Jti, parameters.JwtId));

            if (parameters.Nonce is not null)
                claims.Add(new Claim(JwtRegisteredClaimNames.Nonce, parameters.Nonce));

            // Add any custom claims, skipping blank or null ones
            foreach (var kvp in parameters.CustomClaims)
            {
                var key = kvp.Key;
                var value = kvp.Value;

                // Custom claims whose key or value is empty or whitespace are skipped without
                // error.
                if (key is not null && value is not null && !string.IsNullOrWhiteSpace(key) && !string.IsNullOrWhiteSpace(value))
                    claims.Add(new Claim(key, value));
            }

            var header = new JwtHeader(signingCredentials);
            // The JwtPayload arguments are issuer, audience, claims, not-before, expires and
            // issued-at, so the authentication time also becomes the iat claim. All times are
            // passed as UTC DateTime values.
            var payload = new JwtPayload(parameters.Issuer,
                                         parameters.Audience,
                                         claims,
                                         parameters.NotBeforeTime.MapValueOrDefault(i => i.UtcDateTime),
                                         expTime.UtcDateTime,
                                         authTime.UtcDateTime);

            var token = new JwtSecurityToken(header, payload);
            var handler = new JwtSecurityTokenHandler();
            // WriteToken signs with the header's credentials and returns the compact,
            // dot-separated JWT string.
            return handler.WriteToken(token);
        }
    }
}
