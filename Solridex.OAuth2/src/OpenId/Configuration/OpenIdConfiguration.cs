/*
 * Holds an OpenID provider's discovery data: the issuer, endpoint URIs, lists of supported values
 * and a request_uri flag. OpenIdConfigurationSerializer reads and writes the issuer and the
 * endpoint URIs.
 */
using System;
using System.Collections.Generic;

namespace Solridex.OAuth2.OpenId.Configuration
{
    public class OpenIdConfiguration
    {
        public OpenIdConfiguration() { }

        public string Issuer { get; set; }

        /// <summary>
        /// Endpoint properties are Uri values, read and written through AbsoluteUriSerializer.
        /// </summary>
        public Uri AuthorizationEndpoint { get; set; }

        public Uri TokenEndpoint { get; set; }

        public Uri UserInfoEndpoint { get; set; }

        public Uri MfaChallengeEndpoint { get; set; }

        public Uri JWKSUri { get; set; }

        public Uri RegistrationEndpoint { get; set; }

        public Uri RevocationEndpoint { get; set; }

        /// <summary>
        /// Lists stay null until a caller assigns them.
        /// </summary>
        public List<string> ScopesSupported { get; set; }

        public List<string> ResponseTypesSupported { get; set; }

        public List<string> ResponseModesSupported { get; set; }

        public List<string> SubjectTypesSupported { get; set; }

        public List<string> IdTokenSigningAlgValuesSupported { get; set; }

        public List<string> TokenEndpointAuthMethodsSupported { get; set; }

        public List<string> ClaimsSupported { get; set; }

        public bool RequestUriParameterSupported { get; set; }
    }
}
