namespace Solridex.OAuth2.Tokens
{
    /// <summary>
    /// Exposes Solridex specific custom claim scopes. These values are simple
    /// strings to fit nicely into the JWT specification.
    /// </summary>
    public static class CustomScopes
    {
        /// <summary>
        /// These strings are matched exactly in scope lists, so casing matters.
        /// </summary>
        public const string SolridexId = "solridex-id";

        public const string ShadowSync = "shadowsync";
    }
}
