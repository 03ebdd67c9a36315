/*
 * Provides helpers the HTML importer uses on HtmlAgilityPack nodes and CSS styles. They test class
 * markers for templates, page breaks and QA bookmarks, read display and position, and derive a
 * per-node id from its XPath. Class checks split the class attribute into space-separated tokens.
 * Bookmark ids are parsed from the element's id attribute.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class HtmlNodeExtensions
    {
        public const string QT_CLASS = "SolridexTempl";
        public const string NON_QT_CLASS = "SolridexNoTempl";
        public const string QA_BOOKMARK_CLASS = "SolridexQABookmark";

        /// <summary>
        /// Matches a braced GUID followed by ".begin" anywhere in the id. IgnoreCase also accepts
        /// uppercase hex. Group 1 holds the GUID without its braces.
        /// </summary>
        private static readonly Regex BEGIN_BOOKMARK_REGEX = new Regex(@"{([a-f0-9]{8}-[a-f0-9]{4}-[a-f0-9]{4}-[a-f0-9]{4}-[a-f0-9]{12})}\.begin", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex END_BOOKMARK_REGEX = new Regex(@"{([a-f0-9]{8}-[a-f0-9]{4}-[a-f0-9]{4}-[a-f0-9]{4}-[a-f0-9]{12})}\.end", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Nodes at the same XPath get the same number. Hash codes can coincide, so different nodes
        /// are not guaranteed different values.
        /// </summary>
        public static int GetUniqueId(this HtmlNode htmlNode)
        {
            return htmlNode.XPath.GetHashCode();
        }

        /// <summary>
        /// A substring test, so "inline-block" and "inline-table" also count. A null style or
        /// missing display gives false.
        /// </summary>
        public static bool IsInline(this CssStyle style)
        {
            var display = style?[CssProperty.Display] ?? string.Empty;
            if (display.Contains("inline"))
            {
                return true;
            }

            return false;
        }

        public static bool IsPageBreak(this HtmlNode htmlNode)
        {
            // A substring test, so any class value containing "SolridexPgBrk" also matches.
            return htmlNode.GetAttributeValue("class", "").Contains("SolridexPgBrk");
        }

        /// <summary>
        /// Only "absolute" returns true. A null style and every other value, including "fixed",
        /// return false.
        /// </summary>
        public static bool HasSpecificPositioning(this CssStyle style)
        {
            if (style == null)
            {
                return false;
            }

            switch (style[CssProperty.Position])
            {
                case "relative":
                case "fixed":
                case "static":
                default:
                    return false;
                case "absolute":
                    return true;
            }
        }

        public static bool HasClass(this HtmlNode htmlNode, string className)
        {
            var classAttr = htmlNode.Attributes["class"];
            // The split is on single spaces only and the comparison is case-sensitive, so
            // "SolridexTempl" must appear as an exact token.
            return classAttr != null && !string.IsNullOrWhiteSpace(classAttr.Value) && classAttr.Value.Split(' ').Contains(className);
        }

        /// <summary>
        /// Three-way result: true for the template class, false for the non-template class, and
        /// null when neither class is present or the element is not span or font. If both classes
        /// are present, true wins.
        /// </summary>
        public static bool? IsQT(this HtmlNode htmlNode)
        {
            switch (htmlNode.Name)
            {
                case "span":
                case "font":
                    if (htmlNode.HasClass(QT_CLASS))
                    {
                        return true;
                    }
                    else if (htmlNode.HasClass(NON_QT_CLASS))
                    {
                        return false;
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// The begin pattern is tried before the end pattern. With no id or no match, the outputs
        /// are false and Guid.Empty.
        /// </summary>
        public static bool TryParseQABookmark(this HtmlNode node, out bool isStart, out Guid id)
        {
            var idAttribute = node.Attributes["id"];
            if (idAttribute != null)
            {
                var beginMatch = BEGIN_BOOKMARK_REGEX.Match(idAttribute.Value);
                if (beginMatch.Success)
                {
                    isStart = true;
                    id = Guid.Parse(beginMatch.Groups[1].Value);
                    return true;
                }

                var endMatch = END_BOOKMARK_REGEX.Match(idAttribute.Value);
                if (endMatch.Success)
                {
                    isStart = false;
                    id = Guid.Parse(endMatch.Groups[1].Value);
                    return true;
                }
            }

            isStart = false;
            id = Guid.Empty;
            return false;
        }

        /// <summary>
        /// When deEntitize is set, a non-empty value has HTML entities decoded, so "a&amp;amp;b"
        /// becomes "a&amp;b". The default value is decoded in the same way when it is returned.
        /// </summary>
        public static string GetAttributeValue(this HtmlNode htmlNode, string attributeName, string def, bool deEntitize)
        {
            var value = htmlNode.GetAttributeValue(attributeName, def);
            if (!string.IsNullOrEmpty(value) & deEntitize)
            {
                value = HtmlEntity.DeEntitize(value);
            }
            return value;
        }
    }
}
