namespace Solridex.OAuth2.Tokens
{
    /// <summary>
    /// Exposes Solridex specific custom claims. These values are simple
    /// strings to fit nicely into the JWT specification.
    /// 
    /// Values should be expected to be sent to the users as strings simply
    /// because that is where it started.
    /// 
    /// Note them about numeric values being strings.
    /// </summary>
    public static class CustomClaims
    {
        /// <summary>
        /// Claim values are always strings, even when they hold numbers such as ids, so consumers
        /// must parse them.
        /// </summary>
        public const string SolridexUserType = "solridex-usertype";

        /// <summary>
        /// The name strings below are the keys written into tokens; renaming one breaks tokens that
        /// were already issued and readers that expect it.
        /// </summary>
        public const string SolridexCompanyId = "solridex-companyid";

        public const string SolridexTranscriptionistId = "solridex-transcriptionistid";

        public const string SolridexTranscriptionistUsername = "solridex-transcriptionistusername";

        public const string SolridexClientId = "solridex-clientid";

        public const string SolridexUserId = "solridex-userid";

        public const string SolridexUserUsername = "solridex-userusername";

        /// <summary>
        /// The Asp claims form a separate identity set from the user and transcriptionist claims.
        /// </summary>
        public const string SolridexAspCompanyId = "solridex-aspcompanyid";

        public const string SolridexAspUserId = "solridex-aspuserid";

        public const string SolridexAspUsername = "solridex-aspusername";

        /// <summary>
        /// Distinct from SolridexClientId; both names can appear in one token.
        /// </summary>
        public const string SolridexAuthorizationServerClientId = "solridex-authserverclientid";
    }
}
