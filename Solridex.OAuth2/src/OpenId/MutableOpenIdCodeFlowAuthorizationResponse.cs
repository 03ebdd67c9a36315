using Solridex.OAuth2.Flows;

namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// A mutable implementation of <see cref="IOpenIdCodeFlowAuthorizationResponse"/>
    /// </summary>
    public class MutableOpenIdCodeFlowAuthorizationResponse : MutableCodeFlowAuthorizationResponse, IOpenIdCodeFlowAuthorizationResponse
    {
        /// <summary>
        /// Creates a new, empty, mutable Open ID Code Flow Authorization Response
        /// </summary>
        public MutableOpenIdCodeFlowAuthorizationResponse()
            : base()
        {
        }
    }
}
