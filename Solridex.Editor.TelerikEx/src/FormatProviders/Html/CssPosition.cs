/*
 * Validates the CSS position property. TryGetComputedValue accepts static, relative, absolute,
 * sticky and fixed in any case and returns the keyword trimmed and lowercased, rejecting anything
 * else with an empty string.
 */
using System;

namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class CssPosition
    {
        /// <summary>
        /// Static = not supported. any value = same act as static
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedValue(string specifiedValue, CssStyle? currentStyle, CssStyle? computedParentStyle, out string computedValue)
        {
            // Neither style argument is read, so the result depends only on the value.
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            var v = specifiedValue.ToLowerInvariant().Trim();
            if (v == "static" || 
                v == "relative" || 
                v == "absolute" ||
                v == "sticky" ||
                v == "fixed")
            {
                computedValue = v;
                return true;
            }

            computedValue = string.Empty;
            return false;
        }
    }
}
