using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Solridex.InScribe.TrainingProxy.Extensions
{
    /// <summary>
    /// Address and text helpers for the in-memory training records.
    /// </summary>
    public static class TrainingExtensions
    {
        /// <summary>
        /// The address with a trailing '/', so that resolving a relative part against it extends
        /// the path instead of replacing its last segment.
        /// </summary>
        public static Uri ToBaseUri(this Uri id)
        {
            return id.OriginalString.EndsWith("/") ? id : new Uri(id.OriginalString + "/");
        }

        /// <summary>
        /// Training records are answered from memory, so a record is located by its own identity
        /// address; a null id has no location.
        /// </summary>
        public static Uri ToLocationUri(this Uri id)
        {
            return id;
        }

        /// <summary>
        /// The text of an HTML fragment: tags are dropped and character references decoded.
        /// </summary>
        public static string StripHTML(this string html)
        {
            return WebUtility.HtmlDecode(Regex.Replace(html ?? string.Empty, "<[^>]*>", string.Empty));
        }
    }
}
