/*
 * Defines the integer codes of an email verification status, numbered 0 to 3, plus read-only
 * tables that translate each code to its name and back.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.ServiceProxy
{
    public static class EmailVerificationStatus
    {
        public const int Unverified = 0;
        public const int Send = 1;
        public const int Pending = 2;
        public const int Verified = 3;

        private static readonly Dictionary<int, string> _ValueToName = new Dictionary<int, string>
        {
            {Unverified, "Unverified"},
            {Send, "Send"},
            {Pending, "Pending"},
            {Verified, "Verified"},
        };
        public static readonly IReadOnlyDictionary<int, string> ValueToName = _ValueToName;

        /// <summary>
        /// Must hold exactly the pairs of _ValueToName inverted, so NameToValue["Pending"] gives 2
        /// and ValueToName[2] gives "Pending" again.
        /// </summary>
        private static readonly Dictionary<string, int> _NameToValue = new Dictionary<string, int>
        {
            {"Unverified", Unverified},
            {"Send", Send},
            {"Pending", Pending},
            {"Verified", Verified},
        };
        public static readonly IReadOnlyDictionary<string, int> NameToValue = _NameToValue;
    }
}
