namespace Solridex.OAuth2.Tokens
{
    public static class SolridexUserTypes
    {
        /// <summary>
        /// Values of the SolridexUserType claim, compared as exact strings.
        /// </summary>
        public const string Transcriptionist = "transcriptionist";

        public const string Clinician = "clinician";

        public const string AspUser = "aspuser";

        public const string OAuth2Client = "oauth2client";
    }
}
