using System.Text.RegularExpressions;

namespace Solridex.Editor.TelerikEx
{
    public static class StringExtensions
    {
        private static readonly Regex ContiguousWhiteSpace = new Regex(@"[^\S\u00A0]+");

        /// <summary>
        /// Each run of whitespace (spaces, tabs, line ends) becomes a single space, as in XML
        /// narrative text; non-breaking spaces are kept as they are. "a \r\n  b" gives "a b".
        /// </summary>
        public static string CondenseContiguousWhiteSpace(string text)
        {
            return string.IsNullOrEmpty(text) ? text : ContiguousWhiteSpace.Replace(text, " ");
        }

        /// <summary>The text in lower case by the current culture's rules.</summary>
        public static string ConvertToLowerCase(this string text) => text?.ToLower(System.Globalization.CultureInfo.CurrentCulture);

        /// <summary>The text in upper case by the current culture's rules.</summary>
        public static string ConvertToUpperCase(this string text) => text?.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
    }
}
