/*
 * Refresh-token request extended with ShadowSync platform, application, workstation and
 * workstation-parameter fields, each sent only when not null.
 */
using Solridex.OAuth2.Flows;

namespace Solridex.ShadowSync.OAuth2.Flows.RefreshToken;

public class ShadowSyncRefreshTokenFlowTokenRequest : MutableRefreshTokenFlowAccessTokenRequest, IShadowSyncTokenParameters, IShadowSyncApplicationParameters
{
    public string? Platform { get; set; }

    public string? Workstation { get; set; }

    public string? Application { get; set; }

    public string? ApplicationVersion { get; set; }

    public string? WorkstationParameters { get; set; }
}
