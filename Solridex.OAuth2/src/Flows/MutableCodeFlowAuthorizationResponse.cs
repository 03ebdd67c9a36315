/*
 * Authorization response fields carried in the redirect query; ClientCodeFlow fills them when
 * parsing, and ServerCodeFlow reads them when building the redirect.
 */
using System;

namespace Solridex.OAuth2.Flows
{
    public class MutableCodeFlowAuthorizationResponse :
        ICodeFlowAuthorizationResponse
    {
        public Uri? Endpoint { get; set; }
        public string? Code { get; set; }
        public string? State { get; set; }
        public string? Error { get; set; }
        public string? ErrorDescription { get; set; }
    }
}
