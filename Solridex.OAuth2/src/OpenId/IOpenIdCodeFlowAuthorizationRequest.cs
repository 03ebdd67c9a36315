namespace Solridex.OAuth2.OpenId
{
    using Solridex.OAuth2.Flows;
    using System;

    /// <summary>
    /// An interface that defines an authorization request data collection.
    /// This supports the same options as the base OAuth2 flow, but also expects
    /// additional OpenId data, including the additional optional parameters defined
    /// in OpenId 1.0 specifications.
    /// 
    /// Implementations exist that represent aplication/x-www-form-urlencoded and
    /// application/json data.
    /// </summary>
    public interface IOpenIdCodeFlowAuthorizationRequest : ICodeFlowAuthorizationRequest
    {
        /// <summary>
        /// Required. String value used to associate a Client session with an ID Token, and to
        /// mitigate replay attacks. The value is passed through unmodified from the Authentication
        /// Request to the ID Token. Sufficient entropy MUST be present in the nonce values used
        /// to prevent attackers from guessing values. For implementation notes, see Section 15.5.2.
        /// </summary>
        /// <remarks>
        /// The OP MUST securely validate that the client treats the OP as the entity that issued the access token.
        /// The hash provides additional cryptographic proof: The nonce string value used in the authorization request
        /// is passed through unmodified from the Authorization Request to the ID Token. Sufficient entropy MUST be
        /// present in the nonce values used to prevent attackers from guessing values.
        /// </remarks>
        string Nonce
        {
            // Whatever comes back in the ID token must equal this exact string, which
            // IOpenIdTokenValidatorCallback.GetNonce supplies at validation time. An empty or
            // reused nonce gives no link between the request and the token, so each request should
            // carry a fresh value with enough randomness that it cannot be guessed. Keep it
            // unchanged from the moment it is generated until the ID token is checked.
            get;
        }

        /// <summary>
        /// Optional. Space delimited, case sensitive list of string values that specifies whether the
        /// Authorization Server prompts the End-User for reauthentication and consent. The defined
        /// values are:
        /// * none
        ///     The Authorization Server MUST NOT display any authentication or consent user interface pages.
        ///     An error is returned if an End-User is not already authenticated or the Client does not have
        ///     pre-configured consent for the requested Claims or does not fulfill other conditions for
        ///     processing the request. The error code will typically be login_required, interaction_required,
        ///     or another code defined in Section 3.1.2.6. This can be used as a method to check for existing
        ///     authentication and/or consent.
        /// * login
        ///     The Authorization Server SHOULD prompt the End-User for reauthentication. If it cannot
        ///     reauthenticate the End-User, it MUST return an error, typically login_required.
        /// * consent
        ///     The Authorization Server SHOULD prompt the End-User for consent before returning information to the
        ///     Client. If it cannot obtain consent, it MUST return an error, typically consent_required.
        /// * select_account
        ///     The Authorization Server SHOULD prompt the End-User to select a user account. This enables an
        ///     End-User who has multiple accounts at the Authorization Server to select amongst the multiple
        ///     accounts that they might have current sessions for. If it cannot obtain an account selection choice
        ///     made by the End-User, it MUST return an error, typically account_selection_required.
        /// The prompt parameter can be used by the Client to make sure that the End-User is still present for
        /// the current session or to bring attention to the request. If this parameter contains none with
        /// any other value, an error is returned.
        /// </summary>
        string Prompt
        {
            // Holds the raw space-separated text, not a parsed list, so callers must split it
            // themselves. Matching is case sensitive: "None" is not "none". A value such as "none
            // login" is invalid because none cannot be combined with any other value, and the
            // server returns an error for it. A null or empty value means no prompt was asked for,
            // and the server may then decide on its own whether to show login or consent pages.
            get;
        }

        /// <summary>
        /// Optional. Hint to the Authorization Server about the login identifier the End-User might use
        /// to log in (if necessary). This hint can be used by an RP if it first asks the End-User for their
        /// e-mail address (or other identifier) and then wants to pass that value as a hint to the discovered
        /// authorization service. It is RECOMMENDED that the hint value match the value used for discovery.
        /// This value MAY also be a phone number in the format specified for the phone_number Claim. The use
        /// of this parameter is left to the OP's discretion.
        /// </summary>
        string LoginHint
        {
            // Only a hint: it does not authenticate anyone and may be ignored entirely, so never
            // treat it as the identity of the end user. It can hold an e-mail address, a phone
            // number or another identifier, and it may be null when the client has nothing to
            // suggest. Any identity decisions must rest on the completed sign-in, not on this
            // value.
            get;
        }

        /// <summary>
        /// Optional. <para>ASCII string value that specifies how the Authorization Server displays the authentication and
        /// consent user interface pages to the End-User. The defined values are:</para>
        /// <para>
        /// * page
        ///     The Authorization Server SHOULD display the authentication and consent UI consistent
        ///     with a full User Agent page view. If the display parameter is not specified, this is the
        ///     default display mode.
        /// * popup
        ///     The Authorization Server SHOULD display the authentication and consent UI consistent with a
        ///     popup User Agent window. The popup User Agent window should be of an appropriate size
        ///     for a login-focused dialog and should not obscure the entire window that it is popping
        ///     up over.
        /// * touch
        ///     The Authorization Server SHOULD display the authentication and consent UI consistent
        ///     with a device that leverages a touch interface.
        /// * wap
        ///     The Authorization Server SHOULD display the authentication and consent UI consistent
        ///     with a "feature phone" type display.
        /// </para>
        /// The Authorization Server MAY also attempt to detect the capabilities of the User Agent
        /// and present an appropriate display.
        /// </summary>
        string Display
        {
            // Null or empty means page, which is the default display mode. Values outside the four
            // defined ones carry no meaning under the protocol, so callers should not rely on them
            // changing how the pages are shown.
            get;
        }
    }
}
