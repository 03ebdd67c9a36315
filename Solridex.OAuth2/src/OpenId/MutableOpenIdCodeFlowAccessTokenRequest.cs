using Solridex.OAuth2.Flows;

namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// A mutable implementation of <see cref="IOpenIdCodeFlowAccessTokenRequest"/>
    /// </summary>
    public class MutableOpenIdCodeFlowAccessTokenRequest : MutableCodeFlowAccessTokenRequest, IOpenIdCodeFlowAccessTokenRequest
    {
        /// <summary>
        /// Create a new, empty, mutable Open ID Code Flow Access Token request
        /// </summary>
        public MutableOpenIdCodeFlowAccessTokenRequest()
            : base()
        {
        }
    }
}
