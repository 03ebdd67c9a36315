/*
 * Validates an OpenID Connect id_token. It first reads the token without validating it to get the
 * key id, then asks the callback for the matching public key, the audience, the issuer and the
 * nonce. Next it runs the JWT handler's signature and lifetime checks, plus the audience and
 * issuer checks when those values are given. Finally it compares the nonce itself. Every failure,
 * including any exception, is returned as a Failure with a reason string instead of being thrown.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using Solridex.OAuth2.OpenId;

namespace Solridex.OAuth2.Validation {
    public abstract class OpenIdTokenValidationResult {
        public sealed class Success : OpenIdTokenValidationResult {
            public JwtSecurityToken JwtSecurityToken { get; }

            public Success(JwtSecurityToken jwtSecurityToken) {
                JwtSecurityToken = jwtSecurityToken;
            }
        }

        public sealed class Failure : OpenIdTokenValidationResult {
            public string Reason { get; }

            public Failure(string reason) {
                Reason = reason;
            }
        }
    }
    public static class OpenIdTokenValidator {
        /// <summary>
        /// A single handler instance shared by all calls to ValidateAsync.
        /// </summary>
        private static JwtSecurityTokenHandler privateJWSTokenHandler = new JwtSecurityTokenHandler();

        /// <summary>
        /// Applies OpenId Connect token validation
        /// </summary>
        public static async Task<OpenIdTokenValidationResult> ValidateAsync(IOpenIdAccessToken token, IOpenIdTokenValidatorCallback callback) {
            try {
                string idToken = token.IdToken;
                JwtSecurityToken jsonWebToken;
                try {
                    // This first read only parses the token to get its header; nothing is verified
                    // yet.
                    jsonWebToken = privateJWSTokenHandler.ReadJwtToken(idToken);
                } catch (Exception ex) {

                    return new OpenIdTokenValidationResult.Failure($"Unable to parse id_token into {typeof(JwtSecurityToken).Name}: {ex}");
                }

                string keyId = jsonWebToken.Header.Kid;
                // An empty kid header is passed to the callback as null, so the callback sees a
                // single value meaning "no key id".
                if (keyId == string.Empty) {
                    keyId = null;
                }
                SecurityKey securityKey = await callback.GetPublicSigningKeyAsync(keyId);
                if (securityKey == null) {
                    return new OpenIdTokenValidationResult.Failure("Callback did not return a public signing key.");
                }
                string audience = callback.GetAudience();
                string issuer = callback.GetIssuer();
                string nonce = callback.GetNonce();

                // Audience and issuer are checked only when the callback returns a non-null value
                // for them; signature and lifetime are always checked.
                TokenValidationParameters validationParameters = new TokenValidationParameters {
                    RequireSignedTokens = true,
                    ValidateIssuerSigningKey = true,
                    IssuerSigningKey = securityKey,
                    ValidateAudience = (audience != null),
                    ValidAudience = audience,
                    ValidateIssuer = (issuer != null),
                    ValidIssuer = issuer,
                    ValidateTokenReplay = true,
                    ValidateLifetime = true
                };

                SecurityToken validatedToken;
                try {
                    privateJWSTokenHandler.ValidateToken(idToken, validationParameters, out validatedToken);
                } catch (Exception ex) {
                    return new OpenIdTokenValidationResult.Failure($"Built-in validation failed: {ex}");
                }
                if (!(validatedToken is JwtSecurityToken validatedJwt)) {
                    return new OpenIdTokenValidationResult.Failure("Token validation produced an unexpected token type: " + ((object)validatedToken).GetType().FullName + ".");
                }
                // Empty nonce values, both in the token and from the callback, count as absent.
                // Four cases follow: both absent succeeds, and both present and equal succeeds. An
                // expected nonce missing from the token fails, and a token nonce with none
                // expected also fails.
                string tokenNonce = validatedJwt.Payload?.Nonce;
                if (String.IsNullOrEmpty(tokenNonce)) {
                    tokenNonce = null;
                }
                if (!String.IsNullOrEmpty(nonce)) {
                    if (tokenNonce == null) {
                        return new OpenIdTokenValidationResult.Failure("Token did not contain a nonce claim.");
                    }
                    if (!string.Equals(nonce, tokenNonce, StringComparison.Ordinal)) {
                        return new OpenIdTokenValidationResult.Failure("Nonce did not match.");
                    }
                } else if (tokenNonce != null) {
                    return new OpenIdTokenValidationResult.Failure("Token contained a nonce claim, but the expected nonce was not provided.");
                }
                return new OpenIdTokenValidationResult.Success(validatedJwt);
            } catch (Exception ex) {
                return new OpenIdTokenValidationResult.Failure($"Exception during validation: {ex}");
            }
        }
    }
}
