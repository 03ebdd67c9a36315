/*
 * Code-flow authorization request with ShadowSync extras; the client flow writes the non-null ones
 * as query parameters, and the server flow reads them back by the same names.
 */
using Solridex.OAuth2.Flows;

namespace Solridex.ShadowSync.OAuth2.Flows.CodeFlow;

public class ShadowSyncCodeFlowAuthorizationRequest : MutableCodeFlowAuthorizationRequest
{
    public string? LoginHint { get; set; }
    public string? UserType { get; set; }

    public string? Platform { get; set; }
    public string? Application { get; set; }
    public string? ApplicationVersion { get; set; }
    public string? Workstation { get; set; }
    public string? Display { get; set; }
}
