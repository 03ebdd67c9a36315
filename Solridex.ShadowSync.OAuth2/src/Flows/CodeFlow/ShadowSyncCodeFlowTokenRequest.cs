/*
 * Code-flow token request with ShadowSync extras, sent as form fields by the client flow and
 * mapped back from those names by the server flow.
 */
using Solridex.OAuth2.Flows;

namespace Solridex.ShadowSync.OAuth2.Flows.CodeFlow;

public class ShadowSyncCodeFlowTokenRequest :
    MutableCodeFlowAccessTokenRequest,
    IShadowSyncTokenParameters
{
    public string? Platform { get; set; }
    public string? Workstation { get; set; }
    public string? Application { get; set; }
    public string? ApplicationVersion { get; set; }
    public string? WorkstationParameters { get; set; }
}
