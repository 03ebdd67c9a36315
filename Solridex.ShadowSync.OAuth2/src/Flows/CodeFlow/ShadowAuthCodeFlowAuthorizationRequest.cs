/*
 * Code-flow authorization request with five optional ShadowSync fields; any field left null is
 * omitted from the authorization query.
 */
using Solridex.OAuth2.OpenId;

namespace Solridex.ShadowSync.OAuth2.Flows.CodeFlow;
public class ShadowAuthCodeFlowAuthorizationRequest : MutableOpenIdCodeFlowAuthorizationRequest, IShadowSyncApplicationParameters
{
    public string? UserType { get; set; }

    public string? Platform { get; set; }

    public string? Application { get; set; }

    public string? ApplicationVersion { get; set; }

    public string? Workstation { get; set; }
}
