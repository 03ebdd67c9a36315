using Solridex.OAuth2.Flows;

namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// A mutable implementation of <see cref="IOpenIdCodeFlowAuthorizationRequest"/>
    /// </summary>
    public class MutableOpenIdCodeFlowAuthorizationRequest : MutableCodeFlowAuthorizationRequest, IOpenIdCodeFlowAuthorizationRequest
    {
        /// <summary>
        /// Creates a new, empty, mutable Open ID Code Flow Authorization Request
        /// </summary>
        public MutableOpenIdCodeFlowAuthorizationRequest()
            : base()
        {
        }

        /// <summary>
        ///  Gets or sets Login Hint parameter
        /// </summary>
        public string? LoginHint { get; set; }

        /// <summary>
        /// Gets or sets the Nonce parameter
        /// </summary>
        public string? Nonce { get; set; }

        /// <summary>
        /// Gets or sets the Prompt parameter
        /// </summary>
        public string? Prompt { get; set; }

        /// <summary>
        /// Gets or sets the Display parameter. See the constants in <see cref="DisplayTypes"/>
        /// </summary>
        public string? Display { get; set; }
    }
}
