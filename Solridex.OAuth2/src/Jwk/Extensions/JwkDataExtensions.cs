/*
 * Converts RSA keys between the JSON Web Key form, where each RSA component is a base64url string
 * keyed by its short JWK member name, and .NET RSAParameters byte arrays, and builds
 * Microsoft.IdentityModel signing objects from JWK data. Reading goes through
 * ExtractKeyTypeParameter, which looks up and decodes one component, and writing goes through
 * ExtractRSAParameter, which encodes one component. Both throw InvalidOperationException naming
 * the component that is absent. Building a SecurityKey or SigningCredentials accepts only an RSA
 * key type with the RS256 algorithm.
 */
using System;
using System.Security.Cryptography;
using Microsoft.IdentityModel.Tokens;

namespace Solridex.OAuth2.Jwk.Extensions {
    public static class JwkDataExtensions {
        /// <summary>
        /// JWK member names for RSA key components as defined by RFC 7518: n and e make up the
        /// public key, and the others are the private parts.
        /// </summary>
        private const string RSA_MODULUS = "n";
        private const string RSA_EXPONENT = "e";
        private const string RSA_D = "d";
        private const string RSA_DP = "dp";
        private const string RSA_DQ = "dq";
        private const string RSA_QI = "qi";
        private const string RSA_P = "p";
        private const string RSA_Q = "q";

        public static RSAParameters GetPublicRSAParameters(this JwkData jwk) {
            // KeyType is compared ordinally, so a lower-case "rsa" is rejected here.
            if (!string.Equals(jwk.KeyType, "RSA", StringComparison.Ordinal)) {
                throw new ArgumentException("JWK key type must be RSA instead of " + jwk.KeyType, "jwk");
            }

            byte[] modulus = jwk.ExtractKeyTypeParameter(RSA_MODULUS);
            byte[] exponent = jwk.ExtractKeyTypeParameter(RSA_EXPONENT);

            return new RSAParameters {
                Modulus = modulus,
                Exponent = exponent
            };
        }

        /// <summary>
        /// Reads all eight components of a private key. If any one is missing, for example in a
        /// public-only JWK that holds only n and e, the lookup for d throws before any
        /// RSAParameters is built.
        /// </summary>
        public static RSAParameters GetPrivateRSAParameters(this JwkData jwk) {
            byte[] modulus = jwk.ExtractKeyTypeParameter(RSA_MODULUS);
            byte[] exponent = jwk.ExtractKeyTypeParameter(RSA_EXPONENT);
            byte[] d = jwk.ExtractKeyTypeParameter(RSA_D);
            byte[] dp = jwk.ExtractKeyTypeParameter(RSA_DP);
            byte[] dq = jwk.ExtractKeyTypeParameter(RSA_DQ);
            byte[] qi = jwk.ExtractKeyTypeParameter(RSA_QI);
            byte[] p = jwk.ExtractKeyTypeParameter(RSA_P);
            byte[] q = jwk.ExtractKeyTypeParameter(RSA_Q);

            return new RSAParameters {
                D = d,
                DP = dp,
                DQ = dq,
                Exponent = exponent,
                InverseQ = qi,
                Modulus = modulus,
                P = p,
                Q = q
            };
        }


        /// <summary>
        /// Exports only e and n and always labels the key RS256. The nested initializer writes into
        /// the KeyTypeParameters instance that JwkData already holds, so that property must be
        /// non-null after construction.
        /// </summary>
        public static JwkData GetPublicJwkData(this RSAParameters rsa) {
            JwkData result = new JwkData {
                KeyType = "RSA",
                Algorithm = "RS256",
                KeyTypeParameters = {
                    ["e"] = rsa.ExtractRSAParameter(r => r.Exponent, nameof(rsa.Exponent)),
                    ["n"] = rsa.ExtractRSAParameter(r => r.Modulus, nameof(rsa.Modulus))
                }
            };

            return result;
        }

