/*
 * Sanitize removes every character outside the first pattern's allowed class, collapses whitespace
 * runs into single spaces and trims, so "  a   b " becomes "a b".
 */
using System.Text.RegularExpressions;

namespace Solridex.Editor.TelerikEx.Extension
{
    internal static class StringExtension
    {
        public static string Sanitize(this string text)
        {
            // Null, empty or whitespace-only input is returned unchanged.
            if (string.IsNullOrWhiteSpace(text))
                return text;

            string result = Regex.Replace(text, @"[^a-zA-Z0-9\s-/]", "");
            return Regex.Replace(result, @"\s+", " ").Trim();
        }
    }
}
