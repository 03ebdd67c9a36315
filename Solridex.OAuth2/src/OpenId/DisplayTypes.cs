namespace Solridex.OAuth2.OpenId
{
    /// <summary>
    /// Prerecorded constants for specifying Open ID Display types
    /// </summary>
    public class DisplayTypes
    {
        /// <summary>
        /// The authorization server SHOULD display the authentication and consent UI consistent
        /// with a full User Agent page view. If the display parameter is not specified,
        /// this is the default display mode.
        /// </summary>
        public const string Page = "page";

        /// <summary>
        /// The authorization server SHOULD display the authentication and consent UI consistent
        /// with a popup User Agent window. The popup User Agent window
        /// should be of an appropriate size for a login-focused dialog and should not contain
        /// extraneous navigation or UI.
        /// </summary>
        public const string Popup = "popup";

        /// <summary>
        /// The authorization server SHOULD display the authentication and consent UI consistent with a device that leverages a touch interface
        /// </summary>
        public const string Touch = "touch";

        /// <summary>
        /// The authorization server SHOULD display the authentication and consent UI consistent
        /// with a "feature phone" type display.
        /// </summary>
        public const string WAP = "wap";
    }
}
