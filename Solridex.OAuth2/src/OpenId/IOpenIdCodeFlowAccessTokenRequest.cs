using Solridex.OAuth2.Flows;

namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// Open ID code exchange; it carries the same fields as the OAuth2 one.
    /// </summary>
    public interface IOpenIdCodeFlowAccessTokenRequest : ICodeFlowAccessTokenRequest
    {
    }

}
