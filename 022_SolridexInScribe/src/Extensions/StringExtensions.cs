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
    }
}
