/*
 * Computes the CSS vertical-align value and decides which elements it affects. Only keyword values
 * are accepted; percentages and lengths are rejected.
 */
namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class CssVerticalAlign
    {
        public static bool TryGetComputedValue(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                computedValue = string.Empty;
                return false;
            }

            //baseline | sub | super | top | text-top | middle | bottom | text-bottom | <percentage> | <length>
            var lowerValue = specifiedValue.ToLowerInvariant().Trim();
            // The input is trimmed and lowercased before matching, so " Middle " yields "middle".
            switch (lowerValue)
            {
                case "baseline":
                case "text-top":
                case "sub":
                case "top":
                case "super":
                case "text-bottom":
                case "middle":
                case "bottom":
                    computedValue = lowerValue;
                    return true;
                // Anything that is not one of these keywords returns false, including the
                // percentage and length forms named in the comment above.
                default:
                    computedValue = string.Empty;
                    return false;
            }
        }

        /// <summary>
        /// Only an inline or table-cell display counts. A missing display gives null and returns
        /// false.
        /// </summary>
        public static bool AppliesTo(CssStyle computedStyle)
        {
            var display = computedStyle[CssProperty.Display]?.ToLowerInvariant();
            if (display == "inline" || display == "table-cell")
            {
                return true;
            }

            return false;
        }
    }
}
