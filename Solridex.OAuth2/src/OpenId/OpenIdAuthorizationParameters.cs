namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// Extra authorization paramters defined by the OpenID protocol.
    /// </summary>
    public static class OpenIdAuthorizationParameters
    {
        /// <summary>
        /// Optional. Hint to the Authorization Server about the login identifier the End-User might use
        /// to log in (if necessary). This value MAY be an e-mail address, a phone number or another
        /// identifier. The use of this parameter is left to the OP's discretion.
        /// </summary>
        public const string LoginHint = "login_hint";

        /// <summary>
        /// Required. String value used to associate a Client session with an ID Token, and to
        /// mitigate replay attacks. The value is passed through unmodified from the Authentication
        /// Request to the ID Token. Sufficient entropy MUST be present in the nonce values used
        /// to prevent attackers from guessing values. For implementation notes, see Section 15.5.2.
        /// </summary>
        public const string Nonce = "nonce";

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
        public const string Prompt = "prompt";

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
        public const string Display = "display";
    }
}
