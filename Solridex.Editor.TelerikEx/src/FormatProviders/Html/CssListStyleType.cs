/*
 * Validates and normalizes CSS list-style-type values. IsValid runs TryGetComputedValue without
 * styles, which accepts one of eleven CSS 2 keywords case-insensitively and returns it trimmed and
 * lowercased.
 */
namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// https://drafts.csswg.org/css2/#list-style-props
    /// </summary>
    public static class CssListStyleType
    {
        public static bool IsValid(string value)
        {
            // Both styles are passed as null because only the keyword itself is checked.
            return TryGetComputedValue(value, null!, null, out _);
        }
        /// <summary>
        /// https://drafts.csswg.org/css2/#list-style-type-props
        /// </summary>
        /// <param name="specifiedValue"></param>
        /// <param name="currentStyle"></param>
        /// <param name="computedParentStyle"></param>
        /// <param name="computedValue"></param>
        /// <returns></returns>
        public static bool TryGetComputedValue(string specifiedValue, CssStyle? currentStyle, CssStyle? computedParentStyle, out string computedValue)
        {
            // Null, empty and whitespace-only values are rejected with an empty computed value.
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            // Lowercasing first makes Upper-Roman and upper-roman match the same case.
            var v = specifiedValue.ToLowerInvariant().Trim();

            // Only the CSS 2 list-style-type keywords are accepted, including "none".
            switch (v)
            {
                case "none":
                case "disc":
                case "circle":
                case "square":
                case "decimal":
                case "lower-roman":
                case "upper-roman":
                case "lower-alpha":
                case "upper-alpha":
                case "lower-latin":
                case "upper-latin":
                    // The computed value is the normalized keyword, so DISC becomes disc.
                    computedValue = v;
                    return true;
                default:
                    computedValue = string.Empty;
                    return false;
            }
        }
        /// <summary>
        /// https://drafts.csswg.org/css2/#propdef-list-style-type
        /// </summary>
        /// <param name="computedStyle"></param>
        /// <returns></returns>
        public static bool AppliesTo(CssStyle computedStyle)
        {
            var d = computedStyle[CssProperty.Display]?.ToLowerInvariant();

            if (d == "list-item")
            {
                return true;
            }

            return true;
        }
    }
}
