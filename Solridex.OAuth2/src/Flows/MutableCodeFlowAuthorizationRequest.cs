/*
 * Settable authorization code request whose response_type is fixed to code; ClientCodeFlow reads
 * it to build the authorization URL, and ServerCodeFlow fills it from an incoming request.
 */
using System;
using System.Collections.Generic;

namespace Solridex.OAuth2.Flows
{
    public class MutableCodeFlowAuthorizationRequest :
        ICodeFlowAuthorizationRequest
    {
        public string ResponseType => "code";
        public Uri? Endpoint { get; set; }
        public string? ClientId { get; set; }
        public Uri? RedirectUri { get; set; }
        public string? State { get; set; }
        public List<string>? Scopes { get; set; }
        public string? CodeChallengeMethod { get; set; }
        public string? CodeChallenge { get; set; }
    }
}
