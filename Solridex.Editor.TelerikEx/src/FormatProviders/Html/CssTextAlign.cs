/*
 * Parses text-align and tells where it applies. The parser trims and lower-cases the value,
 * accepts four keywords and ignores both style arguments. AppliesTo reads the display property, so
 * it needs a style whose display is already computed.
 */
namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    public static class CssTextAlign
    {
        /// <summary>
        /// https://drafts.csswg.org/css2/#propdef-text-align: left, right, center or justify.
        /// </summary>
        public static bool TryGetComputedValue(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            // A null value gives null here and falls to the default branch.
            var v = specifiedValue?.Trim().ToLowerInvariant();
            switch (v)
            {
                case "left":
                case "right":
                case "center":
                case "justify":
                    computedValue = v;
                    return true;
                default:
                    computedValue = string.Empty;
                    return false;
            }
        }

        /// <summary>
        /// Applies to block containers only, so inline elements never write it.
        /// </summary>
        public static bool AppliesTo(CssStyle computedStyle)
        {
            // A missing display, or inline, table or table-row, returns false.
            switch (computedStyle[CssProperty.Display]?.ToLowerInvariant())
            {
                case "block":
                case "list-item":
                case "inline-block":
                case "table-cell":
                case "table-caption":
                    return true;
                default:
                    return false;
            }
        }
    }
}