        /// <summary>
        /// A public-only RSAParameters has D set to null, so this throws with a message naming D
        /// instead of producing a partial private JWK.
        /// </summary>
        public static JwkData GetPrivateJwkData(this RSAParameters rsa) {
            JwkData result = new JwkData {
                KeyType = "RSA",
                Algorithm = "RS256",
                KeyTypeParameters = {
                    ["e"] = rsa.ExtractRSAParameter(r => r.Exponent, nameof(rsa.Exponent)),
                    ["n"] = rsa.ExtractRSAParameter(r => r.Modulus, nameof(rsa.Modulus)),
                    ["d"] = rsa.ExtractRSAParameter(r => r.D, nameof(rsa.D)),
                    [RSA_DP] = rsa.ExtractRSAParameter(r => r.DP, nameof(rsa.DP)),
                    [RSA_DQ] = rsa.ExtractRSAParameter(r => r.DQ, nameof(rsa.DQ)),
                    ["p"] = rsa.ExtractRSAParameter(r => r.P, nameof(rsa.P)),
                    ["q"] = rsa.ExtractRSAParameter(r => r.Q, nameof(rsa.Q)),
                    [RSA_QI] = rsa.ExtractRSAParameter(r => r.InverseQ, nameof(rsa.InverseQ))
                }
            };

            return result;
        }

        public static SecurityKey GetPublicSecurityKey(this JwkData jwkData) {
            if (string.Equals(jwkData.KeyType, "RSA", StringComparison.Ordinal)) {
                // The algorithm check ignores case, so "rs256" passes, while the key-type check
                // above it is case-sensitive.
                if (string.Equals(jwkData.Algorithm, "RS256", StringComparison.InvariantCultureIgnoreCase)) {
                    RsaSecurityKey rsaSecurityKey = new RsaSecurityKey(jwkData.GetPublicRSAParameters());
                    rsaSecurityKey.KeyId = jwkData.KeyId;
                    return rsaSecurityKey;
                }

                throw new NotImplementedException("Alg must be RS256 instead of " + jwkData.Algorithm);
            }

            throw new NotImplementedException("Key must be RSA instead of " + jwkData.KeyType);
        }

        /// <summary>
        /// Builds RS256 credentials from the full private key, using the same key-type and
        /// algorithm checks as GetPublicSecurityKey. The JWK KeyId is copied onto the key inside
        /// the credentials.
        /// </summary>
        public static SigningCredentials GetPrivateSigningCredentials(this JwkData jwkData) {
            if (string.Equals(jwkData.KeyType, "RSA", StringComparison.Ordinal)) {
                if (string.Equals(jwkData.Algorithm, "RS256", StringComparison.InvariantCultureIgnoreCase)) {
                    RsaSecurityKey rsaSecurityKey = new RsaSecurityKey(jwkData.GetPrivateRSAParameters());
                    rsaSecurityKey.KeyId = jwkData.KeyId;
                    SigningCredentials result = new SigningCredentials(rsaSecurityKey, "RS256");
                    return result;
                }

                throw new NotImplementedException("Alg must be RS256 instead of " + jwkData.Algorithm);
            }

            throw new NotImplementedException("Key must be RSA instead of " + jwkData.KeyType);
        }

        private static byte[] ExtractKeyTypeParameter(this JwkData jwk, string key) {
            // Throws both when the member name is absent and when decoding does not yield a byte
            // array. The message names the JWK member, for example "(qi)".
            if (jwk.KeyTypeParameters.TryGetValue(key, out string encoded) && Base64UrlEncoder.DecodeBytes(encoded) is byte[] result) {
                return result;
            }

            throw new InvalidOperationException("JWK RSA key did not contain a valid (" + key + ") parameter");
        }

        private static string ExtractRSAParameter(this RSAParameters rsa, Func<RSAParameters, byte[]> getter, string memberName) {
            // The getter selects one RSAParameters field. A null field throws with the .NET member
            // name that was passed in, for example "(InverseQ)" for the qi component.
            if (getter(rsa) is byte[] bytes && Base64UrlEncoder.Encode(bytes) is string result)
                return result;

            throw new InvalidOperationException("RSA Key does not contains a valid (" + memberName + ") parameter");
        }
    }
}
