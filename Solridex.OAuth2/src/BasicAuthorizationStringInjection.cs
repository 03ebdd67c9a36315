/*
 * Converts a user and password pair to an HTTP Basic authorization header value and back. Apply
 * joins the two with a colon, encodes the text as ISO-8859-1 bytes and then Base64, and prefixes
 * the scheme. TryReverse strips the scheme, decodes the text and splits it at the first colon. A
 * null value maps to null in both directions.
 */
namespace Solridex.OAuth2
{
    using Solridex.Core;
    using System;
    using System.Text;

    public struct BasicAuthorizationValues
    {
        public string User;
        public string Pass;

        public BasicAuthorizationValues(string user, string pass)
        {
            User = user;
            Pass = pass;
        }
    }

    public class BasicAuthorizationStringInjection : IReversibleInjection<BasicAuthorizationValues?, string?>
    {
        public static readonly IReversibleInjection<BasicAuthorizationValues?, string?> Instance = new BasicAuthorizationStringInjection();

        /// <summary>
        /// ISO-8859-1 gives one byte per character, so characters outside its range cannot
        /// round-trip.
        /// </summary>
        private readonly Encoding encoding = Encoding.GetEncoding("iso-8859-1");

        private const string BasicSpace = "Basic ";

        string? IInjection<BasicAuthorizationValues?, string?>.Apply(BasicAuthorizationValues? source)
        {
            if (source.HasValue == false)
                return null;
            var user = source.Value.User;
            var pass = source.Value.Pass;
            // Missing parts become empty strings. For example, user "a" with a null password gives
            // "a:", whose Base64 is "YTo=", so Apply returns "Basic YTo=".
            user = user ?? string.Empty;
            pass = pass ?? string.Empty;

            string credentials = $"{user}:{pass}";
            string base64 = Convert.ToBase64String(encoding.GetBytes(credentials));

            return BasicSpace + base64;
        }

        bool IReversibleInjection<BasicAuthorizationValues?, string?>.TryReverse(string? target, out BasicAuthorizationValues? source)
        {
            if (target == null)
            {
                source = null;
                // A null header reverses successfully to null, matching the null case in Apply.
                return true;
            }

            // Surrounding whitespace is ignored. The scheme check below is case-insensitive, so
            // "basic " is accepted, but a value that holds only the scheme fails.
            target = target.Trim();

            if (target.Length <= BasicSpace.Length ||
                !string.Equals(target.Substring(0, BasicSpace.Length), BasicSpace, StringComparison.OrdinalIgnoreCase))
            {
                source = null;
                return false;
            }

            string base64 = target.Substring(BasicSpace.Length);
            if (base64 == null || base64.Length == 0)
            {
                source = null;
                return false;
            }

            byte[] credentialsBuffer;
            try
            {
                credentialsBuffer = Convert.FromBase64String(base64);
            }
            catch (FormatException)
            {
                source = null;
                return false;
            }

            if (credentialsBuffer == null)
            {
                source = null;
                return false;
            }

            string credentials = encoding.GetString(credentialsBuffer);
            if (credentials == null || credentials.Length == 0)
            {
                source = null;
                return false;
            }

            // Splitting into at most two parts keeps later colons in the password: "a:b:c" gives
            // user "a" and pass "b:c". Text with no colon yields one part and fails.
            string[] credentialsParts = credentials.Split(new[] { ':' }, 2);
            if (credentialsParts == null || credentialsParts.Length != 2 ||
                credentialsParts[0] == null ||
                credentialsParts[1] == null)
            {
                source = null;
                return false;
            }

            string user = credentialsParts[0];
            string pass = credentialsParts[1];

            source = new BasicAuthorizationValues(user, pass);
            return true;
        }
    }
}
