/*
 * Parses the text-decoration longhands for line, style and color. Each parser takes the raw
 * specified text and returns false with an empty value when the text is rejected. The style
 * arguments are read only by the color parser, which passes them on to CssColor.
 */
namespace Solridex.Editor.TelerikEx.FormatProviders.Html
{
    /// <summary>
    /// https://drafts.csswg.org/css-text-decor-3/#line-decoration
    /// </summary>
    public static class CssTextDecoration
    {
        /// <summary>
        /// The only keywords accepted in a line value besides a lone "none".
        /// </summary>
        private static readonly string[] Lines = { "underline", "overline", "line-through", "blink" };

        /// <summary>
        /// "none", or one or more of underline, overline, line-through and blink, each at most
        /// once; the tokens are lower-cased and joined by single spaces.
        /// </summary>
        public static bool TryGetComputedLine(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            computedValue = string.Empty;
            if (string.IsNullOrWhiteSpace(specifiedValue))
            {
                return false;
            }

            // Lower-casing before the split lets "Underline" match.
            var tokens = specifiedValue.ToLowerInvariant().Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // "none" is valid only alone; "none underline" fails below because "none" is not in
            // Lines.
            if (tokens.Length == 1 && tokens[0] == "none")
            {
                computedValue = "none";
                return true;
            }

            // Unknown words and repeats both reject the value: "underline underline" fails,
            // "underline overline" passes.
            if (tokens.Any(t => !Lines.Contains(t)) || tokens.Distinct().Count() != tokens.Length)
            {
                return false;
            }

            // Token order is kept and whitespace runs become single spaces: "overline\tunderline"
            // gives "overline underline".
            computedValue = string.Join(" ", tokens);
            return true;
        }

        public static bool TryGetComputedStyle(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            var v = specifiedValue?.Trim().ToLowerInvariant();
            switch (v)
            {
                case "solid":
                case "double":
                case "dotted":
                case "dashed":
                case "wavy":
                    computedValue = v;
                    return true;
                default:
                    computedValue = string.Empty;
                    return false;
            }
        }

        public static bool TryGetComputedColor(string specifiedValue, CssStyle currentStyle, CssStyle computedParentStyle, out string computedValue)
        {
            // Color takes the same rules as any CSS color, with both style arguments passed on.
            return CssColor.TryGetComputedValue(specifiedValue, currentStyle, computedParentStyle, out computedValue);
        }
    }
}
