/*
 * Defines the integer codes of an email verification policy, with read-only tables that map each
 * code to its name and each name back to its code.
 */
using System.Collections.Generic;

namespace Solridex.InScribe.ServiceProxy
{
    public static class EmailVerificationPolicyType
    {
        public const int None = 0;
        public const int Prompt = 1;

        private static readonly Dictionary<int, string> _ValueToName = new Dictionary<int, string>
        {
            {None, "None"},
            {Prompt, "Prompt"}
        };
        /// <summary>
        /// Both tables must list the same pairs so that lookups round-trip.
        /// </summary>
        public static readonly IReadOnlyDictionary<int, string> ValueToName = _ValueToName;

        private static readonly Dictionary<string, int> _NameToValue = new Dictionary<string, int>
        {
            {"None", None},
            {"Prompt", Prompt}
        };
        public static readonly IReadOnlyDictionary<string, int> NameToValue = _NameToValue;
    }
}
