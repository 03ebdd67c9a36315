/*
 * Settable data holder for an authorization request's client: authentication and confidentiality
 * flags, optional client credentials, and optional lists of allowed redirect URIs, scopes and code
 * challenge methods.
 */
using System;
using System.Collections.Generic;
using Solridex.OAuth2.Validation;

namespace Solridex.ShadowSync.OAuth2.Validation.CodeFlow
{
    public class ShadowSyncAuthorizeRequestClientData : IAuthorizationRequestClientData
    {
        public bool IsAuthenticated { get; set; }
        public bool IsConfidential { get; set; }
        public string? ClientId { get; set; }
        public string? ClientSecret { get; set; }
        public List<Uri>? Redirects { get; set; }
        public List<string>? Scopes { get; set; }
        public List<string>? CodeChallengeMethods { get; set; }
    }  
}
