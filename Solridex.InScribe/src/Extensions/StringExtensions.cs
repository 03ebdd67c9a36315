using System.IO;
using System.Linq;

namespace Solridex.InScribe.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Drops the characters a file name (isFileName) or a path may not hold, e.g. "a:b?.htx" becomes "ab.htx".
        /// </summary>
        public static string RemoveInvalidFileCharacters(this string text, bool isFileName)
        {
            var invalid = isFileName ? Path.GetInvalidFileNameChars() : Path.GetInvalidPathChars();
            return new string(text.Where(c => !invalid.Contains(c)).ToArray());
        }

        /// <summary>
        /// The text, or other when the text is null or empty, e.g. "".Coalesce("a") is "a".
        /// </summary>
        public static string Coalesce(this string text, string other)
        {
            return string.IsNullOrEmpty(text) ? other : text;
        }

        /// <summary>
        /// Whether the text names a directory that exists; false for a null, blank or malformed path.
        /// </summary>
        public static bool IsValidDirectoryPath(this string text)
        {
            return !string.IsNullOrWhiteSpace(text) && text.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Directory.Exists(text);
        }
    }
}
